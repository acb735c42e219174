/*
 * Keeps this object a set distance behind the target along z each frame, at a fixed height and
 * tilt that both switch when Player.IsReward is set. It adds an extra pull-back distance chosen
 * from Player's game state and speed flags. That distance eases toward its aim each frame, except
 * in the trigger modes, where it jumps there at once. Start caches the transform, finds the
 * "mySprite" and "smoke" children, and stores the smoke ParticleSystem in the static smokeI, where
 * other code can reach it through the class.
 */
using UnityEngine;

public class ObjectFollow : MonoBehaviour
{
    public static ParticleSystem smokeI = null;
    GameObject smoke;
    GameObject mysprite;
    public static float smokeTime;
    public static bool smoke_megnet;
    public static ObjectFollow self;
    public GameObject target;
    public bool isBigTrigger;
    public bool isSmallTrigger;
    private Transform _transform;
    public float distance;
    private float currentDistance;

    void Start()
    {
        self = this;
        _transform = this.transform;
        mysprite = this.transform.FindChild("mySprite").gameObject;
        mysprite.SetActive(true);
        smoke = this.transform.FindChild("smoke").gameObject;
        smokeI = smoke.GetComponent<ParticleSystem>();
    }
    void MegnetSmoke()
    {
        if (smoke_megnet)
        {
            if (!smokeI.enableEmission)
            {
                smokeI.enableEmission = true;
            }
        }
        else
        {
            if (smokeI.enableEmission)
            {
                smokeI.enableEmission = false;
            }
        }
    }

    void Update()
    {
        // A positive smokeTime with smoke_megnet set starts the smoke and clears the flag, so Play
        // is not called again on later frames.
        if (smokeTime > 0 && smoke_megnet)
        {
            smoke_megnet = false;
            smokeI.Play();
            Debug.Log("DDDDDDDDD");
        }
        if (Player.gameState != Constant.State_Pause && Player.gameState != Constant.State_Gameover)
        {
            if (Player.gameState == Constant.State_Ready)
            {
                // In the ready state both distances are zeroed, so the first frame after the start
                // eases out from no pull-back.
                distance = 0;
                currentDistance = 0;
            }
            else
            {
                if (isBigTrigger)
                {
                    distance = 0.5f;
                }
                else
                {
                    if (isSmallTrigger)
                    {
                        distance = 1f;
                    }
                    else
                    {
                        // Any speed-up flag raises the aim to 4.5. Example: with the factor of
                        // 0.015 below, the first frame from 1 moves currentDistance to 1 + 3.5 *
                        // 0.015 = 1.0525.
                        if (Player.self.chaSpeedUp || Player.powerup_jiasudai || Player.powerup_invincible || Player.powerup_jiasujiyou || Player.powerup_jinsuzhishen)
                        {
                            distance = 4.5f;
                        }
                        else
                        {
                            distance = 1f;
                        }
                    }
                }
            }
            if (isBigTrigger || isSmallTrigger)
            {
                // A factor of 1 copies distance into currentDistance in a single frame.
                currentDistance += (distance - currentDistance) * 1;
            }
            else
            {
                currentDistance += (distance - currentDistance) * 0.015f;
            }
        }
        float rewardpositionY;
        if (Player.IsReward)
        {
            rewardpositionY = 52f;
            // Quaternion.Lerp clamps its t to 1, so a t of 30 sets the rotation to the target tilt
            // at once.
            _transform.rotation = Quaternion.Lerp(_transform.rotation, Quaternion.Euler(20, 0, 0), 30);
        }
        else
        {
            rewardpositionY = 3.4f;
            _transform.rotation = Quaternion.Lerp(_transform.rotation, Quaternion.Euler(35, 0, 0), 30);
        }
        _transform.position = new Vector3(_transform.position.x, rewardpositionY, target.transform.position.z - 2.5f);  //摄像机Z轴距人物
        // The z set above is rebuilt from the target every frame, so subtracting currentDistance
        // here does not pile up across frames.
        _transform.position = new Vector3(_transform.position.x, rewardpositionY, _transform.position.z - currentDistance);

    }
}
