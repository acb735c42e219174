/*
 * Drives each road tile while the game is in the Normal state. It checks whether the player has
 * reached the oil station at index 14 of the road type named by Player.stationStrip. It moves
 * itself ahead through RoadManager once the player is more than 200 units past it. Passing a
 * station refuels, advances stationStrip to the next type (4 wraps to 1) and sets
 * Player.PassedOilStation for 3 seconds. dis and self are static, so they hold the values of
 * whichever tile wrote them last.
 */
using UnityEngine;
using System.Collections;

public class SmoothMove : MonoBehaviour {
	GameObject _player;
	Transform _transform;
	// 加油的值
	int addLifeValue;
	// 加油的偏移量
	public static float dis;
    private bool isFirst;

    public static SmoothMove self = null;

    public int  type;
    public int index;

	// Use this for initialization
	void Start () {
        isFirst = true;
        self = this;
		_player = GameObject.Find("Player");
		_transform = transform;
	}

	// Update is called once per frame
	void Update () {
        // Refuel amount starts at 55 and is never below 40; example: at distance 30000 it is 45,
        // and from 45000 on it is 40.
        addLifeValue = (40 > (55 - Player.distance/3000)) ? 40 : (55 - Player.distance/3000);
        if (Player.gameState == Constant.State_Normal)
        {
            //canshu Player.stationStrip  选择当前基础块的块数    type当前路段（四种）  index当前块的位置
            if (Player.stationStrip == 2 && type == 2 && index == 14)
            {
                if (isFirst == true)
                {
                    // isFirst belongs to each tile, so this runs once for the type 2, index 14
                    // tile: 16 * 143.8 = 2300.8.
                    MainGameUI._giftDis = RoadManager.ROAD_SINGLE_NUM * RoadManager.RoadOffset;
                    isFirst = false;
                }
                dis = _transform.position.z - _player.transform.position.z;
                // dis below 5 also holds once the player has passed the tile. Changing
                // stationStrip right away stops this tile from refuelling again.
                if (dis < 5f)
                {
                    AfterPassOilStation();
                    Player.stationStrip = 3;
                }
            }

            if (Player.stationStrip == 3 && type == 3 && index == 14)
            {
                dis = _transform.position.z - _player.transform.position.z;
                if (dis < 5f)
                {
                    AfterPassOilStation();
                    Player.stationStrip = 4;
                }
            }

            if (Player.stationStrip == 4 && type == 4 && index == 14)
            {
                dis = _transform.position.z - _player.transform.position.z;
                if (dis < 5f)
                {
                    AfterPassOilStation();
                    Player.stationStrip = 1;
                }
            }

            if (Player.stationStrip == 1 && type == 1 && index == 14)
            {
                dis = _transform.position.z - _player.transform.position.z;
                if (dis < 5f)
                {
                    AfterPassOilStation();
                    Player.stationStrip = 2;
                }
            }

            if (_player != null)
            {
                if (_player.transform.position.z - _transform.position.z > 200)
                {
                    RoadManager.self.UpdateRoad(type, index);
                }
            }
        }
	}

	void AfterPassOilStation(){

		// AddLife caps the refuel at the car's configured life.
		Player.self.AddLife(addLifeValue);
		SoundsManager.self.PlayAddOil ();
		Player.PassedOilStation = true;

		StartCoroutine (SetPassedOilStationFalse ());
	}

    IEnumerator SetPassedOilStationFalse()
    {
        yield return new WaitForSeconds(3);
        Player.PassedOilStation = false;
    }
}
