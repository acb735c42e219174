/*
 * Shows a 3, 2, 1, GO countdown, one label per second, each time the object is enabled, and holds
 * Player.gameState at ready while it runs. After four seconds, all labels are hidden.
 */
using UnityEngine;
using System.Collections;

public class ReadyUI : MonoBehaviour
{
    public GameObject label1;
    public GameObject label2;
    public GameObject label3;
    public GameObject labelGO;

    void Awake()
    {
        label1.SetActive(false);
        label2.SetActive(false);
        label3.SetActive(false);
        labelGO.SetActive(false);
        /*
          * lable3 ----红色三
          * label2-----黄色2
          * label1----绿色1
          * labelGO--GO！
         * */
    }
    /// <summary>
    /// Each activation restarts the countdown from 3.
    /// </summary>
    void OnEnable()
    {
        StartCoroutine(Ready());
    }

    IEnumerator Ready() 
    {
        // The ready state keeps MainGameUI's input and pause handlers inactive until GameStart
        // switches to normal.
        Player.gameState = Constant.State_Ready;
        label1.SetActive(false);
        label2.SetActive(false);
        label3.SetActive(true);
        labelGO.SetActive(false);
        yield return new WaitForSeconds(1);

        label1.SetActive(false);
        label2.SetActive(true);
        label3.SetActive(false);
        labelGO.SetActive(false);
        yield return new WaitForSeconds(1);

        label1.SetActive(true);
        label2.SetActive(false);
        label3.SetActive(false);
        labelGO.SetActive(false);
        yield return new WaitForSeconds(1);

        label1.SetActive(false);
        label2.SetActive(false);
        label3.SetActive(false);
        labelGO.SetActive(true);
        yield return new WaitForSeconds(1);

        label1.SetActive(false);
        label2.SetActive(false);
        label3.SetActive(false);
        labelGO.SetActive(false);
    }
}
