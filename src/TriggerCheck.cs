/*
 * Handles an obstacle car touching the object tagged Player: it plays the hit sound, then reacts
 * according to the player's power-up flags. With none set, it adds sparks, lowers the player's
 * speed ratio and slides the obstacle aside. With invincible or jinsuzhishen, it throws the
 * obstacle up and recycles it. With invisible or jisujiyou, it triggers chaSpeedUp. With fend, it
 * throws the obstacle and then clears fend. The blocks are separate ifs, so one hit can run more
 * than one, and static isTrigger and isClickAI share hit state with other scripts.
 */
using UnityEngine;
using System.Collections;

public class TriggerCheck : MonoBehaviour {

	/// <summary>
	/// Set in Start by every instance, so it points at whichever obstacle started last.
	/// </summary>
	public static TriggerCheck self;
	
	/// <summary>
	/// Set by a hit where the player's z is below the obstacle's and cleared 1.8 seconds later;
	/// TextureMove reads it.
	/// </summary>
	public static bool  isTrigger ;
	
	/// <summary>
	/// 障碍碰撞后障碍汽车是否为ai 并且标志位置为true
	/// </summary>
	public static bool isClickAI;
	
	Transform _transform;
	GameObject _gameObject ;
	
	public GameObject triggerSparks;//碰撞火花系统
	GameObject clone ;
	public Transform Tire1;
	
	void Start () {
		
		self = this;
		
		_transform = transform ;
		_gameObject = gameObject ;
	}
	
	/// <summary>
	/// Unity runs an IEnumerator OnTriggerEnter as a coroutine, so the waits below pause only this
	/// hit's handling; later blocks read the flags and positions as they stand after those waits.
	/// </summary>
	IEnumerator OnTriggerEnter(Collider other)
	{
		if(other.tag == "Player")
		{
			// The hit sound plays for every Player contact; only hits with none of the five flags
			// below take the damage path, and pengzhuangfangyu only softens that path.
			SoundsManager.self.PlayEnemyTrigger () ;
												
			/// <summary>
			/// 当主角什么技能都没有  或者只拥有的无敌技能时  障碍物与其碰撞的时候
			/// </summary>
			if(!Player.powerup_invincible && 
				!Player.powerup_invisible &&
				!Player.powerup_fend &&
				!Player.powerup_jisujiyou &&
				!Player.powerup_jinsuzhishen)
			{
				/// <summary>
				/// 如果目标是ai控制的 那么我们需要遍历ai的track数组 来找到最近一个位置 
				/// 由此这位置重新发车
				/// </summary>
				if(gameObject.tag == "Enemy" && GetComponent<EnemyAI>().isAI == true)
				{
					// Move clears isClickAI when the AI car is recycled.
					isClickAI = true;
					
					// The recovery runs on EnemyAI.self but is owned by this component, so it
					// stops if this obstacle is deactivated.
					if(GetComponent<EnemyAI>().isAI == true)
						StartCoroutine(EnemyAI.self.AIBackToNearTrack());
				}
				
				// Sparks are added before the z comparison, so every hit on this path gets them
				// whichever way the cars meet.
				SetSparksOfCollideBehind();
				
				/// <summary>
				/// 当障碍汽车从主角后面撞上的时候
				/// </summary>
				if(other.transform.position.z < _transform.position.z)
				{
					isTrigger = true ;
					
					// Ratio is the player's speed ratio after the hit; the defence power-up adds
					// 0.1 in both branches.
					float	ratio = 0f ;
				
					/// <summary>
					/// 当障碍汽车是摩托与自行车时 
					/// </summary>
					if(GetComponent<EnemyAI>().ID == 3	||
					    GetComponent<EnemyAI>().ID == 4	||
					    GetComponent<EnemyAI>().ID == 9	||
					    GetComponent<EnemyAI>().ID == 10){
						
						// IDs 3, 4, 9 and 10 take the heavier cut: without pengzhuangfangyu their
						// ratio is 0 against 0.1 for other IDs, and they raise isBigTrigger
						// instead of isSmallTrigger.
						ObjectFollow.self.isBigTrigger = true ;
						
						
						if(Player.powerup_pengzhuangfangyu == true)
							ratio = 0.1f ;
						else
							ratio = 0f ;
						
						// Plays Near on the object tagged mycar, but only when the selected car's
						// child named car has an Animation component.
						if(Player.selectedCar.transform.FindChild("car").animation != null)
						GameObject.FindWithTag("mycar").animation.Play("Near");
					}
					else
					{
						ObjectFollow.self.isSmallTrigger = true;
						
						if(Player.powerup_pengzhuangfangyu == true)
							ratio = 0.2f ;
						else
							ratio = 0.1f ;
						
						if(Player.selectedCar.transform.FindChild("car").animation != null)
						GameObject.FindWithTag("mycar").animation.Play("Near");
					}
					
					// For example, hitting an ID 9 obstacle without pengzhuangfangyu passes 0
					// here, while hitting an ID 5 obstacle with it passes 0.2.
					Player.self.SetRatio(ratio) ;
					
					StartCoroutine(CollideAnimation(other.gameObject,_gameObject));
					
					Player.powerup_jiasudai = false ;
					// Eight is not above the 8 that TextureMove tests, so this clears isShow there
					// on its next frame.
					Player.waitTime	=	8f ;
					
					// A second hit inside the 1.8 seconds starts its own wait, and whichever wait
					// ends first clears the shared flags.
					yield return new WaitForSeconds(1.8f) ;
					isTrigger = false ;
					ObjectFollow.self.isBigTrigger = false;
					ObjectFollow.self.isSmallTrigger = false;
				}
				
				/// <summary>
				/// 障碍汽车从主角的后面撞上来时候 
				/// </summary>
				if(other.transform.position.z > _transform.position.z)	
				{
					// Reached when the player's z is above the obstacle's, read after any wait
					// above; with equal z neither branch runs.
					StartCoroutine(SideCollideAnimation(other.gameObject,_gameObject));
				}
			}
			
			/// <summary>
			/// 拥有无敌跟破冰船技能时 
			/// </summary>
			if(Player.powerup_invincible ||
				Player.powerup_jinsuzhishen)
			{
				// The debris spawns half a unit above the obstacle and is not parented to it.
				Instantiate(Tire1,_transform.position + new Vector3(0,0.5f,0),Quaternion.Euler(270f,90f,0f));
								
				StartCoroutine(FlyAwayAnimation(other.gameObject,_gameObject));
			}
			
			/// <summary>
			/// 拥有隐身跟加速技能时候 
			/// </summary>
			if(Player.powerup_invisible ||
				Player.powerup_jisujiyou)
			{
				// After 0.2 seconds the player gets chaSpeedUp with a chaTime of 0.8; TextureMove
				// shows its strips while chaSpeedUp is set.
				yield return new WaitForSeconds(0.2f);
				Player.self.chaSpeedUp = true ;
				Player.self.chaTime = 0.8f;
				
			}
			
			/// <summary>
			/// 当拥有加速技能后，之前的冲撞技能将会消失，从而恢复到正常冲撞状态
			/// </summary>
			if(Player.powerup_fend == true && 
				Player.powerup_invincible != true && 
				Player.powerup_invisible != true)
			{
				// Marks an AI obstacle as hit but, unlike the damage path, starts no track
				// recovery.
				if(gameObject.tag == "Enemy" && GetComponent<EnemyAI>().isAI == true)
				{
					isClickAI = true;
				}
				
				// The condition excludes only invincible and invisible, so with jinsuzhishen also
				// set one hit starts two fly-away runs and spawns two debris pieces.
				Instantiate(Tire1,_transform.position + new Vector3(0,0.5f,0),Quaternion.Euler(270f,90f,0f));
				StartCoroutine(FlyAwayAnimation(other.gameObject,_gameObject));
				
				// Fend stays set for 0.2 seconds, so another obstacle touched in that window also
				// flies away.
				yield return new WaitForSeconds(0.2f);
				Player.powerup_fend = false ;
			}
		}
	}
	
	
	/// <summary>
	/// 主角跟障碍汽车的碰撞动画 
	/// @param taget1 主角
	/// @param taget2 障碍汽车
	/// </summary>
	public IEnumerator CollideAnimation(GameObject target1,GameObject target2){
		
		// Picks a slide direction from the player's track, 1 to 5; any other value does nothing.
		// Each loop runs 20 steps (0 to 342 by 18) of at least 0.01 seconds each, moving the
		// obstacle 0.105 sideways per step, 2.1 in all, and forcing y to 0.
		switch (Controller.self.track) {
			
		/// <summary>
		/// 当主角处于track1 时
		/// </summary>
			case 1 :
				RightAni(target2);
			
				for(int i = 0 ; i < 360 ; i += 18 ){
					
				yield return new WaitForSeconds(0.01f) ;
					
				
				// IDs 3, 4, 9 and 10 drift back 0.05 in z per step, 1.0 in all, while other IDs
				// drift forward by the same amount.
				if(GetComponent<EnemyAI>().ID ==3	||
					    GetComponent<EnemyAI>().ID == 4	||
					    GetComponent<EnemyAI>().ID == 9	||
					    GetComponent<EnemyAI>().ID == 10){
						
					target2.transform.position = new Vector3(target2.transform.position.x + 0.105f,0,
						target2.transform.position.z + -0.05f) ;
				}else	{
					
					target2.transform.position = new Vector3(target2.transform.position.x + 0.105f,0,
						target2.transform.position.z + 0.05f) ;
				}
				}
			break;
		/// <summary>
		/// 主角在  2，3，4 track 时候
		/// </summary>
			case 2:
			case 3:
			case 4:
			
					// Obstacles more than 0.2 past either road edge are moved back toward the
					// other side; inside the edges they move away from the player's x.
					if(target2.transform.position.x > Controller.self.roadWide + 0.2f){
						
					LeftAni(target2);
					
					for(int i = 0 ; i < 360 ; i += 18 ){
					
					yield return new WaitForSeconds(0.01f) ;
						
					if(GetComponent<EnemyAI>().ID ==3	||
					    GetComponent<EnemyAI>().ID == 4	||
					    GetComponent<EnemyAI>().ID == 9	||
					    GetComponent<EnemyAI>().ID == 10){
							
					target2.transform.position = new Vector3(target2.transform.position.x - 0.105f,0,
						target2.transform.position.z + -0.05f) ;
					}else	{
					target2.transform.position = new Vector3(target2.transform.position.x - 0.105f,0,
						target2.transform.position.z + 0.05f) ;
					}
					}		
						
				}else if(target2.transform.position.x < -Controller.self.roadWide - 0.2f){
					
					RightAni(target2);
					
					for(int i = 0 ; i < 360 ; i += 18 ){
					
					yield return new WaitForSeconds(0.01f) ;
					
					if(GetComponent<EnemyAI>().ID ==3	||
					    GetComponent<EnemyAI>().ID == 4	||
					    GetComponent<EnemyAI>().ID == 9	||
					    GetComponent<EnemyAI>().ID == 10){
						
						target2.transform.position = new Vector3(target2.transform.position.x + 0.105f , 0,
						target2.transform.position.z + (-0.05f) ) ;
						
					}else{
					
						target2.transform.position = new Vector3(target2.transform.position.x + 0.105f , 0,
						target2.transform.position.z + 0.05f ) ;
						}
					}
				}else if(target1.transform.position.x < target2.transform.position.x){
					
					RightAni(target2);
				
					for(int i = 0 ; i < 360 ; i += 18 ){
					
					// Steps only while the obstacle is below twice roadWide; past that, the
					// remaining iterations neither wait nor move, so the loop ends at once.
					if(target2.transform.position.x < Controller.self.roadWide * 2f){	
						
					yield return new WaitForSeconds(0.01f) ;
						
					if(GetComponent<EnemyAI>().ID ==3	||
					    GetComponent<EnemyAI>().ID == 4	||
					    GetComponent<EnemyAI>().ID == 9	||
					    GetComponent<EnemyAI>().ID == 10){
						
						target2.transform.position = new Vector3(target2.transform.position.x + 0.105f , 0,
						target2.transform.position.z + (-0.05f) ) ;
					}else{
						
						target2.transform.position = new Vector3(target2.transform.position.x + 0.105f , 0,
						target2.transform.position.z + 0.05f ) ;
					}
				}
			}}
		    
			else if(target1.transform.position.x > target2.transform.position.x){
			
				LeftAni(target2);
				
			for(int i = 0 ; i < 360 ; i += 18 ){
				
				if(target2.transform.position.x > -Controller.self.roadWide * 2f){	
					
				yield return new WaitForSeconds(0.01f) ;
					
				if(GetComponent<EnemyAI>().ID ==3	||
					    GetComponent<EnemyAI>().ID == 4	||
					    GetComponent<EnemyAI>().ID == 9	||
					    GetComponent<EnemyAI>().ID == 10){
						
					target2.transform.position = new Vector3(target2.transform.position.x - 0.105f , 0,
						target2.transform.position.z + -0.05f) ;
				}else{
					
					target2.transform.position = new Vector3(target2.transform.position.x - 0.105f , 0,
						target2.transform.position.z + 0.05f) ;
				}
				}
			}}else if(Random.Range(0,2) == 0){
				// Equal x values fall through to a coin toss: Random.Range(0,2) returns 0 or 1, so
				// each side is chosen half the time.
				RightAni(target2);
				
				for(int i = 0 ; i < 360 ; i += 18 ){
					
					if(target2.transform.position.x < Controller.self.roadWide * 2f){	
						
						yield return new WaitForSeconds(0.01f) ;
						
						if(GetComponent<EnemyAI>().ID ==3	||
						   GetComponent<EnemyAI>().ID == 4	||
						   GetComponent<EnemyAI>().ID == 9	||
						   GetComponent<EnemyAI>().ID == 10){
							
							target2.transform.position = new Vector3(target2.transform.position.x + 0.105f , 0,
							                                         target2.transform.position.z + (-0.05f) ) ;
						}else{
							
							target2.transform.position = new Vector3(target2.transform.position.x + 0.105f , 0,
							                                         target2.transform.position.z + 0.05f ) ;
						}
					}
				}
			
			}else{
				
				LeftAni(target2);
				
				for(int i = 0 ; i < 360 ; i += 18) {
					
					if(target2.transform.position.x > -Controller.self.roadWide * 2f){	
						
						yield return new WaitForSeconds(0.01f) ;
						
						if(GetComponent<EnemyAI>().ID ==3	||
						   GetComponent<EnemyAI>().ID == 4	||
						   GetComponent<EnemyAI>().ID == 9	||
						   GetComponent<EnemyAI>().ID == 10){
							
							target2.transform.position = new Vector3(target2.transform.position.x - 0.105f , 0,
							                                         target2.transform.position.z + -0.05f) ;
						}else{
							
							target2.transform.position = new Vector3(target2.transform.position.x - 0.105f , 0,
							                                         target2.transform.position.z + 0.05f) ;
						}
					}
				}
			}
		break;
		
		case 5 :
			LeftAni(target2);
		
			for(int i = 0 ; i < 360 ; i += 18 ){
			
			yield return new WaitForSeconds(0.01f) ;
				
			if(GetComponent<EnemyAI>().ID ==3	||
					    GetComponent<EnemyAI>().ID == 4	||
					    GetComponent<EnemyAI>().ID == 9	||
					    GetComponent<EnemyAI>().ID == 10){
				
					target2.transform.position = new Vector3(target2.transform.position.x - 0.105f,0,
						target2.transform.position.z + -0.05f) ;
				}else	{
				
				target2.transform.position = new Vector3(target2.transform.position.x - 0.105f,0,
					target2.transform.position.z + 0.05f) ;
					}
			}
		break;
		}
	}
	
	
	
	/// <summary>
	/// 当障碍从Player的后面撞上去时，障碍汽车的尾部就会出现一串火花，这里我们
	/// 先拿到要出现的火花系统并生成后，把障碍汽车的尾部坐标定为它的位置
	/// </summary>
	private void SetSparksOfCollideBehind(){
		
		// Instantiate places the clone at the root, so localPosition here acts as a world
		// position: 0.3 up and 1.3 back in z from the obstacle. Parenting afterwards keeps that
		// position and makes the sparks follow the obstacle.
		clone = Instantiate(triggerSparks) as GameObject;
		clone.transform.localPosition = _transform.position + new Vector3(0,0.3f,-1.3f);
		clone.transform.rotation = Quaternion.Euler(90f,0f,0f);
		clone.transform.parent = _transform;
	}
	
	/// <summary>
	/// 障碍汽车从主角的后面撞上来：
	///							不同的track，转场方向不一样
	///							当主角在1track的时候，障碍汽车从后面撞上来，朝右边转场
	///							当主角在2，3，4track的时候，障碍汽车从后面撞上来，朝主角方向相反方向转场
	///							当主角在5track的时候，障碍汽车从后面撞上来，朝左边转场
	/// </summary>
	IEnumerator SideCollideAnimation(GameObject target1,GameObject target2){
		
		// Only tracks 2 to 4 animate; tracks 1 and 5 return at once. Each branch runs 20 steps of
		// 0.105 in x and 0.04 in z, 2.1 and 0.8 in total.
		switch (Controller.self.track) {
			
		case 1:
			break;
		
		case 2:
		case 3:
		case 4:
			
			if(target1.transform.position.x < target2.transform.position.x){
				
				// With the player left of the obstacle, TurnLeft plays while x grows; the other
				// branch pairs TurnRight with shrinking x.
				LeftAni(target2);
				
				for(int i = 0 ; i < 360 ; i += 18){
					
					yield return new WaitForSeconds(0.01f) ;
					
				target2.transform.position =  new Vector3(target2.transform.position.x + 0.105f ,0,
					target2.transform.position.z + 0.04f);
				}
			}else{
				
				RightAni(target2);
				
				for(int i = 0 ; i < 360 ; i += 18){
					
					yield return new WaitForSeconds(0.01f) ;
					
				target2.transform.position =  new Vector3(target2.transform.position.x - 0.105f ,0,
					target2.transform.position.z + 0.04f);
					
				}
			}
		break;
			
		case 5:
			break;
		}
	}
	
	/// <summary>
	/// 右转动画
	/// </summary>
	/// <param name="target2">障碍汽车</param>
	void RightAni(GameObject target2){
		
		// Matches the obstacle name to a model path under Enemy and plays TurnRight there through
		// GameObject.Find; names outside che1 to che6 and che11 to che16 play nothing.
		if(target2.name == "che1"){
			GameObject.Find("Enemy/che1/saiche1").animation.Play("TurnRight");
		}else if(target2.name == "che2"){
			GameObject.Find("Enemy/che2/pika1").animation.Play("TurnRight");
		}else if(target2.name == "che3"){
			GameObject.Find("Enemy/che3/paoche1").animation.Play("TurnRight");
		}else if(target2.name == "che4"){
			GameObject.Find ("Enemy/che4/kache1").animation.Play("TurnRight");
		}else if(target2.name == "che5"){
			GameObject.Find("Enemy/che5/chanche1").animation.Play ("TurnRight");
		}else if(target2.name == "che6"){
			GameObject.Find ("Enemy/che6/paoche2").animation.Play("TurnRight");
		}else if (target2.name == "che11"){
			GameObject.Find ("Enemy/che11/saiche2").animation.Play("TurnRight"); 
		}else if (target2.name == "che12"){
			GameObject.Find ("Enemy/che12/pika2").animation.Play("TurnRight");
		}else if (target2.name == "che13"){
			GameObject.Find ("Enemy/che13/paoche3").animation.Play("TurnRight");
		}else if (target2.name == "che14"){
			GameObject.Find ("Enemy/che14/kache2").animation.Play("TurnRight");	
		}else if (target2.name == "che15"){
			GameObject.Find ("Enemy/che15/chanche2").animation.Play("TurnRight");
		}else if (target2.name == "che16"){
			GameObject.Find ("Enemy/che16/paoche4").animation.Play("TurnRight");
		} 
		
	}
	
	/// <summary>
	/// 左转动画 
	/// </summary>
	/// <param name="target2">障碍汽车</param>
	void LeftAni(GameObject target2){
		
		// Uses the same name table as RightAni, playing TurnLeft instead.
		if(target2.name == "che1"){
			GameObject.Find("Enemy/che1/saiche1").animation.Play("TurnLeft");
		}else if(target2.name == "che2"){
			GameObject.Find("Enemy/che2/pika1").animation.Play("TurnLeft");
		}else if(target2.name == "che3"){
			GameObject.Find("Enemy/che3/paoche1").animation.Play("TurnLeft");
		}else if(target2.name == "che4"){
			GameObject.Find ("Enemy/che4/kache1").animation.Play("TurnLeft");
		}else if(target2.name == "che5"){
			GameObject.Find("Enemy/che5/chanche1").animation.Play ("TurnLeft");
		}else if(target2.name == "che6"){
			GameObject.Find ("Enemy/che6/paoche2").animation.Play("TurnLeft");
		}else if (target2.name == "che11"){
			GameObject.Find ("Enemy/che11/saiche2").animation.Play("TurnLeft"); 
		}else if (target2.name == "che12"){
			GameObject.Find ("Enemy/che12/pika2").animation.Play("TurnLeft");
		}else if (target2.name == "che13"){
			GameObject.Find ("Enemy/che13/paoche3").animation.Play("TurnLeft");
		}else if (target2.name == "che14"){
			GameObject.Find ("Enemy/che14/kache2").animation.Play("TurnLeft");	
		}else if (target2.name == "che15"){
			GameObject.Find ("Enemy/che15/chanche2").animation.Play("TurnLeft");
		}else if (target2.name == "che16"){
			GameObject.Find ("Enemy/che16/paoche4").animation.Play("TurnLeft");
		} 
	}
	
	/// <summary>
	/// 破冰船效果，当拥有破冰船技能后，主角不管怎么撞上障碍汽车，
	/// 障碍汽车都会飞上云霄...
	/// @param	target1 :主角
	/// 		target2:障碍
	/// </summary>
	public IEnumerator FlyAwayAnimation(GameObject target1,GameObject target2){
		
		int flag = 1 ;
		
		// flag is 1 when the player's x is larger and -1 otherwise, including equal x.
		if(target1.transform.position.x > target2.transform.position.x){
			
			flag = 1;
		}else{
			
			flag = -1;
		}
		
		// Ten steps of 0.02 seconds each (0 to 270 by 30).
		for(int i = 0 ; i < 300 ; i += 30){
			
			yield return new WaitForSeconds(0.02f) ;
			
			// The rotation is the same fixed angle every step, (330, 60, 60) for flag 1 or (210,
			// -60, -60) for flag -1, so the car snaps to a tilt rather than spinning.
			target2.transform.rotation = Quaternion.Euler(270 + flag * 60, flag * 60 , flag * 60 ) ;
			
			// Each step moves the obstacle 0.3 in x toward flag, 0.5 up and 0.2 forward, scaled by
			// the ratio read fresh each step; at a ratio of 1, ten steps add 3, 5 and 2.
			target2.transform.position = new Vector3(target2.transform.position.x + 0.3f * flag * Player.self.GetRatio(),
                                                     target2.transform.position.y + 0.5f * Player.self.GetRatio() ,
                                                      target2.transform.position.z + 0.2f * Player.self.GetRatio() );
		
		}
		
	// ID 100 obstacles are lifted to y 1000 instead of being handed to
	// EnemyManager.self.ResetEnemey.
	if(target2.GetComponent<EnemyAI>().ID != 100){	
		EnemyManager.self.ResetEnemey(target2) ;
		}else{
			
			target2.transform.position = new Vector3(target2.transform.position.x,1000f,target2.transform.position.z);
		}
	}
}
