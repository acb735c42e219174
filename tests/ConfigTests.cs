/*
 * Checks GameConfig through a Sandbox: the defaults written on a first run, how SetScore keeps and
 * ranks the best scores across a restart, and MainGameUI.ShowTime's clock text.
 */
using System.Collections.Generic;
using Xunit;

public class ConfigTests
{
	[Fact]
	public void FirstRunWritesTheDefaultsAndReadsThemBack ()
	{
		Sandbox game = new Sandbox ();
		game.Add ("GameConfig");
		dynamic cars = game.Get ("GameConfig", "carData");
		Assert.Equal (6, cars.Length);
		Assert.True (cars [0].unLock);
		Assert.Equal ("OWNED", cars [0].price);
		Assert.False (cars [5].unLock);
		Assert.Equal ("50000", cars [5].price);
		Assert.Equal (new List<int> { 1, 1, 1, 1 }, game.Get ("GameConfig", "ScoreList"));
		foreach (string item in new[] { "jinsuzhishenNum", "shenmingjiyouNum", "jiasujiyouNum", "jisujiyouNum" })
			Assert.Equal (1, game.Get ("Player", item));
		Assert.Equal (0, game.Get ("Player", "coins"));
	}

	[Fact]
	public void SetScoreKeepsTheFourBestWithTheirCarAndTellsANewTop ()
	{
		Sandbox game = new Sandbox ();
		dynamic config = game.Add ("GameConfig");
		game.Set ("Player", "selecetIndex", 3);
		Assert.True (config.SetScore (500));
		game.Set ("Player", "selecetIndex", 2);
		Assert.False (config.SetScore (200));
		Assert.True (config.SetScore (900));
		Assert.False (config.SetScore (0));
		// Each kept entry packs score × 10 plus the selecetIndex in force at the time: 900 with
		// index 2 gives 9002, and 500 with index 3 gives 5003. A score of 0 leaves the unused slot
		// at its default of 1.
		Assert.Equal (new[] { 9002, 5003, 2002, 1 }, ((List<int>)game.Get ("GameConfig", "ScoreList")).GetRange (0, 4).ToArray ());

		// A later start reads the four saved scores back.
		game.Set ("GameConfig", "ScoreList", null);
		game.Add ("GameConfig");
		Assert.Equal (new List<int> { 9002, 5003, 2002, 1 }, game.Get ("GameConfig", "ScoreList"));
	}

	[Theory]
	[InlineData (59, "00:00:59")]
	[InlineData (61, "00:01:01")]
	[InlineData (3661, "01:01:01")]
	public void ShowTimeFormsHoursMinutesAndSeconds (int seconds, string shown)
	{
		Assert.Equal (shown, MainGameUI.ShowTime (seconds));
	}
}
