/*
 * Steers the AI car, the object named "che1", sideways while the game is in its Normal state.
 * Without a click, it sweeps that car across the road once the run passes distance 1000 and no
 * invincibility is active, but only while this component's own object is 0 to 50 units ahead of
 * the player. After a click (TriggerCheck.isClickAI), AIBackToNearTrack waits one second and
 * raises flags. ClickedAICarMoveAndRotate then picks a lane centre from the car's x and drives to
 * it. Both paths share the euler field with the turn and straighten helpers.
 */
using System.Collections;
using UnityEngine;

public class EnemyAI : MonoBehaviour
{
	public static EnemyAI self = null;
	public int ID;
	public bool isSleep;
	private Vector3 euler;
	public bool isAI;
	private GameObject _gameObject;
	private GameObject player;
	private Transform _transform;
	private bool isFirstCheck;
	private float offsetX;
	/// <summary>
	/// Set by AIBackToNearTrack and cleared once the car is within one step of a lane centre.
	/// </summary>
	public static bool isBackToNearTrack;
	public static bool backToNearCheck;
	/// <summary>
	/// The tens digit is the target lane (1 to 5, centres -4.2 to 4.2) and the ones digit the
	/// direction: 1 moves right, 2 moves left.
	/// </summary>
	public static int backToNearState;
	private float roadwide = 2.1f;
	private GameObject AICar;

	void Start ()
	{
		AICar = GameObject.Find ("che1");
		self = this;
		_gameObject = gameObject;
		player = GameObject.FindWithTag ("Player");
		_transform = AICar.transform;
		isFirstCheck = true;
	}

	private void Update ()
	{
		if (isAI && Player.gameState == Constant.State_Normal) {
			UnClickedAICarMoveAndRotate ();
			ClickedAICarMoveAndRotate ();
		}
	}

	private void UnClickedAICarMoveAndRotate ()
	{
		if (Player.powerup_invincible || TriggerCheck.isClickAI) {
			AICarRotateToNomal ();
		}
		if (Player.distance > 1000 && Player.powerup_invincible == false && TriggerCheck.isClickAI == false) {
			float ahead = _gameObject.transform.position.z - player.transform.position.z;
			if (ahead < 50 && ahead > 0) {
				// offsetX is captured once per approach and reset when the object leaves the 0 to
				// 50 window, so the sweep direction stays fixed. A car right of or level with the
				// player sweeps left toward -2 * roadwide, otherwise right.
				if (isFirstCheck) {
					isFirstCheck = false;
					offsetX = _transform.position.x - player.transform.position.x;
				}

				if ((_transform.position.x > -2 * roadwide) && offsetX >= 0) {
					AICarLeftMove (345, 2f);
				} else if ((_transform.position.x < 2 * roadwide) && offsetX < 0) {
					AICarRightMove (15, 2f);
				}

				//边缘
				if ((_transform.position.x >= 2 * roadwide) || (_transform.position.x <= -2 * roadwide)) {
					AICarRotateToNomal ();
				}
			} else {
				isFirstCheck = true;
				AICarRotateToNomal ();
			}
		}
		
	}

	private void ClickedAICarMoveAndRotate ()
	{
		if (TriggerCheck.isClickAI) {
			if (isBackToNearTrack) {
				if (backToNearCheck == true) {
					// Cleared at once so the target is chosen from x on the first frame only. For
					// example, x = -3.5 falls in (-3.9, -3.15] and gives 12, moving left to -4.2,
					// while x = -2.7 gives 21, moving right to -2.1. An x within 0.3 of a centre
					// matches no band and leaves backToNearState unchanged.
					backToNearCheck = false;
					float p_x = AICar.transform.position.x;
					if (p_x < -4.5f) {
						backToNearState = 11;
					} else if (p_x > -3.9f && p_x <= -3.15f) {
						backToNearState = 12;
					} else if (p_x > -3.15f && p_x < -2.4f) {
						backToNearState = 21;
					} else if (p_x > -1.8f && p_x <= -1.05f) {
						backToNearState = 22;
					} else if (p_x > -1.05f && p_x < -0.3f) {
						backToNearState = 31;
					} else if (p_x > 0.3f && p_x <= 1.05f) {
						backToNearState = 32;
					} else if (p_x > 1.05f && p_x < 1.8f) {
						backToNearState = 41;
					} else if (p_x > 2.4f && p_x <= 3.15f) {
						backToNearState = 42;
					} else if (p_x > 3.15f && p_x < 3.9f) {
						backToNearState = 51;
					} else if (p_x > 4.5f) {
						backToNearState = 52;
					}

				}

				if (backToNearState == 11) {
					if (AICar.transform.position.x < -4.2f) {
						AICarRightMove (10, 1.5f);
					}
				}
				if (backToNearState == 12) {
					if (AICar.transform.position.x > -4.2f) {
						AICarLeftMove (350, 1.5f);
					}
				}
				if (backToNearState == 21) {
					if (AICar.transform.position.x < -2.1f) {
						AICarRightMove (10, 1.5f);
					}
				}
				if (backToNearState == 22) {
					if (AICar.transform.position.x > -2.1f) {
						AICarLeftMove (350, 1.5f);
					}
				}
				if (backToNearState == 31) {
					if (AICar.transform.position.x < 0) {
						AICarRightMove (10, 1.5f);
					}
				}
				if (backToNearState == 32) {
					if (AICar.transform.position.x > 0) {
						AICarLeftMove (350, 1.5f);
					}
				}
				if (backToNearState == 41) {
					if (AICar.transform.position.x < 2.1f) {
						AICarRightMove (10, 1.5f);
					}
				}
				if (backToNearState == 42) {
					if (AICar.transform.position.x > 2.1f) {
						AICarLeftMove (350, 1.5f);
					}
				}
				if (backToNearState == 51) {
					if (AICar.transform.position.x < 4.2f) {
						AICarRightMove (10, 1.5f);
					}
				}
				if (backToNearState == 52) {
					if (AICar.transform.position.x > 4.2f) {
						AICarLeftMove (350, 1.5f);
					}
				}
				// Snapping back ends once x is within one step (1.5 per second) of any lane centre:
				// -4.2, -2.1, 0, 2.1 or 4.2; a step can pass the centre.
				if ((((Mathf.Abs (AICar.transform.position.x - -4.2f) <= Time.deltaTime * 1.5f || Mathf.Abs (AICar.transform.position.x - -2.1f) <= Time.deltaTime * 1.5f) || (Mathf.Abs (AICar.transform.position.x) <= Time.deltaTime * 1.5f || Mathf.Abs (AICar.transform.position.x - 2.1f) <= Time.deltaTime * 1.5f)) || Mathf.Abs (AICar.transform.position.x - 4.2f) <= Time.deltaTime * 1.5f)) {
					isBackToNearTrack = false;
					backToNearState = 0;
				}
				
			} else {
				AICarRotateToNomal ();
			}
		}
		
	}


	/// <summary>
	/// Subtracts 5 from the yaw, and C# % keeps the sign, so from 0 the yaw becomes -5, which is at
	/// most 345 and snaps to 345. The car then moves left by speed units per second.
	/// </summary>
	private void AICarLeftMove (int angle, float speed)
	{
		//车辆左移
		euler = AICar.transform.localEulerAngles;
		euler.y = (euler.y - 5) % 360;
		if (euler.y <= angle)
			euler.y = angle;
		AICar.transform.localEulerAngles = euler;
		AICar.transform.position = new Vector3 (AICar.transform.position.x - (Time.deltaTime * speed * 1), AICar.transform.position.y, AICar.transform.position.z);
	}

	/// <summary>
	/// From 0 the yaw rises to 5, then 10, then clamps at angle (for example 15). From 345 it
	/// becomes 350, which is at least 15, so it snaps straight to 15.
	/// </summary>
	private void AICarRightMove (int angle, float speed)
	{
		euler = AICar.transform.localEulerAngles;
		euler.y = (euler.y + 5) % 360;
		if (euler.y >= angle)
			euler.y = angle;
		AICar.transform.localEulerAngles = euler;
		AICar.transform.position = new Vector3 (AICar.transform.position.x + (Time.deltaTime * speed * 1), AICar.transform.position.y, AICar.transform.position.z);
	}

	/// <summary>
	/// Each of the 100 steps keeps 98% of the yaw's distance from 0 or 360, so one call removes
	/// about 87% of it; 15 becomes about 2. It works from the cached euler, not the car's current
	/// angles.
	/// </summary>
	private void AICarRotateToNomal ()
	{
		if (euler.y <= 15) {
			for (int i = 0; i < 100; i++) {
				euler.y += (0 - euler.y) * 0.02f;
				_transform.localEulerAngles = euler;
			}
		}
		if (euler.y >= 345) {
			for (int i = 0; i < 100; i++) {
				euler.y += (360 - euler.y) * 0.02f;
				_transform.localEulerAngles = euler;
			}
		}
	}

	/// <summary>
	/// After one second this arms the snap-back, and backToNearCheck makes the next Update choose a
	/// target lane once.
	/// </summary>
	public IEnumerator AIBackToNearTrack ()
	{
		yield return new WaitForSeconds (1f);
		isBackToNearTrack = true;
		backToNearCheck = true;
	}

}
