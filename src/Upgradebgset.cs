using UnityEngine;

public class Upgradebgset : MonoBehaviour {

	public int itemflg;

	void Start () {
	
	}
	
	void Update () {
		// The object turns itself on at level 9 only and never turns itself off.
		if(UpGradeStart.UpGradeLevel[itemflg] == 9){
			gameObject.SetActive(true);
		}
	}
}
