// Stand-in for Signpost OAuth's Apache HttpClient flavour (Oauth.Signpost.Commonshttp), the classes the
// app's Twitter sign-in names; they sign in as the plain stand-in of Basic.cs does.
using Oauth.Signpost.Basic;

namespace Oauth.Signpost.Commonshttp
{
	public class CommonsHttpOAuthConsumer : DefaultOAuthConsumer
	{
		public CommonsHttpOAuthConsumer(string consumerKey, string consumerSecret) : base(consumerKey, consumerSecret)
		{
		}
	}

	public class CommonsHttpOAuthProvider : DefaultOAuthProvider
	{
		public CommonsHttpOAuthProvider(string requestTokenEndpointUrl, string accessTokenEndpointUrl, string authorizationWebsiteUrl)
			: base(requestTokenEndpointUrl, accessTokenEndpointUrl, authorizationWebsiteUrl)
		{
		}
	}
}
