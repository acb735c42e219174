/*
 * Builds the race level as a tree of GameObjects for the host. Race first calls Config. It then
 * makes the prefabs that later objects point at, and after that the player and its six car bodies,
 * the camera rig, traffic, coins, managers and UI. The small helpers each make one kind of object
 * and return it, so Race can keep wiring fields onto it. Many script fields are filled by
 * reflection from the same strings that name the objects, so an object's name and the field it
 * lands in must stay spelled alike.
 */
using UnityEngine;

// Level 3, the race, built in code the way its scene file would lay it out: every object, name, tag,
// path and field the racing scripts look up. Art is a blank placeholder: renderers with nothing to
// draw, particle systems that emit nothing visible, animations with no clips.
public static partial class Scenes
{
	/// <summary>
	/// Makes a root object (parent null) with the given tag and passes it to Engine.Prefab. The
	/// race's copies of such a prefab show up in the tests under name(Clone), for example
	/// triggerSparks(Clone).
	/// </summary>
	static GameObject Prefab (string name, string tag = "Untagged")
	{
		GameObject g = Make (name, null, tag);
		Engine.Prefab (g);
		return g;
	}

	/// <summary>
	/// Sizes the box in world units: traffic gets 1 by 1 by 2, pickups 2 by 2 by 2 and the player
	/// 1.06 by 1 by 2.
	/// </summary>
	static void Box (GameObject g, float x, float y, float z)
	{
		g.AddComponent<BoxCollider> ().size = new Vector3 (x, y, z);
	}

	// A traffic car or an obstacle: it drives ahead, and a hit pushes it aside with sparks.
	static GameObject Car (GameObject car, int id, GameObject sparks, GameObject tyre)
	{
		// The Enemy tag is how the tests and FindGameObjectsWithTag pick out traffic. The obstacle
		// prefab is built through here too, so it is tagged Enemy like the cars.
		car.tag = "Enemy";
		car.AddComponent<EnemyAI> ().ID = id;
		car.AddComponent<Move> ();
		// Every car's TriggerCheck holds the same two prefabs. After a hit, the tests find
		// triggerSparks(Clone) under the struck car and tire(Clone) in the scene.
		TriggerCheck check = car.AddComponent<TriggerCheck> ();
		check.triggerSparks = sparks;
		check.Tire1 = tyre.transform;
		Box (car, 1, 1, 2);
		return car;
	}

	// A road tile: the prefab's rotation, Euler(270, 180, 0), carries its "end" RoadOffset ahead on z.
	static GameObject Tile (string name)
	{
		GameObject tile = Prefab (name);
		tile.AddComponent<Renderer> ();
		// The position is local to the tile, so moving or turning the tile carries end with it.
		Make ("end", tile).transform.localPosition = new Vector3 (0, RoadManager.RoadOffset, 0);
		return tile;
	}

	// A pickup prefab (tag daoju); floating ones sway and drift ahead.
	static GameObject Item (string name, bool floating)
	{
		GameObject item = Prefab (name, "daoju");
		item.AddComponent<Renderer> ();
		Box (item, 2, 2, 2);
		item.AddComponent<PowerUpMove> ();
		// Only MiddleJiasu is made with floating false, so it alone has no ItemInit.
		if (floating)
			item.AddComponent<ItemInit> ();
		return item;
	}

	static TextureMove Scrolling (string name, GameObject parent, string tag = "Untagged")
	{
		// Returns the TextureMove rather than the object, so a caller can set isFix on it in one
		// line.
		GameObject g = Make (name, parent, tag);
		g.AddComponent<Renderer> ();
		return g.AddComponent<TextureMove> ();
	}

	public static void Race ()
	{
		Config ();
		// sparks and tyre must exist before any Car call, because every traffic car and the
		// obstacle get them.
		GameObject sparks = Prefab ("triggerSparks");
		sparks.AddComponent<ParticleSystem> ();
		GameObject tyre = Prefab ("tire");
		tyre.AddComponent<TireTransform> ();

		// player is kept for two later uses: the camera rig's target and JiasuManager._taget.
		GameObject player = Make ("Player", null, "Player");
		Make ("shade", player);
		Make ("car", player);
		player.AddComponent<AudioSource> ();
		Box (player, 1.06f, 1, 2);
		player.AddComponent<Player> ();
		GameObject chaoCheSparks = Prefab ("chaoCheSparks");
		chaoCheSparks.AddComponent<ParticleSystem> ();
		// The pass test later finds chaoCheSparks(Clone) as a child of Player.
		player.AddComponent<Controller> ().chaoCheSparks = chaoCheSparks;

		// The six cars; Player's Awake takes the chosen one and destroys the rest.
		GameObject playCars = Make ("PlayCars");
		// car1 to car6 all get the same children: a model named car tagged mycar, and carE holding
		// the scrolling lines and particle points. fend sits under carE with no component.
		for (int i = 1; i <= 6; i++) {
			GameObject car = Make ("car" + i, playCars);
			GameObject model = Make ("car", car, "mycar");
			model.AddComponent<Renderer> ();
			model.AddComponent<Animation> ();
			GameObject effects = Make ("carE", car);
			foreach (string line in new[] { "line01", "line02", "line03" })
				Scrolling (line, effects).isFix = true;
			Scrolling ("invincible2", effects);
			Scrolling ("invincible3", effects);
			foreach (string p in new[] { "sparksLeft", "sparksRight", "invincible1", "invincible4", "magnetInner", "magnetOuter",
				"endlightL", "endlightR", "endlightL_L", "endlightL_R", "endlightR_L", "endlightR_R" })
				Make (p, effects).AddComponent<ParticleSystem> ();
			Make ("fend", effects);
		}

		// The camera rig, with the fade sprite, the boost smoke and the bonus stage's clouds.
		GameObject rig = Make ("ObjectFollow");
		rig.transform.position = new Vector3 (0, 3.4f, -2.5f);
		rig.AddComponent<ObjectFollow> ().target = player;
		GameObject fade = Make ("mySprite", rig);
		fade.AddComponent<SpriteRenderer> ();
		fade.AddComponent<mySprite> ();
		Make ("smoke", rig).AddComponent<ParticleSystem> ();
		GameObject sky = Make ("clouds", rig);
		Creatcloud clouds = sky.AddComponent<Creatcloud> ();
		// Creatcloud's fields cloud1 to cloud8 are looked up by name. A missing one makes GetField
		// return null and SetValue throw NullReferenceException, so the loop bound must match the
		// fields.
		for (int i = 1; i <= 8; i++) {
			GameObject cloud = Make ("cloud" + i, sky);
			cloud.AddComponent<Renderer> ();
			cloud.AddComponent<CloudMove> ();
			typeof (Creatcloud).GetField ("cloud" + i).SetValue (clouds, cloud);
		}

		// Traffic, IDs 0-17 in this order; IDs 3, 4, 9 and 10 are the two-wheelers. Twelve cars carry
		// the animated model that TriggerCheck turns.
		GameObject enemy = Make ("Enemy");
		// Each entry is either a car name or car/model, and its index is the car's ID, so
		// reordering entries changes IDs. The loop below runs a fixed 18 times, so the array must
		// keep at least 18 entries.
		string[] traffic = { "che1/saiche1", "che2/pika1", "che3/paoche1", "che7", "che8", "che4/kache1", "che5/chanche1", "che6/paoche2",
			"che11/saiche2", "che9", "che10", "che12/pika2", "che13/paoche3", "che14/kache2", "che15/chanche2", "che16/paoche4", "che17", "che18" };
		for (int id = 0; id < 18; id++) {
			string[] names = traffic [id].Split ('/');
			GameObject car = Car (Make (names [0], enemy), id, sparks, tyre);
			// Cars start 20 apart from z 20: ID 0 is at z 20, and ID 17 is at 20 + 17 × 20 = 360.
			car.transform.position = new Vector3 (0, 0, 20 + id * 20);
			// Only the twelve entries with a slash get an Animation child.
			if (names.Length > 1)
				Make (names [1], car).AddComponent<Animation> ();
		}
		// This must follow the loop. che1 is ID 0, a direct child of Enemy, and it is the only car
		// with isAI set.
		enemy.transform.FindChild ("che1").GetComponent<EnemyAI> ().isAI = true;

		// Three rows of five coins, laid out by CoinInit when the race starts.
		GameObject coins = Make ("Coins");
		GameObject circle = Prefab ("coinCircle");
		circle.AddComponent<ParticleSystem> ();
		// Makes 15 coins, five per tag, named Coin_0 through coin3_4. Each is parked at z 1000 and
		// y 0.65, and carries its index 0 to 4 in CoinTrigger.id.
		foreach (string tag in new[] { "Coin", "coin2", "coin3" })
			for (int id = 0; id < 5; id++) {
				GameObject coin = Make (tag + "_" + id, coins, tag);
				coin.transform.position = new Vector3 (0, 0.65f, 1000);
				CoinTrigger trigger = coin.AddComponent<CoinTrigger> ();
				trigger.id = id;
				trigger.coinCircle = circle;
				coin.AddComponent<Move> ().isEnemy = false;
				coin.AddComponent<PowerupMegnet> ();
				coin.AddComponent<Renderer> ();
				// Coins get a plain Collider, not the BoxCollider that cars and pickups get.
				coin.AddComponent<Collider> ();
			}

		GameObject managers = Make ("Managers");
		RoadManager road = managers.AddComponent<RoadManager> ();
		// RoadManager needs a public field for each of these 13 names. Each tile gets its
		// SmoothMove, and its GameObject is stored in that field. A name with no field makes
		// GetField return null and SetValue throw.
		foreach (string tile in new[] { "Road1", "Road1_13", "Road1_guochang", "Road2", "Road2_1", "Road2_13", "Road2_guochang",
			"Road3", "Road3_13", "Road3_guochang", "Road4", "Road4_13", "Road4_guochang" })
			typeof (RoadManager).GetField (tile).SetValue (road, Tile (tile).AddComponent<SmoothMove> ().gameObject);
		myroadmanager skyRoad = managers.AddComponent<myroadmanager> ();
		// The two sky-road tiles get mySmoothMove instead of SmoothMove, so they are not among the
		// SmoothMove tiles the road test counts.
		skyRoad.myRoad1 = Tile ("myRoad1").AddComponent<mySmoothMove> ().gameObject;
		skyRoad.myRoad1_13 = Tile ("myRoad1_13").AddComponent<mySmoothMove> ().gameObject;
		managers.AddComponent<EnemyManager> ();
		managers.AddComponent<CoinInit> ();
		ItemManager items = managers.AddComponent<ItemManager> ();
		// Each pickup prefab gets its own trigger script beside the shared PowerUpMove.
		items.Jiasu = Item ("Jiasu", true);
		items.Jiasu.AddComponent<InvincibleTrigger> ();
		items.Xitie = Item ("Xitie", true);
		items.Xitie.AddComponent<MegnetTrigger> ();
		items.Yinshen = Item ("Yinshen", true);
		items.Yinshen.AddComponent<InvisibleTrrigger> ();
		items.MiddleJiasu = Item ("MiddleJiasu", false);
		items.MiddleJiasu.AddComponent<Jiasudaitrigger> ();
		// The jiasudai scroller is a child of the MiddleJiasu prefab and carries its own jiasudai
		// tag.
		Scrolling ("jiasudai", items.MiddleJiasu, "jiasudai");
		items.FendBar = Item ("FendBar", true);
		items.FendBar.AddComponent<FendBarTrigger> ();
		JiasuManager boost = managers.AddComponent<JiasuManager> ();
		boost._taget = player;
		// The one obstacle is built by Car with ID 100, so it is tagged Enemy and collides like
		// traffic. The boost test counts 15 obstacle(Clone) copies among the Enemy objects.
		boost.jiasucollider = new GameObject[] { Car (Prefab ("obstacle"), 100, sparks, tyre) };
		boost.boom = Prefab ("boom");
		boost.boom.AddComponent<ParticleSystem> ();
		managers.AddComponent<CarEffects> ();
		// AniControl is its own root, not a child of Managers.
		GameObject girl = Make ("AniControl");
		girl.AddComponent<Animation> ();
		girl.AddComponent<AniControl> ();
		Scrolling ("jiantou", managers, "jiantou");

		// The race's UI: MainGameUI on the root, one panel for each state of the race.
		GameObject ui = Make ("UI Root");
		MainGameUI game = ui.AddComponent<MainGameUI> ();
		// This is the first extra life's price. The race tests see it rise to 700 for the next
		// one.
		game.buyLifeMoney = 500;
		game.readyPanel = Panel ("ReadyPanel");
		ReadyUI ready = game.readyPanel.AddComponent<ReadyUI> ();
		foreach (string count in new[] { "label3", "label2", "label1", "labelGO" }) {
			UILabel label = Label (count, game.readyPanel);
			// Substring(5) drops the first five letters: label3 gives 3 and labelGO gives GO, the
			// texts the countdown test reads. ReadyUI needs a field with each label's name.
			label.text = count.Substring (5);
			typeof (ReadyUI).GetField (count).SetValue (ready, label.gameObject);
		}
		game.mainGamePanel = Panel ("GamePanel");
		GamePanel hud = game.mainGamePanel.AddComponent<GamePanel> ();
		Widgets<UILabel> (hud, game.mainGamePanel, "score", "coins", "dis", "time", "speed");
		Widgets<UIFilledSprite> (hud, game.mainGamePanel, "oil");
		// These copy the references Widgets left on hud, so they must come after the Widgets
		// calls. life_Fill takes the oil sprite.
		game.score_Label = hud.score;
		game.coin_Label = hud.coins;
		game.dis_Label = hud.dis;
		game.time_Label = hud.time;
		game.speed_Label = hud.speed;
		game.life_Fill = hud.oil;
		// For each stored item, for example jisujiyou, this makes a jisujiyou_Button object under
		// GamePanel with a jisujiyou label inside it. It sets MainGameUI.jisujiyou_Button to that
		// button and MainGameUI.jisujiyou to whatever GamePanel's field of that name holds after
		// Widgets.
		foreach (string item in new[] { "shenmingjiyou", "jisujiyou", "jinsuzhishen", "jiasujiyou" }) {
			GameObject button = Make (item + "_Button", game.mainGamePanel);
			Widgets<UILabel> (hud, button, item);
			typeof (MainGameUI).GetField (item + "_Button").SetValue (game, button);
			typeof (MainGameUI).GetField (item).SetValue (game, typeof (GamePanel).GetField (item).GetValue (hud));
		}
		game.stationCar = Make ("stationCar", game.mainGamePanel);
		game.invincible5 = Hidden ("invincible5", game.mainGamePanel);
		game.invincible5.AddComponent<Feng> ();
		game.invincible5.AddComponent<Invincle5Transform> ();
		game.pausePanel = Panel ("PausePanel");
		game.pausePanel.AddComponent<PausePanel> ();
		// The three end-of-race panels are made with Hidden under UI Root, while ReadyPanel,
		// GamePanel and PausePanel come from Panel with no parent argument.
		game.getLifePanel = Hidden ("GetLifePanel", ui);
		Widgets<UILabel> (game.getLifePanel.AddComponent<GetLifePanel> (), game.getLifePanel, "price");
		game.gameOverPanel = Hidden ("OverPanel", ui);
		game.winPanel = Hidden ("WinPanel", ui);
		// Each end panel gets its own OverPanel with the same four labels. The tests read score,
		// record, dis and gold from whichever panel shows.
		foreach (GameObject panel in new[] { game.gameOverPanel, game.winPanel })
			Widgets<UILabel> (panel.AddComponent<OverPanel> (), panel, "score", "record", "dis", "gold");
	}
}
