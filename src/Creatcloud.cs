/*
 * Shows and scrolls eight cloud objects only during reward mode. Start parks every cloud 7 units
 * behind its parent and hides it. On the first frame that Player.IsReward is true, init tilts this
 * object, shows the clouds and spreads them 15 or 30 units ahead. On each later frame, any cloud
 * whose local z is below -2.5 is wrapped back to 30 ahead. When the flag clears, recover undoes
 * this once.
 */
using UnityEngine;

public class Creatcloud : MonoBehaviour {

	Transform _transform;
	private GameObject player;
	private GameObject _gameObject;
	public GameObject cloud1;
	public GameObject cloud2;
	public GameObject cloud3;
	public GameObject cloud4;
	public GameObject cloud5;
	public GameObject cloud6;
	public GameObject cloud7;
	public GameObject cloud8;
	/// <summary>
	/// True while the reward layout is applied, so init and recover each run once per switch of
	/// Player.IsReward instead of every frame.
	/// </summary>
	bool IsInit = false;

	void Start () {
		_transform = this.gameObject.transform;
		_gameObject = this.gameObject;
		player = GameObject.Find("Player");
		// Parking spot: x of -4, 4, -12 or 12, slightly below the parent, 7 units behind it;
		// recover restores these same offsets.
		cloud1.transform.position = cloud1.transform.parent.position + new Vector3(-4,-0.5f,-7);
		cloud2.transform.position = cloud2.transform.parent.position + new Vector3(4,-0.5f,-7);
		cloud3.transform.position = cloud3.transform.parent.position + new Vector3(-4,-0.5f,-7);
		cloud4.transform.position = cloud4.transform.parent.position + new Vector3(4,-0.5f,-7);
		cloud5.transform.position = cloud5.transform.parent.position + new Vector3(-12,-1,-7);
		cloud6.transform.position = cloud6.transform.parent.position + new Vector3(-12,-1,-7);
		cloud7.transform.position = cloud7.transform.parent.position + new Vector3(12,-1,-7);
		cloud8.transform.position = cloud8.transform.parent.position + new Vector3(12,-1,-7);
		
		// Clouds stay hidden until reward mode begins; their positions can still be written while
		// hidden.
		SetCloudActive(false);
		Debug.Log("_transform.position.z:" + _transform.position.z);
	}

	void Update () {
		if(Player.IsReward){
			init();
			// Example: a cloud scrolled to local z -3 jumps to 30, so each cloud cycles over about
			// 32.5 units. The check reads local z while the write uses the parent's world
			// position, and these agree only when the parent is not rotated or scaled.
			if(cloud1.transform.localPosition.z < -2.5f){
				cloud1.transform.position = cloud1.transform.parent.position + new Vector3(-4,-0.5f,30);
			}
			if(cloud2.transform.localPosition.z < -2.5f){
				cloud2.transform.position = cloud2.transform.parent.position + new Vector3(4,-0.5f,30);
			}
			if(cloud3.transform.localPosition.z < -2.5f){
				cloud3.transform.position = cloud3.transform.parent.position + new Vector3(-4,-0.5f,30);
			}
			if(cloud4.transform.localPosition.z < -2.5f){
				cloud4.transform.position = cloud4.transform.parent.position + new Vector3(4,-0.5f,30);
			}
			if(cloud5.transform.localPosition.z < -2.5f){
				cloud5.transform.position = cloud5.transform.parent.position + new Vector3(-12,-1,30);
			}
			if(cloud6.transform.localPosition.z < -2.5f){
				cloud6.transform.position = cloud6.transform.parent.position + new Vector3(-12,-1,30);
			}
			if(cloud7.transform.localPosition.z < -2.5f){
				cloud7.transform.position = cloud7.transform.parent.position + new Vector3(12,-1,30);
			}
			if(cloud8.transform.localPosition.z < -2.5f){
				cloud8.transform.position = cloud8.transform.parent.position + new Vector3(12,-1,30);
			}

		}else{
			recover();
		}
	}

	void init(){
		if(!IsInit){
			IsInit = true;
			// Quaternion.Lerp clamps t to 0..1, so t of 15 sets the 20-degree tilt at once rather
			// than easing toward it.
			_transform.rotation = Quaternion.Lerp(_transform.rotation, Quaternion.Euler(20f, 0, 0),15f);
			SetCloudActive(true);
			// Clouds 1, 2, 5 and 7 start 15 ahead and the others 30 ahead, so they arrive in
			// staggered waves.
			cloud1.transform.position = cloud1.transform.parent.position + new Vector3(-4,-0.5f,15);
			cloud2.transform.position = cloud2.transform.parent.position + new Vector3(4,-0.5f,15);
			cloud3.transform.position = cloud3.transform.parent.position + new Vector3(-4,-0.5f,30);
			cloud4.transform.position = cloud4.transform.parent.position + new Vector3(4,-0.5f,30);
			cloud5.transform.position = cloud5.transform.parent.position + new Vector3(-12,-1,15);
			cloud6.transform.position = cloud6.transform.parent.position + new Vector3(-12,-1,30);
			cloud7.transform.position = cloud7.transform.parent.position + new Vector3(12,-1,15);
			cloud8.transform.position = cloud8.transform.parent.position + new Vector3(12,-1,30);

		}
	}

	void recover(){
		if(IsInit){
			IsInit = false;
			// As in init, the clamped Lerp snaps straight to the 35-degree tilt.
			_transform.rotation = Quaternion.Lerp(_transform.rotation, Quaternion.Euler(35f, 0, 0),15f);
			SetCloudActive(false);
			cloud1.transform.position = cloud1.transform.parent.position + new Vector3(-4,-0.5f,-7);
			cloud2.transform.position = cloud2.transform.parent.position + new Vector3(4,-0.5f,-7);
			cloud3.transform.position = cloud3.transform.parent.position + new Vector3(-4,-0.5f,-7);
			cloud4.transform.position = cloud4.transform.parent.position + new Vector3(4,-0.5f,-7);
			cloud5.transform.position = cloud5.transform.parent.position + new Vector3(-12,-1,-7);
			cloud6.transform.position = cloud6.transform.parent.position + new Vector3(-12,-1,-7);
			cloud7.transform.position = cloud7.transform.parent.position + new Vector3(12,-1,-7);
			cloud8.transform.position = cloud8.transform.parent.position + new Vector3(12,-1,-7);
		}
	}

	void SetCloudActive(bool active){
		cloud1.SetActive(active);
		cloud2.SetActive(active);
		cloud3.SetActive(active);
		cloud4.SetActive(active);
		cloud5.SetActive(active);
		cloud6.SetActive(active);
		cloud7.SetActive(active);
		cloud8.SetActive(active);
	}
}
