// The start: plays the engine's part for the scripts in src/. It builds the scene, sends Awake, Start
// and Update, turns typed commands into the player's clicks and prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds one scene for the whole run. The constructor builds it, Do applies one command and runs
/// one frame, and Print writes what is active; Main alternates Print and Do over console lines.
/// </summary>
public class Program
{
	/// <summary>
	/// Printed once at the start and again for any command that matches no case in Do.
	/// </summary>
	const string Usage = "commands: press N, drag N, release N, hand N, tutorial start, tutorial stop, sound, achievements, leaderboards, invite, share, moregames, close, game N, quit";

	/// <summary>
	/// Only objects made without a parent. Send and Print reach all the others through their
	/// children.
	/// </summary>
	readonly List<GameObject> roots = new List<GameObject>();
	/// <summary>
	/// Index i is the button for word[i], so "press 1" acts on letters[0].
	/// </summary>
	readonly List<ButtonClickValidateWord> letters = new List<ButtonClickValidateWord>();
	readonly GameObject hand;
	readonly GameObject list;
	readonly Toggle soundToggle;
	readonly VT_FB facebook;

	/// <summary>
	/// All components and fields are set before Awake and Start are sent. Every Awake runs before
	/// any Start, so code in Start can use statics such as Word_Generate.WG.
	/// </summary>
	public Program(string word, bool clearData)
	{
		GameObject game = Make("Game");
		game.AddComponent<Word_Generate>().WordToFind = word;
		game.AddComponent<AudioSource>();
		SoundController sound = game.AddComponent<SoundController>();
		sound.sourceForLong = Make("LongSounds", game).AddComponent<AudioSource>();
		// Clip order gives music index 0, tap 1 and win 2; the tests' PlayFromOther(0) plays
		// music.
		sound.audioclip = new[] { "music", "tap", "win" }.Select(name => new AudioClip { name = name }).ToArray();
		// The same Toggle is the script's soundTG, so the "sound" command flips the very toggle
		// the script reads.
		soundToggle = sound.soundTG = Make("SoundToggle").AddComponent<Toggle>();
		// The listener ignores the new value and just calls SoundOn.
		soundToggle.onValueChanged = isOn => sound.SoundOn();
		game.AddComponent<PlayerPrefSetting>().StartWithClearData = clearData;
		game.AddComponent<UM_GameServiceManager>();
		game.AddComponent<IxveVexServices>();
		facebook = game.AddComponent<VT_FB>();

		GameObject moreGames = Make("MoreGames");
		MoreGameDataController panelController = moreGames.AddComponent<MoreGameDataController>();
		panelController.MoreGamePanel = Make("MoreGamePanel", moreGames);
		// The panel starts hidden, so Print leaves it out until something activates it.
		panelController.MoreGamePanel.SetActive(false);
		// Kept so that "game N" can reach the Nth entry under the list.
		list = panelController.parent = Make("GameList", panelController.MoreGamePanel);
		// Made with new rather than Make, so it is not a root: it is never printed or sent
		// messages.
		panelController.GamePrefab = new GameObject("GameEntry");
		panelController.GamePrefab.AddComponent<MoreGameButtonClick>();
		Make("Icon", panelController.GamePrefab).AddComponent<Image>();
		Make("Name", panelController.GamePrefab).AddComponent<Text>();
		GameObject moreGamesButton = Make("MoreGamesButton");
		moreGamesButton.AddComponent<Text>().text = "More Games";
		moreGames.AddComponent<MoreGameApi>().MoreGameButton = moreGamesButton;

		hand = Make("TutorialHand");
		GameObject effects = Make("Effects");
		ParticleSystem input = Make("InputParticle", effects).AddComponent<ParticleSystem>();
		ParticleSystem tutorial = Make("TutorialParticle", effects).AddComponent<ParticleSystem>();
		Particalcontrol particles = effects.AddComponent<Particalcontrol>();
		MouseParticle mouse = effects.AddComponent<MouseParticle>();
		particles.InputPartical = mouse.pInput = input;
		particles.TutorialPartical = mouse.pTutorial = tutorial;
		particles.HandMe = mouse.HandMe = hand;
		Make("Camera").AddComponent<Camera>();

		// Buttons sit at x = 100·(i+1), y = 100, so for "GAME" Letter4 is at (400, 100, 0).
		for (int i = 0; i < word.Length; i++) {
			GameObject button = Make("Letter" + (i + 1));
			button.transform.position = new Vector3(100 * (i + 1), 100, 0);
			button.AddComponent<Image>();
			letters.Add(button.AddComponent<ButtonClickValidateWord>());
			// This Text must be the button's first child, because CallMeToRetry recolours
			// GetChild(0)'s Text.
			Make("Letter", button).AddComponent<Text>().text = word[i].ToString();
		}

		Send("Awake");
		Send("Start");
	}

	GameObject Make(string name, GameObject parent = null)
	{
		GameObject gameObject = new GameObject(name);
		if (parent == null)
			roots.Add(gameObject);
		else
			gameObject.transform.SetParent(parent.transform);
		return gameObject;
	}

	// Objects made at the top that are not set under another since.
	IEnumerable<GameObject> Roots { get { return roots.Where(root => root.transform.parent == null); } }

	/// <summary>
	/// Depth first, with each parent before its children. An inactive object hides its whole
	/// subtree, even children that are active themselves.
	/// </summary>
	static IEnumerable<GameObject> Active(GameObject gameObject)
	{
		if (!gameObject.activeSelf)
			return Enumerable.Empty<GameObject>();
		return new[] { gameObject }.Concat(Enumerable.Range(0, gameObject.transform.childCount).SelectMany(i => Active(gameObject.transform.GetChild(i).gameObject)));
	}

	void Send(string message)
	{
		// The list is taken before any call, so objects made or moved by a handler don't change
		// this pass; they get the next message.
		foreach (GameObject gameObject in Roots.SelectMany(Active).ToList())
			gameObject.SendMessage(message);
	}

	// Does what the command's control is wired to, then runs one frame. False ends the game.
	public bool Do(string command)
	{
		string[] words = command.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// Only exactly two words with a positive number give an index: "drag 3" gives n = 2, while
		// "press 0", "press x" and "press" give -1.
		int n = words.Length == 2 && int.TryParse(words[1], out int number) && number > 0 ? number - 1 : -1;
		ButtonClickValidateWord letter = n < letters.Count && n >= 0 ? letters[n] : null;
		// Any numbered command except "hand" puts the pointer on that letter, so the scripts read
		// it as over that button.
		if (letter != null && words[0] != "hand")
			Input.mousePosition = letter.transform.position;
		// With a valid number the key is the first word plus " N"; otherwise it is the words
		// joined by single spaces. "press 9" on a four-letter word fails the when guard and falls
		// to the usage text.
		switch (n >= 0 ? words[0] + " N" : string.Join(" ", words)) {
			case "press N" when letter != null:
				// The press lasts one frame: it is cleared after this command's Update.
				Input.mouseButtonDown = true;
				letter.OnMouseDownButton();
				break;
			case "drag N" when letter != null: letter.OnMousePointOnButton(); break;
			case "release N" when letter != null: letter.OnMouseUpButton(); break;
			case "hand N" when letter != null:
				hand.transform.position = letter.transform.position;
				letter.DummyClick();
				break;
			case "tutorial start":
				Word_Generate.WG.TutorialPlayStart = true;
				Particalcontrol.instance.StartTutorial();
				MouseParticle.instance.StartTutorial();
				break;
			case "tutorial stop":
				Word_Generate.WG.TutorialPlayStart = false;
				Particalcontrol.instance.StopTutorial();
				MouseParticle.instance.StopTutorial();
				break;
			// The toggle calls its listener only on a change, and each "sound" is one.
			case "sound": soundToggle.isOn = !soundToggle.isOn; break;
			case "achievements": IxveVexServices.instance.showAchievementsUI(); break;
			case "leaderboards": IxveVexServices.instance.showLeaderboardUI(); break;
			case "invite": facebook.FBLoginClick(); break;
			case "share": facebook.AppShare(); break;
			case "moregames": MoreGameDataController.instance.click(); break;
			case "close": MoreGameDataController.instance.Close(); break;
			// n is at least 0 here because the key ends in " N".
			case "game N" when n < list.transform.childCount: list.transform.GetChild(n).GetComponent<MoreGameButtonClick>().OnClick(); break;
			// Returns before Update, so quitting runs no frame.
			case "quit": return false;
			default: Console.WriteLine(Usage); break;
		}
		// Every command except quit is followed by exactly one Update, an unknown one included.
		Send("Update");
		Input.mouseButtonDown = false;
		return true;
	}

	public void Print()
	{
		foreach (GameObject root in Roots)
			Print(root, "");
		Console.WriteLine($"saved: FourWord {PlayerPrefSetting.GetCount(4)}, FiveWord {PlayerPrefSetting.GetCount(5)}, SixWord {PlayerPrefSetting.GetCount(6)}, hints {PlayerPrefSetting.GetHint()}");
	}

	static void Print(GameObject gameObject, string indent)
	{
		// An inactive object is skipped with all its children, as in Active.
		if (!gameObject.activeSelf)
			return;
		Text text = gameObject.GetComponent<Text>();
		Image image = gameObject.GetComponent<Image>();
		Toggle toggle = gameObject.GetComponent<Toggle>();
		ParticleSystem particles = gameObject.GetComponent<ParticleSystem>();
		// Each component found adds its part, e.g. "Letter2 image RGBA(1.000, 1.000, 1.000,
		// 0.500)" for a half-transparent button.
		Console.WriteLine(indent + gameObject.name
			+ (text != null ? $" text \"{text.text}\" {text.color}" : "")
			+ (image != null ? $" image {image.color}" + (image.sprite != null ? $" sprite of {image.sprite.texture.EncodeToPNG().Length} bytes" : "") : "")
			+ (toggle != null ? " " + (toggle.isOn ? "on" : "off") : "")
			+ (particles != null ? $" {(particles.isPlaying ? "playing" : "stopped")} at {gameObject.transform.position}" : ""));
		for (int i = 0; i < gameObject.transform.childCount; i++)
			Print(gameObject.transform.GetChild(i).gameObject, indent + "  ");
	}

	public static void Main(string[] args)
	{
		// The first argument not starting with "--" is the word (default "GAME"); "--clear"
		// anywhere starts with saved data cleared.
		Program program = new Program(args.FirstOrDefault(arg => !arg.StartsWith("--")) ?? "GAME", args.Contains("--clear"));
		program.Print();
		Console.WriteLine(Usage);
		string command;
		// Stops at end of input or at "quit"; the screen is printed after each other command.
		while ((command = Console.ReadLine()) != null && program.Do(command))
			program.Print();
	}
}
