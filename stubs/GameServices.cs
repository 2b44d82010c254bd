// Stand-in for the game-services plug-in (leaderboards and achievements). Sign-in always succeeds.
// While signed in it keeps each leaderboard's best score and the unlocked achievements; while signed
// out a score or an unlock is dropped.
using System;
using System.Collections.Generic;
using UnityEngine;

public class SA_Singleton<T> : MonoBehaviour where T : SA_Singleton<T>, new()
{
	static T current;
	// A new one, as placed in a scene, becomes the instance.
	protected SA_Singleton() { current = (T)this; }
	public static T Instance { get { return current ?? new GameObject(typeof(T).Name).AddComponent<T>(); } }
	public static T instance { get { return Instance; } }
}

public enum UM_ConnectionState { UNDEFINED, CONNECTING, CONNECTED, DISCONNECTED }

public class UM_GameServiceManager : SA_Singleton<UM_GameServiceManager>
{
	public static event Action OnPlayerConnected = delegate { };
	public static event Action OnPlayerDisconnected = delegate { };

	readonly Dictionary<string, long> scores = new Dictionary<string, long>();
	readonly List<string> achievements = new List<string>();

	public UM_ConnectionState ConnectionSate { get; private set; } = UM_ConnectionState.UNDEFINED;
	public bool IsConnected { get { return ConnectionSate == UM_ConnectionState.CONNECTED; } }

	public void InitFromOutside()
	{
		ConnectionSate = UM_ConnectionState.DISCONNECTED;
	}

	public void Connect()
	{
		ConnectionSate = UM_ConnectionState.CONNECTED;
		Console.WriteLine("Game services: signed in");
		OnPlayerConnected();
	}

	public void SubmitScore(string leaderboardId, long score)
	{
		if (!IsConnected)
			Console.WriteLine("Game services: signed out, score dropped");
		else if (!scores.TryGetValue(leaderboardId, out long best) || score > best)
			scores[leaderboardId] = score;
	}

	public void UnlockAchievement(string achievementId)
	{
		if (IsConnected && !achievements.Contains(achievementId))
			achievements.Add(achievementId);
	}

	public void ShowAchievementsUI()
	{
		Console.WriteLine("Achievements: " + string.Join(", ", achievements));
	}

	public void ShowLeaderBoardsUI()
	{
		foreach (KeyValuePair<string, long> score in scores)
			Console.WriteLine("Leaderboard " + score.Key + ": " + score.Value);
	}
}

public static class UM_ExampleStatusBar
{
	static string status;
	public static string text { get { return status; } set { status = value; Console.WriteLine("Status: " + value); } }
}
