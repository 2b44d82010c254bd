/*
 * Runs the example's Program as a scripted player under xUnit and checks the printed screen, the
 * captured console output, the saved counts and hints, and the game-services state. The
 * constructor points persistentDataPath at a new temporary folder and captures Console output.
 * Dispose restores the console, kills any local server, clears http_proxy and deletes the folder.
 * The tests run one at a time because they share static state: the console, the environment, the
 * PlayerPrefs path, the scripts' static instances and AudioListener.volume. The more-games tests
 * start a Python server from stubs/moregames and send HTTP through it as a proxy.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Facebook.Unity;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the start's scene with its commands, with its own saved data.
public class GameTests : IDisposable
{
	/// <summary>
	/// Each test gets its own folder. PlayerPrefs reloads whenever the path changes, so every test
	/// starts with no saved data.
	/// </summary>
	readonly string folder = Directory.CreateTempSubdirectory().FullName;
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;
	Process server;

	public GameTests()
	{
		Application.persistentDataPath = folder;
		// A muting test lowers this static, so it is reset for the next test.
		AudioListener.volume = 1;
		Console.SetOut(output);
	}

	public void Dispose()
	{
		Console.SetOut(console);
		server?.Kill();
		Environment.SetEnvironmentVariable("http_proxy", null);
		Directory.Delete(folder, true);
	}

	/// <summary>
	/// Always keeps saved data, so a second Start in the same test sees the first one's counts, as
	/// in the test below that plays DragGame twice to reach 2.
	/// </summary>
	static Program Start(string word, params string[] commands)
	{
		Program game = new Program(word, false);
		foreach (string command in commands)
			game.Do(command);
		return game;
	}

	string Screen(Program game)
	{
		// Clears everything captured so far, so output.ToString() afterwards holds only this Print
		// and what follows it.
		output.GetStringBuilder().Clear();
		game.Print();
		return output.ToString();
	}

	/// <summary>
	/// Spells GAME by pressing the first letter, dragging through the rest in order and releasing
	/// on the last.
	/// </summary>
	static readonly string[] DragGame = { "press 1", "drag 2", "drag 3", "drag 4", "release 4" };

	[Fact]
	public void WordDrag_CountsAMatchedWordAndResetsAWrongOne()
	{
		// Selects "A" and then "G"; the repeated drag on 1 adds nothing, hence 2. Releasing on the
		// non-word "AG" restores all colours and counts nothing.
		Program game = Start("GAME", "press 2", "drag 1", "drag 1");
		Assert.Equal(2, Word_Generate.WG.ButtonCounting);
		Assert.Contains("Letter2 image RGBA(1.000, 1.000, 1.000, 0.500)\n  Letter text \"A\" RGBA(1.000", Screen(game));
		game.Do("release 1");
		string screen = Screen(game);
		Assert.DoesNotContain("0.500", screen);
		Assert.DoesNotContain("Letter text \"A\" RGBA(1.000", screen);
		Assert.Equal(0, PlayerPrefSetting.GetCount(4));
		Start("GAME", DragGame);
		Start("GAME", DragGame);
		Assert.Equal(2, PlayerPrefSetting.GetCount(4));
	}

	[Fact]
	public void WordDrag_TakesNoButtonPastTheWordsLength()
	{
		// Five selections, but the count stops at the word's length, 4.
		Start("GAME", "hand 1", "hand 1", "hand 1", "press 2", "drag 3");
		Assert.Equal(4, Word_Generate.WG.ButtonCounting);
	}

	[Fact]
	public void Tutorial_HandTapsCountNothingAndTheEffectFollowsTheHand()
	{
		Program game = Start("GAME", "tutorial start", "hand 1", "hand 2", "hand 3", "hand 4");
		// "hand 4" moves the hand to Letter4 at (400, 100), and the tutorial effect follows it.
		Assert.Contains("TutorialParticle playing at (400.0, 100.0, 0.0)", Screen(game));
		Assert.Equal(0, PlayerPrefSetting.GetCount(4));
		game.Do("tutorial stop");
		Assert.Contains("TutorialParticle stopped at (0.0, 0.0, 0.0)", Screen(game));
	}

	[Fact]
	public void PointerParticles_PlayOnThePressAndStopAtTheRelease()
	{
		Program game = Start("GAME", "press 3");
		Assert.Contains("InputParticle playing at (300.0, 100.0, 10.0)", Screen(game));
		game.Do("release 3");
		Assert.Contains("InputParticle stopped at (300.0, 100.0, 10.0)", Screen(game));
		// During the tutorial a press leaves the pointer effect stopped.
		game = Start("GAME", "tutorial start", "press 2");
		Assert.Contains("InputParticle stopped at (0.0, 0.0, 0.0)", Screen(game));
	}

	[Fact]
	public void Sound_TheToggleMutesAndIsRestoredAtTheNextStart()
	{
		Start("GAME", "press 1", "sound", "press 2");
		Assert.Contains("Game plays tap at volume 1\n", output.ToString());
		Assert.Contains("Game plays tap at volume 0\n", output.ToString());
		// Resetting the volume shows that the next Start mutes again from saved data, not from the
		// leftover static.
		AudioListener.volume = 1;
		Program game = Start("GAME");
		Assert.Contains("SoundToggle on", Screen(game));
		SoundController.sg.PlayFromOther(0);
		Assert.Contains("LongSounds plays music at volume 0", output.ToString());
		game.Do("sound");
		Assert.Equal(1, AudioListener.volume);
	}

	[Fact]
	public void Progress_CountsPerLengthAndKeepsHints()
	{
		// A five-letter match counts only toward length 5.
		Start("WORDS", "press 1", "drag 2", "drag 3", "drag 4", "drag 5", "release 5");
		Assert.Equal(new[] { 0, 1, 0, 0 }, new[] { PlayerPrefSetting.GetCount(4), PlayerPrefSetting.GetCount(5), PlayerPrefSetting.GetCount(6), PlayerPrefSetting.GetCount(7) });
		Assert.Equal(5, PlayerPrefSetting.GetHint());
		PlayerPrefSetting.SetHint(2);
		PlayerPrefSetting.UseHint();
		// 5 hints, plus 2, minus the 1 used, makes 6.
		Assert.Equal(6, PlayerPrefSetting.GetHint());
		// Starting with clearData resets the counts and brings hints back to 5.
		new Program("WORDS", true);
		Assert.Equal(0, PlayerPrefSetting.GetCount(5));
		Assert.Equal(5, PlayerPrefSetting.GetHint());
	}

	[Fact]
	public void Progress_SendsScoresUpTo1000AndUnlocksExactMilestones()
	{
		// The first "leaderboards" only signs in, so the counts that follow are not dropped.
		Program game = Start("GAME", "leaderboards");
		for (int i = 0; i < 6; i++)
			PlayerPrefSetting.SetCount(4);
		PlayerPrefSetting.SetCount(5);
		PlayerPrefs.SetInt("SixWord", 999);
		PlayerPrefSetting.SetCount(6);
		// SixWord goes 999 → 1000 → 1001, but the board shows 1000.
		PlayerPrefSetting.SetCount(6);
		game.Do("achievements");
		game.Do("leaderboards");
		Assert.Contains("Achievements: ACHIEVEMENT_FOUR_WORD_5_ID, ACHIEVEMENT_FIVE_WORD_1_ID\n", output.ToString());
		Assert.Contains("Leaderboard LEADERBOARD_FOUR_WORD_ID: 6\n", output.ToString());
		Assert.Contains("Leaderboard LEADERBOARD_SIX_WORD_ID: 1000\n", output.ToString());
	}

	[Fact]
	public void GameServices_SignInOnDemandAndSendWhatWasGivenWhileSignedOut()
	{
		// The first request only signs in and shows nothing; the second shows the empty list.
		Program game = Start("GAME", "achievements");
		Assert.DoesNotContain("Achievements:", output.ToString());
		game.Do("achievements");
		Assert.Contains("Achievements: \n", output.ToString());
		game = Start("GAME");
		// Given while signed out, the score still reaches the board after sign-in. EndsWith shows
		// it is the last line printed.
		IxveVexServices.instance.submitScore("LEADERBOARD_FIVE_WORD_ID", 7);
		game.Do("leaderboards");
		Assert.Contains("Status: Connected", output.ToString());
		Assert.EndsWith("Leaderboard LEADERBOARD_FIVE_WORD_ID: 7\n", output.ToString());
		PlayerPrefs.SetInt("FourWord", 4);
		// FourWord 4 plus one match reaches the exact milestone 5.
		Start("GAME", DragGame).Do("achievements");
		Assert.EndsWith("Achievements: ACHIEVEMENT_FOUR_WORD_5_ID\n", output.ToString());
	}

	[Fact]
	public void Facebook_ASentInviteOrShareGrantsOneHint()
	{
		// The setters are private, so reflection resets the static state that an earlier test may
		// have left.
		typeof(FB).GetProperty("IsInitialized").SetValue(null, false);
		typeof(FB).GetProperty("IsLoggedIn").SetValue(null, false);
		new GameObject("Facebook").AddComponent<VT_FB>().FBLoginClick();
		Assert.False(FB.IsLoggedIn);
		Console.SetIn(new StringReader("send\ncancel\nsend\n"));
		Start("GAME", "invite", "invite", "invite", "share");
		// Hints go from 5 to 7: each dialog answered "send" grants one, and the cancelled one
		// grants nothing.
		Assert.Equal(7, PlayerPrefSetting.GetHint());
	}

	void Serve(string directory)
	{
		// Port 0 lets the system choose a free port. It is released again for the server to bind.
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		int port = ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		server = Process.Start(new ProcessStartInfo("python3", "server.py " + port) { WorkingDirectory = directory, RedirectStandardError = true });
		// With the proxy set, every WWW request, whatever its host, goes to this local server.
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + port);
		// Polls every 50 ms until the server accepts connections.
		while (true) {
			try { new TcpClient("127.0.0.1", port).Dispose(); return; }
			catch (SocketException) { Thread.Sleep(50); }
		}
	}

	static string MoreGames()
	{
		string directory = AppContext.BaseDirectory;
		// Walks up from the test binaries to the folder that holds stubs.
		while (!Directory.Exists(Path.Combine(directory, "stubs")))
			directory = Path.GetDirectoryName(directory);
		return Path.Combine(directory, "stubs", "moregames");
	}

	[Fact]
	public void MoreGames_TheListIsFetchedKeptForTheDayAndOpened()
	{
		Serve(MoreGames());
		Program game = Start("GAME", "moregames");
		string screen = Screen(game);
		Assert.Contains("MoreGamesButton", screen);
		Assert.Contains("Name text \"Crossword Trail\"", screen);
		Assert.Equal(File.ReadAllBytes(Path.Combine(MoreGames(), "spellinghive.png")), File.ReadAllBytes(Path.Combine(folder, "MoreGame", "2.png")));
		game.Do("game 2");
		Assert.Contains("Open URL: https://play.google.com/store/apps/details?id=com.example.crosswordtrail\n", output.ToString());
		Assert.Contains("Screen hit: MoreGame->Crossword Trail\n", output.ToString());
		game.Do("close");
		Assert.DoesNotContain("MoreGamePanel", Screen(game));

		// With the server gone, the list kept for the day must come from the saved files.
		server.Kill();
		server.WaitForExit();
		// Replaces the cached icon with 3 bytes, so "sprite of 3 bytes" proves that the icon is
		// read from disk.
		File.WriteAllBytes(Path.Combine(folder, "MoreGame", "0.png"), new byte[] { 1, 2, 3 });
		screen = Screen(Start("GAME", "moregames"));
		Assert.Contains("MoreGamesButton", screen);
		Assert.Contains("sprite of 3 bytes\n        Name text \"Letter Rush\"", screen);
	}

	[Fact]
	public void MoreGames_AnErrorHidesTheButton()
	{
		// server.py alone, without the list files beside it, so the fetch fails.
		File.Copy(Path.Combine(MoreGames(), "server.py"), Path.Combine(folder, "server.py"));
		Serve(folder);
		Assert.DoesNotContain("MoreGamesButton", Screen(Start("GAME")));
	}
}
