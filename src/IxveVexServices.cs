/*
 * Wraps UM_GameServiceManager leaderboard and achievement calls so the game can submit scores,
 * unlock achievements and open the native screens whether or not a player is connected. When
 * offline, each request is parked and Connect is called. One pending score is held in lboard and
 * scoreMe, and achievements are held in a list. OnPlayerConnected replays the parked work and
 * clears it. Service initialization starts four seconds after Awake, and a static instance gives
 * other scripts access.
 */
using System.Collections.Generic;
using UnityEngine;

public class IxveVexServices : MonoBehaviour
{
    public const string leaderboard_4_letters = "YOUR_LEADERBOARD_4_LETTERS_ID";
    public const string leaderboard_5_letters = "YOUR_LEADERBOARD_5_LETTERS_ID";
    public const string leaderboard_6_letters = "YOUR_LEADERBOARD_6_LETTERS_ID";
    public const string achievement_first_5_words = "YOUR_ACHIEVEMENT_FIRST_5_WORDS_ID";
    public const string achievement_remove_ad = "YOUR_ACHIEVEMENT_REMOVE_AD_ID";
    public const string achievement_5_letters = "YOUR_ACHIEVEMENT_5_LETTERS_ID";
    public const string achievement_6_letters = "YOUR_ACHIEVEMENT_6_LETTERS_ID";
    public const string achievement_25_word = "YOUR_ACHIEVEMENT_25_WORD_ID";
    public const string achievement_10th_word_in_4_letters = "YOUR_ACHIEVEMENT_10TH_WORD_IN_4_LETTERS_ID";
    public const string achievement_10th_word_in_5_letters = "YOUR_ACHIEVEMENT_10TH_WORD_IN_5_LETTERS_ID";
    public const string achievement_10th_word_in_6_letters = "YOUR_ACHIEVEMENT_10TH_WORD_IN_6_LETTERS_ID";
    public const string achievement_100th_word_in_4_letters = "YOUR_ACHIEVEMENT_100TH_WORD_IN_4_LETTERS_ID";
    public const string achievement_500th_word_in_4_letters = "YOUR_ACHIEVEMENT_500TH_WORD_IN_4_LETTERS_ID";
    public const string achievement_100th_word_in_5_letters = "YOUR_ACHIEVEMENT_100TH_WORD_IN_5_LETTERS_ID";
    public const string achievement_500th_word_in_5_letters = "YOUR_ACHIEVEMENT_500TH_WORD_IN_5_LETTERS_ID";
    public const string achievement_100th_word_in_6_letters = "YOUR_ACHIEVEMENT_100TH_WORD_IN_6_LETTERS_ID";
    public const string achievement_500th_word_in_6_letters = "YOUR_ACHIEVEMENT_500TH_WORD_IN_6_LETTERS_ID";

    /// <summary>
    /// Set in Awake; the last IxveVexServices to wake overwrites it.
    /// </summary>
    public static IxveVexServices instance;
    /// <summary>
    /// True while a score in lboard and scoreMe is waiting for the next connection.
    /// </summary>
    public bool callMeafterLogin;
    public bool ShowAchie, ShowLEader;

    int score = 100;

    public string lboard = "sd";
    public int scoreMe = 1;
    /// <summary>
    /// Achievement ids requested while offline; duplicates are kept and each entry is sent once on
    /// connect.
    /// </summary>
    List<string> achieveMe = new List<string>();

    void Awake()
    {
        // InitFromOutside runs four seconds later, but instance is assigned at once, so callers
        // can reach this object before the service starts.
        Invoke("AwakeME", 4);
        instance = this;
    }
    void AwakeME()
    {
        UM_GameServiceManager.Instance.InitFromOutside();
    }
    void Start()
    {
		UM_GameServiceManager.OnPlayerConnected += OnPlayerConnected;
		UM_GameServiceManager.OnPlayerDisconnected += OnPlayerDisconnected; 

        // Covers a manager that is already connected at Start by running the connect handler
        // directly, which flushes any parked work.
        if (UM_GameServiceManager.instance.ConnectionSate == UM_ConnectionState.CONNECTED)
        {
            OnPlayerConnected();
        }
    }

    /// <summary>
    /// When offline, this tap only calls Connect; nothing here opens the achievements screen after
    /// connecting, so the player must tap again.
    /// </summary>
    public void showAchievementsUI()
    {
        if (UM_GameServiceManager.Instance.IsConnected)
        {
            UM_GameServiceManager.Instance.ShowAchievementsUI();
        }
        else
        {
            UM_GameServiceManager.Instance.Connect();
        }
    }

    public void showLeaderboardUI()
    {
        if (UM_GameServiceManager.Instance.IsConnected)
        {
            UM_GameServiceManager.Instance.ShowLeaderBoardsUI();
        }
        else
        {
            UM_GameServiceManager.Instance.Connect();
        }
    }

    public void submitScore(string leaderboard, int S_score)
    {

        if (!UM_GameServiceManager.Instance.IsConnected)
        {
            // Only one pending score is kept, so a second offline submit replaces the first. For
            // example, submitting 40 and then 70 sends only 70 after connecting.
            lboard = null;
            scoreMe = 0;
            callMeafterLogin = true;
            lboard = leaderboard;
            scoreMe = S_score;

            UM_GameServiceManager.Instance.Connect();
            return;

        }

        UM_GameServiceManager.Instance.SubmitScore(leaderboard, S_score);
        Debug.Log(leaderboard+" "+S_score);


    }

    public void unlockAchievement(string achive)
    {
        if (UM_GameServiceManager.Instance.IsConnected)
            UM_GameServiceManager.Instance.UnlockAchievement(achive);
        else
        {
            achieveMe.Add(achive);
            UM_GameServiceManager.Instance.Connect();
        }

    }


    void OnPlayerConnected()
    {
        // The flag is cleared before submitting so the parked score is sent once.
        if (callMeafterLogin)
        {
            callMeafterLogin = false;
            UM_GameServiceManager.Instance.SubmitScore(lboard, scoreMe);
        }
        foreach (string achive in achieveMe)
            UM_GameServiceManager.Instance.UnlockAchievement(achive);
        // The list is cleared after the loop, because removing items inside the foreach would
        // break enumeration.
        achieveMe.Clear();

        UM_ExampleStatusBar.text = "Connected";

    }

    void OnPlayerDisconnected()
    {
        UM_ExampleStatusBar.text = "Disconnected";
    }

    void OnDestroy()
    {
        // The static events keep a reference to this object, so the handlers are removed to stop
        // calls on a destroyed component.
        UM_GameServiceManager.OnPlayerConnected -= OnPlayerConnected;
        UM_GameServiceManager.OnPlayerDisconnected -= OnPlayerDisconnected;
    }
}
