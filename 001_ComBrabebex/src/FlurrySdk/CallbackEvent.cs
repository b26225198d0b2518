using System;
using Android.Runtime;

namespace FlurrySdk
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.flurry.android']/class[@name='CallbackEvent']"
	[global::Android.Runtime.Register ("com/flurry/android/CallbackEvent", DoNotGenerateAcw=true)]
	public class CallbackEvent : Java.Lang.Object {

		protected CallbackEvent (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}
}
