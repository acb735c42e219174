/*
 * Fills the end-of-race labels from Player and the top saved score each time the panel is enabled.
 * The record is divided by 10 to drop the packed last digit.
 */
using UnityEngine;

public class OverPanel : MonoBehaviour
{
    public UILabel score; //得分
    public UILabel record; //记录
    public UILabel dis;//距离
    public UILabel gold;//金币

    void OnEnable()
    {
        score.text = Player.GetCurScore().ToString();
        record.text = (GameConfig.ScoreList[0]/10).ToString();
        dis.text = Player.distance.ToString();
        gold.text = Player.getCoin.ToString();
    }
	
}
