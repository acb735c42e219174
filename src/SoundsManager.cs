/*
 * Holds the game's clips and plays them through one AudioSource on a single instance that survives
 * scene loads. Looping music goes through the source's clip, while short effects use PlayOneShot
 * on the same source, so Update's volume switch mutes both. The engine sound is the exception: it
 * plays on the AudioSource of the object passed in.
 */
using UnityEngine;

public class SoundsManager : MonoBehaviour {
	public static SoundsManager self;
	public AudioClip coin;
	public AudioClip menu;
	public AudioClip game;
	public AudioClip jixu;
	public AudioClip ready;
	public AudioClip gameover;
	public AudioClip win;
	public AudioClip jiasudai;
	public AudioClip jiasu;
	public AudioClip wudijiasu;
	public AudioClip fadongji;
	public AudioClip getItem;
	public AudioClip hurt;
	public AudioClip yinshen;
	public AudioClip[] haha;
	public AudioClip oil;
	public AudioClip BOOM;
	
	void Awake () {
		// Each new instance replaces self, and DontDestroyOnLoad keeps this object alive when a
		// scene loads.
		self = this; 
		DontDestroyOnLoad (gameObject);
	}

	void Start () {
	}
	
	void Update () {
		// Volume is set every frame, so toggling GameConfig.Voice takes effect on the next frame,
		// as full volume or silence.
		audio.volume = GameConfig.Voice ? 1 : 0;
	}
	
	/// <summary>
	/// 播放主菜单场景背景音乐
	/// </summary>
	public void playMenuSounds(){
		
		audio.Stop ();
		
		audio.clip = menu;
		
		audio.loop = true;
		
		audio.Play ();
	}
	/// <summary>
	/// 播放游戏音乐
	/// </summary>
	public void PlayGameMusic(){
		
		audio.clip = game;
		
		audio.loop = true;
		
		audio.Play ();
	}
	
	/// <summary>
	/// 购买生命时的背景音乐
	/// </summary>
	public void PlayBuyLifeMusic(){
		
		audio.clip = jixu;
		
		audio.loop = true;
		
		audio.Play ();
	}
	
	/// <summary>
	/// 游戏开始播放的语音
	/// </summary>
	public void PlayGoMusic(){
		
		// Loop is off, so the clip plays once and the source then stays idle until another call
		// sets a clip.
		audio.clip = ready;
		
		audio.loop = false;
		
		audio.Play ();
	}
	
	/// <summary>
	/// 音乐暂停
	/// </summary>
	public void PauseBackMusic(){
		
		audio.Pause ();
	}
	
	/// <summary>
	/// 恢复音乐
	/// </summary>
	public void ContinueBackMusic(){
		
		audio.Play ();
	}
	
	public void playCoinSounds(){
		
		Coin ();	
	}
	
	void Coin(){
		
		audio.PlayOneShot (coin);
	}
	
	/// <summary>
	/// 播放碰撞到障碍物的声音
	/// </summary>
	public void PlayEnemyTrigger(){
		
		audio.PlayOneShot (hurt);
	}
	
	/// <summary>
	/// 游戏结束
	/// </summary>
	public void PlayGameOverSound(){
		
		PauseBackMusic ();
		
		audio.PlayOneShot (gameover);
	}
	
	/// <summary>
	/// 游戏成功
	/// </summary>
	public void PlayWinSound(){
		
		PauseBackMusic ();
		
		audio.PlayOneShot (win);
	}
	
	/// <summary>
	/// 加速时的声音
	/// </summary>
	public void Playjiasu(){
		
		audio.PlayOneShot (jiasu);
	}
	
	/// <summary>
	/// 加速带获取成功
	/// </summary>
	public void Playjiasudai(){
		
		audio.PlayOneShot (jiasudai);
	}
	
	/// <summary>
	/// 加油的时候
	/// </summary>
	public void PlayAddOil(){
		
		audio.PlayOneShot (oil);	
	}
	
	/// <summary>
	/// 拾获道具
	/// </summary>
	public void PlayGetItem(){
		
		audio.PlayOneShot (getItem);
	}
	
	/// <summary>
	/// 汽车发动机
	/// </summary>
	/// <param name="obj">Object.</param>
	public void PlayFadongjiSound(GameObject obj){
		
		// Returns early while the object's source is playing, so repeated calls do not restart the
		// engine loop; a paused source counts as not playing.
		if (obj.audio.isPlaying) {
						return;
				}
		obj.audio.clip = fadongji;
		obj.audio.loop = true;
		obj.audio.Play ();
	}
	
	/// <summary>
	/// 停止发动机声音
	/// </summary>
	/// <param name="obj">Object.</param>
	public void StopFadongjiSound(GameObject obj){
		obj.audio.Pause ();
	}
	
	/// <summary>
	/// 获取无敌道具的声音
	/// </summary>
	public void PlayWuDi(){
		
		audio.PlayOneShot (wudijiasu);
	}
	
	public void PlayYinshen(){
		audio.PlayOneShot (yinshen);
	}
	
	public void PlayHaha(){
		
		// Random.Range(0,6) yields 0 to 5, so haha needs at least six clips.
		audio.PlayOneShot (haha [Random.Range(0,6)]);
	}
	
	public void PlayBoom(){
		
		audio.PlayOneShot (BOOM);
		
	}
}
