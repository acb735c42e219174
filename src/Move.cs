/*
 * Moves enemies and other objects along z with the player's speed ratio, and recycles them once
 * they are 12 units behind the player or outside x -5 to 5. Objects tagged as coins are not moved
 * here, but are still reset through CoinInit. When the player's life reaches 0, enemies behind the
 * player are put to sleep.
 */
using UnityEngine;

public class Move : MonoBehaviour {
	private Transform _transform;
	private GameObject player;
	private GameObject _gameObject;
	public bool isEnemy = true;
	public float speed = 40;
	// Use this for initialization
	void Start () {
		_transform = transform;
		_gameObject = gameObject;
		player = GameObject.Find("Player");
	}
	
	// Update is called once per frame
	void Update () {
		//敌人出现越界回收
		if(Player.gameState != Constant.State_Pause && Player.gameState != Constant.State_Gameover ){
			// Objects not tagged as coins must carry EnemyAI, and sleeping ones stay still.
			// Example: a ratio of 0.3 is raised to 0.5, giving 40 × 0.02 × 0.5 = 0.4 units per
			// frame.
			if(_transform.tag != "Coin" && _transform.tag != "coin2" && _transform.tag != "coin3" && !GetComponent<EnemyAI>().isSleep) {
				_transform.position = new Vector3(_transform.position.x,_transform.position.y,_transform.position.z + speed*0.02f *(Player.self.GetRatio() <0.5f?0.5f:Player.self.GetRatio()));
			}

			//后方碰撞重新排列
			if(_transform.position.z <= player.transform.position.z - 12 || (TriggerCheck.isTrigger && _transform.position.z + 5 < player.transform.position.z)){
				if(_gameObject.tag == "Enemy"){
					if(GetComponent<EnemyAI>().isAI)
						TriggerCheck.isClickAI = false;
				}
				// Only enemies with ID 17 or lower return to EnemyManager; coins call
				// ResetPosition only from the piece whose CoinTrigger id is 4.
				if(isEnemy && GetComponent<EnemyAI>().ID <= 17){
					EnemyManager.self.ResetEnemey(_gameObject);
				}
				else if(_transform.tag == "Coin"){//重置金币
					if(_transform.GetComponent<CoinTrigger>().id == 4){
						CoinInit.self.ResetPosition(1); 
						return ;
					}
				}
				else if(_transform.tag == "coin2"){//重置金币
					if(_transform.GetComponent<CoinTrigger>().id == 4){
						CoinInit.self.ResetPosition(2); 
						return ;
					}
				}
				else if(_transform.tag == "coin3"){//重置金币
					if(_transform.GetComponent<CoinTrigger>().id == 4){
						CoinInit.self.ResetPosition(3); 
						return ;
					}
				}
			}

			//超出屏幕外Enemy回收
			if(_transform.position.x < -5 || _transform.position.x > 5){
				if(_transform.tag == "Enemy"){
					// ID 100 is exempt from side recycling.
					if(GetComponent<EnemyAI>().ID != 100)
					EnemyManager.self.ResetEnemey(_gameObject);
				}
			}
			
			//游戏结束敌人远离
			if(Player.life <= 0){
				if(_transform.position.z < player.transform.position.z){
					if(_transform.tag == "Enemy" && !Player.powerup_invincible){
						GetComponent<EnemyAI>().isSleep = true;
					}
				}
			}
		}
		
	}
}
