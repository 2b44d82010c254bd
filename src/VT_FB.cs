/*
 * Starts the Facebook SDK and handles login, app invites and link sharing. The login button first
 * logs in and, on a later click once logged in, sends an invite. Invite and share results go to
 * Word_Generate.WG: a cancel calls HandleSkipAd, and a non-empty raw result sets hintAdd to 1 and
 * calls SaveHintFromAd. Errors and null results are ignored.
 */
using System.Collections.Generic;
using UnityEngine;

using Facebook.Unity;

public class VT_FB : MonoBehaviour 
{
	
	// Use this for initialization
	void Start () 
	{
		FB.Init (this.OnInitComplete, this.OnHideUnity, string.Empty);
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	public void OnInitComplete(){
		
	}
	
	public void OnHideUnity(bool isGameShown)
	{
		
	}

	public void FBLoginClick()
	{
		// If the SDK is neither logged in nor initialized, the click does nothing.
		if (FB.IsLoggedIn) {
			Appinvite();
		} else if (FB.IsInitialized) {
			FB.LogInWithReadPermissions (new List<string> () { "public_profile", "email", "user_friends" }, this.HandleResult);
		}
	}
	protected void HandleResult(IResult result)
	{
		// The login result is only logged on success; errors and cancels take no action.
		if (result == null) {
			return;
		}

		// Some platforms return the empty string instead of null.
		if (!string.IsNullOrEmpty (result.Error)) 
		{

		} else if (result.Cancelled) 
		{
		} else if (!string.IsNullOrEmpty (result.RawResult)) 
		{
			Debug.Log("Login Success");
		}
		else 
		{
		}
	}

	public void Appinvite()
	{
		FacebookDelegate<IAppInviteResult> callback = HandleInviteResult;

		  Facebook.Unity.FB.Mobile.AppInvite( 
			new System.Uri("https://fb.me/YOUR_APP_LINK_ID"), null,
			callback);
	}
	
	protected void HandleInviteResult(IResult result)
	{
		if (result == null) {
			
			return;
		}
		
		// Some platforms return the empty string instead of null.
		if (!string.IsNullOrEmpty (result.Error)) {
			
		} else if (result.Cancelled) {
			
			// Cancelling the invite is handed to the same call a cancelled share uses.
			Word_Generate.WG.HandleSkipAd();
		} else if (!string.IsNullOrEmpty (result.RawResult)) {
			// Reached only when there is no error and no cancel, and the raw result is non-empty.
			Word_Generate.WG.hintAdd = 1;
			Word_Generate.WG.SaveHintFromAd();
		} else {
			
		}
	}

	public void AppShare()
	{
		FacebookDelegate<IShareResult> callback = HandleShareResult;

		// The link is shared with an empty title and description.
		Facebook.Unity.FB.ShareLink (new System.Uri ("https://play.google.com/store/apps/details?id=com.example.wordpuzzle"), "", "" ,null, callback);

	}


	protected void HandleShareResult(IResult result)
	{
		if (result == null) {
			
			return;
		}

		// Some platforms return the empty string instead of null.
		if (!string.IsNullOrEmpty (result.Error)) {
			
		} else if (result.Cancelled) {
			
			// A cancelled share is handled exactly like a cancelled invite.
			Word_Generate.WG.HandleSkipAd();
		} else if (!string.IsNullOrEmpty (result.RawResult)) {
			
				Word_Generate.WG.hintAdd = 1;
				Word_Generate.WG.SaveHintFromAd();
		} else {
			
		}
	}
}
