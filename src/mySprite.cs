/*
 * Fades this sprite in and out each time the static startDraw flag is set. Alpha rises by 0.0125
 * per frame up to 1, about 80 frames from 0, and then reward mode is switched by
 * Player.IsRewardflg. Alpha then falls back to 0 and startDraw is cleared. The step is per frame,
 * so the fade's length follows the frame rate.
 */
using UnityEngine;

public class mySprite : MonoBehaviour {

	private bool isPlayAnim = false;
	private GameObject animObj;
	public static bool startDraw = false;
	
	private bool isadd = true;

	private SpriteRenderer spriterener;
	public float m_Alpha;
	private Color  color;

	void Start () {
		spriterener = GetComponent<SpriteRenderer>();
		
		color = spriterener.color;
		spriterener.color = new Color(color.r, color.g, color.b, m_Alpha);
		gameObject.SetActive(true);
	}
	
	void Update ()
	{
			if(startDraw){
				if(isadd){
					if(m_Alpha < 1){
						m_Alpha += 0.0125f;
					}
					else{
						m_Alpha = 1;
						isadd = false;
						setRewardTrue(Player.IsRewardflg);
					}
				}
				else{
					if(m_Alpha > 0){
						m_Alpha -= 0.0125f;
					}
					else{
						m_Alpha = 0;
						isadd = true;
						startDraw = false;
					}
				}
				spriterener.color = new Color(color.r, color.g, color.b, m_Alpha);
			}
	}

	void setRewardTrue(bool rewardflg){
		// A set flag is consumed and turns reward mode on after resetting the road; otherwise
		// reward mode ends and the road is cleared.
		if(rewardflg){
			Player.IsRewardflg = false;
			myroadmanager.myself.Reset();
			Player.IsReward = true;
		}else{
			Player.IsReward = false;
			myroadmanager.myself.ClearRoad();
		}
	}
}
