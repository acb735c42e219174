using UnityEngine;

public class Che : MonoBehaviour {

	// Update is called once per frame
	void Update () {

			// The turn is per frame, so spin speed scales with frame rate.
			transform.Rotate (0, 0, 0.5f);
	}

}
