/*
 * Makes a pickup sway in yaw between about 210 and 250 degrees and drift along z, scaled by the
 * player's speed ratio; it freezes while paused, after game over, or at zero life.
 */
using UnityEngine;

public class ItemInit : MonoBehaviour {

	private Transform _transform;
	private float angleY = 0;
	private float step;
	private float angleX = 270;
	private float speed = 20;
	// Use this for initialization
	void Start () {
		_transform = transform;
		step = Time.deltaTime * 60;
	}
	
	// Update is called once per frame
	void Update () {
		if(Player.gameState != Constant.State_Pause && Player.gameState != Constant.State_Gameover && Player.life > 0){
			//创建超级跑鞋随机角度
			angleY += step;
			// Crossing either bound reverses the step, so the yaw swings back and forth; one step
			// can overshoot a bound before it turns.
			if(angleY > 250){
				step = -(Time.deltaTime * 60);
			}
			if(angleY < 210){
				step = Time.deltaTime * 60;
			}
			_transform.rotation = Quaternion.Euler(angleX,angleY,0);
			// Example: a ratio of 1 moves the item 20 × 0.02 = 0.4 units per frame.
			_transform.position = new Vector3(_transform.position.x,_transform.position.y,_transform.position.z + speed*0.02f*Player.self.GetRatio());
		}
	}
}
