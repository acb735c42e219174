/*
 * On player contact with no powerup running, grants invisibility, destroys the pickup and frees
 * ItemManager's slot.
 */
using UnityEngine;

public class InvisibleTrrigger : MonoBehaviour {

	void OnTriggerEnter(Collider other){
		if(other.tag == "Player"){
			if(Player.powerupTime <= 0f){
				SoundsManager.self.PlayYinshen();
				MainGameUI.self.GetInvisible();
				Destroy(gameObject);
				ItemManager.ItemId = 0;
				Player.AddItem(1);
			}
		}
	}

}
