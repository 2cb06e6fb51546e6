/*
 * Makes a flag blink: after Play, Update turns m_bOn on and off every _impulse seconds and stops
 * after _duration unless that is zero. IsStateChanged reports a flip for the frame of that Update.
 */
using System;
using UnityEngine;

[Serializable]
public class OnOff
{
	private float m_fNeedImpulse;
	private float m_fNeedDuration;
	private bool m_bOn;
	private bool m_bPlaying;
	private float m_fStartedTm;
	private bool m_bStateChanged;
	
	public OnOff () {
		m_fNeedImpulse = 1;
		m_bOn = true;
	}
	
	public virtual void Play (float _impulse, float _duration)
	{
		m_bStateChanged = true;
		m_bPlaying = true;
		m_fNeedImpulse = _impulse;
		m_fNeedDuration = _duration;
		m_fStartedTm = Time.time;
	}
	
	public virtual void Stop ()
	{
		m_bStateChanged = true;
		m_bPlaying = false;
	}
	
	public virtual bool IsOn () { return m_bOn; }
	public virtual bool IsPlaying () { return m_bPlaying; }
	public virtual bool IsStateChanged () { return m_bStateChanged; }
	
	public virtual void Update ()
	{
		// Cleared first, so a change flag set by Play or Stop lasts only until the next Update.
		m_bStateChanged = false;
		if (!m_bPlaying) return;
		if ((m_fNeedDuration != 0) && (Time.time - m_fStartedTm > m_fNeedDuration))
			Stop();
		else{
			// Even periods are on: impulse 0.5 with 1.2 s elapsed gives floor 2, so the flag is
			// on.
			bool bOn = (Mathf.FloorToInt((Time.time - m_fStartedTm) / m_fNeedImpulse) % 2 == 0);
			m_bStateChanged = (m_bOn != bOn);
			m_bOn = bOn;
		}
	}
}
