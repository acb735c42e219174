/*
 * Resets the in-game HUD each time the panel is enabled, then copies the four item counts from
 * Player's static counters into their labels.
 */
using UnityEngine;

public class GamePanel : MonoBehaviour {

	public UILabel score ; 
	
	public UILabel coins ;
	
	public UILabel dis ;
	
	public UILabel time ;
	
	public UILabel speed ;
	
	public UIFilledSprite oil ;
	
	public UILabel jinsuzhishen;
	public UILabel shenmingjiyou;//隐身遗忘
	public UILabel jisujiyou;//加速
	public UILabel jiasujiyou;//加油品
	
	void OnEnable (){

		score.text = "0";
		coins.text = "0";
		dis.text = "0";
		time.text = "00:00:00";
		speed.text = "30";
		// The fill amount runs from 0 to 1, so 1.0 draws the bar full at the start of each run.
		oil.fillAmount = 1.0f;
		
		/// <summary>
		/// 进入游戏场景的时候赋初值显示道具参数
		/// </summary>
		jinsuzhishen.text = Player.jinsuzhishenNum.ToString();
		shenmingjiyou.text = Player.shenmingjiyouNum.ToString();
		jisujiyou.text = Player.jisujiyouNum.ToString();
		jiasujiyou.text = Player.jiasujiyouNum.ToString();
	}
}
