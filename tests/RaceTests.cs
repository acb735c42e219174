/*
 * Drives level 3 through Sandbox. Race or the menu clicks start a race, press, release and click
 * send input, wait advances time, and show prints the screen that Value, Car and Shows read. Get,
 * Set, Tagged, Find and Scripts reach into live objects as dynamic, so a misspelt field fails only
 * when the test runs. The helpers poll in 0.025 s steps, and their checks also serve as stop
 * conditions for Drive. Every test ends by checking that Errors is 0.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// The race, played through the host as a player types it. No exception may be logged in a race.
public class RaceTests
{
	/// <summary>
	/// dynamic lets one helper read z from either a GameObject or a component, since both have a
	/// transform.
	/// </summary>
	static float Z (dynamic g)
	{
		return g.transform.position.z;
	}

	// The nearest traffic car between from and to ahead of the player.
	static dynamic Ahead (Sandbox game, float from, float to)
	{
		float z = Z (game.Player);
		// Both bounds are strict and relative to the player. With the player at z 100 and from at
		// 30, a car at 130 is left out but one at 131 counts. The result is null when none
		// qualifies.
		return game.Tagged ("Enemy").Where (c => Z (c) - z > from && Z (c) - z < to).OrderBy (c => Z (c)).FirstOrDefault ();
	}

	static bool Until (Sandbox game, float seconds, Func<bool> condition)
	{
		// The condition is checked before each 0.025 s step and once after the last. A condition
		// that already holds returns at once, and 10 seconds allows about 400 steps. The result is
		// false only if the condition never held.
		for (float t = 0; t < seconds; t += 0.025f) {
			if (condition ())
				return true;
			game.Run ("wait 0.025");
		}
		return condition ();
	}

	// Drives on, dodging, until no power-up runs and the lane is clear, lays the pickup just ahead and
	// drives through it.
	static void Take (Sandbox game, string item, string effect)
	{
		// Waits for no running power-up, no hit in progress and no traffic from 5 behind to 30
		// ahead in the current lane. Otherwise a crash or a running power-up could keep the new
		// pickup from taking effect, as the boost test shows.
		Assert.True (game.Drive (15, () => game.Get ("Player", "powerupTime") <= 0 && !game.Get ("TriggerCheck", "isTrigger")
			&& !game.Traffic (game.Track, Z (game.Player), -5, 30)));
		// The pickup is laid 6 ahead in the player's current lane.
		game.Place (item, game.Track, 6);
		Assert.True (Until (game, 3, () => game.Get ("Player", effect)));
	}

	// Uses the stored fuel once the tank is low, as a player would; always true.
	static bool Refuelled (Sandbox game)
	{
		// Called inside Drive conditions joined with &&, it refuels as a side effect and never
		// ends the drive itself.
		if (game.Get ("Player", "life") < 40 && game.Get ("Player", "shenmingjiyouNum") > 0)
			game.Run ("click OnShenmingjiyou_ButtonClick");
		return true;
	}

	[Fact]
	public void TheRaceStartsAfterACountdownWithTheHudReset ()
	{
		Sandbox game = new Sandbox ();
		game.Start ();
		// The four clicks go from the menu through car select, upgrades and the shop to the race.
		// LastIndexOf picks the last level line, which must be level 3.
		string screen = game.Run ("click OnMainStartClick", "click OnPlayBuyClick", "click OnPlayClick", "click OnPlayClick");
		Assert.StartsWith ("level 3", screen.Substring (screen.LastIndexOf ("level ")));
		Assert.Equal ("3", Sandbox.Value (screen, "label3"));
		Assert.Contains ("music: ready volume 1", screen);
		Assert.Contains ("state Ready", screen);
		Assert.Equal ("0", Sandbox.Value (screen, "score"));
		Assert.Equal ("00:00:00", Sandbox.Value (screen, "time"));
		Assert.Equal ("1", Sandbox.Value (screen, "oil"));
		// The countdown label changes once a second, 3, 2, 1, GO, and the state is still Ready at
		// GO.
		Assert.Equal ("2", Sandbox.Value (game.Run ("wait 1", "show"), "label2"));
		Assert.Equal ("1", Sandbox.Value (game.Run ("wait 1", "show"), "label1"));
		screen = game.Run ("wait 1", "show");
		Assert.Equal ("GO", Sandbox.Value (screen, "labelGO"));
		Assert.Contains ("state Ready", screen);

		// About 4.1 s after the start, the ready panel is gone and the race is Normal, with game
		// music and all four item buttons showing.
		screen = game.Run ("wait 1.1", "show");
		Assert.DoesNotContain ("ReadyPanel", screen);
		Assert.Contains ("state Normal", screen);
		Assert.Contains ("music: game volume 1", screen);
		foreach (string button in new[] { "shenmingjiyou_Button", "jisujiyou_Button", "jinsuzhishen_Button", "jiasujiyou_Button" })
			Assert.True (Sandbox.Shows (screen, button));
		Assert.Equal (0, game.Errors);
	}

	[Fact]
	public void DrivingSpeedsUpBurnsFuelCountsAndSteers ()
	{
		Sandbox game = new Sandbox ();
		game.Race ();
		// Holding D for 0.3 s moves one lane, from 3 to 4. A 0.1 s tap of A moves back, and the
		// car settles near x 0.
		game.Run ("press D", "wait 0.3", "release D");
		Assert.Equal (4, game.Track);
		float x = Sandbox.Car (game.Run ("wait 0.5", "show"), "x");
		Assert.InRange (x, 2.05f, 2.3f);
		game.Run ("press A", "wait 0.1", "release A", "wait 0.5");
		Assert.Equal (3, game.Track);
		Assert.InRange (Sandbox.Car (game.Run ("show"), "x"), -0.2f, 0.2f);

		// J held for 0.5 s lifts the car to between 1 and 1.5. It is back at 0 1.5 s after
		// release.
		Assert.InRange (Sandbox.Car (game.Run ("press J", "wait 0.5", "show"), "y"), 1f, 1.5f);
		Assert.Equal (0, Sandbox.Car (game.Run ("release J", "wait 1.5", "show"), "y"));

		// The on-screen buttons change lanes just as the keys do.
		game.Run ("click onRightPress", "wait 0.1", "click onRightRelease", "wait 0.5");
		Assert.Equal (4, game.Track);
		game.Run ("click onLeftPress", "wait 0.1", "click onLeftRelease", "wait 0.5");
		Assert.Equal (3, game.Track);

		game.Drive (6);
		string screen = game.Run ("wait 0.3", "show");
		// After the drive, speed shows 105, fuel has burned down to 40 to 80, and score is at
		// least the distance. The camera rig stays 2.4 to 7 behind the player.
		Assert.Equal ("105", Sandbox.Value (screen, "speed"));
		Assert.InRange (Sandbox.Car (screen, "fuel"), 40, 80);
		Assert.InRange (int.Parse (Sandbox.Value (screen, "dis")), 200, 1000);
		Assert.True (int.Parse (Sandbox.Value (screen, "score")) >= int.Parse (Sandbox.Value (screen, "dis")));
		Assert.Matches ("^00:00:1[0-9]$", Sandbox.Value (screen, "time"));
		Assert.InRange (Z (game.Find ("ObjectFollow")), Z (game.Player) - 7, Z (game.Player) - 2.4f);
		Assert.Equal (0, game.Errors);
	}

	[Fact]
	public void RoadTilesLeftBehindMoveAheadAndTheStripsStationRefuels ()
	{
		Sandbox game = new Sandbox ();
		game.Race ();
		// Refuelled keeps the tank up over the long drive to z 1975.
		Assert.True (game.Drive (60, () => Refuelled (game) && Z (game.Player) > 1975));
		float fuel = Sandbox.Car (game.Run ("show"), "fuel");
		Assert.True (game.Drive (5, () => Z (game.Player) > 1995));
		string screen = game.Run ("show");
		// Passing z 1995 adds more than 40 fuel and plays oil.
		Assert.True (Sandbox.Car (screen, "fuel") > fuel + 40);
		Assert.Matches ("sounds: .*\\boil\\b", screen);

		// There are 64 SmoothMove tiles exactly 143.8 apart, about 64 × 143.8 = 9203 units of
		// road. The rearmost is no more than about 200 behind the player, so tiles left behind
		// have been moved to the front.
		float[] tiles = ((dynamic[])game.Scripts ("SmoothMove")).Select (t => (float)Z (t)).OrderBy (z => z).ToArray ();
		Assert.Equal (64, tiles.Length);
		Assert.InRange (tiles [0], Z (game.Player) - 202, Z (game.Player) - 200 + 143.8f);
		for (int i = 1; i < tiles.Length; i++)
			Assert.InRange (tiles [i] - tiles [i - 1], 143.7f, 143.9f);
		Assert.Equal (0, game.Errors);
	}

	[Fact]
	public void DrivingIntoACarSlowsTheCarAndPushesTheOtherAsideWithSparks ()
	{
		Sandbox game = new Sandbox ();
		game.Race ();
		game.Drive (3);
		// Steering into the nearest car 30 to 200 ahead must give a hit: isTrigger set, speed down
		// to 15 or less, and hurt played.
		game.Steer (Sandbox.Lane (Ahead (game, 30, 200)));
		Assert.True (Until (game, 10, () => game.Get ("TriggerCheck", "isTrigger")));
		string screen = game.Run ("show");
		Assert.True (Sandbox.Car (screen, "speed") <= 15);
		Assert.Matches ("sounds: .*\\bhurt\\b", screen);
		// Single proves that exactly one car got the triggerSparks copy as a child. 0.6 s later
		// that car has moved more than 1 sideways.
		dynamic hit = game.Tagged ("Enemy").Single (c => c.transform.FindChild ("triggerSparks(Clone)") != null);
		float x = hit.transform.position.x;
		game.Run ("wait 0.6");
		Assert.True (Math.Abs (hit.transform.position.x - x) > 1);
		Assert.Equal (0, game.Errors);
	}

	[Fact]
	public void PassingCloseGivesASpeedUpAndCarsLeftBehindComeBackAhead ()
	{
		Sandbox game = new Sandbox ();
		game.Race ();
		game.Drive (2);
		// Makes up to ten tries. Each lines up behind a car 15 to 80 ahead and waits until it is
		// within 8. If the car is still more than 2.5 ahead in the same lane, the test taps +1, or
		// -1 from lane 5, to pass it close.
		for (int attempt = 0; attempt < 10 && !game.Get ("Player", "self").chaSpeedUp; attempt++) {
			dynamic car = Ahead (game, 15, 80);
			if (car == null) {
				game.Drive (1);
				continue;
			}
			game.Steer (Sandbox.Lane (car));
			Until (game, 5, () => Z (car) - Z (game.Player) < 8);
			if (Z (car) - Z (game.Player) > 2.5f && Sandbox.Lane (car) == game.Track)
				game.Tap (game.Track < 5 ? 1 : -1);
		}
		Assert.True (game.Get ("Player", "self").chaSpeedUp);
		Assert.Matches ("sounds: .*\\bhaha[1-6]\\b", game.Run ("show"));
		Assert.NotNull (game.Player.transform.FindChild ("chaoCheSparks(Clone)"));

		// After 8 more seconds no traffic is more than 13 behind, because cars left behind come
		// back ahead.
		game.Drive (8);
		Assert.All (game.Tagged ("Enemy"), c => Assert.True (Z (c) > Z (game.Player) - 13));
		Assert.Equal (0, game.Errors);
	}

	[Fact]
	public void CoinsInARowAddToCoinsAndScoreAndTheRowIsLaidOutAgain ()
	{
		Sandbox game = new Sandbox ();
		game.Race ();
		// Steers into the first Coin's row and waits for five coins.
		game.Steer (Sandbox.Lane (game.Tagged ("Coin") [0]));
		Assert.True (Until (game, 15, () => game.Get ("Player", "getCoin") >= 5));
		string screen = game.Run ("wait 0.3", "show");
		int coins = int.Parse (Sandbox.Value (screen, "coins"));
		Assert.True (coins >= 5);
		// Score is distance + 5 per coin + 10 per item. For example, 300 distance, 5 coins and no
		// items give 325.
		Assert.Equal (int.Parse (Sandbox.Value (screen, "dis")) + 5 * coins + 10 * game.Get ("Player", "items"), int.Parse (Sandbox.Value (screen, "score")));
		Assert.True (Regex.Matches (screen, "\\bcoin\\b").Count >= 5);
		// The collected row has been laid out again more than 150 ahead.
		Assert.All (game.Tagged ("Coin"), c => Assert.True (Z (c) > Z (game.Player) + 150));
		Assert.Equal (0, game.Errors);
	}

	[Fact]
	public void TheFirstPickupIsBoostShoesWithObstaclesThatExplodeWhenItEnds ()
	{
		Sandbox game = new Sandbox ();
		game.Start ();
		// UpGradeLevel2 saved as 5 before the race gives shoes that last 6.4 to 6.5 s.
		game.Save ("UpGradeLevel2", 5);
		game.Race ();
		// itemObject[0] is the first pickup ItemManager puts out, and it must be Jiasu.
		Assert.True (game.Drive (20, () => game.Get ("ItemManager", "itemObject") [0] != null));
		dynamic shoes = game.Get ("ItemManager", "itemObject") [0];
		Assert.Equal ("Jiasu(Clone)", shoes.name);
		game.Steer (Sandbox.Lane (shoes));
		Assert.True (Until (game, 10, () => game.Get ("Player", "powerup_invincible")));
		Assert.InRange (game.Get ("Player", "powerupTime"), 6.4f, 6.5f);
		Assert.Matches ("sounds: .*\\bwudijiasu\\b", game.Run ("show"));
		// While the shoes run, 15 obstacle(Clone) cars, all tagged Enemy, stand more than 45
		// ahead.
		dynamic[] obstacles = game.Tagged ("Enemy").Where (c => c.name == "obstacle(Clone)").ToArray ();
		Assert.Equal (15, obstacles.Length);
		Assert.All (obstacles, o => Assert.True (Z (o) > Z (game.Player) + 45));
		Assert.True (game.Get ("ObjectFollow", "smokeI").isPlaying);

		// Another pickup is ignored while the shoes run.
		game.Place ("Xitie", game.Track, 20);
		game.Run ("wait 2");
		Assert.False (game.Get ("Player", "powerup_megnet"));
		// The Xitie copy ends up behind the player, unclaimed.
		Assert.True (Z (game.Find ("Xitie(Clone)")) < Z (game.Player));

		// When the shoes end, BOOM plays and a boom copy appears. 1.1 s later only the 18 traffic
		// cars are left, and the boom copy is gone.
		Assert.True (Until (game, 6, () => !game.Get ("Player", "powerup_invincible")));
		string screen = game.Run ("show");
		Assert.Matches ("sounds: .*\\bBOOM\\b", screen);
		Assert.NotNull (game.Find ("boom(Clone)"));
		game.Run ("wait 1.1");
		Assert.Equal (18, game.Tagged ("Enemy").Length);
		Assert.Null (game.Find ("boom(Clone)"));
		Assert.Equal (0, game.Errors);
	}

	[Fact]
	public void TheMagnetPullsCoinsAndTheSpeedStripLightsTheLinesAndDropsTheCameraBack ()
	{
		Sandbox game = new Sandbox ();
		game.Start ();
		// UpGradeLevel3 saved as 5 gives a magnet lasting 5.9 to 6 s.
		game.Save ("UpGradeLevel3", 5);
		game.Race ();
		dynamic coin = game.Tagged ("Coin") [0];
		int row = Sandbox.Lane (coin);
		Assert.True (game.Drive (20, () => Z (coin) - Z (game.Player) < 60));
		// Leaves the coin row first, so coins can reach the car only by the magnet's pull.
		// NotEqual below checks that the car is still out of that row.
		if (game.Track == row)
			game.Tap (row < 3 ? 1 : -1);
		Take (game, "Xitie", "powerup_megnet");
		Assert.InRange (game.Get ("Player", "powerupTime"), 5.9f, 6);
		Assert.True (Until (game, 3, () => game.Get ("Player", "getCoin") >= 5));
		Assert.NotEqual (row, game.Track);

		// The speed strip turns on line01 and sets the camera distance to 4.5. 5.5 s later line01
		// is off and the distance is 1 again.
		Take (game, "MiddleJiasu", "powerup_jiasudai");
		game.Run ("wait 0.1");
		dynamic lines = game.Get ("Player", "selectedCar").transform.FindChild ("carE");
		Assert.True (lines.FindChild ("line01").renderer.enabled);
		Assert.Equal (4.5f, game.Script ("ObjectFollow").distance);
		game.Run ("wait 5.5");
		Assert.False (lines.FindChild ("line01").renderer.enabled);
		Assert.Equal (1f, game.Script ("ObjectFollow").distance);
		Assert.Equal (0, game.Errors);
	}

	[Fact]
	public void InvisibilityLetsAHitPassAndTheBumperAbsorbsOne ()
	{
		Sandbox game = new Sandbox ();
		game.Race ();
		game.Drive (4);
		// Under Yinshen a hit still plays hurt, but speed stays above 80 and the hit counts as a
		// close pass.
		Take (game, "Yinshen", "powerup_invisible");
		Assert.Matches ("sounds: .*\\byinshen\\b", game.Run ("show"));
		dynamic car = Ahead (game, 15, 150);
		game.Steer (Sandbox.Lane (car));
		Assert.True (Until (game, 5, () => Z (car) < Z (game.Player)));
		string screen = game.Run ("wait 0.2", "show");
		Assert.Matches ("sounds: .*\\bhurt\\b", screen);
		Assert.True (Sandbox.Car (screen, "speed") > 80);
		Assert.True (game.Get ("Player", "self").chaSpeedUp);

		// The FendBar takes one hit: powerup_fend ends, the struck car is lifted above y 1, speed
		// stays above 80, and a tire copy appears.
		Take (game, "FendBar", "powerup_fend");
		Assert.NotNull (game.Find ("fend"));
		car = Ahead (game, 15, 150);
		game.Steer (Sandbox.Lane (car));
		Assert.True (Until (game, 5, () => !game.Get ("Player", "powerup_fend")));
		Assert.True (car.transform.position.y > 1);
		Assert.True (Sandbox.Car (game.Run ("show"), "speed") > 80);
		Assert.NotNull (game.Find ("tire(Clone)"));
		Assert.Equal (0, game.Errors);
	}

	[Fact]
	public void EachStoredItemButtonUsesOneItemForItsEffect ()
	{
		Sandbox game = new Sandbox ();
		game.Race ();
		// Jiasujiyou at the start sets speed to 110 and uses the one stored unit. Jinsuzhishen
		// widens the box collider to 5.
		Assert.Equal (110, Sandbox.Car (game.Run ("click OnJiasujiyou_ButtonClick", "show"), "speed"));
		Assert.Equal (0, game.Get ("Player", "jiasujiyouNum"));
		game.Run ("click OnJinsuzhishen_ButtonClick");
		Assert.Equal (5f, game.Get ("Player", "boxCollider").size.x);
		Assert.Equal (0, game.Get ("Player", "jinsuzhishenNum"));

		Assert.True (game.Drive (30, () => game.Get ("Player", "life") < 60));
		// Refuelling below 60 brings fuel to 85 to 94. A second click with none left adds nothing,
		// so the fuel keeps falling.
		float fuel = Sandbox.Car (game.Run ("click OnShenmingjiyou_ButtonClick", "show"), "fuel");
		Assert.InRange (fuel, 85, 94);
		Assert.Equal ("0", Sandbox.Value (game.Run ("wait 0.3", "show"), "shenmingjiyou"));
		Assert.True (Sandbox.Car (game.Run ("click OnShenmingjiyou_ButtonClick", "show"), "fuel") < fuel);

		// The drive waits for 1000 distance and no power-up before Jisujiyou. It turns the car
		// model to alpha 0.25, and a click 6 s later with none stored leaves it off.
		Assert.True (game.Drive (30, () => game.Get ("Player", "distance") >= 1000 && game.Get ("Player", "powerupTime") <= 0));
		game.Run ("click OnJisujiyou_ButtonClick");
		Assert.True (game.Get ("Player", "powerup_jisujiyou"));
		Assert.Equal (0.25f, game.Get ("Player", "selectedCar").transform.FindChild ("car").renderer.material.color.a);
		game.Run ("wait 6", "click OnJisujiyou_ButtonClick");
		Assert.False (game.Get ("Player", "powerup_jisujiyou"));
		Assert.Equal (0, game.Errors);
	}

	[Fact]
	public void PauseWorksOnlyInTheRaceAndFreezesItUntilResume ()
	{
		Sandbox game = new Sandbox ();
		game.Start ();
		game.Run ("click OnMainStartClick", "click OnPlayBuyClick", "click OnPlayClick", "click OnPlayClick");
		// Pause during the countdown is ignored. After 4.1 s it opens PausePanel, stops the music,
		// shows the ad and holds z still for a full second.
		string screen = game.Run ("click onPauseClick", "show");
		Assert.DoesNotContain ("PausePanel", screen);
		Assert.Contains ("state Ready", screen);

		game.Run ("wait 4.1");
		screen = game.Run ("click onPauseClick", "show");
		Assert.Contains ("PausePanel:", screen);
		Assert.Contains ("state Pause", screen);
		Assert.Contains ("music: none", screen);
		Assert.Contains ("showInterstitialAd(gamepause)", screen);
		float z = Sandbox.Car (screen, "z");
		Assert.Equal (z, Sandbox.Car (game.Run ("wait 1", "show"), "z"));

		// Resume brings back the game music, and the car gains more than 5 in z within 0.5 s.
		screen = game.Run ("click onResumeClick", "wait 0.5", "show");
		Assert.DoesNotContain ("PausePanel", screen);
		Assert.Contains ("state Normal", screen);
		Assert.Contains ("music: game", screen);
		Assert.True (Sandbox.Car (screen, "z") > z + 5);
		Assert.Equal (0, game.Errors);
	}

	/// <summary>
	/// Drives until GetLifePanel shows, which means the fuel ran out. The result is false if that
	/// never happens in time.
	/// </summary>
	static bool OutOfFuel (Sandbox game, float seconds)
	{
		return game.Drive (seconds, () => Sandbox.Shows (game.Run ("show"), "GetLifePanel:"));
	}

	[Fact]
	public void OutOfFuelALifeCostsItsRisingPriceThenOverSavesTheScoreAsANewRecord ()
	{
		Sandbox game = new Sandbox ();
		game.Start ();
		game.Save ("Coins", 600);
		game.Race ();
		// The first life costs 500. With 600 coins it is paid, the coins drop by 500 and the tank
		// is refilled above 99.
		Assert.True (OutOfFuel (game, 120));
		string screen = game.Run ("show");
		Assert.Equal ("500", Sandbox.Value (screen, "price", "GetLifePanel"));
		Assert.Contains ("state Gameover", screen);
		Assert.Contains ("music: jixu", screen);
		int coins = game.Get ("Player", "coins");
		screen = game.Run ("click OnBuyLifeClick", "show");
		Assert.DoesNotContain ("GetLifePanel", screen);
		Assert.True (Sandbox.Car (screen, "fuel") > 99);
		Assert.Contains ("state Normal", screen);
		Assert.Contains ("music: game", screen);
		Assert.Equal (coins - 500, game.Get ("Player", "coins"));

		// The next life costs 700. With fewer than 700 coins, the click leaves the state Gameover
		// and the coins unchanged.
		Assert.True (OutOfFuel (game, 120));
		coins = game.Get ("Player", "coins");
		Assert.True (coins < 700);
		screen = game.Run ("click OnBuyLifeClick", "show");
		Assert.Equal ("700", Sandbox.Value (screen, "price", "GetLifePanel"));
		Assert.Contains ("state Gameover", screen);
		Assert.Equal (coins, game.Get ("Player", "coins"));

		// A first score always beats the empty record, so Over shows WinPanel with score equal to
		// record, and dis and gold match the HUD.
		screen = game.Run ("click OnOverClick", "show");
		Assert.DoesNotContain ("GetLifePanel", screen);
		string score = Sandbox.Value (screen, "score", "WinPanel");
		Assert.True (int.Parse (score) > 1000);
		Assert.Equal (score, Sandbox.Value (screen, "record", "WinPanel"));
		Assert.Equal (Sandbox.Value (screen, "dis", "GamePanel"), Sandbox.Value (screen, "dis", "WinPanel"));
		Assert.Equal (Sandbox.Value (screen, "coins", "GamePanel"), Sandbox.Value (screen, "gold", "WinPanel"));
		Assert.Matches ("sounds: .*\\bwin\\b", screen);
		Assert.Equal (0, game.Errors);
		Assert.StartsWith ("level 0", game.Run ("click OnMainBtnClick"));
		// The scores screen shows the same score with a dot three digits from the end: 1234
		// becomes 1.234.
		Assert.Equal (score.Insert (score.Length - 3, "."), Sandbox.Value (game.Run ("click OnScoreClick", "wait 0.2", "show"), "score1"));
	}

	[Fact]
	public void OverWithoutARecordShowsGameOverAndAgainStartsANewRace ()
	{
		Sandbox first = new Sandbox ();
		first.Start ();
		// 99999991 packs 9999999 with car 1, so the record shown is 9999999 and this run's score
		// lands on OverPanel.
		first.Save ("Score_0", "99999991");
		Sandbox game = new Sandbox (first);
		game.Race ();
		// Setting getCoin to 600 adds 5 × 600 = 3000 to the score at once.
		game.Set ("Player", "getCoin", 600);
		Assert.True (OutOfFuel (game, 120));
		string screen = game.Run ("click OnOverClick", "show");
		Assert.DoesNotContain ("WinPanel", screen);
		Assert.Equal ("9999999", Sandbox.Value (screen, "record", "OverPanel"));
		Assert.Equal (Sandbox.Value (screen, "score", "GamePanel"), Sandbox.Value (screen, "score", "OverPanel"));
		Assert.Matches ("sounds: .*\\bgameover\\b", screen);
		Assert.Equal (0, game.Errors);
		screen = game.Run ("click OnAgainBtnClick");
		Assert.StartsWith ("level 3", screen);
		Assert.Contains ("state Ready", screen);

		// The new race's score steps are 3000 then 7000 again, though the first race passed one.
		game.Run ("wait 4");
		game.Set ("Player", "getCoin", 600);
		game.Run ("wait 0.1");
		// 600 coins and then 1400 coins lift the score by 3000 and 7000, crossing both steps, so
		// wudijiasu plays twice.
		game.Set ("Player", "getCoin", 1400);
		Assert.Equal (2, Regex.Matches (game.Run ("wait 0.1", "show"), "\\bwudijiasu\\b").Count);
	}

	[Fact]
	public void EachScoreStepFadesToTheSkyRoadWithCloudsAndTheSpecialTileBringsTheCarBack ()
	{
		Sandbox game = new Sandbox ();
		game.Race ();
		// Drives, refuelling, until mySprite starts its fade. By then the score has passed 3000.
		Assert.True (game.Drive (90, () => Refuelled (game) && game.Get ("mySprite", "startDraw")));
		Assert.True (int.Parse (Sandbox.Value (game.Run ("wait 0.3", "show"), "score")) >= 3000);
		Assert.True (game.Script ("mySprite").m_Alpha > 0.1f);
		// In the reward stage the car is at y 50, cloud1 exists, and the camera rig sits 2 above
		// it at y 52.
		Assert.True (Until (game, 3, () => game.Get ("Player", "IsReward")));
		string screen = game.Run ("wait 0.5", "show");
		Assert.Equal (50, Sandbox.Car (screen, "y"));
		Assert.NotNull (game.Find ("cloud1"));
		Assert.Equal (52, game.Find ("ObjectFollow").transform.position.y);

		// Back on the road the car is at y 0, wudijiasu has played once, and the clouds are gone.
		Assert.True (game.Drive (40, () => !game.Get ("Player", "IsReward")));
		screen = game.Run ("wait 0.5", "show");
		Assert.Equal (0, Sandbox.Car (screen, "y"));
		Assert.Single (Regex.Matches (screen, "\\bwudijiasu\\b"));
		Assert.Null (game.Find ("cloud1"));
		Assert.Equal (0, game.Errors);
	}

	[Fact]
	public void TheVoiceToggleMutesTheRacesMusicAndEffects ()
	{
		Sandbox game = new Sandbox ();
		game.Start ();
		// Voice turned off before the race carries into it: game music plays at volume 0, and no
		// sounds line appears even after a coin.
		game.Run ("click OnVoiceClick");
		game.Race ();
		Assert.True (game.Drive (20, () => game.Get ("Player", "getCoin") > 0));
		string screen = game.Run ("show");
		Assert.Contains ("music: game volume 0", screen);
		Assert.DoesNotContain ("sounds:", screen);
		Assert.Equal (0, game.Errors);
	}
}
