using UnityEngine;

public class Upgradebgset : MonoBehaviour {

	public int itemflg;
	public GameObject bg;

	void Start () {
	
	}
	
	void Update () {
		// The background turns on at level 9 only and never turns off; it is another object, as
		// Update does not run on an inactive one.
		if(UpGradeStart.UpGradeLevel[itemflg] == 9){
			bg.SetActive(true);
		}
	}
}
