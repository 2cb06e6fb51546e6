/*
 * Camera control. After msgPlay, LateUpdate turns the camera toward the target, smoothly or at
 * once. After msgFollowPlayer it instead trails behind the target at a fixed height. msgDead
 * starts a shake that Update computes into m_vVibrate and follow adds to the position and look
 * point. msgInit moves the camera to the InitCameraPos object.
 */
using UnityEngine;

[System.Serializable]
[AddComponentMenu("Camera-Control/Smooth Look At")]
public class SmoothLookAtBlockRun : MonoBehaviour {
	public Transform target;
	/// <summary>
	/// Used as the Slerp factor damping * deltaTime. At 60 fps 100 gives about 1.67, and Slerp
	/// clamps that to 1, so the camera turns fully each frame.
	/// </summary>
	public float damping = 100.0f;
	public bool smooth = true;
	
	public float distance = 1;
	public float height = 2;
	
	private bool	m_bPlay;
	
	private bool	m_bFollowCh = false;
	
	
	private float VIBRATE_DURATION = 1.0f;
	private float VIBRATE_WIDTH = 0.3f;
	private bool m_bVibrate = false;
	private float m_vibrateTm = 0.0f;
	/// <summary>
	/// Shake offset written by Update and read by follow.
	/// </summary>
	private Vector3 m_vVibrate = Vector3.zero;
	
	public virtual void Update () {
		if (m_bPlayerDead)
		{
			if(m_vibrateTm > 0){
				m_vibrateTm = Mathf.Max (0, m_vibrateTm - Time.deltaTime);	
				if(m_bVibrate){
					// t starts near 1 and falls to 0 over VIBRATE_DURATION seconds, so the shake
					// size fades out.
					float t = Util.Smooth(m_vibrateTm/VIBRATE_DURATION);
	
					// (1-t)*0*PI is 0 and cos 0 is 1, so x is a steady 0.21*t. y swings through
					// four full cosine cycles as t falls from 1 to 0.
					m_vVibrate.x = VIBRATE_WIDTH*t*Mathf.Cos((1-t)*0*Mathf.PI)*0.7f;
	      			m_vVibrate.y = VIBRATE_WIDTH*t*Mathf.Cos((1-t)*8*Mathf.PI);
				}
			}
			else m_bVibrate = false;
		}
	}
	
	public virtual void LateUpdate () {
		// Until msgPlay this component leaves the camera alone.
		if(!m_bPlay)return;
		
		if (! m_bFollowCh) {
			if (target)
				if (smooth)	{
					var _rotation = Quaternion.LookRotation (target.position - transform.position);    	
			    	transform.rotation = Quaternion.Slerp (transform.rotation, _rotation, Time.deltaTime * damping);
				
				} else transform.LookAt (target);
		} else follow();
	}
	
	public virtual void follow () {
		// Only yaw is taken, so target pitch and roll do not tilt the follow position.
		var _targetAngle = target.eulerAngles.y;
    	var _cameraAngle = transform.eulerAngles.y;
    	
    	// Each frame the yaw covers about 2 * deltaTime of the gap, taking the short way around
    	// 360 degrees.
    	_cameraAngle = Mathf.LerpAngle (_cameraAngle, _targetAngle, Time.deltaTime * 2);
    	
    	var _rotation = Quaternion.Euler (0, _cameraAngle, 0);
	    // The camera sits distance units behind the target along the smoothed yaw, and height
	    // units above the target.
	    var _dstPos = target.position - _rotation * Vector3.forward * distance;
    	_dstPos.y = target.position.y + height;
    	
    	// The look point is 3 units ahead of the target along its facing.
    	var _newDir = target.position + target.forward*3;
    	// The shake is rotated into the camera's view frame and added to both position and look
    	// point, so the view shifts without turning.
    	var _shakeOffset = Quaternion.LookRotation (_newDir - _dstPos)*m_vVibrate;
    	
		transform.position = _dstPos + _shakeOffset;
		transform.LookAt(_newDir + _shakeOffset);
		
		var _tempPos = transform.position;
		// Height is forced to CAM_HEIGHT (6), which overrides target.y + height and any vertical
		// part of the shake on the position.
		_tempPos.y = CAM_HEIGHT;
		transform.position = _tempPos;
	}
	
	public virtual void Start () {
		if (GetComponent<Rigidbody>()) GetComponent<Rigidbody>().freezeRotation = true;
	}
	
	public virtual void msgPlay () {
		m_bPlay	= true;
		// A new run goes back to look-at mode until msgFollowPlayer.
		m_bFollowCh = false;
	}
	
	private int CAM_HEIGHT = 6;
	private bool m_bPlayerDead = false;
	
	public virtual void msgDead () { 
		m_bPlayerDead = true;
		// Each death restarts the shake at full length.
		m_vibrateTm = VIBRATE_DURATION;
		m_bVibrate = true;
	}
	
	public virtual void msgInit () {
		var _initPosObj = GameObject.Find("InitCameraPos");
		transform.position = _initPosObj.transform.position;
	}
	
	public virtual void msgFollowPlayer () {
		m_bFollowCh = true;
	}

}
