/*
 * Scrolls a paged list sideways by dragging, using Toucher. A press inside the client rect starts
 * a drag that moves the left position, clamped to the content. On release the list snaps to the
 * nearest item over 0.5 s with eased motion. Init must run before Update.
 */
using System;
using UnityEngine;

[Serializable]
public class UIPuller
{
	private Rect m_rcClient;
	
	private int m_nItemCntInPage;
	private int m_nAllItemCnt;
	
	private Vector3 m_ptMouseBegin;
	private float m_camPos;
	private float m_camPosBegin;
	private bool m_mouseBtnDown;
	
	private float m_fTransStartPos;
	private float m_fTransEndPos;
	private float m_fTransTime;
	private float m_fNeedTransTime;
	private bool m_moving;
	
	public UIPuller () { m_ptMouseBegin = Vector3.zero; }
	
	public virtual void Init (Rect _rcClient, int _itemCntInPage, int _allItemCnt, int _curItem)
	{
		m_rcClient = _rcClient;
		m_nItemCntInPage = _itemCntInPage;
		m_nAllItemCnt = _allItemCnt;
		// _curItem counts from 1: width 300 with 3 items per page gives items 100 wide, so item 4
		// starts at 300 before clamping.
		m_camPos = _normaliseCornerPos(m_rcClient.width/m_nItemCntInPage*(_curItem - 1));
		
		m_ptMouseBegin = Vector3.zero;
		m_camPosBegin = 0;
		m_mouseBtnDown = false;
		m_fTransStartPos = 0;
		m_fTransEndPos = 0;
		m_fTransTime = 0;
		m_fNeedTransTime = 0;
	}
	
	public virtual bool IsMoving () { return m_moving; }
	public virtual float GetCamLeftPos () { return m_camPos; }
	
	public virtual void Update ()
	{
		if (Toucher.IsTouched()) {
			Vector2 pos = Toucher.GetPos();
			if (m_rcClient.Contains(pos)) {
				m_moving = false;
				m_mouseBtnDown = true;
				m_ptMouseBegin = pos;
				m_camPosBegin = m_camPos;
				m_fNeedTransTime = 0;
			}
		}else if (Toucher.IsUntouched()) {
			m_mouseBtnDown = false;
			float fItemWidth = m_rcClient.width/m_nItemCntInPage;
			// Snaps to the nearest item edge: position 240 with width 100 rounds 2.4 to 2, ending
			// at 200.
			int nItemPos = Mathf.RoundToInt(m_camPos/fItemWidth);
			m_fTransStartPos = m_camPos;
			m_fTransEndPos = fItemWidth*nItemPos;
			m_fNeedTransTime = 0.5f;
			m_fTransTime = m_fNeedTransTime;
		}else if (m_mouseBtnDown) {
			// Dragging left moves the position right.
			float offsetX = m_ptMouseBegin.x - Toucher.GetPos().x;
			m_camPos = m_camPosBegin + offsetX;
			m_camPos = _normaliseCornerPos(m_camPos);
			// Movement under about two units still counts as a tap.
			if (Mathf.Abs(offsetX) > 2.01f) m_moving = true;
		}
		
		if (m_fNeedTransTime != 0) {
			m_fTransTime -= Time.deltaTime;
			if (m_fTransTime < 0) {
				m_fNeedTransTime = 0;
				m_camPos = m_fTransEndPos;
				m_moving = false;
			}else {
				// p runs from 0 to 1 over the half-second snap.
				float p = 1 - (m_fTransTime / m_fNeedTransTime);
				m_camPos = Mathf.Lerp(m_fTransStartPos, m_fTransEndPos, Util.Smooth(p));
			}
		}
	}
	
	private float _normaliseCornerPos (float cornerPos)
	{
		// The furthest position is item width times the items beyond one page: 10 items, 3 per
		// page, width 100 gives 700; with a page or fewer it is 0.
		float maxPos = (m_rcClient.width/m_nItemCntInPage)*(Mathf.Max(0, (m_nAllItemCnt - m_nItemCntInPage)));
		return Mathf.Clamp(cornerPos, 0, maxPos);
	}
}
