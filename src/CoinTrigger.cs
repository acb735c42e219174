/*
 * Spins one coin. On contact with the player, it spawns a pickup effect that follows the player,
 * hides the coin and adds score. When the last coin of a group is picked up, it asks CoinInit to
 * move that group ahead.
 */
using UnityEngine;

public class CoinTrigger : MonoBehaviour
{
	public GameObject coinCircle;
	private Transform _transform;
	private GameObject player;
	private GameObject circle;
	private GameObject _gameObject;//是该脚本所挂有的GameObject
	
	//值不同的id，用于实现出现点随机
	public int id = 0;
	void Awake()
	{
		_transform = gameObject.transform;
		_gameObject = gameObject;
		player = GameObject.Find("Player");
	}
	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Player")
		{
			// The position is set while the effect has no parent, then it is parented so it
			// follows the player.
			circle = (GameObject) Instantiate(coinCircle);
			circle.transform.localPosition = player.transform.position + new Vector3(0, 0.2f, 1.8f);
			circle.transform.localRotation = Quaternion.identity;
			circle.transform.parent = player.transform;
			transform.renderer.enabled = false;
			// Disabling the collider prevents a second pickup until ResetPosition enables it
			// again.
			collider.enabled = false;
			//当撞到金币的时候，立马初始化金币位置（重置金币位置）
			InitPosition();
			
			// 播放金币获取的声音
			SoundsManager.self.playCoinSounds();
			
			// 是否使用双倍金币
			if (Player.powerup_shuangbeijinbi) {
				Player.addScore(2);
			} else {
				Player.addScore(1);
			}
		}
	}
	
	void Update()
	{
			_transform.Rotate(0, 0, 1.5f);
	} 
	
	/*
	 * 判断并进行金币初始化（隐藏）
	 */
	void InitPosition()
	{
		// Only id 4, the farthest coin of a group, relocates the whole group.
		if (id == 4 && _gameObject.tag == "Coin")
		{
			CoinInit.self.ResetPosition(1);
		}
		else if (id == 4 && _gameObject.tag == "coin2")
		{
			CoinInit.self.ResetPosition(2);
		}
		else if (id == 4 && _gameObject.tag == "coin3")
		{
			CoinInit.self.ResetPosition(3);
		}
	}
}
