/*
 * Runs the player car. It picks and configures the car from GameConfig.carData by selecetIndex.
 * Then, on each Normal-state frame, it burns fuel, eases the speed factor ratio toward a target
 * chosen by power-up flags, adds ratio-scaled distance, counts down power-up timers and starts the
 * reward sequence at score thresholds. Most state is static so other scripts read and set it
 * through the class, and Awake stores the instance in self. ResetGame and the shader swaps need
 * carData and mysaiche, which only InitPlayer sets. ResetGame also clears fields in several other
 * managers before starting the game UI.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;

public class Player : MonoBehaviour
{
    public float maxSpeed = 1f;
    public float dMaxSpeed = 1f;
    public float oilCost = 1f;
    public float aSpeed = 1f;
    // 0 ~ 1
    public int control = 1;
    public static bool IsReward;
    public static bool IsRewardflg;
    public static Vector3 Rememberposition;
    /// <summary>
    /// Speed tables are indexed by the car's dMaxSpeed and maxSpeed config strings parsed as ints,
    /// so valid indices are 0 to 5. Example: a maxSpeed of "2" gives 1.4.
    /// </summary>
    private float[] dSpeedArr = new float[] { 1.05f, 1.25f, 1.35f, 1.45f, 1.6f, 1.7f };
    private float[] speedArr = new float[] { 1.1f, 1.3f, 1.4f, 1.5f, 1.7f, 1.8f };
    public static Player self;
    public static GameObject selectedCar;
    public static float rewardY = 50;//小汽车上升值
    public static float life;
    public bool chaSpeedUp;
    public float chaTime;
    public float chaLinkTime;
    public int chaState;
    public static bool powerup_invincible;
    public static bool powerup_invisible;
    public static bool powerup_jiasudai;
    public static bool powerup_fend;
    public static int powerup_fend_times;
    public static bool powerup_megnet;
    public static bool powerup_jiasujiyou;
    public static bool powerup_jinsuzhishen;
    public static bool powerup_jisujiyou;
    public static bool powerup_pengzhuangfangyu;
    public static bool powerup_shuangbeijinbi;
    public static float powerupTime;
    public static bool powerupInvincibleShow;
    public static bool powerupInvisibleShow;
    public static bool powerupJisujiyouShow;
    public static bool powerupJinsuzhishenShow;
    public static int selecetIndex = 1;
    public static int gameState = 1;
    public static int items = 0;
    public static int coins = 0;
    public static int getCoin = 0;
    public static float time = 0f;
    private static int rewardStep = 1;
    private static int oldRewardStep = 1;

    private GameObject mysaiche;
    /// <summary>
    /// This is an instance field, so a new Player starts again at 3000, while the static rewardStep
    /// is reset in Awake.
    /// </summary>
    private int nextRewardScore = 3000;
    private GameObject shade;

    public static BoxCollider boxCollider;
    public static float waitTime;
    public static float gameTime;

    public static int distance;

    // 修正后的distance
    private float pdistance;

    public static int stationStrip;

    private CarModel carData;

    public static float ratio;

    public static bool PassedOilStation = false;

    private bool ISTEST = true;

    public static int jinsuzhishenNum;
    public static int shenmingjiyouNum;
    public static int jiasujiyouNum;
    public static int jisujiyouNum;
    public static bool pengzhuangfangyuNum;
    public static bool shuangbeijinbiNum;

    void Awake()
    {
        IsReward = false;
        rewardY = 50;
        rewardStep = 1;
        self = this;
        shade = transform.FindChild("shade").gameObject;
        shade.SetActive(false);

        boxCollider = GetComponent<BoxCollider>();
        // UpdateLife, UpdateRateByTime and UpdateDistance step by fixed amounts per frame, not by
        // Time.deltaTime, so their real-time rates follow this frame rate.
        Application.targetFrameRate = 40;
        StartCoroutine(InitPlayer());
    }

    void Start()
    {
        RoadManager.self.Reset();
    }

    // Update is called once per frame
    void Update()
    {

        if (gameState == Constant.State_Gameover) {
            // Easing ratio after game over lets the car slow down; with life at 0 the target is 0.
            UpdateRateByTime();
        }

        if (gameState == Constant.State_Normal)
        {
            UpdateLife();
            time = time + Time.deltaTime;
            if (waitTime>0)
            {
                waitTime -= Time.deltaTime;
            }
            else
            {
                // waitTime counts down and restarts at 10 once it reaches zero, giving a repeating
                // cycle that ResetGame starts at 8.
                waitTime = 10;
            }
            UpdateRateByTime();
            UpdatePowerUp();
            UpdateDistance();

            // The integer division equals 1 only while the score is between nextRewardScore and
            // twice it; nextRewardScore then grows by 3000 + 1000*(rewardStep-1), so 3000 is
            // followed by 7000, then 12000.
            if (GetCurScore()>0 && (GetCurScore()) / nextRewardScore == 1)
            {
               
                Debug.Log("111111111111flg:" + rewardStep);
                rewardStep++;
                nextRewardScore = nextRewardScore + (3000 + 1000 * (rewardStep - 1));
                startdraw();

            }

        }

    }

    public static void setReward()
    {

        IsReward = true;
    }

    public IEnumerator InitPlayer()
    {
        Debug.LogError("selecetIndex"+selecetIndex);
        // The placeholder car child is replaced by the chosen car from PlayCars, then the PlayCars
        // group with the other cars is destroyed. selecetIndex is 1-based, matching
        // carData[selecetIndex - 1].
        Destroy(transform.FindChild("car").gameObject);
        selectedCar = GameObject.Find("PlayCars/car" + selecetIndex);
        selectedCar.transform.parent = transform;
        selectedCar.transform.localPosition = Vector3.zero;
        selectedCar.transform.rotation = Quaternion.Euler(0, 0, 0);
        Debug.LogError(GameConfig.carData.ToString());
        carData = GameConfig.carData[selecetIndex - 1];
        life = float.Parse(carData.life);
        maxSpeed = speedArr[int.Parse(carData.maxSpeed)];
        dMaxSpeed = dSpeedArr[int.Parse(carData.dMaxSpeed)];
        aSpeed = float.Parse(carData.aSpeed);
        oilCost = float.Parse(carData.oilCost);
        control = int.Parse(carData.control);
        Debug.Log(maxSpeed + "    " + dMaxSpeed + "    " + aSpeed + "     " + oilCost);
        Destroy(GameObject.Find("PlayCars"));

        mysaiche = selectedCar.transform.FindChild("car").gameObject;
        // Unity carries out Destroy at the end of the frame, so this wait puts ResetGame after the
        // destroyed objects are gone.
        yield return new WaitForSeconds(0.01f);
        ResetGame();
    }

    public void ResetGame()
    {
        
        transform.position = new Vector3(0, 0, 0);
        transform.rotation = Quaternion.Euler(0, 0, 0);
        EnemyManager.self.Reset();

        life = float.Parse(carData.life);

        chaLinkTime = 0;
        chaState = 0;
        chaTime = 0;

        time = 0;
        ratio = 0.3f;
        waitTime = 8;

        pdistance = 0;
        distance = 0;
        getCoin = 0;
        items = 0;
        stationStrip = 1;

        powerup_invincible = false;
        // 1.06 is the collider width that is also restored whenever invincibility or jinsuzhishen
        // ends.
        boxCollider.size = new Vector3(1.06f, boxCollider.size.y, boxCollider.size.z);
        powerup_jiasudai = false;
        powerup_megnet = false;
        powerup_fend = false;
        powerup_invisible = false;
        powerup_jiasujiyou = false;
        powerup_jinsuzhishen = false;
        powerup_jisujiyou = false;

        powerupInvincibleShow = false;
        powerupInvisibleShow = false;
        powerupJisujiyouShow = false;
        powerupJinsuzhishenShow = false;

        chaSpeedUp = false;

        Controller.preButtonState = 0;
        Controller.buttonState = 0;
        Controller.moveLeft = false;
        Controller.moveRight = false;
        MainGameUI.leftPress = false;
        MainGameUI.leftRelease = false;
        MainGameUI.rightPress = false;
        MainGameUI.rightRelease = false;

        shade.SetActive(false);
        NormalShader();

        Controller.self.track = 3;

        chaSpeedUp = false;

        CarEffects.self.isSparksLeft = false;
        CarEffects.self.isSparksRight = false;

        if (ISTEST)
        {
            selectedCar.transform.FindChild("carE").FindChild("line01").renderer.enabled = false;
            selectedCar.transform.FindChild("carE").FindChild("line02").renderer.enabled = false;
            selectedCar.transform.FindChild("carE").FindChild("line03").renderer.enabled = false;
        }
        else
        {
            selectedCar.transform.FindChild("car").FindChild("line01").renderer.enabled = false;
            selectedCar.transform.FindChild("car").FindChild("line02").renderer.enabled = false;
            selectedCar.transform.FindChild("car").FindChild("line03").renderer.enabled = false;
        }

        ItemManager.itemDelayTime = 8;
        ItemManager.ItemId = 0;
        ItemManager.isFirst = true;
        ItemManager.Init();

        CoinInit.self.ResetPosition(1);
        CoinInit.self.ResetPosition(2);
        CoinInit.self.ResetPosition(3);

        CarEffects.isRightLights = false;
        CarEffects.isLeftLights = false;

        EnemyAI.isBackToNearTrack = false;
        EnemyAI.backToNearCheck = false;
        EnemyAI.backToNearState = 0;

        Player.PassedOilStation = false;

        StartCoroutine(MainGameUI.self.GameStart());//开始角色

    }

    private void UpdateLife()
    {
        if (IsReward)
            return;

        // Fuel drops once per frame by oilCost, or by 90% of it with jisujiyou; example: an
        // oilCost of 0.5 burns 0.45 instead. No fuel burns during the reward phase.
        if (powerup_jisujiyou)
        {
            life = life - oilCost * 0.9f;
        }
        else
        {
            life = life - oilCost; //将小汽车的oilCost传过来，作为汽油消耗量
        }
        if (life <= 0)
        {
            life = 0;
            // Game over is not immediate: CheckDead waits 3 seconds, so refuelling at an oil
            // station in that window keeps the run going.
            StartCoroutine(CheckDead());
        }
    }

    IEnumerator CheckDead()
    {
        yield return new WaitForSeconds(3);
        if (life <= 0)
        {
            if (!powerup_invincible)
            {
                // The state check keeps a pause or an earlier game over from being overwritten,
                // and once the state is Gameover, later checks skip BuyLife.
                if (gameState != Constant.State_Pause && gameState != Constant.State_Gameover)
                {
                    gameState = Constant.State_Gameover;
                    MainGameUI.self.BuyLife();
                }
            }
        }
    }

    //记录人物行走距离
    private void UpdateDistance()
    {
        if (IsReward)
            return;

        if (gameState == Constant.State_Normal)
        {
            // Distance grows by PLAYER_SPEED * 0.02 * ratio each frame. pdistance keeps the
            // fraction that the int distance drops, so small steps still add up.
            pdistance = pdistance + Constant.PLAYER_SPEED * 0.02f * ratio;
            distance = (int)pdistance;
        }
    }

    private void UpdateRateByTime()
    {
        // By default ratio eases toward dMaxSpeed at aSpeed. The branches below override the
        // target in priority order: invincible, out of fuel, charge speed-up, then jiasudai at 80%
        // of maxSpeed.
        float aimRatio = dMaxSpeed;
        float ac = aSpeed;

        if (powerup_jiasujiyou)
        {
            // These two flags set ratio straight to maxSpeed each frame. If the target below is
            // lower, the decay then removes 0.0024, leaving ratio at maxSpeed - 0.0024 on every
            // frame.
            ratio = maxSpeed;
        }
        if (powerup_jinsuzhishen)
        {
            ratio = maxSpeed;
        }

        if (powerup_invincible)
        {
            aimRatio = maxSpeed;
            ac = 2 * aSpeed;
        }
        else if (life == 0)
        {
            aimRatio = 0;
            ac = 4;
        }
        else if (chaSpeedUp && chaTime > 0)
        {

            aimRatio = maxSpeed;
            ac = 1.5f * aSpeed;

        }
        else
        {
            if (powerup_jiasudai)
            {
                aimRatio = maxSpeed * 0.8f;
                ac = aSpeed;
            }
        }

        if (ratio < aimRatio)
        {
            // Example: after ResetGame ratio is 0.3. With aSpeed 1 and dMaxSpeed 1.05 it gains
            // 0.004 a frame and reaches the target after 188 frames, clamped on the last step.
            ratio = ratio + 0.004f * ac;
            if (ratio > aimRatio)
                ratio = aimRatio;
        }

        if (ratio > aimRatio)
        {
            // Out of fuel, slowing uses 0.004 * ac with ac = 4, that is 0.016 a frame. Otherwise
            // ratio falls by a fixed 0.0024, whatever ac is.
            if (life <= 0)
            {
                ratio = ratio - 0.004f * ac;
                if (ratio < aimRatio)
                    ratio = aimRatio;
            }
            else
            {
                ratio = ratio - 0.0024f;
                if (ratio < aimRatio)
                    ratio = aimRatio;
            }
        }
    }

    private void UpdatePowerUp()
    {
        // chaTime and chaLinkTime count down in seconds. When they run out, the speed-up ends and
        // chaState goes back to 0.
        if (chaTime > 0)
        {

            chaTime -= Time.deltaTime;
        }
        else
        {
            chaSpeedUp = false;
        }

        if (chaLinkTime > 0)
        {
            chaLinkTime -= Time.deltaTime;
        }
        else
        {
            chaLinkTime = 0;
            chaState = 0;
        }

        if (powerupTime > 0)
        {

            powerupTime -= Time.deltaTime;
        }
        // The Show flags drop 0.5 seconds before powerupTime runs out, ahead of the effect itself.
        if (powerup_invincible && powerupTime < 0.5f) 
        {
            powerupInvincibleShow = false;
        }
        if (powerup_invisible && powerupTime < 0.5f) {
            powerupInvisibleShow = false;
        }
        if (powerup_jisujiyou && powerupTime < 0.5f)
        {
            powerupJisujiyouShow = false;
        }

        // jinsuzhishen is tied to distance, not powerupTime: its show flag drops past 900, and the
        // effect and wide collider end at 1000.
        if (distance > 900)
        {
            powerupJinsuzhishenShow = false;
        }
    

        if (powerup_jinsuzhishen && distance >= 1000)
        {
            boxCollider.size = new Vector3(1.06f, boxCollider.size.y, boxCollider.size.z);
            powerup_jinsuzhishen = false;
        }

        // All timed power-ups share powerupTime, so at 0 they all end together. Ending
        // invincibility also restores the collider width and runs JiasuManager's end routine.
        if (powerupTime <= 0)
        {
            if (powerup_invincible)
            {
                boxCollider.size = new Vector3(1.06f, boxCollider.size.y, boxCollider.size.z);
                StartCoroutine(JiasuManager.self.JiasuEnd());
                powerup_invincible = false;
            }

            powerup_invisible = false;
            powerup_jiasudai = false;
            powerup_megnet = false;
            powerup_jisujiyou = false;
            powerup_jiasujiyou = false;

        }

        // Every frame, a show flag swaps the car to a transparent shader at 25% alpha; otherwise
        // it uses the outlined shader at full alpha.
        if (powerupInvisibleShow || powerupJisujiyouShow)
        {
            InvisibleShader();

        }
        else
        {
            NormalShader();
        }
    }

    private void NormalShader()
    {
        mysaiche.renderer.material.shader = Shader.Find("Outlined/Silhouetted Diffuse");
        mysaiche.renderer.material.color = new Color(1, 1, 1, 1);
    }

    private void InvisibleShader()
    {

        mysaiche.renderer.material.shader = Shader.Find("Transparent/Diffuse");
        mysaiche.renderer.material.color = new Color(1, 1, 1, 0.25f);
    }

    public float GetRatio()
    {

        return ratio;
    }

    public void SetRatio(float r)
    {
        ratio = r;
    }

    public static void AddItem(int _item)
    {
        items = items + _item;
    }


    // 分数
    public static int GetCurScore()
    {

        // Example: 20 coins, distance 1500 and 3 items give 100 + 1500 + 30 = 1630.
        return (getCoin * 5 + distance + items * 10);
    }

    public static void addScore(int _score)
    {
        // getCoin counts coins for this run and coins holds the saved total, which is written to
        // PlayerPrefs on every call.
        getCoin = getCoin + _score;
        coins = coins + _score;
        PlayerPrefs.SetInt("Coins", coins);
    }

    public void AddLife(int v)
    {
        life = life + v;
        // The cap parses the same life string with int.Parse, so that config value must be integer
        // text. Example: with a cap of 100 and life 90, AddLife(15) gives 100.
        if (life > int.Parse(GameConfig.carData[selecetIndex - 1].life))
        {
            life = int.Parse(GameConfig.carData[selecetIndex - 1].life);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.tag == "wandao")
        {
            Debug.Log("wandao");
        }
    }

    private void startdraw()
    {
        mySprite.startDraw = true;
        IsRewardflg = true;
        // Zeroing powerupTime ends any running timed power-up on the next UpdatePowerUp, and the
        // check below then always passes.
        powerupTime = 0;
        if (powerupTime <= 0)
        {
            SoundsManager.self.PlayWuDi();
            MainGameUI.self.GetInvincible();
            if (powerup_invincible)
            {
                ItemManager.ItemId = 0;
            }
            else
            {
                ItemManager.ItemId = 0;
            }
            ItemManager.isFirst = false;
        }

    }

    private void setRewardTrue()
    {
        myroadmanager.myself.Reset();
        Player.IsReward = true;
        Debug.Log("222222222aaaaaaaaaaaaaaaaaa");
   }

}
