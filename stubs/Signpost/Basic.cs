// Stand-in for Signpost OAuth's consumer and provider (Oauth.Signpost.Basic), a plain Twitter sign-in
// for the identity the host gives, <device folder>/twitter.json ({"user_id", "screen_name"}). Nothing
// goes to the network: the request token's URL is the app's callback itself, as when the user has
// signed in in the browser, with oauth_token and oauth_verifier (or denied, when the device has no
// identity); the access token's reply gives user_id and screen_name.
using System;
using System.IO;
using System.Json;
using Oauth.Signpost.Exception;
using Oauth.Signpost.Http;

namespace Oauth.Signpost.Basic
{
	public class DefaultOAuthConsumer : IOAuthConsumer
	{
		public DefaultOAuthConsumer(string consumerKey, string consumerSecret)
		{
			ConsumerKey = consumerKey;
			ConsumerSecret = consumerSecret;
		}

		public string ConsumerKey { get; private set; }
		public string ConsumerSecret { get; private set; }
		public string Token { get; private set; }
		public string TokenSecret { get; private set; }

		public void SetTokenWithSecret(string token, string tokenSecret)
		{
			Token = token;
			TokenSecret = tokenSecret;
		}
	}

	public class DefaultOAuthProvider
	{
		string _requestToken;
		string _verifier;
		JsonObject _identity;

		public DefaultOAuthProvider(string requestTokenEndpointUrl, string accessTokenEndpointUrl, string authorizationWebsiteUrl)
		{
			ResponseParameters = new HttpParameters();
		}

		public HttpParameters ResponseParameters { get; set; }

		/// <summary>
		/// Gives the consumer a request token and returns the URL the browser ends at: the callback,
		/// with the verifier when the device's identity signed in, with denied when it has none.
		/// </summary>
		public string RetrieveRequestToken(IOAuthConsumer consumer, string callbackUrl, params string[] customOAuthParams)
		{
			var file = Path.Combine(Android.Host.Device.Current.Folder, "twitter.json");
			_identity = File.Exists(file) ? (JsonObject)JsonValue.Parse(File.ReadAllText(file)) : null;
			_requestToken = NewToken();
			_verifier = _identity == null ? null : NewToken();
			consumer.SetTokenWithSecret(_requestToken, NewToken());
			var separator = callbackUrl.Contains("?") ? "&" : "?";
			if (_identity == null)
				return callbackUrl + separator + "denied=" + _requestToken;
			return callbackUrl + separator + "oauth_token=" + _requestToken + "&oauth_verifier=" + _verifier;
		}

		/// <summary>
		/// Trades the authorized request token for an access token; ResponseParameters then hold
		/// oauth_token, oauth_token_secret, user_id and screen_name.
		/// </summary>
		public void RetrieveAccessToken(IOAuthConsumer consumer, string oauthVerifier, params string[] customOAuthParams)
		{
			if (_requestToken == null || consumer.Token != _requestToken)
				throw new OAuthExpectationFailedException("No request token to trade: call RetrieveRequestToken first");
			if (_identity == null || oauthVerifier != _verifier)
				throw new OAuthNotAuthorizedException("The request token was not authorized");
			var parameters = new HttpParameters();
			parameters.Put("oauth_token", NewToken());
			parameters.Put("oauth_token_secret", NewToken());
			parameters.Put("user_id", Text(_identity["user_id"]));
			parameters.Put("screen_name", Text(_identity["screen_name"]));
			consumer.SetTokenWithSecret(parameters.GetFirst("oauth_token"), parameters.GetFirst("oauth_token_secret"));
			ResponseParameters = parameters;
			_requestToken = null;
		}

		static string Text(JsonValue value)
		{
			return value.JsonType == JsonType.String ? (string)value : value.ToString();
		}

		static string NewToken()
		{
			return Guid.NewGuid().ToString("N");
		}
	}
}
