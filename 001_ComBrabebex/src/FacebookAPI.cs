using Com.Facebook.Android;

namespace Com.Brabebex
{
	/// <summary>
	/// The app's one Facebook session and its request runner. The permissions cover what the sign-up
	/// reads: e-mail, birthday, relationship status and the profile pictures album.
	/// </summary>
	public static class FacebookAPI
	{
		public const string AppId = "YOUR_FACEBOOK_APP_ID";

		public static readonly string[] Permissions = new string[] { "email", "user_birthday", "user_relationships", "user_photos" };

		// The SDK's class is named in full: inside Com.Brabebex, "Facebook" alone is the namespace Com.Facebook.
		public static readonly Com.Facebook.Android.Facebook Facebook = new Com.Facebook.Android.Facebook (AppId);

		public static readonly AsyncFacebookRunner AsyncRunner = new AsyncFacebookRunner (Facebook);
	}
}
