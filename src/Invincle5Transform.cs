/*
 * Moves its object forward each frame by the same PLAYER_SPEED * 0.02 * GetRatio() step the player
 * car uses, so the two keep pace.
 */
using UnityEngine;

public class Invincle5Transform : MonoBehaviour
{

	private Transform _transform;	 //なぜかキャッシュ

	void Start ()
	{
		_transform = transform;
	}

	// Update is called once per frame
	void Update ()
	{
		
		_transform.position = new Vector3(_transform.position.x, _transform.position.y, _transform.position.z + Constant.PLAYER_SPEED * 0.02f * Player.self.GetRatio());
	}
}
