/*
 * Invincibility pickup: on player contact with no timed powerup running, it starts 5 seconds of
 * smoke, plays the sound and calls MainGameUI.GetInvincible. It then removes itself, counts the
 * item through Player.AddItem(1) and calls JiasuManager.self.JiasuStart.
 */
using UnityEngine;

public class InvincibleTrigger : MonoBehaviour
{
	private GameObject player;

	void Start ()
	{
		player = GameObject.Find ("Player");
	}

	void OnTriggerEnter (Collider other)
	{
		if (other.tag == "Player") {
		
			if (Player.powerupTime > 0)
				return;
		
		
			ObjectFollow.smokeTime = 5f;
			ObjectFollow.smoke_megnet = true;
			SoundsManager.self.PlayWuDi ();
		
			MainGameUI.self.GetInvincible ();
		
			if (Player.powerup_invincible) {
				Destroy (gameObject);
				ItemManager.ItemId = 0;
				Player.AddItem (1);
			} else {
				Destroy (gameObject);
				ItemManager.ItemId = 0;
				Player.AddItem (1);
			}
			ItemManager.isFirst = false;
			JiasuManager.self.JiasuStart ();
		}
	}
	
	private void  setRewardTrue ()
	{
		print ("1111111111aaaaaaaaaaaaaaaaaa");
	}

}
