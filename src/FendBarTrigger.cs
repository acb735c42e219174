/*
 * Bumper pickup: on player contact with no timed powerup running, it enables powerup_fend with an
 * 8-second item delay, counts the item and removes itself.
 */
using UnityEngine;

public class FendBarTrigger : MonoBehaviour
{
	void OnTriggerEnter (Collider other)
	{
		if (other.tag == "Player") {
			
			//判断开启保险杠与无敌的互斥
			if (Player.powerupTime > 0)
				return;
			
			Player.powerup_fend = true;
			SoundsManager.self.PlayGetItem ();
			ItemManager.itemDelayTime = 8f;
			
			//道具消失
			Destroy (gameObject);
			ItemManager.ItemId = 0;
			Player.AddItem (1);
		}
	}

}
