/*
 * Slides this object 0.05 units toward negative z every frame while reward mode is on.
 */
using UnityEngine;

public class CloudMove : MonoBehaviour {

	Transform _transform;

	void Start () {
		_transform = this.gameObject.transform;
	}

	void Update () {
		if(Player.IsReward){
			_transform.position -= Vector3.forward * 0.05f;
		}
	}
}
