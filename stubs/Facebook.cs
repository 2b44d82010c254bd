// Stand-in for the Facebook SDK (Facebook.Unity). Init completes at once and login succeeds; the invite
// and share dialogs ask on the console whether the person sends or cancels (no answer cancels).
using System;
using System.Collections.Generic;

namespace Facebook.Unity
{
	public delegate void InitDelegate();
	public delegate void HideUnityDelegate(bool isUnityShown);
	public delegate void FacebookDelegate<T>(T result) where T : IResult;

	public interface IResult
	{
		string Error { get; }
		bool Cancelled { get; }
		string RawResult { get; }
	}

	public interface ILoginResult : IResult { }
	public interface IAppInviteResult : IResult { }
	public interface IShareResult : IResult { }

	class Result : ILoginResult, IAppInviteResult, IShareResult
	{
		public string Error { get; set; }
		public bool Cancelled { get; set; }
		public string RawResult { get; set; }
	}

	public static class FB
	{
		public static bool IsInitialized { get; private set; }
		public static bool IsLoggedIn { get; private set; }

		/// <summary>
		/// onHideUnity is never called and authResponse is ignored here; the SDK calls onHideUnity
		/// when its overlay hides or shows the game.
		/// </summary>
		public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity, string authResponse)
		{
			IsInitialized = true;
			onInitComplete();
		}

		public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
		{
			IsLoggedIn = true;
			Console.WriteLine("Facebook: logged in with " + string.Join(", ", permissions));
			callback(new Result { RawResult = "{\"access_token\":\"local\"}" });
		}

		public static void ShareLink(Uri contentURL, string contentTitle, string contentDescription, Uri photoURL, FacebookDelegate<IShareResult> callback)
		{
			callback(Ask("Share " + contentURL));
		}

		static Result Ask(string dialog)
		{
			Console.WriteLine("Facebook: " + dialog + "? send or cancel");
			string answer = Console.ReadLine();
			if (answer?.Trim() == "send")
				return new Result { RawResult = "{\"sent\":true}" };
			return new Result { Cancelled = true };
		}

		public static class Mobile
		{
			public static void AppInvite(Uri appLinkUrl, Uri previewImageUrl, FacebookDelegate<IAppInviteResult> callback)
			{
				callback(Ask("Invite friends to " + appLinkUrl));
			}
		}
	}
}
