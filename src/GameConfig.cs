/*
 * Loads and saves the car table, the top scores and the item counts in PlayerPrefs. On the first
 * run GetLocalConfig writes the defaults from localData and localData_score and marks FirstWrite.
 * It then calls itself once to read them back into carData, ScoreList and Player's static
 * counters. Car records are nine '|'-separated fields, and scores are stored as score * 10 + the
 * selected car index.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GameConfig : MonoBehaviour
{
	public static GameConfig self;
	public static List<int> ScoreList;
	public static float giftLiftDis = (RoadManager.ROAD_SINGLE_NUM - 2) * RoadManager.RoadOffset;
	public static CarModel[] carData;
	public static bool Voice = true;
	//初始化车辆数据
	static string[] localData = new string[] {
		"car1|100|1|0|1|OWNED|1|0|0.065",
		"car2|100|1|1|2|1250|0|1|0.065",
		"car3|100|2|2|2|5000|0|2|0.065",
		"car4|100|2|3|3|15000|0|3|0.067",
		"car5|100|3|4|4|30000|0|4|0.07",
		"car6|100|3|5|5|50000|0|5|0.074"
	};
	//初始化最高分
	static string[] localData_score = new string[] {
		"01",
		"01",
		"01",
		"01"
	};
	private bool _hitTop;

	void Awake ()
	{
		self = this;
		GetLocalConfig ();
	}

	//读取本地文件数据
	public static void GetLocalConfig ()
	{
		if (PlayerPrefs.HasKey ("FirstWrite")) {
			if (ScoreList == null) {
				ScoreList = new List<int> ();
			}
			// Each record is read as name, life, aSpeed, maxSpeed, control, price, unlock flag
			// ('1' means unlocked), dMaxSpeed and oilCost.
			carData = new CarModel[6];
			for (int i = 0; i < localData.Length; i++) {
				string msg = PlayerPrefs.GetString ("CarModel" + (i + 1));
				string[] msgs = msg.Split ('|');
				CarModel model = new CarModel ();
				model.carName = msgs [0];
				model.life = msgs [1];
				model.aSpeed = msgs [2];
				model.maxSpeed = msgs [3];
				model.control = msgs [4];
				model.price = msgs [5];
				model.unLock = msgs [6] == "1";
				model.dMaxSpeed = msgs [7];
				model.oilCost = msgs [8];
				carData [i] = model;
			}
			for (int i=0; i < localData_score.Length; i++) {
				// Each stored score must parse as an int or int.Parse throws; the seeds "01" read
				// as 1, which is score 0 with car 1.
				ScoreList.Add (int.Parse (PlayerPrefs.GetString ("Score_" + i)));
			}	
			Player.coins = PlayerPrefs.GetInt ("Coins");
			Player.jinsuzhishenNum=PlayerPrefs.GetInt ("jinsuzhishen");
			Player.shenmingjiyouNum=PlayerPrefs.GetInt ("shenmingjiyou");
			Player.jiasujiyouNum=PlayerPrefs.GetInt ("jiasujiyou");
			Player.jisujiyouNum=PlayerPrefs.GetInt ("jisujiyou");
			UpGradeStart.readdata ();
		} else {
			ScoreList = new List<int> ();
			PlayerPrefs.SetString ("FirstWrite", "1");
			for (int i=0; i < localData.Length; i++) {
				PlayerPrefs.SetString ("CarModel" + (i + 1), localData [i]);
				Debug.LogError ("CarModel" + (i + 1) + "    :    " + localData [i]);
			}

			PlayerPrefs.SetInt ("jinsuzhishen", 1);
			PlayerPrefs.SetInt ("shenmingjiyou", 1);
			PlayerPrefs.SetInt ("jiasujiyou", 1);
			PlayerPrefs.SetInt ("jisujiyou", 1);
			PlayerPrefs.SetInt ("pengzhuangfangyu", 1);
			PlayerPrefs.SetInt ("shuangbeijinbei", 1);
			PlayerPrefs.SetInt ("Coins", 0);
			for (int i=0; i < localData_score.Length; i++) {
				PlayerPrefs.SetString ("Score_" + i, localData_score [i]);
				Debug.Log ("Score_" + i + "  :  " + localData_score [i]);
			}
			UpGradeStart.adddata ();
			GetLocalConfig ();
		}
	}

	public void SetMsg (int index, string str)
	{
		// Replaces one field of the selected car's record and reloads everything. The rebuilt
		// string ends with '|', so later splits yield an empty tenth field that no reader uses.
		string msg = PlayerPrefs.GetString ("CarModel" + Player.selecetIndex);
		string[] msgs = msg.Split ('|');
		msgs [index] = str;
		string msgStr = msgs [0] + "|"
											+ msgs [1] + "|"
											+ msgs [2] + "|"
											+ msgs [3] + "|"
											+ msgs [4] + "|"
											+ msgs [5] + "|"
											+ msgs [6] + "|"
											+ msgs [7] + "|"
											+msgs [8] + "|";
		PlayerPrefs.SetString ("CarModel" + Player.selecetIndex, msgStr);
		GetLocalConfig ();
	}


	/// <summary>
	/// Inserts at the first slot whose stored score (value / 10) it beats, saves the first four
	/// entries and returns true only for a new best. For example, score 250 with car 2 over the
	/// seeds becomes 2502 at index 0.
	/// </summary>
	public bool  SetScore (int score)
	{
		for (int i=0; i < localData_score.Length; i++) {
			if (score > (ScoreList [i] / 10)) {
				ScoreList.Insert (i, score * 10 + Player.selecetIndex);
				if (i == 0) {
					_hitTop = true;
				}
				break;
			}
		}
		for (int i=0; i < localData_score.Length; i++) {
			PlayerPrefs.SetString ("Score_" + i, ScoreList [i] + "");
		}

		if (_hitTop) {
			_hitTop = false;
			return true;
		} else {
			return false;
		}
	}

}
