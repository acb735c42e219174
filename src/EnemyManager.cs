/*
 * Keeps the 18 enemy cars in enemyArr, indexed by each EnemyAI.ID, and places them on the five
 * lane centres. Reset spreads them 20 apart ahead of the player. ResetEnemey moves one car to just
 * ahead of the enemy with the previous ID, which chains the cars. CheckCha tells the player
 * controller whether a lane holds an enemy close ahead for a near miss.
 */
using UnityEngine;

public class EnemyManager : MonoBehaviour
{
	public static GameObject[] enemyArr = new GameObject[18];
	public static EnemyManager self;
	private GameObject player;
	public string lastCheckName;
	public float[] EnemyPosition = new float[]{-4.2f, -2.1f, 0, 2.1f, 4.2f};
	
	void Awake ()
	{
		self = this;
		player = GameObject.Find ("Player");
	}

	public void Reset ()
	{
		if (enemyArr != null) {
			enemyArr = null;
		}
		enemyArr = new GameObject[18];
		foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy")) {
			enemy.GetComponent<EnemyAI> ().isSleep = false;
			enemyArr [enemy.GetComponent<EnemyAI> ().ID] = enemy;
			enemy.transform.rotation = Quaternion.Euler (0, 0, 0);
			// ID 0 starts 20 ahead of the player and ID 17 starts 360 ahead.
			float new_z = 20 + player.transform.position.z + enemy.GetComponent<EnemyAI> ().ID * 20;
			enemy.transform.position = new Vector3 (EnemyPosition [Random.Range (0, 5)], 0, new_z);
		}
	}

	public void ResetEnemey (GameObject enemy)
	{
		enemy.GetComponent<EnemyAI> ().isSleep = false;
		enemy.transform.position = GetPosition (enemy.GetComponent<EnemyAI> ().ID);
		enemy.transform.rotation = Quaternion.Euler (0, 0, 0);
	}

	private Vector3 GetPosition (int id)
	{
		// (id + 17) % 18 is the previous ID, wrapping so that ID 0 follows ID 17. maxGap is 20 -
		// distance / 2000, never below 15, and the integer Random.Range excludes it. At distance 0
		// the gap is therefore 10..19, and from 10000 on it is 10..14.
		GameObject thisEnemy = enemyArr [(id + 17) % 18];
		int maxGap = (15 > (20 - Player.distance / 2000)) ? 15 : (20 - Player.distance / 2000);
		return new Vector3 (EnemyPosition [Random.Range (0, 5)], 0, thisEnemy.transform.position.z + Random.Range (10, maxGap));
	}

	public bool CheckCha (int index)
	{
		// Returns on the first enemy within 0.5 of the centre of lane index (1 to 5) that is more
		// than 2 but under 10 units ahead. The same enemy as last time counts again only once
		// Time.time reaches chaTime + 2.
		foreach (GameObject enemy in enemyArr) {
			if (enemy.transform.position.x < (EnemyPosition [index - 1] + 0.5f)) {
				if (enemy.transform.position.x > (EnemyPosition [index - 1] - 0.5f)) {
					if (enemy.transform.position.z - player.transform.position.z < 10) {
						if (enemy.transform.position.z > player.transform.position.z + 2) {
							if (lastCheckName != enemy.name || Time.time >= Player.self.chaTime + 2) {
								if (TriggerCheck.isTrigger == false) {
									lastCheckName = enemy.name;
									return true;
								}
							}
						}
					}
				}
			}
		}

		return false;
	}
}
