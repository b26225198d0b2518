/*
 * Exposes the Java class com/flurry/android/FlurryAgent to C# by forwarding each static and
 * instance call over JNI. Every wrapper first gets a method ID through StaticMethod or
 * InstanceMethod, which look the ID up only while its cache field is still IntPtr.Zero and reuse
 * it afterwards. All lookups and static calls go through class_ref, whose Java class handle is
 * kept in java_class_handle. String and dictionary arguments become JNI local references created
 * just before the call and deleted just after it, while primitives and Java objects go straight
 * into JValue. The nested handler type also runs the other way, letting Java call into a
 * registered managed callback that in turn calls back into Java.
 */
using System;
using Android.App;
using Android.Runtime;

namespace FlurrySdk
{
	/// <summary>
	/// DoNotGenerateAcw = true binds this type to the existing Java class instead of generating a
	/// Java callable wrapper for it, so Java never creates instances of this managed type on its
	/// own.
	/// </summary>
	[Register("com/flurry/android/FlurryAgent", DoNotGenerateAcw = true)]
	public sealed class FlurryAgent : Java.Lang.Object, Android.Locations.ILocationListener {

		/// <summary>
		/// Java class handle passed by ref to JNIEnv.FindClass in class_ref, so the class lookup
		/// result is kept here and reused by every method ID lookup in this class.
		/// </summary>
		internal static IntPtr java_class_handle;

		/// <summary>
		/// Each id_ field caches one JNI method ID, with zero meaning not yet looked up; the suffix
		/// spells out the JNI parameter signature so overloads such as the four logEvent forms each
		/// get their own slot.
		/// </summary>
		static IntPtr id_getAgentVersion;
		static IntPtr id_getAppCircle;
		static IntPtr id_getForbidPlaintextFallback;
		static IntPtr id_isCaptureUncaughtExceptions;
		static IntPtr id_getPhoneId;
		static IntPtr id_addUserCookie_Ljava_lang_String_Ljava_lang_String_;
		static IntPtr id_clearUserCookies;
		static IntPtr id_enableAppCircle;
		static IntPtr id_endTimedEvent_Ljava_lang_String_;
		static IntPtr id_logEvent_Ljava_lang_String_;
		static IntPtr id_logEvent_Ljava_lang_String_Z;
		static IntPtr id_logEvent_Ljava_lang_String_Ljava_util_Map_;
		static IntPtr id_logEvent_Ljava_lang_String_Ljava_util_Map_Z;
		static IntPtr id_onEndSession_Landroid_content_Context_;
		static IntPtr id_onError_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		static IntPtr id_onEvent_Ljava_lang_String_;
		static IntPtr id_onEvent_Ljava_lang_String_Ljava_util_Map_;
		static IntPtr id_onLocationChanged_Landroid_location_Location_;
		static IntPtr id_onPageView;
		static IntPtr id_onProviderDisabled_Ljava_lang_String_;
		static IntPtr id_onProviderEnabled_Ljava_lang_String_;
		static IntPtr id_onStartSession_Landroid_content_Context_Ljava_lang_String_;
		static IntPtr id_onStatusChanged_Ljava_lang_String_ILandroid_os_Bundle_;
		static IntPtr id_setAge_I;
		static IntPtr id_setCanvasUrl_Ljava_lang_String_;
		static IntPtr id_setCaptureUncaughtExceptions_Z;
		static IntPtr id_setCatalogIntentName_Ljava_lang_String_;
		static IntPtr id_setContinueSessionMillis_J;
		static IntPtr id_setDefaultNoAdsMessage_Ljava_lang_String_;
		static IntPtr id_setGender_B;
		static IntPtr id_setGetAppUrl_Ljava_lang_String_;
		static IntPtr id_setLocationCriteria_Landroid_location_Criteria_;
		static IntPtr id_setLogEnabled_Z;
		static IntPtr id_setLogEvents_Z;
		static IntPtr id_setLogLevel_I;
		static IntPtr id_setReportLocation_Z;
		static IntPtr id_setReportUrl_Ljava_lang_String_;
		static IntPtr id_setUseHttps_Z;
		static IntPtr id_setUserId_Ljava_lang_String_;
		static IntPtr id_setVersionName_Ljava_lang_String_;

		/// <summary>
		/// Every static call and every method ID lookup below uses this handle as the target class.
		/// </summary>
		internal static IntPtr class_ref {
			get { return JNIEnv.FindClass("com/flurry/android/FlurryAgent", ref java_class_handle); }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType tell the binding runtime which Java class and managed
		/// type this wrapper stands for.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override Type ThresholdType {
			get { return typeof(FlurryAgent); }
		}

		/// <summary>
		/// Wraps an existing Java reference; transfer states whether this wrapper takes ownership
		/// of that handle. Being internal, only code in this assembly or the runtime creates
		/// instances.
		/// </summary>
		internal FlurryAgent(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		/// <summary>
		/// Returns the cached static method ID, calling GetStaticMethodID only while the field is
		/// still zero; because id is passed by ref, the result lands in the caller's static field
		/// and later calls skip the lookup. The signature must match the Java method exactly for
		/// the lookup to find it.
		/// </summary>
		static IntPtr StaticMethod(ref IntPtr id, string name, string signature)
		{
			if (id == IntPtr.Zero)
				id = JNIEnv.GetStaticMethodID(class_ref, name, signature);
			return id;
		}

		/// <summary>
		/// Same lazy cache as StaticMethod but for instance methods, used by the location listener
		/// callbacks that are invoked on this object's Handle rather than on the class.
		/// </summary>
		static IntPtr InstanceMethod(ref IntPtr id, string name, string signature)
		{
			if (id == IntPtr.Zero)
				id = JNIEnv.GetMethodID(class_ref, name, signature);
			return id;
		}

		/// <summary>
		/// Shared path for static Java methods taking one String and returning void: the managed
		/// string becomes a Java string local ref, the call runs, and the ref is deleted so
		/// repeated calls do not build up local references.
		/// </summary>
		static void CallStaticWithString(ref IntPtr id, string name, string value)
		{
			IntPtr method = StaticMethod(ref id, name, "(Ljava/lang/String;)V");
			IntPtr native_value = JNIEnv.NewString(value);
			JNIEnv.CallStaticVoidMethod(class_ref, method, new JValue(native_value));
			JNIEnv.DeleteLocalRef(native_value);
		}

		/// <summary>
		/// Shared path for static void methods taking one boolean; the value goes directly into
		/// JValue, so there is no reference to free.
		/// </summary>
		static void CallStaticWithBool(ref IntPtr id, string name, bool value)
		{
			IntPtr method = StaticMethod(ref id, name, "(Z)V");
			JNIEnv.CallStaticVoidMethod(class_ref, method, new JValue(value));
		}

		/// <summary>
		/// Reads the int returned by the static Java getter each time the property is read; nothing
		/// but the method ID is cached.
		/// </summary>
		public static int AgentVersion {
			[Register("getAgentVersion", "()I", "GetGetAgentVersionHandler")]
			get {
				IntPtr method = StaticMethod(ref id_getAgentVersion, "getAgentVersion", "()I");
				return JNIEnv.CallStaticIntMethod(class_ref, method);
			}
		}

		public static AppCircle AppCircle {
			[Register("getAppCircle", "()Lcom/flurry/android/AppCircle;", "GetGetAppCircleHandler")]
			get {
				IntPtr method = StaticMethod(ref id_getAppCircle, "getAppCircle", "()Lcom/flurry/android/AppCircle;");
				// TransferLocalRef hands the returned local reference to the managed wrapper,
				// which takes ownership of it, so nothing is deleted here.
				return Java.Lang.Object.GetObject<AppCircle>(JNIEnv.CallStaticObjectMethod(class_ref, method), JniHandleOwnership.TransferLocalRef);
			}
		}

		public static bool ForbidPlaintextFallback {
			[Register("getForbidPlaintextFallback", "()Z", "GetGetForbidPlaintextFallbackHandler")]
			get {
				IntPtr method = StaticMethod(ref id_getForbidPlaintextFallback, "getForbidPlaintextFallback", "()Z");
				return JNIEnv.CallStaticBooleanMethod(class_ref, method);
			}
		}

		protected static bool IsCaptureUncaughtExceptions {
			[Register("isCaptureUncaughtExceptions", "()Z", "GetIsCaptureUncaughtExceptionsHandler")]
			get {
				IntPtr method = StaticMethod(ref id_isCaptureUncaughtExceptions, "isCaptureUncaughtExceptions", "()Z");
				return JNIEnv.CallStaticBooleanMethod(class_ref, method);
			}
		}

		/// <summary>
		/// GetString with TransferLocalRef turns the returned Java string into a .NET string and
		/// takes over releasing the local reference.
		/// </summary>
		public static string PhoneId {
			[Register("getPhoneId", "()Ljava/lang/String;", "GetGetPhoneIdHandler")]
			get {
				IntPtr method = StaticMethod(ref id_getPhoneId, "getPhoneId", "()Ljava/lang/String;");
				return JNIEnv.GetString(JNIEnv.CallStaticObjectMethod(class_ref, method), JniHandleOwnership.TransferLocalRef);
			}
		}

		[Register("addUserCookie", "(Ljava/lang/String;Ljava/lang/String;)V", "")]
		public static void AddUserCookie(string p0, string p1)
		{
			// Both strings are created before the call and both are deleted after it, in the same
			// order as the arguments.
			IntPtr method = StaticMethod(ref id_addUserCookie_Ljava_lang_String_Ljava_lang_String_, "addUserCookie", "(Ljava/lang/String;Ljava/lang/String;)V");
			IntPtr native_p0 = JNIEnv.NewString(p0);
			IntPtr native_p1 = JNIEnv.NewString(p1);
			JNIEnv.CallStaticVoidMethod(class_ref, method, new JValue(native_p0), new JValue(native_p1));
			JNIEnv.DeleteLocalRef(native_p0);
			JNIEnv.DeleteLocalRef(native_p1);
		}

		[Register("clearUserCookies", "()V", "")]
		public static void ClearUserCookies()
		{
			IntPtr method = StaticMethod(ref id_clearUserCookies, "clearUserCookies", "()V");
			JNIEnv.CallStaticVoidMethod(class_ref, method);
		}

		[Register("enableAppCircle", "()V", "")]
		public static void EnableAppCircle()
		{
			IntPtr method = StaticMethod(ref id_enableAppCircle, "enableAppCircle", "()V");
			JNIEnv.CallStaticVoidMethod(class_ref, method);
		}

		[Register("endTimedEvent", "(Ljava/lang/String;)V", "")]
		public static void EndTimedEvent(string p0)
		{
			// Goes through CallStaticWithString, like every other one-string static method in this
			// class.
			CallStaticWithString(ref id_endTimedEvent_Ljava_lang_String_, "endTimedEvent", p0);
		}

		[Register("logEvent", "(Ljava/lang/String;)V", "")]
		public static void LogEvent(string p0)
		{
			CallStaticWithString(ref id_logEvent_Ljava_lang_String_, "logEvent", p0);
		}

		[Register("logEvent", "(Ljava/lang/String;Z)V", "")]
		public static void LogEvent(string p0, bool p1)
		{
			// Only the string becomes a local reference that needs deleting; the bool travels by
			// value in its JValue.
			IntPtr method = StaticMethod(ref id_logEvent_Ljava_lang_String_Z, "logEvent", "(Ljava/lang/String;Z)V");
			IntPtr native_p0 = JNIEnv.NewString(p0);
			JNIEnv.CallStaticVoidMethod(class_ref, method, new JValue(native_p0), new JValue(p1));
			JNIEnv.DeleteLocalRef(native_p0);
		}

		[Register("logEvent", "(Ljava/lang/String;Ljava/util/Map;)V", "")]
		public static void LogEvent(string p0, System.Collections.IDictionary p1)
		{
			IntPtr method = StaticMethod(ref id_logEvent_Ljava_lang_String_Ljava_util_Map_, "logEvent", "(Ljava/lang/String;Ljava/util/Map;)V");
			IntPtr native_p0 = JNIEnv.NewString(p0);
			// The dictionary is converted to a local JNI handle for a java.util.Map, passed with
			// the name and deleted together with it after the call.
			IntPtr native_p1 = JavaDictionary.ToLocalJniHandle(p1);
			JNIEnv.CallStaticVoidMethod(class_ref, method, new JValue(native_p0), new JValue(native_p1));
			JNIEnv.DeleteLocalRef(native_p0);
			JNIEnv.DeleteLocalRef(native_p1);
		}

		[Register("logEvent", "(Ljava/lang/String;Ljava/util/Map;Z)V", "")]
		public static void LogEvent(string p0, System.Collections.IDictionary p1, bool p2)
		{
			IntPtr method = StaticMethod(ref id_logEvent_Ljava_lang_String_Ljava_util_Map_Z, "logEvent", "(Ljava/lang/String;Ljava/util/Map;Z)V");
			IntPtr native_p0 = JNIEnv.NewString(p0);
			// Same conversion as the two-argument overload, with the extra bool passed by value as
			// the third argument.
			IntPtr native_p1 = JavaDictionary.ToLocalJniHandle(p1);
			JNIEnv.CallStaticVoidMethod(class_ref, method, new JValue(native_p0), new JValue(native_p1), new JValue(p2));
			JNIEnv.DeleteLocalRef(native_p0);
			JNIEnv.DeleteLocalRef(native_p1);
		}

		[Register("onEndSession", "(Landroid/content/Context;)V", "")]
		public static void OnEndSession(Android.Content.Context p0)
		{
			IntPtr method = StaticMethod(ref id_onEndSession_Landroid_content_Context_, "onEndSession", "(Landroid/content/Context;)V");
			// The Context is already a Java object, so JValue takes its handle directly and no
			// local reference is created or freed.
			JNIEnv.CallStaticVoidMethod(class_ref, method, new JValue(p0));
		}

		[Register("onError", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", "")]
		public static void OnError(string p0, string p1, string p2)
		{
			// Three string local references, one per argument, all deleted after the call.
			IntPtr method = StaticMethod(ref id_onError_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_, "onError", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V");
			IntPtr native_p0 = JNIEnv.NewString(p0);
			IntPtr native_p1 = JNIEnv.NewString(p1);
			IntPtr native_p2 = JNIEnv.NewString(p2);
			JNIEnv.CallStaticVoidMethod(class_ref, method, new JValue(native_p0), new JValue(native_p1), new JValue(native_p2));
			JNIEnv.DeleteLocalRef(native_p0);
			JNIEnv.DeleteLocalRef(native_p1);
			JNIEnv.DeleteLocalRef(native_p2);
		}

		[Register("onEvent", "(Ljava/lang/String;)V", "")]
		public static void OnEvent(string p0)
		{
			CallStaticWithString(ref id_onEvent_Ljava_lang_String_, "onEvent", p0);
		}

		[Register("onEvent", "(Ljava/lang/String;Ljava/util/Map;)V", "")]
		public static void OnEvent(string p0, System.Collections.IDictionary p1)
		{
			IntPtr method = StaticMethod(ref id_onEvent_Ljava_lang_String_Ljava_util_Map_, "onEvent", "(Ljava/lang/String;Ljava/util/Map;)V");
			IntPtr native_p0 = JNIEnv.NewString(p0);
			// Same string-plus-Map conversion and cleanup as the matching logEvent overload.
			IntPtr native_p1 = JavaDictionary.ToLocalJniHandle(p1);
			JNIEnv.CallStaticVoidMethod(class_ref, method, new JValue(native_p0), new JValue(native_p1));
			JNIEnv.DeleteLocalRef(native_p0);
			JNIEnv.DeleteLocalRef(native_p1);
		}

		[Register("onLocationChanged", "(Landroid/location/Location;)V", "")]
		public void OnLocationChanged(Android.Locations.Location p0)
		{
			// Instance call on this wrapper's Handle, so it needs a live Java object behind this
			// instance; the method ID comes from GetMethodID, not the static lookup.
			IntPtr method = InstanceMethod(ref id_onLocationChanged_Landroid_location_Location_, "onLocationChanged", "(Landroid/location/Location;)V");
			JNIEnv.CallVoidMethod(Handle, method, new JValue(p0));
		}

		[Register("onPageView", "()V", "")]
		public static void OnPageView()
		{
			// No arguments, so only the cached method ID is needed.
			IntPtr method = StaticMethod(ref id_onPageView, "onPageView", "()V");
			JNIEnv.CallStaticVoidMethod(class_ref, method);
		}

		[Register("onProviderDisabled", "(Ljava/lang/String;)V", "")]
		public void OnProviderDisabled(string p0)
		{
			IntPtr method = InstanceMethod(ref id_onProviderDisabled_Ljava_lang_String_, "onProviderDisabled", "(Ljava/lang/String;)V");
			// Same one-string pattern as CallStaticWithString but invoked on the instance Handle
			// instead of the class.
			IntPtr native_p0 = JNIEnv.NewString(p0);
			JNIEnv.CallVoidMethod(Handle, method, new JValue(native_p0));
			JNIEnv.DeleteLocalRef(native_p0);
		}

		[Register("onProviderEnabled", "(Ljava/lang/String;)V", "")]
		public void OnProviderEnabled(string p0)
		{
			IntPtr method = InstanceMethod(ref id_onProviderEnabled_Ljava_lang_String_, "onProviderEnabled", "(Ljava/lang/String;)V");
			IntPtr native_p0 = JNIEnv.NewString(p0);
			JNIEnv.CallVoidMethod(Handle, method, new JValue(native_p0));
			JNIEnv.DeleteLocalRef(native_p0);
		}

		[Register("onStartSession", "(Landroid/content/Context;Ljava/lang/String;)V", "")]
		public static void OnStartSession(Android.Content.Context p0, string p1)
		{
			IntPtr method = StaticMethod(ref id_onStartSession_Landroid_content_Context_Ljava_lang_String_, "onStartSession", "(Landroid/content/Context;Ljava/lang/String;)V");
			// Only the second argument needs a local reference; the Context handle is passed
			// directly.
			IntPtr native_p1 = JNIEnv.NewString(p1);
			JNIEnv.CallStaticVoidMethod(class_ref, method, new JValue(p0), new JValue(native_p1));
			JNIEnv.DeleteLocalRef(native_p1);
		}

		[Register("onStatusChanged", "(Ljava/lang/String;ILandroid/os/Bundle;)V", "")]
		public void OnStatusChanged(string p0, Android.Locations.Availability p1, Android.OS.Bundle p2)
		{
			IntPtr method = InstanceMethod(ref id_onStatusChanged_Ljava_lang_String_ILandroid_os_Bundle_, "onStatusChanged", "(Ljava/lang/String;ILandroid/os/Bundle;)V");
			IntPtr native_p0 = JNIEnv.NewString(p0);
			JNIEnv.CallVoidMethod(Handle, method, new JValue(native_p0), new JValue((int) p1), new JValue(p2));
			JNIEnv.DeleteLocalRef(native_p0);
		}

		[Register("setAge", "(I)V", "")]
		public static void SetAge(int p0)
		{
			IntPtr method = StaticMethod(ref id_setAge_I, "setAge", "(I)V");
			JNIEnv.CallStaticVoidMethod(class_ref, method, new JValue(p0));
		}

		[Register("setCanvasUrl", "(Ljava/lang/String;)V", "")]
		public static void SetCanvasUrl(string p0)
		{
			CallStaticWithString(ref id_setCanvasUrl_Ljava_lang_String_, "setCanvasUrl", p0);
		}

		[Register("setCaptureUncaughtExceptions", "(Z)V", "")]
		public static void SetCaptureUncaughtExceptions(bool p0)
		{
			CallStaticWithBool(ref id_setCaptureUncaughtExceptions_Z, "setCaptureUncaughtExceptions", p0);
		}

		[Register("setCatalogIntentName", "(Ljava/lang/String;)V", "")]
		public static void SetCatalogIntentName(string p0)
		{
			CallStaticWithString(ref id_setCatalogIntentName_Ljava_lang_String_, "setCatalogIntentName", p0);
		}

		[Register("setContinueSessionMillis", "(J)V", "")]
		public static void SetContinueSessionMillis(long p0)
		{
			// A C# long matches the Java long J in the signature, so no conversion is needed.
			IntPtr method = StaticMethod(ref id_setContinueSessionMillis_J, "setContinueSessionMillis", "(J)V");
			JNIEnv.CallStaticVoidMethod(class_ref, method, new JValue(p0));
		}

		[Register("setDefaultNoAdsMessage", "(Ljava/lang/String;)V", "")]
		public static void SetDefaultNoAdsMessage(string p0)
		{
			CallStaticWithString(ref id_setDefaultNoAdsMessage_Ljava_lang_String_, "setDefaultNoAdsMessage", p0);
		}

		[Register("setGender", "(B)V", "")]
		public static void SetGender(sbyte p0)
		{
			// sbyte is used because it matches the signed Java byte B in the signature.
			IntPtr method = StaticMethod(ref id_setGender_B, "setGender", "(B)V");
			JNIEnv.CallStaticVoidMethod(class_ref, method, new JValue(p0));
		}

		[Register("setGetAppUrl", "(Ljava/lang/String;)V", "")]
		public static void SetGetAppUrl(string p0)
		{
			CallStaticWithString(ref id_setGetAppUrl_Ljava_lang_String_, "setGetAppUrl", p0);
		}

		[Register("setLocationCriteria", "(Landroid/location/Criteria;)V", "")]
		public static void SetLocationCriteria(Android.Locations.Criteria p0)
		{
			IntPtr method = StaticMethod(ref id_setLocationCriteria_Landroid_location_Criteria_, "setLocationCriteria", "(Landroid/location/Criteria;)V");
			JNIEnv.CallStaticVoidMethod(class_ref, method, new JValue(p0));
		}

		[Register("setLogEnabled", "(Z)V", "")]
		public static void SetLogEnabled(bool p0)
		{
			CallStaticWithBool(ref id_setLogEnabled_Z, "setLogEnabled", p0);
		}

		[Register("setLogEvents", "(Z)V", "")]
		public static void SetLogEvents(bool p0)
		{
			CallStaticWithBool(ref id_setLogEvents_Z, "setLogEvents", p0);
		}

		[Register("setLogLevel", "(I)V", "")]
		public static void SetLogLevel(int p0)
		{
			IntPtr method = StaticMethod(ref id_setLogLevel_I, "setLogLevel", "(I)V");
			JNIEnv.CallStaticVoidMethod(class_ref, method, new JValue(p0));
		}

		[Register("setReportLocation", "(Z)V", "")]
		public static void SetReportLocation(bool p0)
		{
			CallStaticWithBool(ref id_setReportLocation_Z, "setReportLocation", p0);
		}

		[Register("setReportUrl", "(Ljava/lang/String;)V", "")]
		public static void SetReportUrl(string p0)
		{
			CallStaticWithString(ref id_setReportUrl_Ljava_lang_String_, "setReportUrl", p0);
		}

		[Register("setUseHttps", "(Z)V", "")]
		public static void SetUseHttps(bool p0)
		{
			CallStaticWithBool(ref id_setUseHttps_Z, "setUseHttps", p0);
		}

		[Register("setUserId", "(Ljava/lang/String;)V", "")]
		public static void SetUserId(string p0)
		{
			CallStaticWithString(ref id_setUserId_Ljava_lang_String_, "setUserId", p0);
		}

		[Register("setVersionName", "(Ljava/lang/String;)V", "")]
		public static void SetVersionName(string p0)
		{
			CallStaticWithString(ref id_setVersionName_Ljava_lang_String_, "setVersionName", p0);
		}

		/// <summary>
		/// Binding for the nested Java class; unlike the outer class it can be subclassed and
		/// called from Java, through the connector named in the Register attribute on
		/// UncaughtException.
		/// </summary>
		[Register("com/flurry/android/FlurryAgent$FlurryDefaultExceptionHandler", DoNotGenerateAcw = true)]
		public class FlurryDefaultExceptionHandler : Java.Lang.Object, Java.Lang.Thread.IUncaughtExceptionHandler {

			internal static IntPtr java_class_handle;

			/// <summary>
			/// Holds the delegate handed to JNI so it is created once and stays referenced for as
			/// long as the class is loaded.
			/// </summary>
			static Delegate cb_uncaughtException_Ljava_lang_Thread_Ljava_lang_Throwable_;
			static IntPtr id_uncaughtException_Ljava_lang_Thread_Ljava_lang_Throwable_;

			internal static IntPtr class_ref {
				get { return JNIEnv.FindClass("com/flurry/android/FlurryAgent$FlurryDefaultExceptionHandler", ref java_class_handle); }
			}

			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override Type ThresholdType {
				get { return typeof(FlurryAgent.FlurryDefaultExceptionHandler); }
			}

			/// <summary>
			/// Protected so managed subclasses can wrap an existing Java reference while outside
			/// code cannot construct one directly.
			/// </summary>
			protected FlurryDefaultExceptionHandler(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
			{
			}

			/// <summary>
			/// Connector method named in the Register attribute; the runtime calls it to get the
			/// native callback, and the null check makes every call return the same wrapped
			/// delegate.
			/// </summary>
			static Delegate GetUncaughtException_Ljava_lang_Thread_Ljava_lang_Throwable_Handler()
			{
				if (cb_uncaughtException_Ljava_lang_Thread_Ljava_lang_Throwable_ == null)
					cb_uncaughtException_Ljava_lang_Thread_Ljava_lang_Throwable_ = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, IntPtr, IntPtr>(n_UncaughtException_Ljava_lang_Thread_Ljava_lang_Throwable_));
				return cb_uncaughtException_Ljava_lang_Thread_Ljava_lang_Throwable_;
			}

			/// <summary>
			/// Entry point Java invokes; it turns the raw handles into managed wrappers with
			/// DoNotTransfer because the references still belong to the JNI caller, then calls the
			/// virtual method so a managed override runs.
			/// </summary>
			static void n_UncaughtException_Ljava_lang_Thread_Ljava_lang_Throwable_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
			{
				FlurryAgent.FlurryDefaultExceptionHandler handler = Java.Lang.Object.GetObject<FlurryAgent.FlurryDefaultExceptionHandler>(native__this, JniHandleOwnership.DoNotTransfer);
				Java.Lang.Thread thread = Java.Lang.Object.GetObject<Java.Lang.Thread>(native_p0, JniHandleOwnership.DoNotTransfer);
				Java.Lang.Throwable throwable = Java.Lang.Object.GetObject<Java.Lang.Throwable>(native_p1, JniHandleOwnership.DoNotTransfer);
				handler.UncaughtException(thread, throwable);
			}

			[Register("uncaughtException", "(Ljava/lang/Thread;Ljava/lang/Throwable;)V", "GetUncaughtException_Ljava_lang_Thread_Ljava_lang_Throwable_Handler")]
			public virtual void UncaughtException(Java.Lang.Thread p0, Java.Lang.Throwable p1)
			{
				// Lazy method ID lookup, the same as StaticMethod/InstanceMethod but written
				// inline.
				if (id_uncaughtException_Ljava_lang_Thread_Ljava_lang_Throwable_ == IntPtr.Zero)
					id_uncaughtException_Ljava_lang_Thread_Ljava_lang_Throwable_ = JNIEnv.GetMethodID(class_ref, "uncaughtException", "(Ljava/lang/Thread;Ljava/lang/Throwable;)V");

				// An exact instance of this type makes a normal virtual Java call. For a managed
				// subclass, the nonvirtual call runs the Java class's own implementation, so
				// base.UncaughtException inside an override does not dispatch back into that
				// override and recurse.
				if (GetType() == ThresholdType)
					JNIEnv.CallVoidMethod(Handle, id_uncaughtException_Ljava_lang_Thread_Ljava_lang_Throwable_, new JValue(p0), new JValue(p1));
				else
					JNIEnv.CallNonvirtualVoidMethod(Handle, ThresholdClass, id_uncaughtException_Ljava_lang_Thread_Ljava_lang_Throwable_, new JValue(p0), new JValue(p1));
			}
		}
	}
}
