/*
 * Replays the example's commands through Game.Do and checks the results in named scene objects,
 * PlayerPrefs, Social.scores and captured console output. The engine keeps one world in static
 * fields, so tests do not run in parallel. Before Game.Begin rebuilds the scenes, the constructor
 * clears whatever outlives a test: prefs, MachinePop.playNow, WordListDictionary.adNumber, the
 * sign-in and the ad event handlers. Helpers look objects up by name. FirstTile starts play and
 * waits for the first launched tile, and DragOnto moves the held pointer onto a tile's position.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is one world per process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the game fresh, as the example does, and plays one job through it.</summary>
public class GameTests
{
	public GameTests()
	{
		PlayerPrefs.DeleteAll();
		MachinePop.playNow = 0;
		WordListDictionary.adNumber = 0;
		Social.localUser.authenticated = false;
		// The AdMobPlugin events are field-like, so their delegates live in non-public static
		// fields. Nulling those fields drops the handlers that earlier tests subscribed.
		foreach (var handlers in typeof(AdMobPlugin).GetFields(BindingFlags.NonPublic | BindingFlags.Static)) handlers.SetValue(null, null);
		// Begin clears the world and runs two frames, so every test starts with Start as the
		// loaded level.
		Game.Begin();
	}

	static string Text(string name) { return Game.Find(name).GetComponent<Text>().text; }
	static void SetText(string name, string text) { Game.Find(name).GetComponent<Text>().text = text; }
	static bool Shown(string name) { return Game.Find(name).activeInHierarchy; }
	/// <summary>
	/// Instantiate names each copy with the (Clone) suffix. The prefab itself is outside
	/// Engine.objects and is never counted.
	/// </summary>
	static GameObject[] Tiles() { return Engine.objects.Where(o => o.name == "Tile(Clone)").ToArray(); }

	static GameObject FirstTile()
	{
		Game.Do("click Machine playGame");
		// 2.1 s is 63 frames. Single fails unless exactly one tile has been launched by then.
		Game.Do("wait 2.1");
		return Tiles().Single();
	}

	static void DragOnto(GameObject tile)
	{
		var at = tile.transform.position;
		// Invariant formatting writes a decimal point, which Game.Do parses back with the
		// invariant culture.
		Game.Do(FormattableString.Invariant($"drag {at.x} {at.y}"));
	}

	static string Output(Action run)
	{
		var before = Console.Out;
		var output = new StringWriter();
		Console.SetOut(output);
		// The finally restores the old writer even when the command throws, so later output still
		// reaches the console.
		try { run(); } finally { Console.SetOut(before); }
		return output.ToString();
	}

	[Fact]
	public void BuyingBoxesTradesThreeCoinsForAHundredBoxes()
	{
		Game.Do("click Machine BuyBoxes");
		// The 10 starting coins less 3, and the 100 boxes plus 100. With only 2 coins, the next
		// purchase changes nothing.
		Assert.Equal("Coins: 7", Text("CoinsMenu"));
		Assert.Equal("Boxes: 200", Text("Boxes"));
		PlayerPrefs.SetInt("Coins", 2);
		Game.Do("click Machine BuyBoxes");
		Assert.Equal("Boxes: 200", Text("Boxes"));
		Assert.Equal(2, PlayerPrefs.GetInt("Coins"));
	}

	[Fact]
	public void TheFirstLaunchSeedsOnceAndShowsTheMenu()
	{
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal("Coins: 10", Text("CoinsMenu"));
		Assert.Equal("Coins: 10", Text("CoinsPlay"));
		Assert.Equal("Your Score: 0", Text("Score"));
		Assert.Equal("Boxes: 100", Text("Boxes"));
		PlayerPrefs.SetInt("Coins", 4);
		// After the reload the menu shows the 4 set here, not a fresh 10, so the first-launch
		// seeding does not run again.
		Game.Do("click Machine reload");
		Game.Do("wait 0.1");
		Assert.Equal("Coins: 4", Text("CoinsMenu"));
	}

	[Fact]
	public void PlayLaunchesLetterTilesThatEachCostABox()
	{
		PlayerPrefs.SetInt("Box", 0);
		Game.Do("click Machine playGame");
		// With no boxes, the play request is refused and playNow stays 0.
		Assert.Equal(0, MachinePop.playNow);
		PlayerPrefs.SetInt("Box", 100);
		var tile = FirstTile();
		Assert.Equal(tile.GetComponent<letter>().currentLetter, tile.GetComponent<Renderer>().material.mainTexture.name);
		Assert.True(tile.transform.position.y > -10);
		Assert.Equal("Boxes: 99", Text("BoxesLeft"));
		Assert.True(Shown("BoxesLeft"));
		Assert.False(Shown("PlayMenu"));
		Game.Do("wait 2");
		Assert.Equal(2, Tiles().Length);
	}

	[Fact]
	public void TheTileThatSpendsTheLastBoxEndsPlay()
	{
		PlayerPrefs.SetInt("Box", 1);
		Game.Do("click Machine playGame");
		// One box gives one tile. By 2.2 s play has ended, the menu is back and no tile is left.
		Game.Do("wait 2.2");
		Assert.Equal(0, MachinePop.playNow);
		Assert.True(Shown("PlayMenu"));
		Assert.Empty(Tiles());
	}

	[Fact]
	public void DraggingAcrossATileAppendsItsLetterOnce()
	{
		var tile = FirstTile();
		Game.Find("Catcher").SetActive(false);
		var ball = Game.Find("Ball");
		ball.transform.position = tile.transform.position;
		// Putting the ball on the tile without a drag adds no letter.
		Game.Do("release");
		Assert.Equal("", Text("Word"));
		ball.transform.position = new Vector3(0, -15, 0);
		Game.Do("click Ninja NoallowCutting");
		DragOnto(tile);
		// With cutting turned off, a drag leaves the ball where it was.
		Assert.Equal(-15, ball.transform.position.y);
		Game.Do("click Ninja allowCutting");
		DragOnto(tile);
		// Two drags over the same tile still add its letter only once.
		DragOnto(tile);
		var sliced = tile.GetComponent<letter>();
		Assert.Equal(sliced.currentLetter, Text("Word"));
		Assert.False(tile.GetComponent<Renderer>().enabled);
		Assert.True(sliced.tile1.activeSelf && sliced.tile2.activeSelf);
		Assert.Contains(sliced.tile1.GetComponent<Renderer>().material.color, sliced.colorsList);
		// 11 coins when the tile's coin appeared, otherwise the starting 10.
		Assert.Equal(sliced.coin.activeSelf ? 11 : 10, PlayerPrefs.GetInt("Coins"));
		Game.Do("release");
		Game.Do("wait 4");
		Assert.DoesNotContain(tile, Engine.objects);
	}

	[Fact]
	public void ANewWordScoresTenALetter()
	{
		Social.localUser.authenticated = true;
		SetText("Word", "Cat");
		Game.Do("click Machine wordify");
		// Three letters at ten points each give 30, and the word is kept in lower case.
		Assert.Equal("cat - 30", Text("RightWord"));
		Assert.Equal("Score: 30", Text("BestScore"));
		Assert.Contains("cat", Text("WordList"));
		Assert.Equal("", Text("Word"));
		// The score was reported only because localUser was signed in above.
		Assert.Equal(30, Social.scores["LEADERBOARD_ID_PLACEHOLDER"]);
		Assert.True(Shown("Right"));
		Game.Do("wait 1.1");
		Assert.False(Shown("Right"));
	}

	[Fact]
	public void ARepeatedWordOrANonWordScoresNothing()
	{
		SetText("Word", "cat");
		Game.Do("click Machine wordify");
		SetText("Word", "cat");
		Game.Do("click Machine wordify");
		Assert.Equal("You already have this word", Text("RightWord"));
		SetText("Word", "xqzt");
		Game.Do("click Machine wordify");
		Assert.True(Shown("Wrong"));
		Assert.Equal(30, PlayerPrefs.GetInt("BestScore"));
		Assert.Equal(0, Game.Find("Machine").GetComponent<WordListDictionary>().colorKick);
		// The repeat and the non-word left the best score at 30, and with no sign-in nothing
		// reached the leaderboard.
		Assert.Empty(Social.scores);
	}

	[Fact]
	public void SavedWordsComeBackAfterAReloadUntilReset()
	{
		SetText("Word", "cat");
		Game.Do("click Machine wordify");
		Game.Do("click Machine reload");
		SetText("Word", "cat");
		Game.Do("click Machine wordify");
		// The reload keeps saved words, so cat is refused until ResetTheWords clears them.
		Assert.Equal("You already have this word", Text("RightWord"));
		Game.Do("click Machine ResetTheWords");
		Assert.Equal("", PlayerPrefs.GetString("Wordz0"));
		SetText("Word", "dog");
		Game.Do("click Machine wordify");
		Game.Do("click Machine reload");
		SetText("Word", "cat");
		Game.Do("click Machine wordify");
		Assert.Equal("cat - 30", Text("RightWord"));
		SetText("Word", "dog");
		Game.Do("click Camera createWord");
		// The Camera's WordListDictionary is a separate instance from the Machine's.
		Assert.Equal("dog", Game.Find("Camera").GetComponent<WordListDictionary>().wordToCheck);
	}

	[Fact]
	public void ACatcherHoldsTheFirstTileThatEntersIt()
	{
		var tile = FirstTile();
		var catcher = Game.Find("Catcher");
		var lid = Game.Find("CatcherLid");
		tile.transform.position = catcher.transform.position;
		Game.Do("wait 1");
		// One second after the tile is moved into the catcher, it is the catcher's child, tagged
		// burning and held at the catcher's position, and the lid has left the scene.
		Assert.Equal(catcher.transform, tile.transform.parent);
		Assert.Equal("burning", tile.tag);
		Assert.Equal(catcher.transform.position, tile.transform.position);
		Assert.False(catcher.GetComponent<Renderer>().enabled);
		Assert.DoesNotContain(lid, Engine.objects);
		Game.Do("wait 1.1");
		var second = Tiles().Single(t => t != tile);
		second.transform.position = catcher.transform.position;
		Game.Do("wait 1");
		// A second tile entering later leaves the held tile in place and keeps its own letter tag.
		Assert.Contains(tile, Engine.objects);
		Assert.Equal(catcher.transform, tile.transform.parent);
		Assert.Equal("letter", second.tag);
	}

	[Fact]
	public void AnAdEarnsSevenCoins()
	{
		Game.Do("click Machine AdtoCoin");
		Assert.Equal("Coins: 17", Text("CoinsMenu"));
		Assert.False(Shown("Black"));
		// Six adCheck clicks pay nothing, and the seventh pays 7 coins.
		for (int i = 0; i < 6; i++) Game.Do("click Machine adCheck");
		Assert.Equal(17, PlayerPrefs.GetInt("Coins"));
		Game.Do("click Machine adCheck");
		Assert.Equal(24, PlayerPrefs.GetInt("Coins"));
		// Turning the object off and on sends OnDisable and then OnEnable to its scripts. After
		// that, another seven checks pay 7 again.
		Game.Find("Interstitial").SetActive(false);
		Game.Find("Interstitial").SetActive(true);
		for (int i = 0; i < 7; i++) Game.Do("click Machine adCheck");
		Assert.Equal(31, PlayerPrefs.GetInt("Coins"));
	}

	[Fact]
	public void RequestInterShowsAnInterstitial()
	{
		// The text is what AdMobPlugin.ShowInterstitial logs, and the coins reach 17, seven more
		// than the starting 10.
		Assert.Contains("interstitial shown", Output(() => Game.Do("click Interstitial requestInter")));
		Assert.Equal(17, PlayerPrefs.GetInt("Coins"));
	}

	[Fact]
	public void TheBannerShowsAtStartAndStaysAcrossScenes()
	{
		// Begin runs again inside Output to capture the banner line. The Banner object, made in
		// Intro, is still found while Start is loaded.
		Assert.Contains("banner shown", Output(Game.Begin));
		Assert.NotNull(Game.Find("Banner"));
		Assert.Contains("banner hidden", Output(() => Game.Do("click Interstitial bannerHide")));
	}

	[Fact]
	public void PauseStopsTheLaunchesAndResumeRestartsThem()
	{
		Game.Do("click Machine playGame");
		Game.Do("click Machine Pause");
		Game.Do("wait 3");
		// Three paused seconds launch nothing. After Resume, 2.1 s brings exactly one tile.
		Assert.Empty(Tiles());
		Game.Do("click Machine Resume");
		Game.Do("wait 2.1");
		Assert.Single(Tiles());
	}

	[Fact]
	public void TheMenuButtonsResetReloadRateAndQuit()
	{
		Game.Do("click Machine BuyBoxes");
		Game.Do("click Machine resetGame");
		Game.Do("wait 0.1");
		// After a purchase and three more frames, resetGame has brought back the starting 10
		// coins.
		Assert.Equal("Coins: 10", Text("CoinsMenu"));
		SetText("Word", "x");
		Game.Do("click Machine reload");
		Assert.Equal("", Text("Word"));
		// Application.OpenURL writes the address to the console, which Output captures.
		Assert.Contains("https://", Output(() => Game.Do("click Machine rategame")));
		Game.Do("click Machine QuitGame");
		// QuitGame leaves Engine.quit set, which stops the host loop.
		Assert.True(Engine.quit);
	}

	[Fact]
	public void ReLoadDrawsALetterIntoEverySlot()
	{
		Game.Find("Wrong").SetActive(true);
		Game.Do("click Slots reLoad");
		// reLoad hides the Wrong picture and puts one capital letter in each slot, matching that
		// slot's LetterComponent.
		Assert.False(Shown("Wrong"));
		foreach (var slot in Game.Find("Slots").GetComponent<randLetter>().LetObj)
		{
			Assert.Matches("^[A-Z]$", slot.GetComponent<Text>().text);
			Assert.Equal(slot.GetComponent<LetterComponent>().letter, slot.GetComponent<Text>().text);
		}
	}

	[Fact]
	public void NumberOfLettersCyclesFromAFreshInstall()
	{
		// Each click moves to the next multiplier: 3X shows three slots, 4X adds Slot4, 5X adds
		// Slot5, and then it returns to 3X.
		foreach (var (times, slot4, slot5) in new[] { ("3X", false, false), ("4X", true, false), ("5X", true, true), ("3X", false, false) })
		{
			Game.Do("click Slots NumberOfLetters");
			Assert.Equal(times, Text("MultiplierText"));
			Assert.Equal(slot4, Shown("Slot4"));
			Assert.Equal(slot5, Shown("Slot5"));
		}
	}

	[Fact]
	public void ChargeOpensTheDeathScreenAtZero()
	{
		PlayerPrefs.SetInt("score", 5);
		Game.Do("click Slots Charge");
		// A score of 5 is shown without a death screen. At 0 the death screen opens with the best
		// score.
		Assert.Equal("Score: 5", Text("ScoreText"));
		Assert.False(Shown("DeathScreen"));
		PlayerPrefs.SetInt("score", 0);
		PlayerPrefs.SetInt("BestScore", 40);
		Game.Do("click Slots Charge");
		Assert.True(Shown("DeathScreen"));
		Assert.Equal("Best Score: 40", Text("BestScoreDeath"));
	}

	[Fact]
	public void MenuGoesToIntroAndNewGameStartsAtAHundred()
	{
		Game.Do("click Slots menu");
		// The click's own frame has already loaded level 0, and three more frames pass before
		// newGame.
		Assert.Equal(0, Application.loadedLevel);
		Game.Do("wait 0.1");
		Game.Do("click Slots newGame");
		Assert.Equal(100, PlayerPrefs.GetInt("score"));
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void WheelColoursByTheLastCheck()
	{
		var slots = Game.Find("Slots").GetComponent<randLetter>();
		Game.Do("click Slots wheel");
		// With no word checked yet, Level1 turns red. After the Camera checks cat, Level2 turns
		// green.
		Assert.Equal(Color.red, Game.Find("Level1").GetComponent<Image>().color);
		Assert.Equal(slots.color1, Game.Find("WordButton").GetComponent<Image>().color);
		SetText("Word", "cat");
		Game.Do("click Camera createWord");
		Game.Do("click Camera check");
		Game.Do("click Slots wheel");
		Assert.Equal(Color.green, Game.Find("Level2").GetComponent<Image>().color);
	}

	[Fact]
	public void ChangeColorRecoloursATile()
	{
		var tile = FirstTile();
		var renderer = tile.GetComponent<Renderer>();
		renderer.material.color = new Color(0, 0, 0, 0);
		// Find returns the first Tile(Clone), here the only one.
		Game.Do("click Tile(Clone) changeColor");
		Assert.Contains(renderer.material.color, tile.GetComponent<letter>().colorsList);
	}
}
