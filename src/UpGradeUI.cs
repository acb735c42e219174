/*
 * Shows the coin count on the upgrade screen and handles its buttons: play loads scene 2, back
 * loads scene 1, and four buttons buy upgrades 0 to 3. A purchase spends the price for the item's
 * current level, raises that level, flags UpGradeStart to redraw it, and saves levels and coins.
 */
using UnityEngine;

public class UpGradeUI : MonoBehaviour {

	// Use this for initialization
	public UILabel coins;

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(Time.frameCount %10 == 0){
			if(Player.coins <1000){
				coins.text = Player.coins.ToString();
			}
			else if(Player.coins <1000000){
				// Example: 25000 shows as 25.000; a million or more leaves the label unchanged.
				coins.text = Player.coins.ToString().Insert(Player.coins.ToString().Length - 3,".");
			}
			else{
			}
		}
		
	}

	void OnPlayClick(){
		Application.LoadLevel(2);
	}
	
	void OnBackClick(){
		Debug.Log("bbbbbbbbbbbb");
		Application.LoadLevel(1);
	}

	void OnUpGrade1Click(){
		Debug.Log("UpGrade1");
		buyupgrade(0);
	}

	void OnUpGrade2Click(){
		Debug.Log("UpGrade2");
		buyupgrade(1);
	}
	
	void OnUpGrade3Click(){
		Debug.Log("UpGrade3");
		buyupgrade(2);
	}
	
	void OnUpGrade4Click(){
		Debug.Log("UpGrade4");
		buyupgrade(3);
	}

	//为具体的道具升级
	void buyupgrade(int itemindex){
		// Level 10 is the cap and also lies past the end of the price table.
		if(UpGradeStart.UpGradeLevel[itemindex] == 10){
			Debug.Log("itemindex:" + itemindex + " UpGradeStart.UpGradeLevel[itemindex]:" + UpGradeStart.UpGradeLevel[itemindex]);
			return;
		}
		if(Player.coins >= UpGradeStart.UpGradePrice[UpGradeStart.UpGradeLevel[itemindex]]){
			Player.coins -= UpGradeStart.UpGradePrice[UpGradeStart.UpGradeLevel[itemindex]];
			UpGradeStart.UpGradeLevel[itemindex] ++;
			Debug.LogError(UpGradeStart.UpGradeLevel[0] +"|" + UpGradeStart.UpGradeLevel[1] +"|" + UpGradeStart.UpGradeLevel[2] +"|" + UpGradeStart.UpGradeLevel[3]);	
			// Tells the UpGradeStart instance for this item to redraw its marks.
			UpGradeStart.itemindex = itemindex;
			// Progress and the coins spent are saved right after each purchase.
			UpGradeStart.adddata();
			PlayerPrefs.SetInt("Coins", Player.coins);
		}
	}

}
