/*
 * Lays road pieces ahead of this object as it passes loader triggers, and moves pieces that fall
 * behind down to y = -100 rather than destroying them. Three slots hold pieces in laying order,
 * and each accepted trigger shifts them back by one. Start fills the table of piece names and
 * finds the start piece, then calls msgInit, which clears the road and restarts the sequence at
 * index 3. m_bTriggerExit makes sure one loader lays only one piece; leaving any loader re-arms
 * it.
 */
using UnityEngine;

[System.Serializable]
public class AutoMakeMap : MonoBehaviour {
	/// <summary>
	/// Slots in laying order: m_oldMap is the piece behind, m_curMap the piece in use, and
	/// m_nextMap the piece most recently laid.
	/// </summary>
	private GameObject m_oldMap = null;
	private GameObject m_curMap = null;
	private GameObject m_nextMap = null;
	private GameObject m_prefab;
	private GameObject m_startMap;
	/// <summary>
	/// Names of the pieces to lay, indexed by m_index. A slot's index is also cast to MapType, so
	/// the slot order must match that enum. Some names repeat (Road_I_7 at 3 and 10), so the same
	/// scene piece can be laid again when its name comes round.
	/// </summary>
	private System.String[] m_sMapStr = new System.String[(int)MapType.MaxCount];
	private int m_index;
	
	protected MapType m_curMapType;
	/// <summary>
	/// True while a new loader may lay a piece. It is cleared on entry and set again on exit.
	/// </summary>
	protected bool m_bTriggerExit = true;
	
	public virtual void Start () {
		// The start piece is looked up once here, and msgInit reuses it on each reset, so the
		// lookup must come before msgInit.
		m_startMap = GameObject.Find("Road_I_1");
		
		m_sMapStr[0] = "Road_I_3";
		m_sMapStr[1] = "Road_I_4";
		m_sMapStr[2] = "Road_I_5";
		m_sMapStr[3] = "Road_I_7";
		m_sMapStr[4] = "Road_L_1";
		m_sMapStr[5] = "Road_R_1";
		m_sMapStr[6] = "Road_L_2";
		m_sMapStr[7] = "Road_R_2";
		m_sMapStr[8] = "Road_I_6";
		m_sMapStr[9] = "Road_T_2";
		m_sMapStr[10] = "Road_I_7";
		m_sMapStr[11] = "Road_R_1";
		m_sMapStr[12] = "Road_L_2";
		m_sMapStr[13] = "Road_T_2";
		
		msgInit();
	}
	
	public virtual void Update () {
	}
	
	public virtual void msgInit () {
		// Pieces are parked by dropping them to y = -100. Road_I_1 is never parked because it
		// becomes m_curMap again just below.
		if (m_nextMap) {
			var _temp = m_nextMap.transform.position;
			_temp.y = -100;
			m_nextMap.transform.position = _temp;
		}
		
		if (m_curMap && m_curMap.gameObject.name != "Road_I_1") {
			var _temp = m_curMap.transform.position;
			_temp.y = -100;
			m_curMap.transform.position = _temp;
		}
		
		if (m_oldMap && m_oldMap.gameObject.name != "Road_I_1") {
			var _temp = m_oldMap.transform.position;
			_temp.y = -100;
			m_oldMap.transform.position = _temp;
		}
		
		// m_nextMap keeps pointing at its parked piece, so the first trigger after a reset shifts
		// that piece into m_curMap.
		m_oldMap = null;
		
		m_curMap = m_startMap;
		m_curMap.SetActive(true);
		_showCoins(m_curMap);
		
		m_curMapType = MapType.LineOne;
		// After a reset the first piece laid is m_sMapStr[3], then 4, 5 and so on. Entries 0 to 2
		// are reached only after the index wraps.
		m_index = 3;
	}
	
	/// <summary>
	/// A loader trigger marks where the next piece joins. The piece m_sMapStr[m_index] is laid
	/// there, and the piece leaving the old slot is parked as msgInit parks it.
	/// </summary>
	public virtual void OnTriggerEnter(Collider other) {
		if ( !m_bTriggerExit ) return;
		if ( other.gameObject.name != "loadMapObj" && other.gameObject.name != "loadMapObj_L"
		    && other.gameObject.name != "loadMapObj_R" ) return;
		// Closed until OnTriggerExit sees a loader, so staying inside one trigger cannot lay
		// pieces over and over.
		m_bTriggerExit = false;
		
		// The piece two behind is parked before the shift below drops it from the slots.
		if (m_oldMap && m_oldMap.gameObject.name != "Road_I_1") {
			var _temp = m_oldMap.transform.position;
			_temp.y = -100;
			m_oldMap.transform.position = _temp;
		}
		
		var _map = GameObject.Find(m_sMapStr[m_index]);
		_map.SetActive(true);
		_showCoins(_map);
		// Copying the trigger's pose joins the new piece exactly where the loader sits, including
		// turns.
		_map.transform.position = other.transform.position;
		_map.transform.rotation = other.transform.rotation;
		
		m_oldMap = m_curMap;
		m_curMap = m_nextMap;
		m_nextMap = _map;
		
		m_curMapType = (MapType)m_index;
		// The index wraps at MaxCount. For example, with MaxCount 14 the index after 13 is 0.
		m_index = (m_index + 1) % (int)MapType.MaxCount;
	}
	
	/// <summary>
	/// The coins on a piece (children tagged Coin) show again each time it is laid.
	/// </summary>
	public virtual void _showCoins (GameObject map) {
		// Only direct children are visited. Coins are switched on here but never switched off.
		foreach (Transform child in map.transform)
			if (child.gameObject.tag == "Coin") child.gameObject.SetActive(true);
	}
	
	public virtual void OnTriggerExit(Collider other) {
		if ( other.gameObject.name == "loadMapObj" )
			m_bTriggerExit = true;
		
		if ( other.gameObject.name == "loadMapObj_L" )
			m_bTriggerExit = true;
		
		if ( other.gameObject.name == "loadMapObj_R" )
			m_bTriggerExit = true;
	}
}
