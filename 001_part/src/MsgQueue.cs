/*
 * Delays SendMessage calls: each element records its creation time, and each Update call delivers
 * at most one element whose delay has passed, then removes it.
 */
using System;
using UnityEngine;

[Serializable]
public class MsgElement
{
	public GameObject dst;
	public string msg;
	public object param;
	public float delayTm;
	public float startTm;
	
	public MsgElement(float _delay, GameObject _dst, string _msg, object _param)
	{
		delayTm = _delay;
		dst = _dst;
		msg = _msg;
		param = _param;
		startTm = Time.time;
	}
}

[Serializable]
public class MsgQueue
{
	private UnityScript.Lang.Array queue;
	
	public MsgQueue () { queue = new UnityScript.Lang.Array(); }
	
	public virtual void Add (MsgElement _msg) { queue.Push(_msg); }
	
	public virtual void Update ()
	{
		for (int n = 0; n < queue.length; n++) {
			MsgElement e = (queue[n] as MsgElement);
			if (Time.time - e.startTm > e.delayTm) {
				e.dst.SendMessage(e.msg, e.param);
				// The break after RemoveAt keeps the index valid; other due messages wait for
				// later calls.
				queue.RemoveAt(n);
				break;
			}
		}
	}
}
