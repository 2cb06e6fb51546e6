/*
 * Merges mouse button 0 and the first active touch into one static pointer state. Every getter
 * first calls Update, which refreshes the state at most once per frame. Positions are measured
 * from the top left and divided by UIUtil.SCR_X_RATE. Touched holds only on the press frame and
 * untouched only on the release frame.
 */
using System;
using UnityEngine;

[Serializable]
public class Toucher
{
	[NonSerialized] public static Vector2 m_oldPos;
	[NonSerialized] public static Vector2 m_newPos;
	[NonSerialized] public static bool m_touched;
	[NonSerialized] public static bool m_untouched;
	[NonSerialized] public static bool m_touching;
	[NonSerialized] public static int m_lastFrame = 0;
	[NonSerialized] public static bool m_phoneTouched;
	[NonSerialized] public static Vector3 m_phoneTouchPos;
	
	public static bool IsTouching ()
	{
		Update();
		return m_touching;
	}
	
	public static bool IsTouching (Rect rc)
	{
		Update();
		return (m_touching && rc.Contains(m_newPos));
	}
	
	public static bool IsTouched ()
	{
		Update();
		return m_touched;
	}
	
	public static bool IsUntouched ()
	{
		Update();
		return m_untouched;
	}
	
	public static Vector2 GetPos ()
	{
		Update();
		return m_newPos;
	}
	
	public static Vector2 GetOldPos () {
		Update();
		return m_oldPos;
	}
	
	public static Vector2 GetDelta () {
		Update();
		return (m_newPos - m_oldPos);
	}
	
	public static void UpdatePhoneTouch ()
	{
		m_phoneTouched = false;
		foreach (Touch touch in Input.touches) {
			if ((touch.phase != TouchPhase.Canceled) && (touch.phase != TouchPhase.Ended)) {
				m_phoneTouched = true;
				m_phoneTouchPos = touch.position;
				break;
			}
		}
	}
	
	public static void Update ()
	{
		// This guard makes every getter in a frame see the same press and release edges.
		if (m_lastFrame == Time.frameCount) return;
		m_lastFrame = Time.frameCount;
		m_touched = false;
		m_untouched = false;
		
		UpdatePhoneTouch();
		bool bDown = Input.GetMouseButton(0);
		// Touch counts when the mouse is up, and an active touch's position wins over the mouse
		// position.
		if (!bDown) bDown = m_phoneTouched;
		if (bDown) {
			m_oldPos = m_newPos;
			Vector3 mp = (m_phoneTouched ? m_phoneTouchPos : Input.mousePosition);
			m_newPos.x = mp.x / UIUtil.SCR_X_RATE;
			// Flips y so that zero is at the top of the screen.
			m_newPos.y = (Screen.height - mp.y) / UIUtil.SCR_X_RATE;
			if (!m_touching){
				// On the press frame the old position equals the new, so GetDelta returns zero.
				m_oldPos = m_newPos;
				m_touched = true;
			}
		}else {
			if (m_touching) m_untouched = true;
		}
		
		m_touching = bDown;
	}
 }
