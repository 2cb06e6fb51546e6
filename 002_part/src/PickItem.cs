/*
 * Grants an item once to a living object named "Danbo" entering the trigger via its PlayerStatus,
 * then plays a sound, animation or removes itself by type.
 */
using UnityEngine;

public class PickItem : MonoBehaviour {
	public ITEMTYPE type;							// 아이템 종류
	public AudioClip sound;							// 획득 사운드
	public AudioSource source;
	
	bool pickedUp = false;							// 중복 획득을 체크
	int count = 1;									// 획득 개수

	// 트리거 감지 처리
	void OnTriggerEnter(Collider collider) {
		if (collider.name.Equals("Danbo")) {
			FingerEvent fe = collider.GetComponent<FingerEvent> ();
			if(fe == null) { return; }
			if(fe.getLife() == false) { return; }

			if (pickedUp) {
				return;
			}
			// Set before granting, so later entries grant nothing while mushrooms and fountains
			// remain.
			pickedUp = true;

			PlayerStatus st = collider.GetComponent<PlayerStatus>();
			st.getItem(type, count);

            if (type != ITEMTYPE.MUSHROOM && type != ITEMTYPE.FOUNTAIN)
            {
                // 사운드를 출력하고 1초후에 제거
                AudioSource newsource = Instantiate(source, gameObject.transform.position, Quaternion.identity) as AudioSource;
                newsource.PlayOneShot(sound);
                Destroy(newsource.gameObject, 1.0F);
            }

            if (type == ITEMTYPE.MUSHROOM)
            {
                Animation ani = gameObject.GetComponent<Animation>();
                ani.Play("mushroom");
            }
            else if (type != ITEMTYPE.FOUNTAIN)
            {
                // Mushrooms only animate and fountains stay.
                Destroy(gameObject);
            }
		}
	}
}
