/*
 * Builds a second, separate chain of eight tiles for the reward phase, raised to Player.rewardY
 * and starting 20 units behind the player. Each tile is placed at the previous tile's "end" child.
 * Every tile is type 1 and is tagged with its index on mySmoothMove, and index 6
 * (myROAD_SINGLE_NUM - 2) uses the myRoad1_13 prefab. The player is looked up in Start, so
 * myGenerateRoad needs Start to have run. ClearRoad needs a prior myGenerateRoad because childArr
 * is created there.
 */
using UnityEngine;
using System.Collections;

public class myroadmanager : MonoBehaviour
{
    public GameObject myRoad1;
    public GameObject myRoad1_13;
    public static myroadmanager myself;
    public static int myROAD_SINGLE_NUM = 8;
    public static int myRoadNum = 4;
    public static float myRoadOffset = 143.8f;
    private GameObject _player;
    private ArrayList childArr;

    private ArrayList myroadArr = new ArrayList();

    // Use this for initialization
    void Start()
    {
        _player = GameObject.Find("Player");
    }

    void Awake()
    {
        myself = this;
    }

    public void Reset()
    {
        myGenerateRoad();
    }

    public void myGenerateRoad()
    {
        // i stays 0, so every tile is built with id 1.
        int i = 0;

        int j = 0;
        GameObject tmpRoad;
        GameObject preRoad = null;
        childArr = new ArrayList();
        for (j = 0; j < myROAD_SINGLE_NUM; j++)
        {
            Vector3 position;

            if (i == 0 && j == 0)
            {
                // The first tile is lifted to Player.rewardY, the height the car is raised to, and
                // starts 20 units behind the player.
                position = new Vector3(0, Player.rewardY, _player.transform.position.z - 20);
            }
            else
            {
                position = preRoad.transform.FindChild("end").position;
            }
            Quaternion rotation = Quaternion.Euler(270, 180, 0);
            tmpRoad = myGetRoadByID(i + 1, position, rotation, j);
            tmpRoad.GetComponent<mySmoothMove>().type = i + 1;
            tmpRoad.GetComponent<mySmoothMove>().index = j;
            childArr.Add(tmpRoad);
            preRoad = tmpRoad;
        }

    }

    GameObject myGetRoadByID(int id, Vector3 position, Quaternion rotation, int j)
    {
        GameObject road = null;
        if (id == 1)
        {
            // Any id other than 1 returns null.
            if (j == myROAD_SINGLE_NUM - 2)
            {
                road = Instantiate(myRoad1_13, position, rotation) as GameObject;
            }
            else
            {
                road = Instantiate(myRoad1, position, rotation) as GameObject;
            }
        }
        return road;
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void ClearRoad()
    {
        GameObject gameRoad;
        int j = 0;
        for (; j < childArr.Count; j++)
        {
            gameRoad = (GameObject)childArr[j];
            Destroy(gameRoad);
        }
    }

}
