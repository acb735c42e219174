/*
 * Keeps three groups of five coins and moves one group forward when asked. Awake indexes the
 * tagged coins by their CoinTrigger id. ResetPosition places group 1 ahead of the player, group 2
 * after group 1's last coin and group 3 after group 2's last coin, and shows each coin again.
 */
using UnityEngine;


public class CoinInit : MonoBehaviour
{
	public static CoinInit self;
	
	// 金币&CI系列轨道位置
	public float[] CoinPosition = new float[] { -4.2f, -2.1f, 0.0f, 2.1f, 4.2f };
	
	// 金币列表1
	private GameObject[] _coinList1 = new GameObject[5];
	
	// 金币列表2
	private GameObject[] _coinList2 = new GameObject[5];
	
	// 金币列表3
	private GameObject[] _coinList3 = new GameObject[5];
	
	public int pos;
	
	private GameObject _player;
	
	void Awake()
	{
		self = this;
		
		_player = GameObject.Find("Player");
		
		// Each id must lie between 0 and 4 and be unique within its tag; an id outside that range
		// throws here.
		foreach (GameObject item in GameObject.FindGameObjectsWithTag("Coin"))
		{
			_coinList1[item.GetComponent<CoinTrigger>().id] = item;	
		}
		
		foreach (GameObject item in GameObject.FindGameObjectsWithTag("coin2"))
		{
			_coinList2[item.GetComponent<CoinTrigger>().id] = item;	
		}
		
		foreach (GameObject item in GameObject.FindGameObjectsWithTag("coin3"))
		{
			_coinList3[item.GetComponent<CoinTrigger>().id] = item;	
		}
	}
	
	// 范围内重置位置
	public void ResetPosition(int list)
	{

		GameObject item;
		if (list == 1)
		{
			//创建第一组coin
			
			for (int i = 0; i < _coinList1.Length; i++)
			{
				item = _coinList1[i];
				// Group 1 starts 250 units ahead of the player's z.
				item.transform.position = GetCoinPosition(i, _player.transform.position.z + 250);
				item.renderer.enabled = true;
				item.collider.enabled = true;
				//通过transform，获取position，rotate，scale等属性，进行重置
			}
		}
		else if (list == 2)
		{
			//创建第二组随机出现在第一组后面的coin
			int val = UnityEngine.Random.Range (40,50);
			for (int i = 0; i < _coinList2.Length; i++)
			{
				item = _coinList2[i];
				item.transform.position = GetCoinPosition(i, _coinList1[_coinList1.Length - 1].transform.position.z + val);
				item.renderer.enabled = true;
				item.collider.enabled = true;
			}
		}
		else if (list == 3)
		{
			//创建第三组随机出现在第二组后面的coin
			int val = UnityEngine.Random.Range (40,50);
			for (int i = 0; i < _coinList3.Length; i++)
			{
				item = _coinList3[i];
				item.transform.position = GetCoinPosition(i, _coinList2[_coinList1.Length - 1].transform.position.z + val);
				item.renderer.enabled = true;
				item.collider.enabled = true;
			}
		}
	}
	
	// 获取positon
	public Vector3 GetCoinPosition(int id, float positionZ)
	{

		// pos is drawn only for id 0 and reused for ids 1 to 4, so a whole group shares one lane.
		// Example: pos 3 with positionZ 100 gives x 2.1 at z 100, 105, 110, 115 and 120.
		if (id == 0)
		{
			pos = Random.Range(0, 5);
		}
		
		float y;
		if (Player.IsReward)
		{			
			y = Player.rewardY + 0.65f;
		}
		else
		{
			y = 0.65f;
		}
		
		return new Vector3(CoinPosition[pos], y, positionZ + id * 5);
	}
}
