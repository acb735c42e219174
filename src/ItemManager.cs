/*
 * Spawns one pickup at a time, 200 units ahead of the player. ItemId doubles as the busy flag:
 * while it is nonzero nothing spawns, and the pickup triggers set it back to 0. itemDelayTime
 * counts down only in the normal state and gates regular spawns. Reward mode instead spawns a
 * Xitie at height 51 with no delay.
 */
using UnityEngine;

public class ItemManager : MonoBehaviour {
	//道具id 0 无道具 1 超级跑鞋 2 吸铁石 3 无敌 4 超级跑鞋buff	
	public static int ItemId = 0;
	/// <summary>
	/// Seconds left before the next regular spawn; Jiasudaitrigger sets it to 8 after its pickup.
	/// </summary>
	public static float itemDelayTime = 6;
	/// <summary>
	/// References from the latest spawn; a one-item spawn writes only slot 0, so slots 1 and 2 keep
	/// whatever was stored before.
	/// </summary>
	public static GameObject[] itemObject = new GameObject[3];
	public GameObject Jiasu;
	public GameObject Xitie;
	public GameObject Yinshen;
	public GameObject MiddleJiasu;
	public GameObject FendBar;
	/// <summary>
	/// The five lane x positions, 2.1 apart.
	/// </summary>
	public static float[] EnemyPosition = {-4.2f,-2.1f,0,2.1f,4.2f,};
	public static bool isFirst;
	// Use this for initialization
	void Start () {
		itemDelayTime = 6;
	}
	
	/// <summary>
	/// Destroys every object tagged daoju; ItemId and the countdown are left as they are.
	/// </summary>
	public static void Init(){
		GameObject[] items = GameObject.FindGameObjectsWithTag("daoju");
		foreach(var _item in items){
			Destroy(_item);
			Debug.Log(1342);
		}
	}

	// Update is called once per frame
	void Update () {
	
	if(Player.gameState == Constant.State_Normal){
			if(itemDelayTime > 0){
				itemDelayTime -= Time.deltaTime;
			}
		}
		// In reward mode an empty slot is filled at once, without waiting for the countdown.
		if(ItemId == 0 &&  Player.IsReward){
			itemObject[0] = (GameObject)Instantiate(Xitie,new Vector3(EnemyPosition[Random.Range(0,5)], 51, GameObject.Find("Player").transform.position.z + 200), Quaternion.Euler(0, 0, 0));
			ItemId = 2;
		}
		//创建道具
		if(ItemId == 0  && itemDelayTime <= 0){
			Debug.LogError("GetItem");
			// The upper bound is exclusive, so there are 17 outcomes: Xitie 2, Yinshen 2, Jiasu 3,
			// two MiddleJiasu 4, three MiddleJiasu 3 and FendBar 3.
			int itemPosi = Random.Range(0,17);
			if(isFirst){
				// Slot 6 always yields a Jiasu, ItemId 1.
				itemPosi = 6;
			}
			switch(itemPosi){
				case 0:
				case 1:
					itemObject[0] = (GameObject)Instantiate(Xitie,new Vector3(EnemyPosition[Random.Range(0,5)], 1, GameObject.Find("Player").transform.position.z + 200), Quaternion.Euler(0, 0, 0));
					ItemId = 2;
					break;
				case 2:
				case 3:
					itemObject[0] = (GameObject)Instantiate(Yinshen,new Vector3(EnemyPosition[Random.Range(0,5)], 1, GameObject.Find("Player").transform.position.z + 200), Quaternion.Euler(0, 0, 0));
					ItemId = 3;
					break;
				case 4:
				case 5:
				case 6:
					itemObject[0] = (GameObject)Instantiate(Jiasu,new Vector3(EnemyPosition[Random.Range(0,5)], 1, GameObject.Find("Player").transform.position.z + 200), Quaternion.Euler(0, 0, 0));
					ItemId = 1;
					break;
				case 7:
				case 8:
				case 9:
				case 10:
					// Slots 7 to 10 place MiddleJiasu in lanes 1 and 3 (x -2.1 and 2.1) at height
					// 0.
					itemObject[0] = (GameObject)Instantiate(MiddleJiasu,new Vector3(EnemyPosition[1], 0, GameObject.Find("Player").transform.position.z + 200), Quaternion.Euler(270, 180, 0));
					itemObject[1] = (GameObject)Instantiate(MiddleJiasu,new Vector3(EnemyPosition[3], 0, GameObject.Find("Player").transform.position.z + 200), Quaternion.Euler(270, 180, 0));
					ItemId = 4;
					break;
				case 11:
				case 12:
				case 13:
					// Slots 11 to 13 cover lanes 0, 2 and 4 (x -4.2, 0 and 4.2).
					itemObject[0] = (GameObject)Instantiate(MiddleJiasu,new Vector3(EnemyPosition[0], 0, GameObject.Find("Player").transform.position.z + 200), Quaternion.Euler(270, 180, 0));
					itemObject[1] = (GameObject)Instantiate(MiddleJiasu,new Vector3(EnemyPosition[2], 0, GameObject.Find("Player").transform.position.z + 200), Quaternion.Euler(270, 180, 0));
					itemObject[2] = (GameObject)Instantiate(MiddleJiasu,new Vector3(EnemyPosition[4], 0, GameObject.Find("Player").transform.position.z + 200), Quaternion.Euler(270, 180, 0));
					ItemId = 4;
					break;
				case 14:
				case 15:
				case 16:
					itemObject[0] = (GameObject)Instantiate(FendBar,new Vector3(EnemyPosition[Random.Range(0,5)], 1, GameObject.Find("Player").transform.position.z + 200), Quaternion.Euler(270, 230, 0));
					// Any nonzero ItemId, 5 included, blocks further spawns until a trigger clears
					// it.
					ItemId = 5;
					break;
				default : 
					break;
			}
		}
	}
}
