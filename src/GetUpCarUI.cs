/*
 * Runs the pre-race shop: on enable it shows the chosen car model, the coin total, five prices and
 * four item counts, and Update repeats the counts and coins every tenth frame. Each buy handler
 * deducts its price only when the coins cover it, and saves both the coins and the bought counter
 * to PlayerPrefs right away. With too few coins a click does nothing.
 */
using UnityEngine;

public class GetUpCarUI : MonoBehaviour {
		public GameObject cars ; //车辆模型集合
		public UILabel coins ; //显示金币标签
		public UILabel price1 ; 
		public UILabel price2 ;
		public UILabel price3 ;
		public UILabel price4 ;
		public UILabel price5 ;
		
		public UILabel count2 ;
		public UILabel count3 ;
		public UILabel count4 ;
		public UILabel count5 ;
		
		/// <summary>
		/// Must hold at least five entries; index 0 feeds the random buy and indices 1 to 4 feed
		/// the fixed buys, in label order.
		/// </summary>
		public int[] prices ;
		
		int item ;
		
	void OnEnable (){
		
		// Activates the child named che plus the selected index, for example che2 when
		// Player.selecetIndex is 2; the other children keep their current state.
		cars.transform.FindChild("che" + Player.selecetIndex).gameObject.SetActive(true);
		
		/// <summary>
		/// 跟新显示金币的labal
		/// </summary>
		if(Player.coins < 1000){	
			
			coins.text = Player.coins.ToString() ;
		}else if(Player.coins < 1000000){
			
			// Puts a dot before the last three digits, so 12345 coins shows as 12.345.
			coins.text = Player.coins.ToString().Insert(Player.coins.ToString().Length - 3,".") ;
		}
	
		price1.text = prices[0].ToString();
		price2.text = prices[1].ToString();
		price3.text = prices[2].ToString();
		price4.text = prices[3].ToString();
		price5.text = prices[4].ToString();
		
		count2.text = Player.jinsuzhishenNum.ToString();
		count3.text = Player.shenmingjiyouNum.ToString();
		count4.text = Player.jiasujiyouNum.ToString();
		count5.text = Player.jisujiyouNum.ToString();
		}
	
	void Update(){
		
		// Every tenth frame is often enough to show a purchase soon after the click, without
		// rewriting the labels on every frame.
		if(Time.frameCount % 10 == 0){
		
		count2.text = Player.jinsuzhishenNum.ToString();
		count3.text = Player.shenmingjiyouNum.ToString();
		count4.text = Player.jiasujiyouNum.ToString();
		count5.text = Player.jisujiyouNum.ToString();
		
		if(Player.coins < 1000){	
			
			coins.text = Player.coins.ToString() ;
		}else if(Player.coins < 1000000){
			
			coins.text = Player.coins.ToString().Insert(Player.coins.ToString().Length - 3,".") ;
		}
		}
	}
	
	
	void  OnPlayClick(){
		Application.LoadLevel(3);
	}
	
	/// <summary>
	///  回到上一场景
	/// </summary>

	void OnBackClick () {
		
		Application.LoadLevel(5);
	}
	
	void OnBuy1Click (){
		
		if(Player.coins >= prices[0]){
			
			Player.coins -= prices[0];
		
			PlayerPrefs.SetInt("Coins",Player.coins);
			
			// Random.Range with ints excludes the top value, so item is 0 to 9: 0 to 4 gives
			// jisujiyou (5 in 10), 5 to 7 gives jiasujiyou (3 in 10), and 8 and 9 give one each of
			// the other two.
			item = Random.Range(0,10);
			
			if(item < 5){
				
				Player.jisujiyouNum ++;
				PlayerPrefs.SetInt("jisujiyou",Player.jisujiyouNum);
			}else if(item < 8 ){
				
				Player.jiasujiyouNum ++;
				PlayerPrefs.SetInt("jiasujiyou",Player.jiasujiyouNum);
			}else if(item == 8){
				
				Player.jinsuzhishenNum ++;
				PlayerPrefs.SetInt("jinsuzhishen",Player.jinsuzhishenNum);
			}else if(item == 9){
				
				Player.shenmingjiyouNum ++;
				PlayerPrefs.SetInt("shenmingjiyou",Player.shenmingjiyouNum);
			}
		}
	}
	
	void OnBuy2Click (){
		if(Player.coins >= prices[1]){
			
			Player.coins -= prices[1];
			
			PlayerPrefs.SetInt("Coins",Player.coins);
			
			Player.jinsuzhishenNum ++;
			
			PlayerPrefs.SetInt("jinsuzhishen",Player.jinsuzhishenNum);
		}
	}
	
	void OnBuy3Click(){
		if(Player.coins >= prices[2]){
			
			Player.coins -= prices[2];
			
			PlayerPrefs.SetInt("Coins",Player.coins);
			
			Player.shenmingjiyouNum ++;
			
			PlayerPrefs.SetInt("shenmingjiyou",Player.shenmingjiyouNum);
		}
	}
	
	void OnBuy4Click (){
		if(Player.coins >= prices[3]){
			
			Player.coins -= prices[3] ;
			
			PlayerPrefs.SetInt("Coins",Player.coins);
			
			Player.jiasujiyouNum ++;
			
			PlayerPrefs.SetInt("jiasujiyou",Player.jiasujiyouNum);
		}
	}
	
	void OnBuy5Click (){
		if(Player.coins >= prices[4]){
			
			Player.coins -= prices[4];
			
			PlayerPrefs.SetInt("Coins",Player.coins);
			
			Player.jisujiyouNum ++;
			
			PlayerPrefs.SetInt("jisujiyou",Player.jisujiyouNum);
		}
	}
}
