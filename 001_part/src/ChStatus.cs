/*
 * Holds lives, the collected item count and a timed pickup. Update counts the pickup time down and
 * calls _detachItem once it passes zero, and msgDead detaches it too. ChController reads
 * GetCurItemType to let a Rocket pass obstacles.
 */
using System;
using UnityEngine;

[Serializable]
public partial class ChStatus : MonoBehaviour
{
	
	public int lives;
	
	private int itemCount;
	private float remainingItemTime;
	private float allItemTime;
	
	private PickupType m_curItemType;
	
	public ChStatus() {
		allItemTime = 1;
		m_curItemType = PickupType.None;
	}
	
	public virtual void Awake ()
	{
		itemCount = 0;
		remainingItemTime = 0;
		allItemTime = 1;
	}
	
	public virtual int GetItemCount () { return itemCount; }
	
	public virtual int GetLifeCount () { return lives; }
	public virtual void LostLife () { lives--; }
	public virtual void AddLife (int powerUp) { lives+=powerUp; }
	
	/// <summary>
	/// Fraction of pickup time left; allItemTime is 1 after construction and Awake, so the divisor
	/// is not zero.
	/// </summary>
	public virtual float RemainingItemTimePercent () { return remainingItemTime/allItemTime; }
	public virtual PickupType GetCurItemType () { return m_curItemType; }
	
	public virtual void AddItem (int numFound) { itemCount += numFound; }
	
	public virtual void Update ()
	{
		// Zero means no timed pickup; clamping to zero when the time crosses it stops the
		// countdown after one detach.
		if (remainingItemTime != 0) {
			remainingItemTime -= Time.deltaTime;
			if (remainingItemTime < 0) {
				remainingItemTime = 0;
				_detachItem();
			}
		}
	}

	public virtual void msgDead () { _detachItem(); }
	
	public virtual void _playerAlpha (bool bEnable)
	{
		GameObject[] bodies = GameObject.FindGameObjectsWithTag("Body");
		
		Shader sh = null;
		
		// Enabling swaps every Body-tagged renderer to the additive particle shader; disabling
		// sets Diffuse.
		if (!bEnable) sh = Shader.Find("Diffuse");
		else sh = Shader.Find("Particles/Additive");
		
		foreach (GameObject body in bodies) body.GetComponent<Renderer>().material.shader = sh;
	}
}
