/*
 * On the instance with type 1 and index 6, tracks its z distance ahead of the player during normal
 * play. The first time that distance drops below 5, it starts the mySprite fade and grants
 * invincibility through the UI. dis is static and written only by such an instance.
 */
using UnityEngine;

public class mySmoothMove : MonoBehaviour {

	public int type;
	public int index;
	public static float dis;

	public static mySmoothMove self = null;

	GameObject _player;
	Transform _transform;
	bool isFirst = true;

	// Use this for initialization
	void Start () {
		self = this;
		_player = GameObject.Find ("Player");
		_transform = transform;
	}
	
	// Update is called once per frame
	void Update () {
		if(Player.gameState == Constant.State_Normal){
			if(type == 1 && index == 6){
				dis = _transform.position.z - _player.transform.position.z;
				if(dis < 5 && isFirst){
					isFirst = false;
					startdraw();
					
				}
				
			}
		}
	}

	void startdraw(){
		mySprite.startDraw = true;

		// The timer is zeroed first, so the check below always passes.
		Player.powerupTime = 0;

		if(Player.powerupTime <= 0f){
			SoundsManager.self.PlayWuDi();
			MainGameUI.self.GetInvincible();
			if(Player.powerup_invincible){
				ItemManager.ItemId = 0;
			}
			else{
				ItemManager.ItemId = 0;
			}
			ItemManager.isFirst = false;
		}
	}

	void setRewardFalse(){
		Player.IsReward = false;
		myroadmanager.myself.ClearRoad();
	}
}
