/*
 * Builds the track as four road types of 16 tiles each, with one ArrayList per type inside
 * roadArr, and recycles tiles as the player passes them. GenerateRoad lays all 64 tiles end to
 * end, placing each at the "end" child of the tile before it. It tags each tile's SmoothMove with
 * its type (1 to 4) and index, so the tile can later call UpdateRoad on itself. UpdateRoad treats
 * the tiles as one ring: it moves a tile to RoadOffset ahead of its predecessor along z, keeping x
 * and y.
 */
using UnityEngine;
using System.Collections;

public class RoadManager : MonoBehaviour {
    public GameObject Road1;
    public GameObject Road1_13;
    public GameObject Road1_guochang;
    public GameObject Road2;
    public GameObject Road2_1;
    public GameObject Road2_13;
    public GameObject Road2_guochang;
    public GameObject Road3;
    public GameObject Road3_13;
    public GameObject Road3_guochang;
    public GameObject Road4;
    public GameObject Road4_13;
    public GameObject Road4_guochang;
    public static int ROAD_SINGLE_NUM = 16;
    public static int RoadNum = 4;
    public static float RoadOffset = 143.8f;
    public static RoadManager self;

	private ArrayList roadArr = new ArrayList();

	// Use this for initialization
	void Awake () {
        self = this;
        if (GameObject.Find("Test"))
            Destroy(GameObject.Find("Test"));
	}

    public void Reset()
    {
        GenerateRoad();
    }
	
	public void GenerateRoad()
	{
        // Old tiles are destroyed before the lists are emptied, so calling Reset again leaves no
        // stale tiles in the scene.
        ClearRoad();
		// [4][16]
        if(roadArr != null){
            roadArr.Clear();
        }else{
            roadArr = new ArrayList();
        }
        int i = 0;
		int j = 0;
        GameObject preRoad = null;
		for(i = 0; i < RoadNum; i++)
		{
			ArrayList iArr = new ArrayList();
			for(j = 0; j < ROAD_SINGLE_NUM; j ++)
			{
                GameObject tmpRoad;
				// Only the very first tile uses this fixed start. Every later tile, including
				// index 0 of types 2 to 4, continues from the tile placed just before it.
				Vector3 position = new Vector3(0, -0.01f, -20);
				if(i == 0 && j == 0)
				{

				}
				else
				{
                    position = preRoad.transform.FindChild("end").position;

				}
				Quaternion rotation = Quaternion.Euler(270, 180, 0);
				tmpRoad = GetRoadByID(i + 1, position, rotation, j);
                tmpRoad.GetComponent<SmoothMove>().type = i + 1;
                tmpRoad.GetComponent<SmoothMove>().index = j;
				iArr.Add(tmpRoad);
                preRoad = tmpRoad;
			}
            roadArr.Add(iArr);
		}
  
	}

    void ClearRoad()
    {
        GameObject road;
        for (int i = 0; i < roadArr.Count; i++)
        {
            ArrayList tmpArr = (ArrayList)roadArr[i];
            for (int j = 0; j < tmpArr.Count; j++)
            {
                road = (GameObject)tmpArr[j];
                Destroy(road);
            }
        }
    }

	GameObject GetRoadByID(int id, Vector3 position,Quaternion rotation, int j)
	{
		GameObject road = null;
		if(id == 1)
		{
            // For each type, index 13 (ROAD_SINGLE_NUM - 3) and the last index, 15, get their own
            // prefabs, and type 2 also has one for index 0. Ids outside 1 to 4 return null.
            if (j == ROAD_SINGLE_NUM - 3)
            {
                road = Instantiate(Road1_13, position, rotation) as GameObject;
            }
            else if( j == ROAD_SINGLE_NUM - 1)
            {
                road = Instantiate(Road1_guochang, position, rotation) as GameObject;
            }
            else
            {
                road = Instantiate(Road1, position, rotation) as GameObject;
            }
		}
		else if(id == 2)
		{
            if (j == 0)
            {
                road = Instantiate(Road2_1, position, rotation) as GameObject;
            }
            else if (j == ROAD_SINGLE_NUM - 3)
            {
                road = Instantiate(Road2_13, position, rotation) as GameObject;
            }
            else if (j == ROAD_SINGLE_NUM - 1)
            {
                road = Instantiate(Road2_guochang, position, rotation) as GameObject;
            }
            else
            {
                road = Instantiate(Road2, position, rotation) as GameObject;
            }
		}
		else if(id == 3)
		{
            if (j == ROAD_SINGLE_NUM - 3)
            {
                road = Instantiate(Road3_13, position, rotation) as GameObject;
            }else if( j == ROAD_SINGLE_NUM - 1)
            {
                road = Instantiate(Road3_guochang, position, rotation) as GameObject;
            }  else {
                road = Instantiate(Road3, position, rotation) as GameObject;
            }
		}
		else if(id == 4)
		{
            if (j == ROAD_SINGLE_NUM - 3)
            {
                road = Instantiate(Road4_13, position, rotation) as GameObject;
            }else if( j == ROAD_SINGLE_NUM - 1)
            {
                road = Instantiate(Road4_guochang, position, rotation) as GameObject;
            } else {
                road = Instantiate(Road4, position, rotation) as GameObject;
            }
		}

		return road;
	}

	// 滚动公路
	// args id 公路编号
	// args index 当前块的编号
	// 大小为 16
	public void UpdateRoad(int id, int index)
	{
		ArrayList iArr = (ArrayList)roadArr[id - 1];
		GameObject road = (GameObject)iArr[index];


        ArrayList tmpIndexArr = GetPreviousRoadIndex(id, index);


        // GetPreviousRoadIndex returns 0-based positions, unlike the 1-based id passed in.
        iArr = (ArrayList)roadArr[(int)tmpIndexArr[0]];
        GameObject preRoad = (GameObject)iArr[(int)tmpIndexArr[1]];
        // Example: the tile before (2, 5) is at [1][4]; if that one sits at z 1000, this tile
        // moves to z 1143.8.
        road.transform.position = new Vector3(road.transform.position.x, road.transform.position.y, preRoad.transform.position.z + RoadOffset);
    }


	ArrayList GetPreviousRoadIndex(int id, int index)
	{
        ArrayList ret = new ArrayList();
		// 处理索引为0 的公路
		if(index == 0)
		{
			// Index 0 follows the last tile of the previous type, and type 1 wraps to type 4, so
			// UpdateRoad(1, 0) gets [3, 15].
			if(id == 1)
			{
                ret.Add(RoadNum - 1);
                ret.Add(ROAD_SINGLE_NUM - 1);
			} else
			{
                ret.Add(id - 2);
                ret.Add(ROAD_SINGLE_NUM - 1);
			}
		}
		else
		{
			// 处理其他索引
            ret.Add(id - 1);
            ret.Add(index - 1);
		}

        return ret;
	}

}
