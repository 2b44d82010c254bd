/*
 * Keeps a per-mode count of solved words and a hint balance in PlayerPrefs, so they persist
 * between sessions. Start optionally wipes all saved data, then seeds any missing key, with hints
 * starting at 5 and counts at 0. SetCount increments the counter for mode 4, 5 or 6 and, while the
 * new value is at most 1000, submits it to that mode's leaderboard and checks its achievement
 * thresholds. The hint methods read, add to or decrement the balance.
 */
using UnityEngine;

public class PlayerPrefSetting : MonoBehaviour {

	public static int fourLetterWordCount;
	public bool StartWithClearData;
	// Use this for initialization
	void Start () {
		// DeleteAll clears every PlayerPrefs key, including the "Sound" setting that
		// SoundController reads.
		if(StartWithClearData)
			PlayerPrefs.DeleteAll();

		// Keys are written only when absent, so saved progress is kept across launches.
		if (!PlayerPrefs.HasKey ("FourWord")) {
			PlayerPrefs.SetInt ("FourWord", 0);
		}
		if (!PlayerPrefs.HasKey ("FiveWord")) {
			PlayerPrefs.SetInt ("FiveWord",0);
		}
		if (!PlayerPrefs.HasKey ("SixWord")) {
			PlayerPrefs.SetInt ("SixWord",0);
		}
		if (!PlayerPrefs.HasKey ("HintCount")) {
			PlayerPrefs.SetInt ("HintCount",5);
		}
	}
	
	/// <summary>
	/// Any mode other than 4, 5 or 6 returns 0.
	/// </summary>
	public static int GetCount(int gameMode){
		if (gameMode == 4) {
			return PlayerPrefs.GetInt ("FourWord");
		}
		if (gameMode == 5) {
			return PlayerPrefs.GetInt ("FiveWord");
		}
		if (gameMode == 6) {
			return PlayerPrefs.GetInt ("SixWord");
		}
		return 0;
	}
	/// <summary>
	/// Adds to the stored balance rather than replacing it, e.g. a balance of 5 and an argument of
	/// 2 gives 7.
	/// </summary>
	public static void SetHint(int  countOfhint){
		PlayerPrefs.SetInt ("HintCount",PlayerPrefs.GetInt ("HintCount")+countOfhint);
	}
	public static int GetHint(){
		return PlayerPrefs.GetInt ("HintCount");
	}
	/// <summary>
	/// Subtracts one without reading the balance first, so a balance of 0 becomes -1.
	/// </summary>
	public static void UseHint(){
		PlayerPrefs.SetInt ("HintCount",PlayerPrefs.GetInt ("HintCount")-1);
	}
	/// <summary>
	/// Any other mode changes nothing and submits nothing.
	/// </summary>
	public static void SetCount(int gameMode){
		if (gameMode == 4) {
			PlayerPrefs.SetInt ("FourWord",PlayerPrefs.GetInt ("FourWord")+1);
			int count = PlayerPrefs.GetInt ("FourWord");
			// A count of 1000 is still submitted; from 1001 on, neither the score nor the
			// achievements are sent.
			if( count < 1001)
			{
			SA_Singleton<UM_GameServiceManager>.Instance.SubmitScore ("LEADERBOARD_FOUR_WORD_ID",count);
				Unlocking_4_Achivement ();
			}
		} else if (gameMode == 5) {
			PlayerPrefs.SetInt ("FiveWord",PlayerPrefs.GetInt ("FiveWord")+1);
			if( PlayerPrefs.GetInt ("FiveWord")<1001)
			{
				
				
				SA_Singleton<UM_GameServiceManager>.Instance.SubmitScore ("LEADERBOARD_FIVE_WORD_ID", PlayerPrefs.GetInt ("FiveWord"));	 
				Unlocking_5_Achivement ();
			}
		} else if (gameMode == 6) {
			PlayerPrefs.SetInt ("SixWord",PlayerPrefs.GetInt ("SixWord")+1);
			if( PlayerPrefs.GetInt ("SixWord")<1001)
			{
				SA_Singleton<UM_GameServiceManager>.Instance.SubmitScore ("LEADERBOARD_SIX_WORD_ID", PlayerPrefs.GetInt ("SixWord"));
				Unlocking_6_Achivement ();
			}
		}
		
	}

	/// <summary>
	/// Each check uses exact equality, and SetCount raises the count by one per call, so each
	/// threshold matches on exactly one call. This mode's lowest threshold is 5, while the five-
	/// and six-letter modes start at 1.
	/// </summary>
	public static  void Unlocking_4_Achivement()
	{
		if (PlayerPrefs.GetInt ("FourWord") == 5) {
			IxveVexServices.instance.unlockAchievement ("ACHIEVEMENT_FOUR_WORD_5_ID");
		}
		if (PlayerPrefs.GetInt ("FourWord") == 10) {
			IxveVexServices.instance.unlockAchievement ("ACHIEVEMENT_FOUR_WORD_10_ID");
		}
		if (PlayerPrefs.GetInt ("FourWord") == 100) {
			IxveVexServices.instance.unlockAchievement ("ACHIEVEMENT_FOUR_WORD_100_ID");
		}
		if (PlayerPrefs.GetInt ("FourWord") == 500) {
			IxveVexServices.instance.unlockAchievement ("ACHIEVEMENT_FOUR_WORD_500_ID");
		}
	}

	public static  void Unlocking_5_Achivement()
	{
		if (PlayerPrefs.GetInt ("FiveWord") == 1) {
			IxveVexServices.instance.unlockAchievement ("ACHIEVEMENT_FIVE_WORD_1_ID");	
			// Of these achievement checks, only this one also logs.
			Debug.Log("ACHIEVEMENT_FIVE_WORD_1_ID");	
		}
		if (PlayerPrefs.GetInt ("FiveWord") == 10) {
			IxveVexServices.instance.unlockAchievement ("ACHIEVEMENT_FIVE_WORD_10_ID");
		}
		if (PlayerPrefs.GetInt ("FiveWord") == 100) {
			IxveVexServices.instance.unlockAchievement ("ACHIEVEMENT_FIVE_WORD_100_ID");
		}
		if (PlayerPrefs.GetInt ("FiveWord") == 500) {
			IxveVexServices.instance.unlockAchievement ("ACHIEVEMENT_FIVE_WORD_500_ID");
		}
	}

	public static  void Unlocking_6_Achivement()
	{
		if (PlayerPrefs.GetInt ("SixWord") == 1) {
			IxveVexServices.instance.unlockAchievement ("ACHIEVEMENT_SIX_WORD_1_ID");
		}
		if (PlayerPrefs.GetInt ("SixWord") == 10) {
			IxveVexServices.instance.unlockAchievement ("ACHIEVEMENT_SIX_WORD_10_ID");
		}
		if (PlayerPrefs.GetInt ("SixWord") == 100) {
			IxveVexServices.instance.unlockAchievement ("ACHIEVEMENT_SIX_WORD_100_ID");
		}
		if (PlayerPrefs.GetInt ("SixWord") == 500) {
			IxveVexServices.instance.unlockAchievement ("ACHIEVEMENT_SIX_WORD_500_ID");
		}
	}
}
