/*
 * Keeps the four upgrade levels in static arrays and shows one item's level marks and price on the
 * upgrade screen. Each instance handles the item chosen by itemflg, and Start hides the marks at
 * and above its current level. A purchase sets the static itemindex, so the matching instance
 * shows marks up to the new level on its next Update. adddata and readdata persist the levels in
 * PlayerPrefs; the _old pair stores a separate 4×10 grid as pipe-separated strings.
 */
using UnityEngine;

public class UpGradeStart : MonoBehaviour {

	public UILabel coinlable;

	//道具升级等级数
	public static int[,] UpGrade = new int[4,10];
	public static int[] UpGradeLevel = new int[]{0,0,0,0};
	/// <summary>
	/// Price to go from level n to n+1; level 10 has no entry, so callers check for 10 first.
	/// </summary>
	public static int[] UpGradePrice = new int[]{1000,1500,2000,2500,3000,3500,4000,4500,5000,6000};

	public UISprite[] Spriteg = new UISprite[10];

	public GameObject Spritebg2;
	public GameObject myGameObject;

	public int itemflg;
	/// <summary>
	/// -1 means nothing is pending; a purchase sets it to the item that changed.
	/// </summary>
	public static int itemindex = -1;

	void Start(){
		itemindex = itemflg;
		for(int i = UpGradeLevel[itemflg]; i < 10; i++){
			myGameObject.transform.FindChild(Spriteg[i].name).gameObject.SetActive(false);
		}
	}

	void Update(){
		if(itemindex == itemflg){
			// Cleared before redrawing so the redraw runs once per purchase.
			itemindex = -1;
			upgradestart();
		} 
		if(Time.frameCount %10 == 0){
			updatecoinlable();
		}
	}

	//按当前实际数据为道具箭头赋值
	private void upgradestart() {
		if(UpGradeLevel[itemflg] == 0){
			return;
		}
		Debug.Log("UpGradeLevel[itemflg]:" + UpGradeLevel[itemflg] +"  itemflg:" + itemflg);
		Debug.LogError("!!!" + UpGradeLevel[0] +"|" + UpGradeLevel[1] +"|" + UpGradeLevel[2] +"|" + UpGradeLevel[3]);
		for(int j = 0; j < UpGradeLevel[itemflg] ; j++){
			myGameObject.transform.FindChild(Spriteg[j].name).gameObject.SetActive(true);
		}
	}

	//更改信息界面的显示
	private void updatecoinlable() {
		if(UpGradeLevel[itemflg] == 10){
			Spritebg2.SetActive(true);
			return;
		}
		// Inserts a dot three digits from the right, so 1500 shows as 1.500; every price has at
		// least four digits.
		coinlable.text = UpGradePrice[UpGradeLevel[itemflg]].ToString().Insert(UpGradePrice[UpGradeLevel[itemflg]].ToString().Length - 3,".");
	}

	//写入数据
	public static void adddata(){
		for(int i = 0; i < 4; i++){
			// Index i is stored under key UpGradeLevel(i+1), so keys run from UpGradeLevel1 to
			// UpGradeLevel4.
			PlayerPrefs.SetInt("UpGradeLevel" + (i+1),UpGradeLevel[i]);
		}

	}

	//读取数据
	public static void readdata(){
		for(int i = 0; i < 4; i++){
			// A missing key reads as PlayerPrefs' default of 0, so a fresh install starts every
			// item at level 0.
			UpGradeLevel[i] = PlayerPrefs.GetInt("UpGradeLevel" + (i+1));
			
		}
	}

	public static void adddata_old(){

		string[] strUpGrade = new string[4];
		Debug.Log("UpGrade.Length:" + UpGrade.Length);
		for(int i = 0; i < 4; i++){
			strUpGrade[i] = UpGrade[i,0] + "|" + UpGrade[i,1] + "|" + UpGrade[i,2] + "|" + UpGrade[i,3] + "|"
				+ UpGrade[i,4] + "|" + UpGrade[i,5] + "|" + UpGrade[i,6] + "|" + UpGrade[i,7] + "|" + UpGrade[i,8] 			+ "|" + UpGrade[i,9];
			PlayerPrefs.SetString("UpGrade" + (i+1),strUpGrade[i]);
			Debug.LogError("UpGrade" +(i+1) +"    :    " + strUpGrade[i]);
		}
	}

	public static void readdata_old(){

		for(int i = 0; i < 4; i++){
			string readUpGrdade = PlayerPrefs.GetString("UpGrade" + (i+1));
			string[] arrInfo = readUpGrdade.Split('|');
			Debug.Log("arrInfo[0]:" + arrInfo[0]);
			for(int j = 0; j < 10; j++){
				// A missing or blank field becomes 0, so int.Parse never receives an empty piece.
				string arr = (j >= arrInfo.Length || arrInfo[j].Length == 0) ? "0" : arrInfo[j];
				UpGrade[i,j] = int.Parse(arr);
			}
		}
	}

}
