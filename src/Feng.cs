/*
 * Hides its object once the player's speed ratio drops to dMaxSpeed or below.
 */
using UnityEngine;

public class Feng : MonoBehaviour
{
	void Update ()
	{
		if (Player.self.GetRatio () <= Player.self.dMaxSpeed) {
			gameObject.SetActive (false);
		}
	}
}
