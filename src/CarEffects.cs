/*
 * Drives the selected car's visual effects every frame from flags: side-collision sparks,
 * invincibility and magnet particles, a bumper object and tail-light emitters. Awake publishes the
 * instance through the static self. Start then looks up each effect child under a container on
 * Player.selectedCar, so that car must already exist by then. Update reads the public spark flags,
 * the static turn-light flags and several Player power-up flags, and switches particle emission or
 * object activity to match. No other call is needed for the effects to follow the state.
 */
using UnityEngine;

public class CarEffects : MonoBehaviour
{
	/// <summary>
	/// Set in Awake to the last instance that ran Awake; a second instance replaces the first.
	/// </summary>
	public static CarEffects self;
	
	private GameObject sparksLeft; // 左边撞到护栏特效
	private GameObject sparksRight; // 右边撞到护栏特效
	private GameObject invincible1; // 左无敌特效
	private GameObject invincible4; // 右无敌特效
	private GameObject magnetInner; // 内圈磁铁特效
	private GameObject magnetOuter; // 外圈磁铁特效
	private GameObject fend;		// 保险杠特效
	private GameObject endlightL; 	
	private GameObject endlightR;
	private GameObject endlightL_L;	// 前车左左
	private GameObject endlightL_R;	// 前车左右
	private GameObject endlightR_L;	// 前车右左
	private GameObject endlightR_R;	// 前车右右
	
	/// <summary>
	/// Read every frame by CollideSidesEffects, so the sparks keep emitting for as long as the flag
	/// stays true.
	/// </summary>
	public bool isSparksLeft; // 是否撞到左边护栏 - 激活左边特效
	public bool isSparksRight; // 是否撞到右边护栏 - 激活右边特效
	
	/// <summary>
	/// Static, so it is shared by every instance; when both turn flags are true, isLeftLights wins
	/// in EndLightEffects.
	/// </summary>
	public static bool isLeftLights;	// 左转弯的灯效果
	public static bool isRightLights;	// 右转弯的灯效果
	
	// 相应组件
	/*碰撞机关*/
	private ParticleSystem sl; 
	private ParticleSystem sr;
	/*无敌*/
	ParticleSystem in1;
	ParticleSystem in4;
	ParticleSystem magnetI;
	ParticleSystem magnetO;
	/*前车灯*/
	private ParticleSystem kl;
	private ParticleSystem kr;
	private ParticleSystem kll;
	private ParticleSystem klr;
	private ParticleSystem krl;
	private ParticleSystem krr;
	
	
	
	/// <summary>
	/// Chooses the container searched in Start: true uses the child named "carE" and false uses
	/// "car"; both branches look up the same child names beneath it.
	/// </summary>
	bool ISTEST = true;

	
	void Awake()
	{
		self = this;
	
	}
	
	void Start()
	{
		if (ISTEST)
		{
			
			/*碰撞机关*/
			sparksLeft = Player.selectedCar.transform.FindChild("carE").FindChild("sparksLeft").gameObject;
			sl = sparksLeft.GetComponent<ParticleSystem>();
			sparksRight = Player.selectedCar.transform.FindChild("carE").FindChild("sparksRight").gameObject;
			sr = sparksRight.GetComponent<ParticleSystem>();	
			/*无敌*/
			invincible1 = Player.selectedCar.transform.FindChild("carE").FindChild("invincible1").gameObject;
			in1 = invincible1.GetComponent<ParticleSystem>();	
			invincible4 = Player.selectedCar.transform.FindChild("carE").FindChild("invincible4").gameObject;
			in4 = invincible4.GetComponent<ParticleSystem>();	
			magnetInner = Player.selectedCar.transform.FindChild("carE").FindChild("magnetInner").gameObject;
			magnetI = magnetInner.GetComponent<ParticleSystem>();	
			magnetOuter = Player.selectedCar.transform.FindChild("carE").FindChild("magnetOuter").gameObject;
			magnetO = magnetOuter.GetComponent<ParticleSystem>();
			// The bumper is shown by activating the whole object, so no particle component is
			// fetched for it.
			fend = Player.selectedCar.transform.FindChild("carE").FindChild("fend").gameObject;
			/*前车灯*/
			endlightL = Player.selectedCar.transform.FindChild("carE").FindChild("endlightL").gameObject;	
			kl = endlightL.GetComponent<ParticleSystem>();	
			endlightR = Player.selectedCar.transform.FindChild("carE").FindChild("endlightR").gameObject;	
			kr = endlightR.GetComponent<ParticleSystem>();	
			endlightL_L = Player.selectedCar.transform.FindChild("carE").FindChild("endlightL_L").gameObject;	
			kll = endlightL_L.GetComponent<ParticleSystem>();	
			endlightL_R = Player.selectedCar.transform.FindChild("carE").FindChild("endlightL_R").gameObject;	
			klr = endlightL_R.GetComponent<ParticleSystem>();	
			endlightR_L = Player.selectedCar.transform.FindChild("carE").FindChild("endlightR_L").gameObject;	
			krl = endlightR_L.GetComponent<ParticleSystem>();	
			endlightR_R = Player.selectedCar.transform.FindChild("carE").FindChild("endlightR_R").gameObject;	
			krr = endlightR_R.GetComponent<ParticleSystem>();
		}
		else
		{
			/*碰撞机关*/
			sparksLeft = Player.selectedCar.transform.FindChild("car").FindChild("sparksLeft").gameObject;
			sl = sparksLeft.GetComponent<ParticleSystem>();
			sparksRight = Player.selectedCar.transform.FindChild("car").FindChild("sparksRight").gameObject;
			sr = sparksRight.GetComponent<ParticleSystem>();	
			/*无敌*/
			invincible1 = Player.selectedCar.transform.FindChild("car").FindChild("invincible1").gameObject;
			in1 = invincible1.GetComponent<ParticleSystem>();	
			invincible4 = Player.selectedCar.transform.FindChild("car").FindChild("invincible4").gameObject;
			in4 = invincible4.GetComponent<ParticleSystem>();	
			magnetInner = Player.selectedCar.transform.FindChild("car").FindChild("magnetInner").gameObject;
			magnetI = magnetInner.GetComponent<ParticleSystem>();	
			magnetOuter = Player.selectedCar.transform.FindChild("car").FindChild("magnetOuter").gameObject;
			magnetO = magnetOuter.GetComponent<ParticleSystem>();
			fend = Player.selectedCar.transform.FindChild("car").FindChild("fend").gameObject;
			

			/*前车灯*/
			endlightL = Player.selectedCar.transform.FindChild("car").FindChild("endlightL").gameObject;	
			kl = endlightL.GetComponent<ParticleSystem>();	
			endlightR = Player.selectedCar.transform.FindChild("car").FindChild("endlightR").gameObject;	
			kr = endlightR.GetComponent<ParticleSystem>();	
			endlightL_L = Player.selectedCar.transform.FindChild("car").FindChild("endlightL_L").gameObject;	
			kll = endlightL_L.GetComponent<ParticleSystem>();	
			endlightL_R = Player.selectedCar.transform.FindChild("car").FindChild("endlightL_R").gameObject;	
			klr = endlightL_R.GetComponent<ParticleSystem>();	
			endlightR_L = Player.selectedCar.transform.FindChild("car").FindChild("endlightR_L").gameObject;	
			krl = endlightR_L.GetComponent<ParticleSystem>();	
			endlightR_R = Player.selectedCar.transform.FindChild("car").FindChild("endlightR_R").gameObject;	
			krr = endlightR_R.GetComponent<ParticleSystem>();
			
		}

	}
	
	/// <summary>
	/// The five calls can run in any order, since each one writes only its own effects.
	/// </summary>
	void Update()
	{
		/*激活碰撞机关特效*/
		CollideSidesEffects();		
		/*无敌buff特效*/
		InvincibleEffects();	
		/*磁铁buff特效*/
		MegnetEffects();
		/*保险杠buff特效*/
		FendBarEffects();	
		/*车尾灯*/
		EndLightEffects();		
	}
	
	/*管理碰撞机关特效*/
	void CollideSidesEffects()
	{
		if (isSparksLeft)
		{
			// Emission is written only when it differs from the flag, which avoids a property
			// write every frame.
			if (!sl.enableEmission)
			{
				sl.enableEmission = true;
			}
		}
		else
		{
			if (sl.enableEmission)
			{
				sl.enableEmission = false;
			}
		}
		
		if (isSparksRight)
		{
			if (!sr.enableEmission)
			{
				sr.enableEmission = true;
			}
		}
		else
		{
			if (sr.enableEmission)
			{
				sr.enableEmission = false;
			}
		}
	}
	
	/*管理无敌特效*/
	void InvincibleEffects()
	{
		// Either power-up flag shows the same pair of invincibility particle systems.
		if (Player.powerupInvincibleShow || Player.powerupJinsuzhishenShow)
		{
			if (!in1.enableEmission)
			{
				in1.enableEmission = true;
			}
			
			if (!in4.enableEmission)
			{
				in4.enableEmission = true;
			}
		}
		else
		{
			if (in1.enableEmission)
			{
				in1.enableEmission = false;
			}
			
			if (in4.enableEmission)
			{
				in4.enableEmission = false;
			}
		}
	}
	
	/*磁铁buff特效*/
	void MegnetEffects()
	{
		if (Player.powerup_megnet)
		{
			if (!magnetI.enableEmission)
			{
				magnetI.enableEmission = true;
			}
			
			if (!magnetO.enableEmission)
			{
				magnetO.enableEmission = true;
			}
		}
		else
		{			
			if (magnetI.enableEmission)
			{
				magnetI.enableEmission = false;
			}
			
			if (magnetO.enableEmission)
			{
				magnetO.enableEmission = false;
			}
		}
	}
	
	/*保险杠特效*/
	private void FendBarEffects()
	{
		// Unlike the particle effects, the active state is written every frame without first
		// comparing it.
		if (Player.powerup_fend)
		{
			fend.SetActive(true);
		}
		else
		{
			fend.SetActive(false);
		}
	}
	
	private void EndLightEffects()
	{
		// Exactly one state applies per frame: a left turn lights only klr and krr, a right turn
		// lights only kll and krl, and otherwise only kl and kr emit.
		if (isLeftLights)
		{
			kl.enableEmission = false;
			kr.enableEmission = false;
			kll.enableEmission = false;
			krl.enableEmission = false;
			klr.enableEmission = true;
			krr.enableEmission = true;
		}
		else if (isRightLights)
		{
			kl.enableEmission = false;
			kr.enableEmission = false;
			kll.enableEmission = true;
			krl.enableEmission = true;
			klr.enableEmission = false;
			krr.enableEmission = false;
		}
		else
		{
			kl.enableEmission = true;
			kr.enableEmission = true;
			kll.enableEmission = false;
			krl.enableEmission = false;
			klr.enableEmission = false;
			krr.enableEmission = false;
		}
	}
}
