// The host's part, which Unity plays in the game: it builds the Intro and Start scenes as their
// scene files would, on the engine stand-in in stubs/, and runs frames of 1/30 s driven by one
// command a line on standard input. After each command it prints what the screen shows.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Game
{
	/// <summary>
	/// Each engine frame advances time by 1/30 s, and a wait of S seconds runs round(S / Step)
	/// frames, so wait 2.1 is 63 frames and wait 0.1 is 3.
	/// </summary>
	const float Step = 1 / 30f;

	public static void Main()
	{
		Begin();
		Show();
		string line;
		// The loop ends at the end of input or once Engine.quit is set. The screen is printed once
		// before the first command and again after each one.
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			Do(line);
			Show();
		}
	}

	/// <summary>Registers the scenes in build order and loads the first, which hands over to Start.</summary>
	public static void Begin()
	{
		Engine.AddScene("Intro", Intro);
		Engine.AddScene("Start", Start);
		Engine.Begin();
		// Two frames are needed because a level requested during a frame is loaded only at the end
		// of Engine.Frame. So the second frame already runs whatever scene the first one asked
		// for.
		Frames(2);
	}

	public static void Do(string command)
	{
		// Runs of spaces give no empty words. A blank line has no first word, so it falls through
		// to the usage line, as any unknown command does.
		var words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (words.FirstOrDefault())
		{
			case "click":
				// Find also returns inactive objects, so the activeInHierarchy check is what stops
				// a hidden object from being clicked. GetMethod without flags sees only public
				// methods, and each component that has one is called through Engine.Send. A frame
				// runs even when nothing was sent.
				var target = Find(words[1]);
				if (target != null && target.activeInHierarchy)
					foreach (var c in target.components.ToArray())
						if (c.GetType().GetMethod(words[2]) != null) Engine.Send(c, words[2]);
				Frames(1);
				break;
			case "drag":
				Engine.Pointer(Number(words[1]), Number(words[2]), true);
				Frames(1);
				break;
			case "release":
				// Release keeps the last position and lets go of the button. Engine.Pointer turns
				// Input.up on for this one frame, and Frame turns it off again at its end.
				Engine.Pointer(Input.mousePosition.x, Input.mousePosition.y, false);
				Frames(1);
				break;
			case "wait":
				Frames((int)Math.Round(Number(words[1]) / Step));
				break;
			default:
				Console.WriteLine("commands: click OBJECT METHOD | drag X Y | release | wait S");
				break;
		}
	}

	/// <summary>
	/// Gives the first object with this name in the loaded scene, active or not. The tile prefab is
	/// outside Engine.objects, so only its clones can be found.
	/// </summary>
	public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(o => o.name == name); }

	/// <summary>
	/// Invariant culture, so 1.5 parses the same under any locale.
	/// </summary>
	static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

	static void Frames(int count)
	{
		for (int i = 0; i < count && !Engine.quit; i++) Engine.Frame(Step);
	}

	/// <summary>One line an active object that shows something: its text, or its texture and position.</summary>
	static void Show()
	{
		Console.WriteLine("--");
		foreach (var g in Engine.objects.Where(o => o.activeInHierarchy))
		{
			var text = g.GetComponent<Text>();
			var renderer = g.GetComponent<Renderer>();
			bool seen = renderer != null && renderer.enabled;
			// An object is listed only if it has a Text, an Image or an enabled Renderer. An
			// object with just an Image prints its bare name, e.g. PlayMenu.
			if (text == null && g.GetComponent<Image>() == null && !seen) continue;
			var line = g.name + (text != null ? ": " + text.text : "");
			var at = g.transform.position;
			// A shown renderer adds its texture name and its world position to one decimal. With
			// no texture set the name is empty, as for the Ball at (0.0, -15.0).
			if (seen) line += string.Format(CultureInfo.InvariantCulture, " {0} at ({1:0.0}, {2:0.0})", renderer.material.mainTexture?.name, at.x, at.y);
			Console.WriteLine(line);
		}
	}

	static void Intro()
	{
		// Builders only create objects. Engine.Load wakes the new root objects after the builder
		// returns, so each Awake runs once the whole scene exists.
		Make("Intro").AddComponent<intro>();
		Make("Interstitial", null, "interstitial").AddComponent<testGPGMenu>();
		Make("Banner").AddComponent<Banner>();
	}

	static void Start()
	{
		// Creation order is the order of Engine.objects. That order sets the order of Show's lines
		// and of the Start, Update and trigger messages in each frame.
		var camera = Make("Camera", null, "MainCamera");
		camera.transform.position = new Vector3(0, 0, -10);
		camera.AddComponent<Camera>();
		var machine = Make("Machine", null, "Machine");
		var pop = machine.AddComponent<MachinePop>();
		pop.playMenu = Picture("PlayMenu");
		pop.CoinAmountMenu = Label("CoinsMenu", pop.playMenu);
		pop.Score = Label("Score", pop.playMenu);
		pop.BoxesAmountPlay = Label("Boxes", pop.playMenu);
		pop.CoinAmountPlay = Label("CoinsPlay");
		pop.Boxestext = pop.boxesLeft = Hidden(Label("BoxesLeft"));

		var tile = Solid("Tile", "letter", 0, 0, true);
		tile.AddComponent<Rigidbody>();
		var tileLetter = tile.AddComponent<letter>();
		// Makes 26 textures named A to Z: index i gives 'A' + i, so index 2 gives C.
		tileLetter.LetterBox = Enumerable.Range(0, 26).Select(i => new Texture { name = ((char)('A' + i)).ToString() }).ToArray();
		tileLetter.tile1 = Hidden(Make("tile1", tile));
		tileLetter.tile2 = Hidden(Make("tile2", tile));
		tileLetter.coin = Hidden(Make("coin", tile));
		tileLetter.coin.AddComponent<Rigidbody>();
		foreach (var part in new[] { tileLetter.tile1, tileLetter.tile2, tileLetter.coin }) part.AddComponent<Renderer>();
		tileLetter.boardSound = new AudioClip { name = "board" };
		tileLetter.coinSound = new AudioClip { name = "coin" };
		// KeepAsPrefab takes the tile and its three children out of Engine.objects, so they get no
		// messages and no search finds them. Object.Instantiate can still copy them, as
		// Tile(Clone).
		Engine.KeepAsPrefab(tile);
		pop.letterBox = tile;
		pop.letterObject = Make("Tiles");
		pop.Letterz = new GameObject[3];

		Make("Ninja").AddComponent<Ninja>().mouse = Solid("Ball", "ball", 0, -15, true);
		var screen = Make("Screen", null, "screen").AddComponent<Collider>();
		screen.size = new Vector3(40, 40, 0.1f);

		var word = Label("Word", null, "Finish");
		var wordList = Label("WordList");
		var rightWord = Label("RightWord");
		var bestScore = Label("BestScore");
		var right = Hidden(Picture("Right"));
		var wrong = Hidden(Picture("Wrong"));
		var black = Picture("Black", null, "black");
		// Machine and Camera each get their own WordListDictionary, wired to the same labels,
		// pictures and clips.
		foreach (var on in new[] { machine, camera })
		{
			on.AddComponent<AudioSource>();
			var words = on.AddComponent<WordListDictionary>();
			words.createtheword = word;
			words.listofWords = wordList;
			words.rightWordtxt = rightWord;
			words.right = right;
			words.wrong = wrong;
			words.bestScore = bestScore;
			words.black = black;
			words.rightWord = new AudioClip { name = "right" };
			words.wrongWord = new AudioClip { name = "wrong" };
		}

		var catcher = Solid("Catcher", "Untagged", 0, 2, true);
		catcher.AddComponent<LetterCatcher>().tSound = new AudioClip { name = "caught" };
		Make("CatcherLid", catcher).AddComponent<Renderer>();

		var slots = Make("Slots").AddComponent<randLetter>();
		for (int i = 0; i < 5; i++)
		{
			// Label Letter1 to Letter5 is a child of Slot1 to Slot5, so hiding a slot also hides
			// its letter.
			slots.LetObj[i] = Label("Letter" + (i + 1), Make("Slot" + (i + 1)));
			slots.LetObj[i].AddComponent<LetterComponent>();
		}
		slots.MultiplierText = Label("MultiplierText", Picture("Multiplier"));
		slots.ScoreText = Label("ScoreText");
		slots.MenuDeath = Picture("DeathScreen");
		slots.bestScore = Label("BestScoreDeath", slots.MenuDeath);
		// Hidden only after its BestScoreDeath child exists, so that child is hidden too through
		// activeInHierarchy.
		Hidden(slots.MenuDeath);
		slots.arm = Make("Arm");
		slots.arm.AddComponent<Animation>();
		slots.wordButton = Picture("WordButton");
		slots.playButton = Picture("PlayButton");
		slots.coinButton = Picture("CoinButton");
		slots.right = right;
		slots.wrong = wrong;
		slots.playSound = new AudioClip { name = "play" };
		Picture("Level1", null, "colorlvl");
		Picture("Level2", null, "colorlvl");
	}

	static GameObject Make(string name, GameObject parent = null, string tag = "Untagged")
	{
		// The GameObject constructor adds the object to Engine.objects. With a parent, the object
		// starts at the parent's position, an offset of zero.
		var g = new GameObject(name) { tag = tag };
		if (parent != null)
		{
			g.transform.parent = parent.transform;
			g.transform.position = parent.transform.position;
		}
		return g;
	}

	static GameObject Label(string name, GameObject parent = null, string tag = "Untagged")
	{
		var g = Make(name, parent, tag);
		g.AddComponent<Text>();
		return g;
	}

	static GameObject Picture(string name, GameObject parent = null, string tag = "Untagged")
	{
		var g = Make(name, parent, tag);
		g.AddComponent<Image>();
		return g;
	}

	/// <summary>A visible box at (x, y) in the tiles' plane.</summary>
	static GameObject Solid(string name, string tag, float x, float y, bool trigger)
	{
		var g = Make(name, null, tag);
		// All solids lie at z = 0, where Engine's overlap test compares boxes of the default size
		// 1.
		g.transform.position = new Vector3(x, y, 0);
		g.AddComponent<Renderer>();
		g.AddComponent<Collider>().isTrigger = trigger;
		return g;
	}

	static GameObject Hidden(GameObject g)
	{
		// Engine.Wake skips inactive objects, so the scripts on an object hidden during the build
		// get no Awake until it is shown.
		g.SetActive(false);
		return g;
	}
}
