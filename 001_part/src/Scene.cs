/*
 * Base scene behaviour. Start keeps the screen awake, runs MD.Init and GD.Load, then creates the
 * message queue, and Update pumps that queue each frame. Scene loads are not done at once; they
 * are queued as messages back to this object and run later by the matching msg handler.
 */
using UnityEngine;
using System;

[System.Serializable]
public class Scene : MonoBehaviour {
	[HideInInspector]
	public MsgQueue m_msgQueue = null;
	
	public virtual void Start () {
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		MD.Init();
		GD.Load();
		// The queue exists only after Start, and subclasses that override Update must call
		// base.Update or queued loads never run.
		m_msgQueue = new MsgQueue();
	}
	
	public virtual void Update () {
		m_msgQueue.Update();
	}
	
	//public function
	public virtual void LoadLevel ( string _scnName	 ) {
		m_msgQueue.Add(new MsgElement(0.7f, gameObject, "msgLoadLevel", _scnName));
	}
	
	//public function
	public virtual void LoadLevelByLoadingScreen ( string _scnName, float _time ) {
		// The message carries one argument, so the scene name and time are packed with '^', for
		// example "scnRace^1.5". msgLoadLevelByLoadingScreen splits them apart again.
		m_msgQueue.Add(new MsgElement(0.7f, gameObject, "msgLoadLevelByLoadingScreen", _scnName + "^" + _time));
	}
	
	//message response
	public virtual void msgLoadLevel ( string _scnName  ) {
		Application.LoadLevel(_scnName);
	}
	
	//message response
	public virtual void msgLoadLevelByLoadingScreen ( string _param  ) {
		string[] _splitedParam = _param.Split(new char[] { '^' } );
		string _scnName = _splitedParam[0];
		float _time = float.Parse(_splitedParam[1]);
		
		ScnLoading.LoadScreen(_scnName, _time);
	}
}
