using UnityEngine;

public class AniControl : MonoBehaviour {
	bool IsInit = false;
	// Use this for initialization
	void Start () {
		animation.Play("aim1");
		string s = animation.name;
		Debug.Log("aaa:" + s);
	}

	// Update is called once per frame
	void Update () {
		// IsInit keeps each clip from restarting every frame; a clip plays only when the reward
		// state changes.
		if(Player.IsReward){
			if(!IsInit){
				IsInit = true;
				animation.Play("shoot1");
			}
		}else{
			if(IsInit){
				IsInit = false;
				animation.Play("aim1");
			}
		}
	}

	public void a(){
		gameObject.GetComponent<Animation>().Play("walk");
	}
}
