/*
 * Shared static values: the player tag, game-state codes, speed limits and the language path
 * prefix.
 */
using UnityEngine;

public class Constant : MonoBehaviour {

	public static string Player = "Player";
	public static int State_Pause = 0; 
	public static int State_Normal = 1; 
	public static int State_Gameover = 2; 
	public static int State_Ready = 3; 
	
	public static int MaxSpeed = 320; //320=80*4
	public static int PLAYER_SPEED = 70;
	
	// 用于区分是中文，还是英文。
	public static string ENGLISH = "en/";
	public static string CHINESE = "zh/";
	/// <summary>
	/// Defaults to the English prefix.
	/// </summary>
	public static string CUR_LANGUAGE = ENGLISH;
}
