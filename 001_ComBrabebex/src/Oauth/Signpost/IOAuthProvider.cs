/*
 * Binds the Java interface oauth/signpost/OAuthProvider, which is also Serializable, to C#. Each
 * Register attribute names the Java method, its JNI signature and its connector in
 * IOAuthProviderInvoker.
 */
using System;
using Android.Runtime;

namespace Oauth.Signpost
{
	[Register ("oauth/signpost/OAuthProvider", "", "Oauth.Signpost.IOAuthProviderInvoker")]
	public interface IOAuthProvider : Java.IO.ISerializable, IJavaObject, IDisposable
	{
		/// <summary>
		/// The trailing params array maps to the Java String varargs parameter, and the Java method
		/// returns void.
		/// </summary>
		[Register ("retrieveAccessToken", "(Loauth/signpost/OAuthConsumer;Ljava/lang/String;[Ljava/lang/String;)V", "GetRetrieveAccessToken_Loauth_signpost_OAuthConsumer_Ljava_lang_String_arrayLjava_lang_String_Handler:Oauth.Signpost.IOAuthProviderInvoker, twitter")]
		void RetrieveAccessToken (IOAuthConsumer p0, string p1, params string[] p2);

		/// <summary>
		/// Takes the same parameters as RetrieveAccessToken, but the Java method returns a String.
		/// </summary>
		[Register ("retrieveRequestToken", "(Loauth/signpost/OAuthConsumer;Ljava/lang/String;[Ljava/lang/String;)Ljava/lang/String;", "GetRetrieveRequestToken_Loauth_signpost_OAuthConsumer_Ljava_lang_String_arrayLjava_lang_String_Handler:Oauth.Signpost.IOAuthProviderInvoker, twitter")]
		string RetrieveRequestToken (IOAuthConsumer p0, string p1, params string[] p2);

		/// <summary>
		/// The getter and the setter are registered separately, each to its own Java accessor.
		/// </summary>
		Oauth.Signpost.Http.HttpParameters ResponseParameters {
			[Register ("getResponseParameters", "()Loauth/signpost/http/HttpParameters;", "GetGetResponseParametersHandler:Oauth.Signpost.IOAuthProviderInvoker, twitter")]
			get;
			[Register ("setResponseParameters", "(Loauth/signpost/http/HttpParameters;)V", "GetSetResponseParameters_Loauth_signpost_http_HttpParameters_Handler:Oauth.Signpost.IOAuthProviderInvoker, twitter")]
			set;
		}
	}
}
