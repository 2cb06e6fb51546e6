using UnityEngine;

public partial class ChStatus
{
	/// <summary>
	/// Seconds a Magnet or Rocket lasts, and seconds a slide lasts.
	/// </summary>
	public float itemTime = 5;
	public float slideTime = 1;
	
	/// <summary>
	/// Pickups are told apart by their tag, named after PickupType. A coin is hidden once taken.
	/// </summary>
	public virtual void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.tag == "Coin") {
			GD.nCoin++;
			AddItem(1);
			other.gameObject.SetActive(false);
		}else if (other.gameObject.tag == "Magnet" || other.gameObject.tag == "Rocket") {
			m_curItemType = (other.gameObject.tag == "Magnet") ? PickupType.Magnet : PickupType.Rocket;
			allItemTime = remainingItemTime = itemTime;
			// A Magnet taken during a Rocket ends the see-through look.
			_playerAlpha(m_curItemType == PickupType.Rocket);
		}
	}
	
	public virtual void _detachItem ()
	{
		m_curItemType = PickupType.None;
		remainingItemTime = 0;
		_playerAlpha(false);
	}
	
	/// <summary>
	/// ChController halves the capsule when it sends msgSlide; msgEndSliding restores it.
	/// </summary>
	public virtual void msgSlide () { Invoke("_endSliding", slideTime); }
	public virtual void _endSliding () { SendMessage("msgEndSliding"); }
}
