/*
 * Plays the menu levels through Sandbox commands: click a named handler, wait, and show the
 * screen, which Value and Shows then read. Levels come back as text, with 0 the main menu, 1 car
 * select, 5 upgrades, 2 the shop and 4 top scores. Saved keys such as Coins are set with Save
 * between steps. A Sandbox built from another starts from the first one's saved data. Amounts of
 * 1000 or more show with a dot before the last three digits, so 5000 reads 5.000.
 */
using Xunit;

// The menu screens, played through the host as a player types them.
public class MenuTests
{
	[Fact]
	public void MainMenuPlaysMusicNavigatesAsksBeforeQuittingAndTogglesSound ()
	{
		Sandbox game = new Sandbox ();
		// Start's output already holds the menu music line at volume 1.
		Assert.Contains ("music: menu volume 1", game.Start ());
		Assert.StartsWith ("level 1", game.Run ("click OnMainStartClick"));
		game.Run ("click OnBackClick");
		Assert.StartsWith ("level 4", game.Run ("click OnScoreClick"));
		Assert.StartsWith ("level 0", game.Run ("click OnBackClick"));

		// Exit only opens ExitPanel. No closes it, and the game runs on.
		game.Run ("click OnExitClick");
		Assert.Contains ("ExitPanel:", game.Run ("show"));
		game.Run ("click OnNoClick");
		Assert.DoesNotContain ("ExitPanel:", game.Run ("show"));

		game.Run ("click OnRateClick", "click OnMoreClick", "click OnGiftClick");
		Assert.Contains ("ads: linkTo(gamescore) linkTo(moregame) showInterstitialAd(gamegift)", game.Run ("show"));

		game.Run ("click OnVoiceClick");
		Assert.Contains ("music: menu volume 0", game.Run ("show"));
		game.Run ("click OnVoiceClick");
		Assert.Contains ("music: menu volume 1", game.Run ("show"));

		// OnYesClick quits: the whole output is that one line, and host.Done turns true.
		Assert.Equal ("the game quit\n", game.Run ("click OnYesClick"));
		Assert.True (game.host.Done);
	}

	[Fact]
	public void CarSelectShowsEachCarAndBuysALockedOneOnlyWithEnoughCoins ()
	{
		Sandbox game = new Sandbox ();
		game.Start ();
		// Prev on the first car stays on it. A wrap would reach the sixth car, which is locked at
		// 50000 rather than OWNED.
		game.Run ("click OnMainStartClick", "click OnPrevClick");
		Assert.Equal ("OWNED", Sandbox.Value (game.Run ("show"), "price"));

		// Two Nexts from the first car reach the third one. It shows price 5.000, all four stat
		// bars at 0.57, and the car strip moved to -800.
		game.Run ("click OnNextClick", "click OnNextClick", "wait 0.5");
		string screen = game.Run ("show");
		Assert.Equal ("5.000", Sandbox.Value (screen, "price"));
		foreach (string bar in new[] { "fill_1", "fill_2", "fill_3", "fill_4" })
			Assert.Equal ("0.57", Sandbox.Value (screen, bar));
		Assert.True (Sandbox.Shows (screen, "cars@-800,0"));
		Assert.True (Sandbox.Shows (screen, "locked") && Sandbox.Shows (screen, "Buy") && !Sandbox.Shows (screen, "Play"));

		// With 0 coins, the buy changes nothing: coins stay 0 and the price still shows.
		game.Run ("click OnPlayBuyClick", "wait 0.2");
		screen = game.Run ("show");
		Assert.Equal ("0", Sandbox.Value (screen, "coins"));
		Assert.Equal ("5.000", Sandbox.Value (screen, "price"));

		game.Save ("Coins", 6000);
		// 6000 coins pay for the 5000 car, leaving 1000, which shows as 1.000, and the car turns
		// OWNED.
		game.Run ("click OnBackClick", "click OnMainStartClick", "click OnNextClick", "click OnNextClick", "click OnPlayBuyClick", "wait 0.2");
		screen = game.Run ("show");
		Assert.Equal ("1.000", Sandbox.Value (screen, "coins"));
		Assert.Equal ("OWNED", Sandbox.Value (screen, "price"));

		// Coming back to the same car later, it is still OWNED, so PlayBuy now opens level 5.
		game.Run ("click OnBackClick", "click OnMainStartClick", "click OnNextClick", "click OnNextClick");
		screen = game.Run ("show");
		Assert.Equal ("OWNED", Sandbox.Value (screen, "price"));
		Assert.True (Sandbox.Shows (screen, "Play") && !Sandbox.Shows (screen, "locked"));
		Assert.StartsWith ("level 5", game.Run ("click OnPlayBuyClick"));
		Assert.StartsWith ("level 1", game.Run ("click OnBackClick"));
		Assert.StartsWith ("level 0", game.Run ("click OnBackClick"));
	}

	[Fact]
	public void UpgradesSpendTheLevelPriceUpToTen ()
	{
		Sandbox game = new Sandbox ();
		game.Start ();
		// The 2500 coins pay exactly for two slot-1 upgrades, 1000 and then 1500, leaving 0 and
		// price1 at 2.000. Slot 2 is already at 10, so its click takes nothing and max2 shows.
		game.Save ("Coins", 2500);
		game.Save ("UpGradeLevel2", 10);
		game.Run ("click OnMainStartClick", "click OnPlayBuyClick");
		Assert.Equal ("1.000", Sandbox.Value (game.Run ("wait 0.2", "show"), "price1"));

		game.Run ("click OnUpGrade1Click", "click OnUpGrade1Click", "click OnUpGrade2Click", "wait 0.2");
		string screen = game.Run ("show");
		Assert.Equal ("0", Sandbox.Value (screen, "coins"));
		Assert.Equal ("2.000", Sandbox.Value (screen, "price1"));
		Assert.Contains (" level1 g1 g2 item2 ", screen);
		Assert.True (Sandbox.Shows (screen, "max2"));

		Assert.StartsWith ("level 2", game.Run ("click OnPlayClick"));
		game.Run ("click OnBackClick");
		Assert.StartsWith ("level 1", game.Run ("click OnBackClick"));
		// Leaving and coming back shows the same coins and price, so the upgrades were stored.
		game.Run ("click OnPlayBuyClick", "wait 0.2");
		screen = game.Run ("show");
		Assert.Equal ("0", Sandbox.Value (screen, "coins"));
		Assert.Equal ("2.000", Sandbox.Value (screen, "price1"));

		// The first slot's background shows once the slot reaches level 9.
		game.Save ("Coins", 5000);
		game.Save ("UpGradeLevel1", 8);
		screen = game.Run ("click OnBackClick", "click OnPlayBuyClick", "wait 0.2", "show");
		Assert.False (Sandbox.Shows (screen, "bg"));
		screen = game.Run ("click OnUpGrade1Click", "wait 0.2", "show");
		// The step from level 8 to level 9 makes price1 6.000.
		Assert.Equal ("6.000", Sandbox.Value (screen, "price1"));
		Assert.True (Sandbox.Shows (screen, "bg"));
	}

	[Fact]
	public void ShopSpendsThePriceOfEachItemAndCountsIt ()
	{
		Sandbox game = new Sandbox ();
		game.Start ();
		// The 3200 coins buy items 2 to 5 for 3100 in all, leaving 100. Each count goes from its
		// default of 1 to 2.
		game.Save ("Coins", 3200);
		game.Run ("click OnMainStartClick", "click OnPlayBuyClick", "click OnPlayClick");
		game.Run ("click OnBuy2Click", "click OnBuy3Click", "click OnBuy4Click", "click OnBuy5Click", "wait 0.2");
		string screen = game.Run ("show");
		Assert.Equal ("100", Sandbox.Value (screen, "coins"));
		foreach (string count in new[] { "count2", "count3", "count4", "count5" })
			Assert.Equal ("2", Sandbox.Value (screen, count));

		// Item 1 costs 300, as the next step shows, so 100 coins buy nothing.
		game.Run ("click OnBuy1Click", "wait 0.2");
		Assert.Equal ("100", Sandbox.Value (game.Run ("show"), "coins"));

		game.Save ("Coins", 300);
		// With exactly 300 coins the buy goes through. Its one unit lands in one of the four
		// counts, so only their sum, 8 + 1 = 9, is checked.
		game.Run ("click OnBackClick", "click OnPlayClick", "click OnBuy1Click", "wait 0.2");
		screen = game.Run ("show");
		Assert.Equal ("0", Sandbox.Value (screen, "coins"));
		int total = 0;
		foreach (string count in new[] { "count2", "count3", "count4", "count5" })
			total += int.Parse (Sandbox.Value (screen, count));
		Assert.Equal (9, total);
		Assert.True (Sandbox.Shows (screen, "che1"));
		// Back from the shop returns to level 5, not to the menu.
		Assert.StartsWith ("level 5", game.Run ("click OnBackClick"));
	}

	[Fact]
	public void TopScoresShowTheFourBestWithTheirCars ()
	{
		Sandbox first = new Sandbox ();
		first.Start ();
		// Saved scores pack score × 10 plus car. 12343 is 1234 with car 3, shown as 1.234, and 991
		// is 99 with car 1. The third row has nothing after it.
		first.Save ("Score_0", "12343");
		first.Save ("Score_1", "991");
		Sandbox game = new Sandbox (first);
		game.Start ();
		string screen = game.Run ("click OnScoreClick", "wait 0.2", "show");
		Assert.Matches ("row1 score1=1.234 car3 row2 score2=99 car1 row3", screen);
		Assert.StartsWith ("level 0", game.Run ("click OnBackClick"));
		game.Run ("click OnScoreClick");
		// Play on the scores screen goes to car select, level 1.
		Assert.StartsWith ("level 1", game.Run ("click OnPlayClick"));
	}

	[Fact]
	public void ProgressMadeInOneRunIsThereInTheNext ()
	{
		Sandbox first = new Sandbox ();
		first.Start ();
		first.Save ("Coins", 8000);
		// With 8000 coins, this buys the second car, opens its upgrades, raises slot 3 and buys
		// item 3. The next run shows 5.250, so 8000 − 5250 = 2750 went on the three.
		first.Run ("click OnMainStartClick", "click OnNextClick", "click OnPlayBuyClick", "click OnPlayBuyClick");
		first.Run ("click OnUpGrade3Click", "click OnPlayClick", "click OnBuy3Click");

		Sandbox game = new Sandbox (first);
		game.Start ();
		string screen = game.Run ("click OnMainStartClick", "click OnNextClick", "wait 0.2", "show");
		Assert.Equal ("OWNED", Sandbox.Value (screen, "price"));
		Assert.Equal ("5.250", Sandbox.Value (screen, "coins"));
		screen = game.Run ("click OnPlayBuyClick", "wait 0.2", "show");
		// price3 at 1.500 and count3 at 2 show that the upgrade and the purchase were carried into
		// the new Sandbox.
		Assert.Equal ("1.500", Sandbox.Value (screen, "price3"));
		screen = game.Run ("click OnPlayClick", "wait 0.2", "show");
		Assert.Equal ("2", Sandbox.Value (screen, "count3"));
	}
}
