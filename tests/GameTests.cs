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
		foreach (var handlers in typeof(AdMobPlugin).GetFields(BindingFlags.NonPublic | BindingFlags.Static)) handlers.SetValue(null, null);
		Game.Begin();
	}

	static string Text(string name) { return Game.Find(name).GetComponent<Text>().text; }
	static void SetText(string name, string text) { Game.Find(name).GetComponent<Text>().text = text; }
	static bool Shown(string name) { return Game.Find(name).activeInHierarchy; }
	static GameObject[] Tiles() { return Engine.objects.Where(o => o.name == "Tile(Clone)").ToArray(); }

	static GameObject FirstTile()
	{
		Game.Do("click Machine playGame");
		Game.Do("wait 2.1");
		return Tiles().Single();
	}

	static void DragOnto(GameObject tile)
	{
		var at = tile.transform.position;
		Game.Do(FormattableString.Invariant($"drag {at.x} {at.y}"));
	}

	static string Output(Action run)
	{
		var before = Console.Out;
		var output = new StringWriter();
		Console.SetOut(output);
		try { run(); } finally { Console.SetOut(before); }
		return output.ToString();
	}

	[Fact]
	public void BuyingBoxesTradesThreeCoinsForAHundredBoxes()
	{
		Game.Do("click Machine BuyBoxes");
		Assert.Equal("Coins: 7", Text("CoinsMenu"));
		Assert.Equal("Boxes: 200", Text("Boxes"));
		PlayerPrefs.SetInt("Coins", 2);
		Game.Do("click Machine BuyBoxes");
		Assert.Equal("Boxes: 200", Text("Boxes"));
		Assert.Equal(2, PlayerPrefs.GetInt("Coins"));
	}
}
