/*
 * While the magnet power-up is on, pulls each object with this script toward the player whenever
 * it is 0 to 20 units ahead in z.
 */
using UnityEngine;

public class PowerupMegnet : MonoBehaviour {

	void Update () {

        if (Player.powerup_megnet)
        {
            GameObject player = GameObject.FindWithTag("Player");
            float distance = this.gameObject.transform.position.z - player.transform.position.z;
            if (distance < 20 && distance > 0)
            {
                // Each frame closes 30% of the x gap and 20% of the z gap; example: an object 10
                // ahead ends up 8 ahead.
                this.gameObject.transform.position = new Vector3(this.gameObject.transform.position.x - (this.gameObject.transform.position.x - player.transform.position.x) * 0.3f, this.gameObject.transform.position.y, this.gameObject.transform.position.z - (this.gameObject.transform.position.z - player.transform.position.z) * 0.2f);
            }
        }
	}
}
