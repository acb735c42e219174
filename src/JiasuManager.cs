/*
 * When JiasuStart is called, scatters carNum random collider prefabs across the five lanes ahead
 * of _taget. Placement rules out two spawned objects, or a spawned object and an EnemyManager
 * enemy, sharing a lane within 10 units of z. JiasuEnd reads the array JiasuStart fills, so it
 * must come afterwards and be started as a coroutine. It then sends every object flying and
 * destroys them one second later.
 */
using UnityEngine;
using System.Collections;

public class JiasuManager : MonoBehaviour {
	public static JiasuManager self;
	public GameObject _taget;
	public GameObject[] jiasucollider;
	public GameObject[] _jiasucollider;
	public GameObject boom;
	private GameObject __boom;
	public int carNum = 15;
	void Awake () {
		self = this;
	}
	//超级跑鞋出发
	private static float[] EnemyPosition = {-4.2f,-2.1f,0,2.1f,4.2f};
	public void JiasuStart(){
		// A new array on every call; objects from an earlier call are not destroyed here.
		_jiasucollider = new GameObject[carNum];
		for(int i = 0;i<carNum;i++){
			int prefabIndex = Random.Range(0,jiasucollider.Length);
			_jiasucollider[i] = (GameObject)Instantiate(jiasucollider[prefabIndex], Vector3.zero, Quaternion.Euler(0, 0, 0));
			// Objects are placed one at a time, so each spot is checked only against those already
			// placed, since later slots are still null.
			_jiasucollider[i].transform.position = getSinglePostion(i);
		}
	}

	private Vector3 getSinglePostion(int index){
		// Random lane, the target's height, and 50 to 149 units ahead, because the integer Range
		// excludes 150.
		Vector3 pos = new Vector3(EnemyPosition[Random.Range(0,5)],_taget.transform.position.y,_taget.transform.position.z+Random.Range(50,150));
		for(int i = 0;i<_jiasucollider.Length;i++){
			if(_jiasucollider[i] == null)
				continue;
			if(i == index)
				continue;
			if(_jiasucollider[i].transform.position.x == pos.x){
				if(Mathf.Abs(_jiasucollider[i].transform.position.z - pos.z) < 10){
					// On a clash, a new spot is drawn by recursion, replaces pos, and the scan
					// carries on from the current entry.
					pos = getSinglePostion(index);
				}
			}
		}
		foreach(var enemy in EnemyManager.enemyArr){
			// Enemies are matched to a lane within 0.5 in x, while spawned objects need an exact x
			// match.
			if(Mathf.Abs(enemy.transform.position.x - pos.x) < 0.5f){
				if(Mathf.Abs(enemy.transform.position.z - pos.z) < 10){
					pos = getSinglePostion(index);
				}
			}
		}
		return pos;
	}
	//爆炸消失
	public IEnumerator JiasuEnd(){
		if(_jiasucollider.Length > 0){
		SoundsManager.self.PlayBoom();
		__boom = (GameObject)Instantiate(boom,_taget.transform.position,Quaternion.identity);
		// Parented to the target so the blast follows it until it is destroyed below.
		__boom.transform.parent = _taget.transform;
		}
		for(int i = 0;i<_jiasucollider.Length;i++){
			Instantiate(TriggerCheck.self.Tire1,_jiasucollider[i].transform.position + new Vector3(0,0.5f,0), Quaternion.Euler(270,90, 0));
			StartCoroutine(TriggerCheck.self.FlyAwayAnimation(_taget,_jiasucollider[i]));
		}
		// The objects live one more second so the fly-away coroutines can play before Destroy
		// removes them.
		yield return new WaitForSeconds(1);
		for(int i = 0;i<_jiasucollider.Length;i++){
			Destroy(_jiasucollider[i]);
		}
		if(__boom != null)
		Destroy(__boom);
	}
}
