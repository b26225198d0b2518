using System;
using System.IO;
using Android.App;
using Android.OS;
using Android.Widget;

namespace Com.Brabebex.Gui
{
	/// <summary>
	/// Settings' About: the text of the raw resource About.
	/// </summary>
	[Activity (Label = "@string/AppName", Theme = "@android:style/Theme.NoTitleBar")]
	public class AboutActivity : Activity
	{
		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			SetContentView (Resource.Layout.About);
			using (var reader = new StreamReader (Resources.OpenRawResource (Resource.Raw.About)))
				FindViewById<TextView> (Resource.Id.aboutWebView).Text = reader.ReadToEnd ();
		}
	}
}
