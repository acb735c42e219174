/*
 * Runs the main menu. Awake makes sure a sound manager object exists and shows the start ads, and
 * OnEnable resets the screen to the main panel. The click handlers load other scenes, open links,
 * toggle voice, or confirm quitting through the exit panel.
 */
using UnityEngine;

public class MainUI : MonoBehaviour
{
    public GameObject ExitPanel; //退出面板
    public GameObject MainPanel; //主面板

    public GameObject MusicManager;


    void Awake()
    {
        // A sound manager copy is created only if no object named "SoundManager" is found. The
        // copy takes the prefab's name instead of Unity's "(Clone)" suffix.
        if (!GameObject.Find("SoundManager"))
        {
                GameObject soundManager = Instantiate(MusicManager) as GameObject;
                soundManager.name = MusicManager.name;
        }
        Adunion4Unity.Instance.showInterstitialAd("gamestart");
        Adunion4Unity.Instance.showBannerAd(7);
    }

    void Start()
    {
      
        // Relies on SoundsManager.self existing once Awake has run.
        SoundsManager.self.playMenuSounds();
    }

    void OnEnable()
    {
        ExitPanel.SetActive(false);
        MainPanel.SetActive(true);
    }

    void OnMainStartClick()
    {
        Application.LoadLevel(1);
    }

    void OnExitClick()
    {
        Adunion4Unity.Instance.showInterstitialAd("gameexit");
        ExitPanel.SetActive(true);
    }

    /// <summary>
    /// Closes the banner and releases the ad instance before the application quits.
    /// </summary>
    void OnYesClick()
    {
        Adunion4Unity.Instance.closeBannerAd();
        Adunion4Unity.Instance.destroy();
        Application.Quit();
    }

    void OnNoClick()
    {
        ExitPanel.SetActive(false);
    }

    void OnScoreClick()
    {
        Application.LoadLevel(4);
    }

    void OnRateClick()
    {
        Adunion4Unity.Instance.linkTo("gamescore");
    }

    void OnMoreClick()
    {
        Adunion4Unity.Instance.linkTo("moregame");
    }

    void OnGiftClick()
    {
        Adunion4Unity.Instance.showInterstitialAd("gamegift");
    }

    void OnVoiceClick()
    {
        GameConfig.Voice = !GameConfig.Voice;
    }
}
