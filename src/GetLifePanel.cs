/*
 * Each time the panel is enabled, shows the current life price read from
 * MainGameUI.self.buyLifeMoney.
 */
using UnityEngine;

public class GetLifePanel : MonoBehaviour {
	public UILabel price ;
	
	void OnEnable(){
		
		price.text = MainGameUI.self.buyLifeMoney.ToString();
	}
}
