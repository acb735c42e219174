/*
 * Moves a spawned object along a random local velocity for two seconds after Start, then destroys
 * it.
 */
using UnityEngine;

public class TireTransform : MonoBehaviour {

	public float time ;
	Transform _transform;
	Vector3 vec;
	
	void Start () {
	
		_transform = transform;
		
		time = Time.time ;
		
		vec = new Vector3 (Random.Range (-80,-40),Random.Range (-15, 15),Random.Range (5, 10));
	}
	
	void Update () {
		
		if (Time.time < time + 2.0f) {
			
			_transform.Translate (vec * Time.deltaTime);
		} else {
			
			Destroy (gameObject);
		}
	}
}
