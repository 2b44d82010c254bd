using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game controller: the word to find and the letter buttons selected so far.
/// </summary>
public class Word_Generate : MonoBehaviour {

	public static Word_Generate WG;
	// Set in the scene; its letters stand on the letter buttons, one a button.
	public string WordToFind;
	public bool Starting;
	public bool WordMatced;
	public bool TutorialPlayStart;
	public List<GameObject> ButtonInput = new List<GameObject> ();
	public int ButtonCounting;
	public int hintAdd;
	string selectedWord = "";

	void Awake () {
		WG = this;
	}

	public bool GetPermissionTochangeColor(){
		return !WordMatced && ButtonCounting < WordToFind.Length;
	}

	public Color GetReducedAlpha(){
		Color color = Color.white;
		color.a /= 2;
		return color;
	}

	/// <summary>
	/// A matched word is counted for its length, which is the game mode (4, 5 or 6).
	/// </summary>
	public void AddButtonTextToString(string letter){
		selectedWord += letter;
		if (selectedWord == WordToFind) {
			WordMatced = true;
			PlayerPrefSetting.SetCount (WordToFind.Length);
		}
	}

	// The tutorial hand's taps never match or count a word.
	public void dummy_AddButtonTextToString(string letter){
		selectedWord += letter;
	}

	public void CallMeToRetry(){
		foreach (GameObject button in ButtonInput) {
			button.GetComponent<Image> ().color = Color.white;
			button.transform.GetChild (0).GetComponent<Text> ().color = Color.black;
		}
		ButtonInput.Clear ();
		ButtonCounting = 0;
		selectedWord = "";
	}

	public void SaveHintFromAd(){
		PlayerPrefSetting.SetHint (hintAdd);
		hintAdd = 0;
	}

	public void HandleSkipAd(){
		hintAdd = 0;
	}
}
