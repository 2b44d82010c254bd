/*
 * Turns a letter button into one step of building a word by press, drag and release, through the
 * shared Word_Generate.WG state. Pressing sets Starting and selects this button; while Starting
 * stays true, each further button the pointer reaches is selected at most once, if WG grants
 * permission to recolor. Selecting a button plays a sound, punches its scale, adds it to
 * ButtonInput, recolors it, increments ButtonCounting and appends its child Text. Releasing clears
 * Starting and calls CallMeToRetry when WordMatced is false.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;
using UnityEngine.UI;
public class ButtonClickValidateWord : MonoBehaviour
{
	public void OnMouseDownButton()
	{
		// Starting must be true before the next call, because its guard requires it; this makes
		// the pressed button the first letter.
		Word_Generate.WG.Starting = true;
		OnMousePointOnButton ();

	}
	public void OnMouseUpButton()
	{
		Word_Generate.WG.Starting = false;
		if (!Word_Generate.WG.WordMatced) {Word_Generate.WG.CallMeToRetry ();
		}
	}
	public void OnMousePointOnButton()
	{
		// The Contains check stops a button from being added twice while the pointer stays on it
		// or comes back to it.
		if (!Word_Generate.WG.ButtonInput.Contains (gameObject) && Word_Generate.WG.Starting && Word_Generate.WG.GetPermissionTochangeColor ()) 
		{


			SoundController.sg.PlaySound (1);
			iTween.PunchScale(gameObject, iTween.Hash("x", 0.2f));
			Word_Generate.WG.ButtonInput.Add(gameObject);
				GetComponent<Image> ().color =Word_Generate.WG.GetReducedAlpha();
				gameObject.transform.GetChild (0).GetComponent<Text> ().color =Color.white; 
		
			Word_Generate.WG.ButtonCounting++;

			string perBtnChar=gameObject.transform.GetChild(0).GetComponent<Text>().text;
			Word_Generate.WG.AddButtonTextToString(perBtnChar);
		}
	}

	/// <summary>
	/// Runs the same selection steps with no guard, so calling it on a button already in
	/// ButtonInput adds it and counts it again; the text goes to dummy_AddButtonTextToString
	/// instead.
	/// </summary>
	public void DummyClick()
	{
		SoundController.sg.PlaySound (1);
		iTween.PunchScale(gameObject, iTween.Hash("x", 0.2f));
		Word_Generate.WG.ButtonInput.Add(gameObject);
		GetComponent<Image> ().color =Word_Generate.WG.GetReducedAlpha();
		gameObject.transform.GetChild (0).GetComponent<Text> ().color =Color.white; 

		Word_Generate.WG.ButtonCounting++;

		string perBtnChar=gameObject.transform.GetChild(0).GetComponent<Text>().text;
		Word_Generate.WG.dummy_AddButtonTextToString(perBtnChar);
	}

}
