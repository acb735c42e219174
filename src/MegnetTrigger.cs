/*
 * On player contact with no powerup running, grants the magnet through the UI, destroys the pickup
 * and frees the slot.
 */
using UnityEngine;

public class MegnetTrigger : MonoBehaviour {

	void OnTriggerEnter(Collider other){
		if(other.tag == "Player"){
			if(Player.powerupTime <= 0f){
				SoundsManager.self.PlayGetItem();
				MainGameUI.self.GetMegnet();
				Destroy(gameObject);
				ItemManager.ItemId = 0;
				Player.AddItem(1);
			}
		}
	}
}
