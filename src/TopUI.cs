/*
 * Shows the leaderboard. Each of the four GameConfig.ScoreList entries packs a score with a last
 * digit that acts as a 1-based icon index. OnEnable lights the matching icon out of six in each
 * top row and shows the rest of the value divided by 10, with a dot before the last three digits.
 * Update refreshes the coin label the same way every tenth frame.
 */
using UnityEngine;

public class TopUI : MonoBehaviour
{
    public GameObject panel;
    public UILabel coins;

    public GameObject[] top1;
    public GameObject[] top2;
    public GameObject[] top3;
    public GameObject[] top4;

    public UILabel score1;
    public UILabel score2;
    public UILabel score3;
    public UILabel score4;

    int score_1;
    int score_2;
    int score_3;
    int score_4;
    void OnEnable()
    {
        panel.SetActive(true);
        score_1 = GameConfig.ScoreList[0];
        score_2 = GameConfig.ScoreList[1];
        score_3 = GameConfig.ScoreList[2];
        score_4 = GameConfig.ScoreList[3];
        UnityEngine.Debug.LogError( score_1 % 10  + "---" +score_2 % 10+"---"+ score_3 % 10+"---" +score_4 % 10);
        UnityEngine.Debug.LogError(Player.coins);
        // A last digit of 1 to 6 shows exactly one icon in the row, while 0 or 7 to 9 leaves all
        // six hidden. For example, 123454 ends in 4, so top1[3] is active.
        for (int i = 0; i < 6; i++)
        {
            if (score_1 % 10 - 1 == i)
            {
                top1[i].SetActive(true);
            
            }
            else {
                top1[i].SetActive(false);
            
            }
            if (score_2 % 10 - 1 == i)
            {
                top2[i].SetActive(true);

            }
            else
            {
                top2[i].SetActive(false);

            }
            if (score_3 % 10 - 1 == i)
            {
                top3[i].SetActive(true);

            }
            else
            {
                top3[i].SetActive(false);

            }
            if (score_4 % 10 - 1 == i)
            {
                top4[i].SetActive(true);

            }
            else
            {
                top4[i].SetActive(false);

            }
        }

         // Dropping the digit turns 123454 into 12345, shown as "12.345". Values of a million or
         // more leave the label unchanged.
         score_1 = score_1 / 10;
         score_2 = score_2 / 10;
         score_3 = score_3 / 10;
         score_4 = score_4 / 10;
        if (score_1 < 1000)
        {
            score1.text = score_1.ToString();
        }
        else if (score_1 < 1000000)
        {
            score1.text = score_1.ToString().Insert(score_1.ToString().Length - 3, ".");
        }
        if (score_2 < 1000)
        {
            score2.text = score_2.ToString();
        }
        else if (score_2 < 1000000)
        {
            score2.text = score_2.ToString().Insert(score_2.ToString().Length - 3, ".");
        }
        if (score_3 < 1000)
        {
            score3.text = score_3.ToString();
        }
        else if (score_3 < 1000000)
        {
            score3.text = score_3.ToString().Insert(score_3.ToString().Length - 3, ".");
        }
        if (score_4 < 1000)
        {
            score4.text = score_4.ToString();
        }
        else if (score_4 < 1000000)
        {
            score4.text = score_4.ToString().Insert(score_4.ToString().Length - 3, ".");
        }
           
    }

    void Update()
    {
        if (Time.frameCount % 10 == 0)
        {
            // Uses the same coin formatting as SelectCarUI, and values of a million or more keep
            // the old text.
            if (Player.coins < 1000)
            {
                coins.text = Player.coins.ToString();
            }
            else if (Player.coins < 1000000)
            {
                coins.text = Player.coins.ToString().Insert(Player.coins.ToString().Length - 3, ".");
            
            }
        }
    }
    /// <summary>
    /// Back loads scene 0 and Play loads scene 1.
    /// </summary>
    void OnBackClick()
    {
        Application.LoadLevel(0);
    }
    void OnPlayClick()
    {
        Application.LoadLevel(1);
    }
}
