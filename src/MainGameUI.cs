/*
 * Drives the in-race HUD and its panels. GameStart runs the 4-second ready countdown, switches the
 * shared Player.gameState to normal and reveals the four item buttons. From then on, Update
 * refreshes the labels from Player's static fields every tenth frame. The item button handlers
 * spend stored item counts, write them back to PlayerPrefs and set Player powerup flags, while the
 * left, right and jump handlers raise static one-frame input pulses. The pause, resume, buy-life
 * and over handlers move the game between normal play, pause and the end panels, and most actions
 * are ignored unless Player.gameState is normal.
 */
using UnityEngine;
using System.Collections;

public class MainGameUI : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so other scripts can reach this HUD through MainGameUI.self once the object
    /// has awoken.
    /// </summary>
    public static MainGameUI self = null;
    //UI
    public GameObject readyPanel = null; //准备UI
    public GameObject mainGamePanel = null; //主UI
    public GameObject gameOverPanel = null;
    public GameObject pausePanel = null;
    public GameObject getLifePanel = null;

    public GameObject winPanel = null; 
    
    
    //主UI
    public UILabel dis_Label = null;
    public UILabel score_Label = null;
    public UILabel coin_Label = null;
    public UILabel time_Label = null;
    public UILabel speed_Label = null;
    public UIFilledSprite life_Fill = null;

    public UILabel jinsuzhishen = null;
    public UILabel shenmingjiyou = null;
    public UILabel jisujiyou = null;
    public UILabel jiasujiyou = null;
    public GameObject jisujiyou_Button;
    public GameObject jinsuzhishen_Button;
    public GameObject shenmingjiyou_Button;
    public GameObject jiasujiyou_Button;
    public GameObject invincible5;

    /// <summary>
    /// These are static one-frame pulses. A handler sets a flag and a coroutine clears it on the
    /// next frame, so code polling them sees each press or release only briefly.
    /// </summary>
    public static bool leftPress = false;
    public static bool leftRelease = false;
    public static bool rightPress = false;
    public static bool rightRelease = false;

    public GameObject stationCar;
    /// <summary>
    /// Race length used to place the stationCar marker. It stays 0 until GameStart copies
    /// GameConfig.giftLiftDis into it at race start.
    /// </summary>
    public static float _giftDis =0;
    public GameObject cameraGame;
    /// <summary>
    /// Coin cost of the next life. OnBuyLifeClick raises it after each purchase, and it is kept
    /// only in this field, not saved.
    /// </summary>
    public int buyLifeMoney;
    private bool hitTop;
    void Awake()
    {   
        self = this;
    }
    void Start()
    {
        // The ready and main panels start visible and the end and pause panels hidden. The item
        // buttons stay hidden until GameStart shows them after the countdown.
        readyPanel.SetActive(true);
        mainGamePanel.SetActive(true);
        gameOverPanel.SetActive(false);
        pausePanel.SetActive(false);
        jiasujiyou_Button.SetActive(false);
        jinsuzhishen_Button.SetActive(false);
        jisujiyou_Button.SetActive(false);
        shenmingjiyou_Button.SetActive(false);
    }
    /// <summary>
    /// Spends one shenmingjiyou item for 33 life. This happens only during normal play and only
    /// when the count is above zero, and the new count is saved under the "shenmingjiyou"
    /// PlayerPrefs key.
    /// </summary>
    private void OnShenmingjiyou_ButtonClick()
    {
        if (Player.gameState == Constant.State_Normal) {
            if (Player.shenmingjiyouNum <= 0)
                return;
            Player.shenmingjiyouNum--;
            PlayerPrefs.SetInt("shenmingjiyou", Player.shenmingjiyouNum);
            Player.self.AddLife(33);
            SoundsManager.self.PlayAddOil();
            jiasujiyou_Button.SetActive(false);
            jinsuzhishen_Button.SetActive(false);
        
        }
    }

    /// <summary>
    /// Starts a 5-second jisujiyou powerup only when no timed powerup is running (powerupTime at or
    /// below zero), play is normal and jinsuzhishen is not active. A zero count returns before
    /// anything changes.
    /// </summary>
    private void OnJisujiyou_ButtonClick()
    {
        if (Player.powerupTime <= 0 && Player.gameState == Constant.State_Normal && !Player.powerup_jinsuzhishen ) {
            if (Player.jisujiyouNum <= 0)
                return;
            SoundsManager.self.PlayYinshen();
            Player.jisujiyouNum--;
            PlayerPrefs.SetInt("jisujiyou", Player.jisujiyouNum);
            Player.powerup_jisujiyou = true;
            Player.powerupTime = 5;
            Player.powerupJisujiyouShow = true;
            // ItemManager.itemDelayTime is set to 8, the same value every timed powerup in this
            // class uses.
            ItemManager.itemDelayTime = 8;
            jiasujiyou_Button.SetActive(false);
            jinsuzhishen_Button.SetActive(false);
        
        }

    }

    /// <summary>
    /// Unlike the shenmingjiyou and jisujiyou buttons, this handler checks only the item count, not
    /// the game state.
    /// </summary>
    private void OnJinsuzhishen_ButtonClick()
    {
        if (Player.jinsuzhishenNum <= 0)
            return;
        SoundsManager.self.PlayWuDi();
        Player.jinsuzhishenNum--;
        PlayerPrefs.SetInt("jinsuzhishen", Player.jinsuzhishenNum);
        jinsuzhishen_Button.SetActive(false);
        jiasujiyou_Button.SetActive(false);
        Player.powerupJinsuzhishenShow = true;
        Player.powerup_jinsuzhishen = true;
        // Widens the player's box collider to 5 on x while keeping y and z, the same widening
        // GetInvincible applies.
        Player.boxCollider.size = new Vector3(5, Player.boxCollider.size.y,Player.boxCollider.size.z);
    }

    /// <summary>
    /// Checks only the count, then sets powerup_jiasujiyou without setting a timer.
    /// </summary>
    private void OnJiasujiyou_ButtonClick()
    {
        if (Player.jiasujiyouNum <= 0)
            return;
        SoundsManager.self.Playjiasu();
        Player.jiasujiyouNum--;
        PlayerPrefs.SetInt("jiasujiyou", Player.jiasujiyouNum);
        jiasujiyou_Button.SetActive(false);
        jinsuzhishen_Button.SetActive(false);
        Player.powerup_jiasujiyou = true;
    }

    /// <summary>
    /// Raises leftPress for one frame, only during normal play.
    /// </summary>
    void onLeftPress()
    {
        if (Player.gameState == Constant.State_Normal) {
            leftPress = true;
            StartCoroutine(ChangeLeftPress());
        
        }
    }
    IEnumerator ChangeLeftPress()
    {
        // Yielding 0 waits one frame before clearing, so the flag stays true for the rest of the
        // frame in which it was set.
        yield return 0;
        leftPress = false;
    }

    void onLeftRelease()
    {
        if (Player.gameState == Constant.State_Normal) {
            leftRelease = true;
            StartCoroutine(ChangeLeftRelease());
        
        }
    }
    IEnumerator ChangeLeftRelease()
    {
        yield return 0;
        leftRelease = false;
    }
    void onRightPress()
    {
        if (Player.gameState == Constant.State_Normal) {
            rightPress = true;
            StartCoroutine(ChangeRightPress());
        
        }
    }
    IEnumerator ChangeRightPress()
    {
        yield return 0;
        rightPress = false;
    }


    void onRightRelease()
    {
        if (Player.gameState == Constant.State_Normal) {
            rightRelease = true;
            StartCoroutine(ChangeRightRelease());
        
        }
    }
    IEnumerator ChangeRightRelease()
    {
        yield return 0;
        rightRelease = false;
    }

    /// <summary>
    /// Jump input raises the same rightPress pulse, cleared by ChangeRightPress, as onRightPress
    /// does.
    /// </summary>
    void onJumpPress()
    {
        if (Player.gameState == Constant.State_Normal) {
            rightPress = true;
            StartCoroutine(ChangeRightPress());
        
        }
    }
    IEnumerator ChangeJumpPress()
    {
        yield return 0;
        rightPress = false;
    }


    /// <summary>
    /// Raises the same rightRelease pulse as onRightRelease.
    /// </summary>
    void onJumpRelease()
    {
        if (Player.gameState == Constant.State_Normal) {
            rightRelease = true;
            StartCoroutine(ChangeRightRelease());
        
        }
    }
    IEnumerator ChangeJumpRelease()
    {
        yield return 0;
        rightRelease = false;
    }

    /// <summary>
    /// invincible5 is switched on whenever the speed ratio exceeds dMaxSpeed, and nothing in this
    /// class turns it off. The label block below runs only on every tenth frame, so the labels can
    /// lag by up to nine frames.
    /// </summary>
    void Update()
    {
        if (Player.gameState == Constant.State_Normal) {
            if (Player.self.GetRatio() > Player.self.dMaxSpeed)
            {
                invincible5.SetActive(true);
            }
            if(Time.frameCount %10 ==0)
            {
                // Maps distance onto the marker's x position. At SmoothMove.dis 0 the marker sits
                // at -175, halfway it is at -270, and at dis equal to _giftDis it reaches -365.
                stationCar.transform.localPosition = new Vector3((_giftDis - SmoothMove.dis) /_giftDis * 190 -365  ,stationCar.transform.localPosition.y,stationCar.transform.localPosition.z);
                coin_Label.text = Player.getCoin.ToString();
                score_Label.text = Player.GetCurScore().ToString();
                // Player.time is rounded to whole seconds before ShowTime formats it.
                time_Label.text = ShowTime((int)Mathf.Round(Player.time));
                dis_Label.text = Player.distance.ToString();
                // The ratio is shown as a rounded percentage, so 0.734 displays as 73.
                speed_Label.text = Mathf.Round(Player.self.GetRatio() * 100).ToString();
                // Life is shown as a fraction of the selected car's configured life, and
                // selecetIndex is 1-based, hence the -1. For example, 40 life on a 100-life car
                // fills 0.4.
                life_Fill.fillAmount = 1.0f * Player.life / int.Parse(GameConfig.carData[Player.selecetIndex - 1].life);
                jinsuzhishen.text = Player.jinsuzhishenNum.ToString();
                shenmingjiyou.text = Player.shenmingjiyouNum.ToString();
                jisujiyou.text = Player.jisujiyouNum.ToString();
                jiasujiyou.text = Player.jiasujiyouNum.ToString();
               
            }
        }
    }

    /// <summary>
    /// Pausing is refused during the ready countdown and after game over. Controller button state
    /// and the car light flags are cleared so that no held input or indicator carries through the
    /// pause.
    /// </summary>
    void onPauseClick()
    {
        if (Player.gameState != Constant.State_Ready && Player.gameState != Constant.State_Gameover)
        {
            Adunion4Unity.Instance.showInterstitialAd("gamepause");
            SoundsManager.self.PauseBackMusic();
            Player.gameState = Constant.State_Pause;
            Controller.preButtonState = Controller.buttonState = 0;
            CarEffects.isRightLights = CarEffects.isLeftLights = false;
            pausePanel.SetActive(true);
        
        }
    }
    /// <summary>
    /// Sets the state to normal without checking what it was before.
    /// </summary>
    void onResumeClick()
    {
        SoundsManager.self.ContinueBackMusic();
        Player.gameState = Constant.State_Normal;
        pausePanel.SetActive(false);
    }
    public void GameOver()
    {
        Adunion4Unity.Instance.showInterstitialAd("gamestart");
        gameOverPanel.SetActive(true);
    }

    /// <summary>
    /// Only opens the buy-life panel with its music; the coins are spent later in OnBuyLifeClick.
    /// </summary>
    public void BuyLife()
    {
        
        SoundsManager.self.PlayBuyLifeMusic();
        getLifePanel.SetActive(true);
    
    }
    /// <summary>
    /// A life is bought only with enough coins, and buyLifeMoney is spent. Each purchase raises
    /// buyLifeMoney by 200, so the next one costs more. The refill uses the selected car's full life
    /// value and puts the race back to normal.
    /// </summary>
    private void OnBuyLifeClick()
    {
        if (Player.coins >= buyLifeMoney)
        {
            SoundsManager.self.PlayGameMusic();
            // The reduced coin total is saved to PlayerPrefs before the life is added, while the
            // raised price stays in memory only.
            Player.coins -= buyLifeMoney;
            buyLifeMoney+=200;
            PlayerPrefs.SetInt("Coins", Player.coins);
            Player.self.AddLife(int.Parse(GameConfig.carData[Player.selecetIndex - 1].life));
            SoundsManager.self.PlayAddOil();
            Player.gameState = Constant.State_Normal;
            getLifePanel.SetActive(false);
        }
        

    }
    /// <summary>
    /// Closes the buy-life panel and records the score. The bool returned by GameConfig.SetScore
    /// decides between the win panel and the game over panel.
    /// </summary>
    private void OnOverClick()
    {
        getLifePanel.SetActive(false);
        hitTop = GameConfig.self.SetScore(Player.GetCurScore());
        // The logged record is divided by 10, matching the packed score form that TopUI decodes.
        UnityEngine.Debug.LogError(Player.GetCurScore() + "-------------" + (GameConfig.ScoreList[0] / 10));

        if (hitTop)
        {
            winPanel.SetActive(true);
            SoundsManager.self.PlayWinSound();
        }
        else
        {
            SoundsManager.self.PlayGameOverSound();
            gameOverPanel.SetActive(true);

        }
    }

    //道具
    /// <summary>
    /// 护盾狀態
    /// </summary>
    public void GetInvincible()
    {
        //持续5秒+玩家升级无敌药剂应加的时间
        Player.powerupInvincibleShow = true;
        Player.powerup_invincible = true;
        Player.boxCollider.size = new Vector3(5, Player.boxCollider.size.y, Player.boxCollider.size.z);
        // The length is 5.5 seconds plus 0.2 per level in UpGradeLevel[1], so level 3 gives 6.1
        // seconds. Like the other pickups, it overwrites any running powerupTime.
        Player.powerupTime = 5.5f + UpGradeStart.UpGradeLevel[1] * 0.2f;
        ItemManager.itemDelayTime = 8;

    }

    /// <summary>
    /// Invisibility lasts 5 seconds plus 0.2 per level of UpGradeLevel[0], so level 2 gives 5.4
    /// seconds.
    /// </summary>
    public void GetInvisible()
    {
        
        Player.powerup_invisible = true;
        Player.powerupInvisibleShow = true;
        Player.powerupTime = 5 + UpGradeStart.UpGradeLevel[0] * 0.2f;
        ItemManager.itemDelayTime = 8;
    }

    /// <summary>
    /// Uses the same timing rule as GetInvisible, with UpGradeLevel[2].
    /// </summary>
    public void GetMegnet()
    {
        Player.powerup_megnet = true;
        Player.powerupTime = 5 + UpGradeStart.UpGradeLevel[2] * 0.2f;
        ItemManager.itemDelayTime = 8;
    }


    /// <summary>
    /// This must be started with StartCoroutine. The first 4-second wait matches ReadyUI's 3, 2, 1,
    /// GO countdown of one second each. Normal state and _giftDis are set only after that wait, so
    /// Update does nothing during the countdown.
    /// </summary>
    public IEnumerator GameStart()//入场动画
    {
        
        readyPanel.SetActive(true);
        SoundsManager.self.PlayGoMusic();
        yield return new WaitForSeconds(4); //进度条动画时间
        readyPanel.SetActive(false);
        jiasujiyou_Button.SetActive(true);
        jinsuzhishen_Button.SetActive(true);
        jisujiyou_Button.SetActive(true);
        shenmingjiyou_Button.SetActive(true);
        Player.gameState = Constant.State_Normal;
        _giftDis = GameConfig.giftLiftDis;
        SoundsManager.self.PlayGameMusic();
        // Four seconds into the race the jiasujiyou and jinsuzhishen buttons hide again, leaving
        // the other two.
        yield return new WaitForSeconds(4);
        jiasujiyou_Button.SetActive(false);
        jinsuzhishen_Button.SetActive(false);

    }

    /// <summary>
    /// The main button shows an ad and loads scene 0, while Again loads scene 3 without an ad.
    /// </summary>
    private void OnMainBtnClick()
    {
        Adunion4Unity.Instance.showInterstitialAd("gamestart");
        Application.LoadLevel(0);
    }

    private void OnAgainBtnClick()
    {
        Application.LoadLevel(3);
    }


    /// <summary>
    /// 显示时间，返回string
    /// </summary>
    /// <returns>String类型</returns>
    public static string ShowTime(int time)
    {
        string str;
        if (time < 60){
            str = "00:00:"+(time > 9 ? time.ToString():"0"+time);
        }
        else if(time < 3600){
            str = "00:"+(time/60 > 9 ? (time/60).ToString():"0"+time/60)+":"+ (time % 60 > 9 ? (time % 60).ToString() : "0" + time % 60);
        }
        else{
            str = (time/ 3600 > 9 ? (time/ 3600).ToString() : "0"+time/ 3600) + ":" + (((time/60)%60) > 9 ? ((time/ 60)% 60).ToString() : "0" + ((time/60) % 60)) + ":" + (time % 60 > 9 ? (time % 60).ToString() : "0" + time % 60);
        }
        return str;
    }
}
