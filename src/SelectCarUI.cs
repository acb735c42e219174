/*
 * Runs the car selection screen. The shared Player.selecetIndex, from 1 to 6, picks an entry in
 * GameConfig.carData, and ChangeCar redraws everything tied to it: the car row position, price,
 * four stat bars and the lock, Buy and Play controls. Prev and Next move the kuang highlight along
 * with the index. The Play/Buy button either loads scene 5 or buys a locked car with coins, and
 * Update shows the coin total with a dot before the last three digits.
 */
using UnityEngine;

public class SelectCarUI : MonoBehaviour
{
    public UILabel coins;

    public GameObject cars;
    public GameObject[] kuang;

    public GameObject locked;

    public UILabel price;
    public UIFilledSprite fill_1;
    public UIFilledSprite fill_2;
    public UIFilledSprite fill_3;
    public UIFilledSprite fill_4;

    public GameObject Play;
    public GameObject Buy;


    /// <summary>
    /// Every visit to this screen resets the selection to car 1, and its kuang frame with it.
    /// </summary>
    void OnEnable()
	{
        // Hides the previously selected car's frame first, since selecetIndex may still hold its
        // last value.
        kuang[Player.selecetIndex - 1].SetActive(false);
        Player.selecetIndex = 1;
        kuang[0].SetActive(true);
        ChangeCar();
   }

    void Update()
    {
        if (Time.frameCount % 10 == 0)
        {
            // Only values below 1,000,000 are shown, so 12345 becomes "12.345". At a million or
            // more, the label keeps its last text.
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
    /// An unlocked car goes on to scene 5. Otherwise, with enough coins, the locked branch spends the
    /// price, saves the coins and marks the car as owned through SetMsg fields 6 and 5.
    /// </summary>
    void OnPlayBuyClick()
    {   
        if (GameConfig.carData[Player.selecetIndex - 1].unLock)
        {
            
            Application.LoadLevel(5);

        }
        else if (Player.coins >= int.Parse(GameConfig.carData[Player.selecetIndex - 1].price))
        {
            Player.coins -= int.Parse(GameConfig.carData[Player.selecetIndex - 1].price);
            PlayerPrefs.SetInt("Coins", Player.coins);
            GameConfig.self.SetMsg(6, "1");
            GameConfig.self.SetMsg(5, "OWNED");
            // After the purchase, ChangeCar redraws the price and controls from carData.
            ChangeCar();
            
        }
    }

    void OnBackClick()
    {
        Application.LoadLevel(0);
    }

    void OnPrevClick()
    {
        if (Player.selecetIndex > 1)
        {
            kuang[Player.selecetIndex-1].SetActive(false);
            Player.selecetIndex--;
            kuang[Player.selecetIndex - 1].SetActive(true);
            ChangeCar();
        }
    }

    void OnNextClick()
    {
        // The index stays within 1 to 6, and the frame is moved along with it.
        if (Player.selecetIndex < 6)
        {
            kuang[Player.selecetIndex-1].SetActive(false);
            Player.selecetIndex++;
            kuang[Player.selecetIndex-1].SetActive(true);
            ChangeCar();
        }
    }

    void ChangeCar()
    {
        // Cars sit 400 local units apart, so index 1 slides the row to x 0 and index 3 to -800,
        // over half a second.
        iTween.MoveTo(cars,
        iTween.Hash("islocal", true, "x", (1 - Player.selecetIndex) * 50 * 8, "time", 0.5f));
        // Prices shorter than four characters, and "OWNED", are shown as stored. Longer prices get
        // a dot before the last three digits, so "25000" becomes "25.000".
        if (GameConfig.carData[Player.selecetIndex - 1].price.Length < 4 || GameConfig.carData[Player.selecetIndex - 1].price == "OWNED")
        {
            price.text = GameConfig.carData[Player.selecetIndex - 1].price;
        }
        else {
            price.text = GameConfig.carData[Player.selecetIndex - 1].price.Insert(GameConfig.carData[Player.selecetIndex - 1].price.Length - 3, ".");

        }
        // Each bar shows a fixed per-car rating out of 7, so car 4 gets 4, 5, 5 and 4 sevenths.
        // fill_3 gives 6 to cars 5 and 6 through its fallback.
        fill_1.fillAmount = 1.0f * (Player.selecetIndex == 1?3:
        Player.selecetIndex == 2? 3 :
        Player.selecetIndex == 3? 4 :
        Player.selecetIndex == 4? 4 :
        Player.selecetIndex == 5? 5 :
        Player.selecetIndex == 6? 6 :
        7
        ) / 7;

        fill_2.fillAmount = 1.0f * (Player.selecetIndex == 1 ? 3 :
        Player.selecetIndex == 2 ? 4 :
        Player.selecetIndex == 3 ? 4 :
        Player.selecetIndex == 4 ? 5 :
        Player.selecetIndex == 5 ? 6 :
        Player.selecetIndex == 6 ? 6 :
        7
        ) / 7;

        fill_3.fillAmount = 1.0f * (Player.selecetIndex == 1 ? 2 :
        Player.selecetIndex == 2 ? 3 :
        Player.selecetIndex == 3 ? 4 :
        Player.selecetIndex == 4 ? 5 :
        6
        ) / 7;

        fill_4.fillAmount = 1.0f * (Player.selecetIndex == 1 ? 3 :
        Player.selecetIndex == 2 ? 3 :
        Player.selecetIndex == 3 ? 4 :
        Player.selecetIndex == 4 ? 4 :
        Player.selecetIndex == 5 ? 5 :
        Player.selecetIndex == 6 ? 5 :
        6
        ) / 7;
        // Locked cars show the lock and the Buy button, while unlocked cars show Play.
        locked.SetActive(!GameConfig.carData[Player.selecetIndex - 1].unLock);
        Buy.SetActive(!GameConfig.carData[Player.selecetIndex - 1].unLock);
        Play.SetActive(GameConfig.carData[Player.selecetIndex - 1].unLock);
    }
}
