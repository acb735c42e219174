using System.Reflection;
using UnityEngine;

// The menu scenes, built in code the way the scene files would lay them out: every object, name and
// field that the scripts look up, and blank placeholders for the art. Each screen's widgets sit in
// panels under "UI Root".
public static partial class Scenes
{
	static GameObject Make (string name, GameObject parent = null, string tag = "Untagged")
	{
		GameObject g = new GameObject (name);
		g.tag = tag;
		if (parent != null)
			g.transform.parent = parent.transform;
		return g;
	}

	static GameObject Hidden (string name, GameObject parent)
	{
		GameObject g = Make (name, parent);
		g.SetActive (false);
		return g;
	}

	static UILabel Label (string name, GameObject parent)
	{
		return Make (name, parent).AddComponent<UILabel> ();
	}

	// Sets each named field of the script to a new widget T on an object of the same name.
	static void Widgets<T> (MonoBehaviour script, GameObject parent, params string[] fields) where T : Component, new()
	{
		foreach (string field in fields)
			script.GetType ().GetField (field).SetValue (script, Make (field, parent).AddComponent<T> ());
	}

	static GameObject Panel (string name)
	{
		GameObject ui = GameObject.Find ("UI Root") ?? Make ("UI Root");
		return Make (name, ui);
	}

	// GameConfig first: the scripts that follow read the saved data it loads in Awake.
	static void Config ()
	{
		Make ("GameConfig").AddComponent<GameConfig> ();
	}

	// Level 0: the main menu, with the music manager prefab that MainUI copies once.
	public static void Menu ()
	{
		Config ();
		Make ("AdunionEntry").AddComponent<AdunionEntry> ();
		GameObject music = Make ("SoundManager");
		Engine.Prefab (music);
		music.AddComponent<AudioSource> ();
		SoundsManager sounds = music.AddComponent<SoundsManager> ();
		foreach (FieldInfo f in typeof (SoundsManager).GetFields ())
			if (f.FieldType == typeof (AudioClip))
				f.SetValue (sounds, new AudioClip { name = f.Name });
		sounds.haha = new AudioClip[6];
		for (int i = 0; i < 6; i++)
			sounds.haha [i] = new AudioClip { name = "haha" + (i + 1) };
		MainUI main = Panel ("MainPanel").AddComponent<MainUI> ();
		main.MainPanel = main.gameObject;
		main.ExitPanel = Panel ("ExitPanel");
		main.MusicManager = music;
	}

	// Level 1: car select; the cars strip slides 400 a car.
	public static void SelectCar ()
	{
		Config ();
		GameObject panel = Panel ("SelectPanel");
		SelectCarUI select = panel.AddComponent<SelectCarUI> ();
		select.coins = Label ("coins", panel);
		select.cars = Make ("cars", panel);
		select.kuang = new GameObject[6];
		for (int i = 0; i < 6; i++)
			select.kuang [i] = i == 0 ? Make ("kuang1", panel) : Hidden ("kuang" + (i + 1), panel);
		select.locked = Make ("locked", panel);
		select.price = Label ("price", panel);
		Widgets<UIFilledSprite> (select, panel, "fill_1", "fill_2", "fill_3", "fill_4");
		select.Play = Make ("Play", panel);
		select.Buy = Make ("Buy", panel);
	}

	// Level 5: four upgrade slots, each with ten level marks and a max-level background.
	public static void Upgrades ()
	{
		Config ();
		GameObject panel = Panel ("UpgradePanel");
		panel.AddComponent<UpGradeUI> ().coins = Label ("coins", panel);
		for (int k = 0; k < 4; k++) {
			GameObject slot = Make ("item" + (k + 1), panel);
			UpGradeStart start = slot.AddComponent<UpGradeStart> ();
			start.itemflg = k;
			start.coinlable = Label ("price" + (k + 1), slot);
			start.myGameObject = Make ("level" + (k + 1), slot);
			for (int i = 0; i < 10; i++)
				start.Spriteg [i] = Make ("g" + (i + 1), start.myGameObject).AddComponent<UISprite> ();
			start.Spritebg2 = Hidden ("max" + (k + 1), slot);
		}
		Make ("bgset", panel).AddComponent<Upgradebgset> ().bg = Hidden ("bg", panel);
	}

	// Level 2: the shop; a random box and four items, priced here.
	public static void Shop ()
	{
		Config ();
		GameObject panel = Panel ("ShopPanel");
		GetUpCarUI shop = panel.AddComponent<GetUpCarUI> ();
		shop.cars = Make ("cars", panel);
		for (int i = 1; i <= 6; i++)
			Hidden ("che" + i, shop.cars).AddComponent<Che> ();
		Widgets<UILabel> (shop, panel, "coins", "price1", "price2", "price3", "price4", "price5", "count2", "count3", "count4", "count5");
		shop.prices = new int[] { 300, 1000, 500, 800, 800 };
	}

	// Level 4: the four best scores, each row with the icons of the six cars.
	public static void TopScores ()
	{
		Config ();
		GameObject panel = Panel ("TopPanel");
		TopUI top = panel.AddComponent<TopUI> ();
		top.panel = panel;
		top.coins = Label ("coins", panel);
		for (int r = 1; r <= 4; r++) {
			GameObject row = Make ("row" + r, panel);
			Widgets<UILabel> (top, row, "score" + r);
			GameObject[] icons = new GameObject[6];
			for (int i = 0; i < 6; i++)
				icons [i] = Make ("car" + (i + 1), row);
			typeof (TopUI).GetField ("top" + r).SetValue (top, icons);
		}
	}
}
