/*
 * On player contact with no powerup running, starts the powerup_jiasudai timer, lengthened by
 * upgrade 1, and frees the item slot with an 8-second delay.
 */
using UnityEngine;

public class Jiasudaitrigger : MonoBehaviour {

	void OnTriggerEnter(Collider other){
		if(other.tag == "Player"){
			if(Player.powerupTime <= 0f){
				SoundsManager.self.Playjiasudai();
				if(Player.powerup_jiasudai){
					// Example: upgrade level 3 gives 5 + 0.6 = 5.6 seconds.
					Player.powerupTime = 5f + UpGradeStart.UpGradeLevel[1] * 0.2f;
					ItemManager.itemDelayTime = 8;
					ItemManager.ItemId = 0;
					Player.AddItem(1);
				}else{
					Player.powerup_jiasudai = true;
					Player.powerupTime = 5f + UpGradeStart.UpGradeLevel[1] * 0.2f;
					ItemManager.itemDelayTime = 8;
					ItemManager.ItemId = 0;
					Player.AddItem(1);
				}
			}
		}
	}
}
