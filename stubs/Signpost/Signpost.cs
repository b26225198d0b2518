// Stand-in for Signpost OAuth (the Java library's Xamarin binding that the app's Twitter sign-in uses):
// the consumer interface, the response parameters and the errors. See Basic.cs for the sign-in itself.
using System.Collections.Generic;
using System.Linq;

namespace Oauth.Signpost
{
	/// <summary>The app's key and secret, and the token it holds now.</summary>
	public interface IOAuthConsumer
	{
		string ConsumerKey { get; }
		string ConsumerSecret { get; }
		string Token { get; }
		string TokenSecret { get; }
		void SetTokenWithSecret(string token, string tokenSecret);
	}
}

namespace Oauth.Signpost.Http
{
	/// <summary>The parameters of a token reply, a name possibly more than once.</summary>
	public class HttpParameters
	{
		readonly List<KeyValuePair<string, string>> _values = new List<KeyValuePair<string, string>>();

		public void Put(string key, string value)
		{
			_values.Add(new KeyValuePair<string, string>(key, value));
		}

		public string GetFirst(string key)
		{
			return _values.Where(x => x.Key == key).Select(x => x.Value).FirstOrDefault();
		}
	}
}

namespace Oauth.Signpost.Exception
{
	public class OAuthException : System.Exception
	{
		public OAuthException(string message) : base(message)
		{
		}
	}

	/// <summary>The user did not authorize the request token, or the verifier does not match.</summary>
	public class OAuthNotAuthorizedException : OAuthException
	{
		public OAuthNotAuthorizedException(string message) : base(message)
		{
		}
	}

	/// <summary>A step of the sign-in came out of order.</summary>
	public class OAuthExpectationFailedException : OAuthException
	{
		public OAuthExpectationFailedException(string message) : base(message)
		{
		}
	}
}
