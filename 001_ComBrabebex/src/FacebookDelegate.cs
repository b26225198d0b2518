/*
 * Declares the Facebook callback delegates and the request kinds, with a same-named path template
 * in FacebookRequestUrl for each of the six kinds. Templates that hold {0} are filled with an id
 * by string.Format, so Posting with "42" gives "42/feed".
 */
using System.Json;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using FlurrySdk;
using Com.Brabebex.Gui;

namespace Com.Brabebex
{
	public delegate void ResponseHandler (string result, FacebookRequestType requestType);
	public delegate void FacebookAuthHandler ();
	public delegate void FacebookLogoutHandler ();

	public enum FacebookRequestType
	{
		Me,
		Id,
		Posting,
		Friends,
		Albums,
		Image
	}

	public struct FacebookRequestUrl
	{
		public const string Me		= "me";
		public const string Id		= "{0}";
		public const string Posting = "{0}/feed";
		public const string Friends	= "me/friends";
		public const string Albums	= "me/albums";
		public const string Image	= "{0}";
	};
}
