/*
 * Runs the player character on a CharacterController. Each frame, once started and while the game
 * is neither paused nor over, it moves along the current facing, adds steering and jump or slide
 * input from keyboard or touch, and applies its own gravity to a stored vertical velocity. Trigger
 * entries end the run, enable input, or open a window for a single 90-degree turn. msgInit resets
 * all state and msgStartRun lets motion begin; a slide stays active until msgEndSliding restores
 * the collider.
 */
using System;
using UnityEngine;

[Serializable]
public class ChController : MonoBehaviour {
	
	public float speed;
	public float JumpHeight;
	
	/// <summary>
	/// Scales the whole move vector in updatePosition; starts at speed, ramps up with score and is
	/// zeroed on death.
	/// </summary>
	private float m_curSpeed;
	private CharacterController m_ctrl;
	private ChStatus m_chStatus;
	/// <summary>
	/// Set only while inside enableDirChange_Box and before a turn is used; while set, left and
	/// right input turns the runner instead of strafing.
	/// </summary>
	private bool m_TriggerStay;
	private bool m_bStarted;
	private bool m_bEnableInput;

	/// <summary>
	/// Full collider height and centre, captured in msgInit so a slide can shrink the collider and
	/// msgEndSliding can put it back.
	/// </summary>
	private float m_fChHeight;
	private float m_fChCenterY;

	private float m_fVelocityY;
	/// <summary>
	/// Downward acceleration subtracted from m_fVelocityY each second.
	/// </summary>
	private float m_fCurGravity = 200;

	private bool m_bJumping;
	private bool m_bSliding;

	private Vector3 m_moveDir;
	
	private Vector2 m_mouseDownPos;
	private bool m_mouseDowned;

	public virtual void Start () {
		m_ctrl = (CharacterController)GetComponent(typeof(CharacterController));
		m_chStatus = (ChStatus)GetComponent(typeof(ChStatus));
		msgInit();
	}

	public virtual void Update () {
		if (!m_bStarted || GD.bPause || GD.bGameOver) return;
		
		// Reset every frame so steering offsets added by input never accumulate.
		m_moveDir = transform.forward;
		
		updateInput();
		updatePosition();
		
		// A jump counts as finished on the first grounded frame after the move.
		if (m_bJumping && m_ctrl.isGrounded)
			m_bJumping = false;
		
		// Past 1000 marks speed grows by 0.0005 per second up to 2.5 times speed, e.g. speed 10
		// caps at 25.
		if (GD.nCurrMarks > 1000 && m_curSpeed < speed * 2.5f) {
			m_curSpeed += Time.deltaTime * 0.0005f;
		}
	}
	
	public virtual void updateInput ()
	{
		// Other platforms get no input, so the runner only goes straight.
		if (Application.platform == RuntimePlatform.WindowsPlayer
		    || Application.platform == RuntimePlatform.WindowsWebPlayer) 
			WindowsInput();
		else if (Application.platform == RuntimePlatform.Android 
		    || Application.platform == RuntimePlatform.IPhonePlayer)
			MobileInput();
	}
	
	public virtual void updatePosition ()
	{
		// On the ground the fall starts again from rest.
		if (m_ctrl.isGrounded && m_fVelocityY < 0) m_fVelocityY = 0;
		// Velocity integrates gravity, and the resulting displacement is folded into the direction
		// before the whole vector is scaled by m_curSpeed, so the fall also scales with speed.
		m_fVelocityY -= m_fCurGravity * Time.deltaTime;
		m_moveDir.y   += m_fVelocityY * Time.deltaTime;
		
		// The forward part moves m_curSpeed units per frame, not per second; only the vertical
		// part was multiplied by frame time.
		m_ctrl.Move(m_moveDir * m_curSpeed);
	}

	public virtual void WindowsInput ()
	{
		// Inside the turn window A or D rotates 90 degrees once; clearing the flag stops a second
		// turn in the same window.
		if (m_TriggerStay) {
			if (Input.GetKeyDown(KeyCode.A)) {
				float fRotY = transform.localEulerAngles.y - 90;
				Vector3 dir = transform.localEulerAngles;
				dir.y = fRotY;
				transform.localEulerAngles = dir;
				m_TriggerStay = false;
			}else if (Input.GetKeyDown(KeyCode.D)) {
				float fRotY = transform.localEulerAngles.y + 90;
				Vector3 dir = transform.localEulerAngles;
				dir.y = fRotY;
				transform.localEulerAngles = dir;
				m_TriggerStay = false;
			}
			
		}else if (Input.GetKey(KeyCode.A)) m_moveDir -= transform.right;
		else if (Input.GetKey(KeyCode.D)) m_moveDir += transform.right;
		
		else if (Input.GetKeyDown(KeyCode.Space) && !m_bJumping && !m_bSliding) {
			// Take-off velocity drops as speed rises: JumpHeight 60 at speed 10 gives 30.
			m_fVelocityY = JumpHeight - m_curSpeed*3;
			m_bJumping = true;
		}
		else if (Input.GetKeyDown(KeyCode.Q)) {
			SendMessage("msgSlide");
			m_ctrl.height = m_fChHeight/2;
			
			// Lowers the centre by a quarter of the full height so the bottom stays put: height 2,
			// centre 1 becomes height 1, centre 0.5.
			float fCenterY = m_fChCenterY - ((m_fChHeight - m_ctrl.height) / 2);
			Vector3 center = m_ctrl.center;
			center.y = fCenterY;
			m_ctrl.center = center;
			
			m_bSliding = true;
		}
	}
	
	public virtual void MobileInput ()
	{
		// Stays off until the startFollowMe trigger is entered.
		if (!m_bEnableInput) return;
		
		Input.compensateSensors = true;
		// Tilt steers sideways in proportion to the accelerometer's x.
		m_moveDir += transform.right*Input.acceleration.x;
		if (Input.touchCount == 1) {
			Touch touch = Input.touches[0];
			if (touch.phase == TouchPhase.Began) {
				m_mouseDowned = true;
				m_mouseDownPos = touch.position;
			}
			// A swipe is judged on release; the larger axis of its offset decides between turning
			// and jumping or sliding.
			if (touch.phase == TouchPhase.Ended &&
			    m_mouseDowned) {
				Vector2 offset = touch.position - m_mouseDownPos;
				if (Mathf.Abs(offset.x) > Mathf.Abs(offset.y)) {
					if (m_TriggerStay) {
						if (offset.x < 0) {
							float fRotY = transform.localEulerAngles.y - 90;
							Vector3 dir = transform.localEulerAngles;
							dir.y = fRotY;
							transform.localEulerAngles = dir;
							m_TriggerStay = false;
						}else {
							float fRotY = transform.localEulerAngles.y + 90;
							Vector3 dir = transform.localEulerAngles;
							dir.y = fRotY;
							transform.localEulerAngles = dir;
							m_TriggerStay = false;
						}
					}
				}else {
					if (offset.y > 0 && !m_bJumping && !m_bSliding) {
						// Unlike the keyboard path, the speed term here is scaled by frame time.
						m_fVelocityY = JumpHeight - Time.deltaTime*m_curSpeed*3;
						m_bJumping = true;
						Util.PlaySound("sfxFly", false);
					}else {
						SendMessage("msgSlide");
						m_ctrl.height = m_fChHeight/2;
						
						float fCenterY = m_fChCenterY - ((m_fChHeight - m_ctrl.height) / 2);
						Vector3 center = m_ctrl.center;
						center.y = fCenterY;
						m_ctrl.center = center;
						
						m_bSliding = true;
					}
				}
				m_mouseDowned = false;
			}
		}	
	}

	public virtual void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.name == "Daylight Water") {
			m_curSpeed = 0;
			m_ctrl.Move(Vector3.down*100);
			SendMessage("msgDead");
			GameObject.Find("Main Camera").SendMessage("msgGameOver");
		}else if (other.gameObject.tag == "DeadWall" || 
		          (other.gameObject.tag == "Obstacle" && 
		 		        m_chStatus.GetCurItemType()!=PickupType.Rocket)) {
			
			m_curSpeed = 0;
			
			GameObject.Find("Main Camera").SendMessage("msgDead");
			GameObject.Find("Main Camera").SendMessage("msgGameOver");
			SendMessage("msgDead");
		}else if (other.gameObject.name == "startFollowMe") {
			GameObject.Find("Main Camera").SendMessage("msgFollowPlayer");
			m_bEnableInput = true;
		}else if (other.gameObject.name == "enableDirChange_Box") {
			m_TriggerStay = true;
		}
	}
	public virtual void OnTriggerStay (Collider other) {}
	
	public virtual void OnTriggerExit (Collider other)
	{
		if (other.gameObject.name == "enableDirChange_Box") {
			m_TriggerStay = false;
		}
	}

	public virtual void msgInit ()
	{
		// Needs a StartPosition object in the scene and m_ctrl already fetched, which Start does
		// first.
		GameObject go = GameObject.Find("StartPosition");
		
		transform.position = go.transform.position;
		transform.rotation = go.transform.rotation;
		
		m_fChHeight = m_ctrl.height;
		m_fChCenterY = m_ctrl.center.y;
		
		m_curSpeed = speed;
		m_fVelocityY = 0;
		m_bStarted = false;
		m_bJumping = false;
		m_bSliding = false;
		m_bEnableInput = false;
	}
	public virtual void msgStartRun () { m_bStarted = true; }
	
	public virtual void msgEndSliding ()
	{
		m_ctrl.height = m_fChHeight;
		
		Vector3 center = m_ctrl.center;
		center.y = m_fChCenterY;
		m_ctrl.center = center;
		
		m_bSliding = false;
	}
	
	public virtual bool isJumping () { return m_bJumping; }
	public virtual bool isSliding () { return m_bSliding; }
	public virtual float getSpeed () { return m_curSpeed; }
}
