/*
 * Animates a material's main texture offset, choosing the effect by isFix, the object's name and
 * its tag, and stops updating once the game state is game over. Player power-up flags and
 * TriggerCheck.isTrigger decide whether the strips and rings are drawn.
 */
using UnityEngine;

public class TextureMove : MonoBehaviour {
	
	public	bool		isFix;
	
	public	int			totalFrams = 4;
	float				fps = 15f;
	private	int			nowFram ;
	
	public	float		x	;
	public	float		y	;
	float	time	=	 0f;
	float	jianTouTime	=	 0f;
	
	bool isShow = false ;

	void Update () {
		
		if (Player.gameState != Constant.State_Gameover) 
		{

		time	+=	Time.deltaTime;
		
		/// <summary>
		/// 值我们的转向光
		/// </summary>
		if(isFix){
			
			if(gameObject.name == "line01" || gameObject.name == "line02" ){
				
				if(Player.self.chaSpeedUp						|| 
				 	Player.powerupInvincibleShow					|| 
				 	Player.powerup_jiasudai							||
					( isShow && TriggerCheck.isTrigger != true)		||
					Player.powerupJinsuzhishenShow)
				{
					renderer.enabled = true;
				
					// At 15 fps a step needs about 0.067 seconds; with 4 frames the y offset steps
					// through 0, 0.25, 0.5 and 0.75, and nowFram then wraps back to 0.
					if(time >= 1.0/fps){
						
						renderer.material.SetTextureOffset("_MainTex",new Vector2(time * x, 1f /totalFrams * nowFram ));
					
						nowFram ++;
			
						time = 0f;
				
						if(nowFram >= totalFrams)
							nowFram = 0;
					}
				}
				else
				{
					renderer.enabled = false;
				}
			} 
				
			// isShow is set after the strips are checked, so it takes effect on the next frame;
			// TriggerCheck sets waitTime to exactly 8 on a hit, which leaves isShow false.
			if(Player.waitTime > 8f){
				
					isShow = true ;
				}
			
				else {
					
					isShow = false;
				}
			
			
			
			/// <summary>
			/// 左右转向灯
			/// </summary>
			if(gameObject.name == "line03")
			{
				renderer.enabled = true;
				
				if(time >= 1.0/fps){
						
						renderer.material.SetTextureOffset("_MainTex",new Vector2(time * x, 1f /totalFrams * nowFram ));
					
						nowFram ++;
			
						time = 0f;
				
						if(nowFram >= totalFrams)
							nowFram = 0;
				}
				
			}
		}
		
		/// <summary>
		/// 地形滚动
		/// </summary>
		else{
			
			/// <summary>
			/// 无敌光圈  这里我们模拟的是扇形
			/// </summary>
			if(gameObject.name == "invincible2" || gameObject.name == "invincible3")
			{
				if(	Player.powerupInvincibleShow ||
					Player.powerupJinsuzhishenShow )
				{
					renderer.enabled = true;
					// Subtracting one keeps time below 1, so the offset repeats each second
					// instead of growing.
					if(time >= 1f)
						time --;
					
					renderer.material.SetTextureOffset("_MainTex",new Vector2(time * x, time * y));
				}
				else
				{
					renderer.enabled = false;
				}
			}
			
			if (gameObject.tag == "jiasudai")
			{
				if(time >= 1f)
						time --;
					
					renderer.material.SetTextureOffset("_MainTex",new Vector2(0, time * y));
				
			}
		}
		
		jianTouTime -= Time.deltaTime;
		
		if (gameObject.tag == "jiantou")
		{
			if (jianTouTime <= 0)
			{
				// The arrow offset falls from 1, jumps to 0.18 once it enters the range 0.8 to
				// 0.9, falls to 0 and restarts, a cycle of roughly 0.28 seconds.
				jianTouTime = 1;
			} 
			else if (jianTouTime < 0.9f && jianTouTime > 0.8f)
			{
				jianTouTime = 0.18f;
			}
			renderer.material.SetTextureOffset("_MainTex",new Vector2(jianTouTime , 0));
		}
	}
	}

}
