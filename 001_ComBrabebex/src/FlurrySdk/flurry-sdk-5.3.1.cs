/*
 * Lets managed code work with Java classes under com/flurry/android through JNI. Each wrapper
 * holds a Java object handle, looks up a Java method ID the first time a member is used, caches
 * that ID and forwards the call with JNIEnv. IAppCircleCallbackInvoker works in both directions:
 * its public methods call into a Java callback object, and its static n_ methods receive calls
 * arriving from Java. The Get...Handler methods wrap those n_ methods as delegates; each n_ method
 * finds the managed peer and hands the event to it. Constants mirrors Java constant values, while
 * InstallReceiver and Offer forward a broadcast callback and read offer data.
 */
using System;
using Android.Runtime;

namespace FlurrySdk {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.flurry.android']/class[@name='AppCircleCallback']"
	[global::Android.Runtime.Register ("com/flurry/android/AppCircleCallback", DoNotGenerateAcw=true)]
	internal class IAppCircleCallbackInvoker : global::Java.Lang.Object, global::FlurrySdk.IAppCircleCallback {

		/// <summary>
		/// Global reference to the callback interface type, resolved once when the class is first
		/// used. Validate tests every incoming handle against it.
		/// </summary>
		static IntPtr java_class_ref = JNIEnv.FindClass ("com/flurry/android/AppCircleCallback");

		/// <summary>
		/// Global reference to the runtime class of this particular wrapped object, which can be
		/// any Java class that implements the interface. Method IDs are looked up on it and
		/// ThresholdClass returns it. It is zero until the constructor body runs and again after
		/// Dispose.
		/// </summary>
		IntPtr class_ref;

		/// <summary>
		/// Returns the managed peer for a handle; the ownership value decides whether the handle is
		/// taken over or only borrowed.
		/// </summary>
		public static global::FlurrySdk.IAppCircleCallback GetObject (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::FlurrySdk.IAppCircleCallback> (handle, transfer);
		}

		/// <summary>
		/// Runs inside the constructor's base call. A handle whose object does not implement the
		/// interface therefore throws InvalidCastException, naming the actual Java class, before
		/// any wrapper state is created.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!global::Android.Runtime.JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						global::Android.Runtime.JNIEnv.GetClassNameFromInstance (handle), "com.flurry.android.AppCircleCallback"));
			return handle;
		}

		/// <summary>
		/// Deletes the global class reference before the base disposal runs. Setting it to zero
		/// makes a second Dispose skip the delete.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (class_ref != IntPtr.Zero)
				global::Android.Runtime.JNIEnv.DeleteGlobalRef (class_ref);
			class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IAppCircleCallbackInvoker (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass returns a local reference that is valid only in the current native
			// frame. It is promoted to a global reference for the wrapper's lifetime, and the
			// local one is freed at once so the local reference table does not fill up.
			IntPtr local_ref = global::Android.Runtime.JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
			class_ref = global::Android.Runtime.JNIEnv.NewGlobalRef (local_ref);
			global::Android.Runtime.JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Report the Java class and managed type this wrapper stands for to the base
		/// Java.Lang.Object.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (IAppCircleCallbackInvoker); }
		}

		static Delegate cb_onAdsUpdated_Lcom_flurry_android_CallbackEvent_;
		/// <summary>
		/// The delegate is created on first request and cached in the static field, so every later
		/// caller gets the same instance wrapping n_OnAdsUpdated for native calls.
		/// </summary>
		static Delegate GetOnAdsUpdated_Lcom_flurry_android_CallbackEvent_Handler ()
		{
			if (cb_onAdsUpdated_Lcom_flurry_android_CallbackEvent_ == null)
				cb_onAdsUpdated_Lcom_flurry_android_CallbackEvent_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnAdsUpdated_Lcom_flurry_android_CallbackEvent_);
			return cb_onAdsUpdated_Lcom_flurry_android_CallbackEvent_;
		}

		/// <summary>
		/// Entry point for an onAdsUpdated call coming from Java. Both handles are borrowed
		/// (DoNotTransfer) because the caller still owns them. They are mapped to their managed
		/// objects before the event is passed on, and the jnienv argument is not used.
		/// </summary>
		static void n_OnAdsUpdated_Lcom_flurry_android_CallbackEvent_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::FlurrySdk.IAppCircleCallback __this = global::Java.Lang.Object.GetObject<global::FlurrySdk.IAppCircleCallback> (native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			global::FlurrySdk.CallbackEvent p0 = global::Java.Lang.Object.GetObject<global::FlurrySdk.CallbackEvent> (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.OnAdsUpdated (p0);
		}

		IntPtr id_onAdsUpdated_Lcom_flurry_android_CallbackEvent_;
		public void OnAdsUpdated (global::FlurrySdk.CallbackEvent p0)
		{
			// The method ID is looked up on class_ref, the object's own class, on the first call
			// and kept per instance; later calls reuse it.
			if (id_onAdsUpdated_Lcom_flurry_android_CallbackEvent_ == IntPtr.Zero)
				id_onAdsUpdated_Lcom_flurry_android_CallbackEvent_ = JNIEnv.GetMethodID (class_ref, "onAdsUpdated", "(Lcom/flurry/android/CallbackEvent;)V");
			// Calls the Java method on Handle with p0 wrapped as a JValue object argument; nothing
			// is returned.
			global::Android.Runtime.JNIEnv.CallVoidMethod (Handle, id_onAdsUpdated_Lcom_flurry_android_CallbackEvent_, new JValue (p0));
		}

		static Delegate cb_onMarketAppLaunchError_Lcom_flurry_android_CallbackEvent_;
		/// <summary>
		/// Same lazy, cached delegate creation as for onAdsUpdated, with its own static field.
		/// </summary>
		static Delegate GetOnMarketAppLaunchError_Lcom_flurry_android_CallbackEvent_Handler ()
		{
			if (cb_onMarketAppLaunchError_Lcom_flurry_android_CallbackEvent_ == null)
				cb_onMarketAppLaunchError_Lcom_flurry_android_CallbackEvent_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnMarketAppLaunchError_Lcom_flurry_android_CallbackEvent_);
			return cb_onMarketAppLaunchError_Lcom_flurry_android_CallbackEvent_;
		}

		/// <summary>
		/// Same path as n_OnAdsUpdated, ending in OnMarketAppLaunchError on the managed peer.
		/// </summary>
		static void n_OnMarketAppLaunchError_Lcom_flurry_android_CallbackEvent_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::FlurrySdk.IAppCircleCallback __this = global::Java.Lang.Object.GetObject<global::FlurrySdk.IAppCircleCallback> (native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			global::FlurrySdk.CallbackEvent p0 = global::Java.Lang.Object.GetObject<global::FlurrySdk.CallbackEvent> (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.OnMarketAppLaunchError (p0);
		}

		IntPtr id_onMarketAppLaunchError_Lcom_flurry_android_CallbackEvent_;
		public void OnMarketAppLaunchError (global::FlurrySdk.CallbackEvent p0)
		{
			// Same per-instance lazy method ID lookup as OnAdsUpdated, cached in its own field.
			if (id_onMarketAppLaunchError_Lcom_flurry_android_CallbackEvent_ == IntPtr.Zero)
				id_onMarketAppLaunchError_Lcom_flurry_android_CallbackEvent_ = JNIEnv.GetMethodID (class_ref, "onMarketAppLaunchError", "(Lcom/flurry/android/CallbackEvent;)V");
			global::Android.Runtime.JNIEnv.CallVoidMethod (Handle, id_onMarketAppLaunchError_Lcom_flurry_android_CallbackEvent_, new JValue (p0));
		}

	}

	/// <summary>
	/// Holds the Java constant values as compile-time constants, so reading them needs no JNI call.
	/// Gender values are sbyte (Female 0, Male 1, Unknown -1) and orientation values are int
	/// (ModePortrait 1, ModeLandscape 2). The internal constructor keeps code outside this assembly
	/// from deriving from the class.
	/// </summary>
	[global::Android.Runtime.Register ("com/flurry/android/Constants")]
	public abstract class Constants {

		// Metadata.xml XPath field reference: path="/api/package[@name='com.flurry.android']/class[@name='Constants']/field[@name='FEMALE']"
		[Register ("FEMALE")]
		public const sbyte Female = (sbyte) 0;
		// Metadata.xml XPath field reference: path="/api/package[@name='com.flurry.android']/class[@name='Constants']/field[@name='MALE']"
		[Register ("MALE")]
		public const sbyte Male = (sbyte) 1;
		// Metadata.xml XPath field reference: path="/api/package[@name='com.flurry.android']/class[@name='Constants']/field[@name='MODE_LANDSCAPE']"
		[Register ("MODE_LANDSCAPE")]
		public const int ModeLandscape = (int) 2;
		// Metadata.xml XPath field reference: path="/api/package[@name='com.flurry.android']/class[@name='Constants']/field[@name='MODE_PORTRAIT']"
		[Register ("MODE_PORTRAIT")]
		public const int ModePortrait = (int) 1;
		// Metadata.xml XPath field reference: path="/api/package[@name='com.flurry.android']/class[@name='Constants']/field[@name='UNKNOWN']"
		[Register ("UNKNOWN")]
		public const sbyte Unknown = (sbyte) -1;

		internal Constants ()
		{
		}
	}

	/// <summary>
	/// Exposes the same constants through inheritance. Its private constructor means no instance or
	/// further subclass can exist.
	/// </summary>
	[global::System.Obsolete ("Use the 'Constants' type. This type will be removed in Mono for Android 5.0.")]
	public abstract class ConstantsConsts : global::FlurrySdk.Constants {
		private ConstantsConsts ()
		{
		}
	}

	// Metadata.xml XPath class reference: path="/api/package[@name='com.flurry.android']/class[@name='InstallReceiver']"
	[global::Android.Runtime.Register ("com/flurry/android/InstallReceiver", DoNotGenerateAcw=true)]
	public sealed class InstallReceiver : global::Android.Content.BroadcastReceiver {
		/// <summary>
		/// Filled by FindClass on the first use of class_ref and reused afterwards. Here class_ref
		/// is the declared Java class shared by every instance, unlike the per-object reference in
		/// IAppCircleCallbackInvoker.
		/// </summary>
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/flurry/android/InstallReceiver", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (InstallReceiver); }
		}

		/// <summary>
		/// Instances come only from an existing Java handle; the ownership value decides who
		/// releases it.
		/// </summary>
		internal InstallReceiver (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		static IntPtr id_onReceive_Landroid_content_Context_Landroid_content_Intent_;
		[global::Android.Runtime.Register ("onReceive", "(Landroid/content/Context;Landroid/content/Intent;)V", "")]
		public override void OnReceive (global::Android.Content.Context p0, global::Android.Content.Intent p1)
		{
			// The method ID is static, so the first OnReceive on any instance looks it up and
			// every later call reuses it.
			if (id_onReceive_Landroid_content_Context_Landroid_content_Intent_ == IntPtr.Zero)
				id_onReceive_Landroid_content_Context_Landroid_content_Intent_ = JNIEnv.GetMethodID (class_ref, "onReceive", "(Landroid/content/Context;Landroid/content/Intent;)V");
			// Calls onReceive on the Java object with the context and intent passed as object
			// arguments.
			global::Android.Runtime.JNIEnv.CallVoidMethod (Handle, id_onReceive_Landroid_content_Context_Landroid_content_Intent_, new JValue (p0), new JValue (p1));
		}

	}

	// Metadata.xml XPath class reference: path="/api/package[@name='com.flurry.android']/class[@name='Offer']"
	[global::Android.Runtime.Register ("com/flurry/android/Offer", DoNotGenerateAcw=true)]
	public sealed class Offer : global::Java.Lang.Object {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.flurry.android']/class[@name='Offer']/method[@name='getDescription' and count(parameter)=0]"
		public string Description {
			// Each property getter follows the same steps: it looks up the Java getter's method ID
			// on the class the first time, keeps it in a static field and calls it on Handle.
			// String results come back as local references, which GetString converts and, with
			// TransferLocalRef, releases.
			[Register ("getDescription", "()Ljava/lang/String;", "GetGetDescriptionHandler")]
			get {
				if (id_getDescription == IntPtr.Zero)
					id_getDescription = JNIEnv.GetMethodID (class_ref, "getDescription", "()Ljava/lang/String;");
				return JNIEnv.GetString (JNIEnv.CallObjectMethod (Handle, id_getDescription), JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.flurry.android']/class[@name='Offer']/method[@name='getId' and count(parameter)=0]"
		public long Id {
			[Register ("getId", "()J", "GetGetIdHandler")]
			get {
				if (id_getId == IntPtr.Zero)
					id_getId = JNIEnv.GetMethodID (class_ref, "getId", "()J");
				// A Java long maps directly to a 64-bit C# long, so no conversion is needed.
				return JNIEnv.CallLongMethod (Handle, id_getId);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.flurry.android']/class[@name='Offer']/method[@name='getImage' and count(parameter)=0]"
		public global::FlurrySdk.AdImage Image {
			[Register ("getImage", "()Lcom/flurry/android/AdImage;", "GetGetImageHandler")]
			get {
				if (id_getImage == IntPtr.Zero)
					id_getImage = JNIEnv.GetMethodID (class_ref, "getImage", "()Lcom/flurry/android/AdImage;");
				// The returned local reference goes to GetObject with TransferLocalRef, so the
				// AdImage wrapper takes ownership of it.
				return global::Java.Lang.Object.GetObject<global::FlurrySdk.AdImage> (JNIEnv.CallObjectMethod (Handle, id_getImage), JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.flurry.android']/class[@name='Offer']/method[@name='getName' and count(parameter)=0]"
		public string Name {
			[Register ("getName", "()Ljava/lang/String;", "GetGetNameHandler")]
			get {
				if (id_getName == IntPtr.Zero)
					id_getName = JNIEnv.GetMethodID (class_ref, "getName", "()Ljava/lang/String;");
				return JNIEnv.GetString (JNIEnv.CallObjectMethod (Handle, id_getName), JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.flurry.android']/class[@name='Offer']/method[@name='getPrice' and count(parameter)=0]"
		public int Price {
			[Register ("getPrice", "()I", "GetGetPriceHandler")]
			get {
				if (id_getPrice == IntPtr.Zero)
					id_getPrice = JNIEnv.GetMethodID (class_ref, "getPrice", "()I");
				// The Java int is returned as is; no unit or scaling is applied here.
				return JNIEnv.CallIntMethod (Handle, id_getPrice);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.flurry.android']/class[@name='Offer']/method[@name='getUrl' and count(parameter)=0]"
		public string Url {
			[Register ("getUrl", "()Ljava/lang/String;", "GetGetUrlHandler")]
			get {
				if (id_getUrl == IntPtr.Zero)
					id_getUrl = JNIEnv.GetMethodID (class_ref, "getUrl", "()Ljava/lang/String;");
				return JNIEnv.GetString (JNIEnv.CallObjectMethod (Handle, id_getUrl), JniHandleOwnership.TransferLocalRef);
			}
		}

		internal Offer (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Filled on the first use of class_ref and reused by every later lookup.
		/// </summary>
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/flurry/android/Offer", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (Offer); }
		}

		/// <summary>
		/// Static method IDs shared by every Offer, each zero until its member is first used.
		/// </summary>
		static IntPtr id_getDescription;
		static IntPtr id_getId;
		static IntPtr id_getImage;
		static IntPtr id_getName;
		static IntPtr id_getPrice;
		static IntPtr id_getUrl;
		static IntPtr id_toString;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.flurry.android']/class[@name='Offer']/method[@name='toString' and count(parameter)=0]"
		[Register ("toString", "()Ljava/lang/String;", "")]
		public override string ToString ()
		{
			// Overrides the managed ToString so that it returns the Java object's own toString
			// text.
			if (id_toString == IntPtr.Zero)
				id_toString = JNIEnv.GetMethodID (class_ref, "toString", "()Ljava/lang/String;");
			return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_toString), JniHandleOwnership.TransferLocalRef);
		}

	}
}
