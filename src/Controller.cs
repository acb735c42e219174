/*
 * Drives the player's car each frame. Update runs MoveAndRotate, which pushes the car forward
 * along z, reads keys and on-screen presses through KeyCodeControl and steers across five lanes.
 * It then runs SetStateOfCollideSidesOfCar1 for the edge-spark flags and do_jump3 to advance any
 * jump. KeyCodeControl and MoveAndRotate share buttonState (0 none, 1 left held, 2 right held, 3
 * both) and the moveLeft/moveRight flags, which finish a lane change after release. Each lane
 * crossing while steering starts a coroutine that asks EnemyManager.CheckCha about the lane just
 * left and may grant NearMissBonus.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class Controller : MonoBehaviour
{
	private Transform _transform;
	public static Controller self = null;
	/// <summary>
	/// buttonState as it was before this KeyCodeControl call; the transition taken depends on it.
	/// </summary>
	public static int preButtonState;
	public static int buttonState;
	/// <summary>
	/// Set on release or when both sides are pressed; MoveAndRotate slides the car to the centre of
	/// lane track and then clears it.
	/// </summary>
	public static bool moveLeft;
	public static bool moveRight;
	/// <summary>
	/// The track value before this frame's steering, compared afterwards to detect a lane crossing.
	/// </summary>
	private int preTrack;
	private float moveOfPress;
	public GameObject chaoCheSparks;
	private GameObject sparks;
	public static GameObject player;
	private Vector3 euler;
	private float jumpY;
	/// <summary>
	/// 5 means a jump is running; any other value means the car is grounded.
	/// </summary>
	private int curstate;
	private int jumptime;
	public float carY;
	//物理学运动参数
	private float m_X; //位置x
	
	/// <summary>
	/// m_Y is a jump counter, not the car's height: it starts at 0 when J is pressed, and the jump
	/// ends once it drops back to 0 or below.
	/// </summary>
	private float m_Y; //位置y
	
	private float m_vX; //速度x
	
	private float m_vY; //速度y
	
	private float m_aY; //加速度y
	
	//车辆道路之间宽度
	public  float roadWide = 2.1f;
	//当前赛车道
	public  int track = 3;

	void Start ()
	{
		preButtonState = 0;
		buttonState = 0;
		moveLeft = false;
		moveRight = false;
		moveOfPress = 7.0f;
		self = this;
		_transform = transform;
		player = this.gameObject;
		Debug.Log("jumpY0:"+jumpY);
		carY=_transform.position.y;
		// The jump peak is 1.5 above the height the car has at start.
		jumpY =carY+ 1.5f;
	}

	void Update ()
	{
		// Order matters: MoveAndRotate keeps the current height while curstate is 5 and may start
		// a jump through KeyCodeControl, and do_jump3 then moves the car from that height.
		MoveAndRotate ();
		SetStateOfCollideSidesOfCar1 ();
		do_jump3 ();
	}
	void do_jump(){
		if (curstate == 5) {

			if (jumptime < 20) {
				jumptime++;
				_transform.rotation = Quaternion.Lerp (_transform.rotation, Quaternion.Euler (-20, 0, 0), 0.1f);
				_transform.position = Vector3.Lerp (_transform.position, new Vector3 (_transform.position.x, jumpY, _transform.position.z), 0.1f);

						} else if (jumptime < 50) {
				jumptime++;
				_transform.rotation = Quaternion.Lerp (_transform.rotation, Quaternion.Euler (0, 0, 0), 0.5f);
				_transform.position = Vector3.Lerp (_transform.position, new Vector3 (_transform.position.x, 0, _transform.position.z), 0.05f);

			} else {
				jumptime = 0;
				curstate = 0;
			}
		}
	}
	/// <summary>
	/// Velocity starts at 0.15 and loses 0.006 per frame, so it stays positive for 24 frames and
	/// m_Y returns to 0 after about 49. While rising, the car is lerped toward jumpY with t equal
	/// to the velocity and tilted nose-up. While falling, it is lerped toward 0 with t of 1.5 times
	/// the downward speed, about 0.22 near landing.
	/// </summary>
	void do_jump3(){
		if (curstate == 5) {
			
			carY=_transform.position.y;
			m_vY += m_aY;
			m_Y += m_vY;
			if(m_vY>0){
				Debug.Log ("11111111m_vY:" + m_vY);
					_transform.rotation = Quaternion.Lerp (_transform.rotation, Quaternion.Euler (-20, -5, -8), 0.8f);
				_transform.position = Vector3.Lerp (_transform.position, new Vector3 (_transform.position.x, jumpY, _transform.position.z), m_vY);

			}else{
				Debug.Log ("12222222m_vY:" + m_vY);
					_transform.rotation = Quaternion.Lerp (_transform.rotation, Quaternion.Euler (0, 0, 0), 0.5f);
					_transform.position = Vector3.Lerp (_transform.position, new Vector3 (_transform.position.x, 0, _transform.position.z),-( 3* m_vY/2));
			}

			// Landing snaps the height to exactly 0 and clears the jump state so that J can start
			// another jump.
			if (m_Y <= 0) {
				_transform.position = new Vector3(this.transform.position.x,0,this.transform.position.z);
				curstate = 0;
				jumptime=0;
			}
		}
	}
	void do_jump2(){
		if (curstate == 5) {
		
			if (jumptime < 10) {
				jumptime++;
				m_vY += m_aY;
				m_Y += m_vY;
				_transform.position = Vector3.Lerp (_transform.position, new Vector3 (_transform.position.x, jumpY, _transform.position.z), m_vY);

			} else if (jumptime < 30) {
				jumptime++;
				m_vY += m_aY;
				m_Y += m_vY;
				_transform.position = Vector3.Lerp (_transform.position, new Vector3 (_transform.position.x, 0, _transform.position.z), m_vY);

			} else {
				_transform.position = new Vector3(this.transform.position.x,0,this.transform.position.z);
			curstate = 0;
			jumptime=0;
			}
		}
	}
	private void MoveAndRotate ()
	{
		// Forward travel is PLAYER_SPEED * 0.02 * GetRatio() per Update call and is not scaled by
		// Time.deltaTime; the steering below skips only the game-over state.
		if (Player.gameState != Constant.State_Pause && Player.gameState != Constant.State_Gameover) {
			SoundsManager.self.PlayFadongjiSound (gameObject);
			float height;
			if (Player.IsReward) {
				height = Player.rewardY;
			} else {
				height = curstate == 5 ? _transform.position.y : 0;
			}
			// Height is pinned each frame to rewardY, or to 0 unless a jump is running; do_jump3
			// then moves the jump on from the height it left.
			_transform.position = new Vector3 (_transform.position.x, height, _transform.position.z + Constant.PLAYER_SPEED * 0.02f * Player.self.GetRatio ());
		} else {
			SoundsManager.self.StopFadongjiSound (gameObject);
		}
		KeyCodeControl ();
		if (Player.gameState != Constant.State_Gameover) {
			preTrack = track;
			if (buttonState == 1) {
				euler = _transform.localEulerAngles;
				euler.y = (euler.y - 5) % 360;
				euler.y = 345;
				_transform.localEulerAngles = euler;
				if (_transform.position.x > -2 * roadWide) {
					// Lateral speed is moveOfPress (7) times GetRatio() clamped to 0.8..1.2. For
					// example, a ratio of 1.5 gives 7 * 1.2 = 8.4 units per second. Movement stops
					// at the left edge, -2 * roadWide.
					_transform.Translate (Vector3.left * Time.deltaTime * moveOfPress * (Player.self.GetRatio () <= .8f ? .8f : Player.self.GetRatio () < 1.2f ? Player.self.GetRatio () : 1.2f ));
				}
				// track becomes the lane whose centre the car settles on after release, the next
				// centre at or left of x. For example, x = -1.0 gives track 2 (centre -2.1).
				if (_transform.position.x < -roadWide) {
					track = 1;
				} else if (_transform.position.x < 0) {
					track = 2;
				} else if (_transform.position.x < roadWide) {
					track = 3;
				} else if (_transform.position.x < 2 * roadWide) {
					track = 4;
				}
				// A near-miss check starts only when the lane changes, once per crossing.
				if (preTrack != track) {
					StartCoroutine (LeftCheckCha ());
				}
			}

			if (buttonState == 2) {
				euler = _transform.localEulerAngles;
				euler.y = (euler.y + 5) % 360;
				euler.y = 15;
				_transform.localEulerAngles = euler;
				if (_transform.position.x < 2 * roadWide) {
					_transform.Translate (Vector3.right * Time.deltaTime * moveOfPress * (Player.self.GetRatio () <= .8f ? .8f : Player.self.GetRatio () < 1.2f ? Player.self.GetRatio () : 1.2f ));
				}
				// Mirror of the left case: track becomes the next centre at or right of x, so x =
				// 1.0 gives track 4 (centre 2.1).
				if (_transform.position.x > roadWide) {
					track = 5;
				} else if (_transform.position.x > 0) {
					track = 4;
				} else if (_transform.position.x > -roadWide) {
					track = 3;
				} else if (_transform.position.x > -2 * roadWide) {
					track = 2;
				}
				if (preTrack != track) {
					StartCoroutine (RightCheckCha ());
				}
			}


			// After a release (0) or with both sides held (3), moveLeft/moveRight carry the car to
			// the centre of lane track at a speed clamped to 0.8..1. Each flag clears on the first
			// frame x has reached or passed that centre.
			if (buttonState == 0 || buttonState == 3) {
				if (moveLeft) {
					if (_transform.position.x > (track - 3) * roadWide) {
						_transform.Translate (Vector3.left * Time.deltaTime * moveOfPress * (Player.self.GetRatio () <= .8f ? .8f : Player.self.GetRatio () < 1f ? Player.self.GetRatio () : 1f ));
					} else {
						moveLeft = false;
					}
				}
				if (moveRight) {
					if (_transform.position.x < (track - 3) * roadWide) {
						_transform.Translate (Vector3.right * Time.deltaTime * moveOfPress * (Player.self.GetRatio () <= .8f ? .8f : Player.self.GetRatio () < 1f ? Player.self.GetRatio () : 1f ));
					} else {
						moveRight = false;
					}
				}
			}

			// Eases the yaw back toward straight. Each of the 100 steps keeps 99.5% of the angle's
			// distance from 0 (or 360), so one frame removes about 39% of it; 15 becomes about
			// 9.1.
			if (buttonState == 0 || buttonState == 3) {
				if (euler.y <= 15) {
					for (int i = 0; i < 100; i++) {
						euler.y += (0 - euler.y) * 0.005f;
						_transform.localEulerAngles = euler;
					}
				}
				if (euler.y >= 345) {
					for (int i = 0; i < 100; i++) {
						euler.y += (360 - euler.y) * 0.005f;
						_transform.localEulerAngles = euler;
					}
				}
			}
	}
}
/// <summary>
/// State machine over buttonState that runs only in the Normal state. Each branch reads the
/// previous state and the J, A and D key edges or the MainGameUI press/release flags. It sets the
/// CarEffects turn lights and chooses free steering (1, 2) or settling into a lane (0, 3). The
/// early returns give a simultaneous release and opposite press priority over the single-key cases
/// below.
/// </summary>
private void KeyCodeControl ()
{
if (Player.gameState == Constant.State_Normal) {
	preButtonState = buttonState;
	// J starts a jump only when none is running: the counter is reset to 0 with upward velocity
	// 0.15 and gravity -0.006 per frame.
	if (Input.GetKeyDown (KeyCode.J) && curstate !=5) {

		curstate = 5;
		jumptime=0;
		m_Y=0;
		m_aY= -0.006f;
		m_vY = 0.15f;
	}

	if (preButtonState == 0) {
		if (Input.GetKeyDown (KeyCode.A) || MainGameUI.leftPress) {
			if (Input.GetKeyDown (KeyCode.D) || MainGameUI.rightPress) {
				buttonState = 3;
				CarEffects.isLeftLights = false;
				CarEffects.isRightLights = false;
				// Pressing both sides at once settles toward the current lane centre: right if the
				// car is left of it, otherwise left.
				if (_transform.position.x < (track - 3) * roadWide) {
					moveLeft = false;
					moveRight = true;
				} else {
					moveLeft = true;
					moveRight = false;
				}
				return;
			}
		}

		if (Input.GetKeyDown (KeyCode.A) || MainGameUI.leftPress) {
			CarEffects.isLeftLights = true;
			CarEffects.isRightLights = false;
			buttonState = 1;
			moveLeft = false;
			moveRight = false;
			
		} else if (Input.GetKeyDown (KeyCode.D) || MainGameUI.rightPress) {
			CarEffects.isLeftLights = false;
			CarEffects.isRightLights = true;
			buttonState = 2;
			moveLeft = false;
			moveRight = false;
		}
	} else if (preButtonState == 1) {
		if (Input.GetKeyUp (KeyCode.A) || MainGameUI.leftRelease) {
			if (Input.GetKeyDown (KeyCode.D) || MainGameUI.rightPress) {
				CarEffects.isLeftLights = false;
				CarEffects.isRightLights = true;
				buttonState = 2;
				moveLeft = false;
				moveRight = false;
				return;
			}
		}
		
		if (Input.GetKeyUp (KeyCode.A) || MainGameUI.leftRelease) {
			CarEffects.isLeftLights = false;
			CarEffects.isRightLights = false;
			buttonState = 0;
			// Releasing left hands over to settling: moveLeft carries the car on to the centre of
			// track, which left steering already set to the lane on the left.
			moveLeft = true;
			moveRight = false;
		} else if (Input.GetKeyDown (KeyCode.D) || MainGameUI.rightPress) {
			CarEffects.isLeftLights = false;
			CarEffects.isRightLights = false;
			buttonState = 3;
			moveLeft = true;
			moveRight = false;
			
		}

	} else if (preButtonState == 2) {
		if (Input.GetKeyUp (KeyCode.D) || MainGameUI.rightRelease) {
			if (Input.GetKeyDown (KeyCode.A) || MainGameUI.leftPress) {
				CarEffects.isLeftLights = true;
				CarEffects.isRightLights = false;
				buttonState = 1;
				moveLeft = false;
				moveRight = false;
				return;
			}
		}
		
		if (Input.GetKeyUp (KeyCode.D) || MainGameUI.rightRelease) {
			CarEffects.isLeftLights = false;
			CarEffects.isRightLights = false;
			buttonState = 0;
			moveLeft = false;
			moveRight = true;
		} else if (Input.GetKeyDown (KeyCode.A) || MainGameUI.leftPress) {
			CarEffects.isLeftLights = false;
			CarEffects.isRightLights = false;
			buttonState = 3;
			moveLeft = false;
			moveRight = true;
		}
		
	} else if (preButtonState == 3) {
		if (Input.GetKeyUp (KeyCode.A) || MainGameUI.leftRelease) {
			if (Input.GetKeyUp (KeyCode.D) || MainGameUI.rightRelease) {
				CarEffects.isLeftLights = false;
				CarEffects.isRightLights = false;
				buttonState = 0;
				if (_transform.position.x < (track - 3) * roadWide) {
					moveLeft = false;
					moveRight = true;
				} else {
					moveLeft = true;
					moveRight = false;
				}
				return;
			}
		}
		
		// From state 3, releasing one side leaves the other held, so the state becomes 2 or 1 with
		// that side's light on.
		if (Input.GetKeyUp (KeyCode.A) || MainGameUI.leftRelease) {
			CarEffects.isLeftLights = false;
			CarEffects.isRightLights = true;
			buttonState = 2;
			moveLeft = false;
			moveRight = false;
		} else if (Input.GetKeyUp (KeyCode.D) || MainGameUI.rightRelease) {
			CarEffects.isLeftLights = true;
			CarEffects.isRightLights = false;
			buttonState = 1;
			moveLeft = false;
			moveRight = false;
		}
		
	}
}
}
/// <summary>
/// After a crossing to the left, track + 1 is the lane just left. Left steering sets track only to
/// 1..4, so the index stays within CheckCha's lanes 1 to 5. If an enemy was there, the coroutine
/// waits 0.2 s. It grants the bonus only if no trigger contact happened and chaTime is below 0.2;
/// NearMissBonus itself sets chaTime to 0.8.
/// </summary>
IEnumerator LeftCheckCha ()
{
if (EnemyManager.self.CheckCha (track + 1)) {
	yield return new WaitForSeconds (0.2f);
	if (TriggerCheck.isTrigger == false && Player.self.chaTime < 0.2f) {
		NearMissBonus ();
	}
}
}
/// <summary>
/// Spawns chaoCheSparks 0.2 up and 1.8 behind the enemy recorded in lastCheckName, looked up by
/// object name, and counts the near miss in chaState.
/// </summary>
void NearMissBonus ()
{
SoundsManager.self.PlayHaha ();
Player.self.chaSpeedUp = true;
sparks = (GameObject)Instantiate (chaoCheSparks);
sparks.transform.localPosition = GameObject.Find (EnemyManager.self.lastCheckName).transform.position + new Vector3 (0, 0.2f, -1.8f);
sparks.transform.localRotation = Quaternion.identity;
// localPosition was set while the sparks had no parent, so it acts as a world position, and
// assigning parent keeps that world position while making the sparks follow the player.
sparks.transform.parent = player.transform;
Player.self.chaState++;
Player.self.chaLinkTime = 2f;
Player.self.chaTime = 0.8f;
}
/// <summary>
/// Mirror for right turns: track - 1 is the lane just left, and right steering sets track only to
/// 2..5.
/// </summary>
IEnumerator RightCheckCha ()
{
if (EnemyManager.self.CheckCha (track - 1)) {
	yield return new WaitForSeconds (0.2f);
	if (TriggerCheck.isTrigger == false && Player.self.chaTime < 0.2f) {
		NearMissBonus ();
	}
}
}
/// <summary>
/// Sparks on a side show only while that side is held and the car is within 0.2 of that edge, below
/// -4.0 or above 4.0 with roadWide 2.1; every other case clears the flag each frame.
/// </summary>
void  SetStateOfCollideSidesOfCar1 ()
{
if (buttonState == 1) {
if (_transform.position.x < -2 * roadWide + 0.2f) {
	CarEffects.self.isSparksLeft = true;
} else {
	CarEffects.self.isSparksLeft = false;
}
} else {
CarEffects.self.isSparksLeft = false;
}
if (buttonState == 2) {
if (_transform.position.x > 2 * roadWide - 0.2f) {
CarEffects.self.isSparksRight = true;
} else {
CarEffects.self.isSparksRight = false;
}
} else {
CarEffects.self.isSparksRight = false;
}
}
}
