/*
 * Binds the Java callback interface com/flurry/android/AppCircleCallback to C#, so that Java can
 * call OnAdsUpdated and OnMarketAppLaunchError on a managed implementation. Each Register
 * attribute pairs a method with its Java name, its JNI signature and its handler in
 * IAppCircleCallbackInvoker.
 */
using System;
using Android.Runtime;

namespace FlurrySdk
{
	[Register ("com/flurry/android/AppCircleCallback", "", "FlurrySdk.IAppCircleCallbackInvoker")]
	public interface IAppCircleCallback : IJavaObject, IDisposable
	{
		[Register ("onAdsUpdated", "(Lcom/flurry/android/CallbackEvent;)V", "GetOnAdsUpdated_Lcom_flurry_android_CallbackEvent_Handler:FlurrySdk.IAppCircleCallbackInvoker, ComBrabebex")]
		void OnAdsUpdated (CallbackEvent p0);

		[Register ("onMarketAppLaunchError", "(Lcom/flurry/android/CallbackEvent;)V", "GetOnMarketAppLaunchError_Lcom_flurry_android_CallbackEvent_Handler:FlurrySdk.IAppCircleCallbackInvoker, ComBrabebex")]
		void OnMarketAppLaunchError (CallbackEvent p0);
	}
}
