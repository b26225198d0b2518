/*
 * Exposes a Java class to managed code through JNI. Each public member looks up a method ID on
 * first use and caches it, converts its arguments to JNI values, calls the Java method and wraps
 * any result. Each wrapped Java method also has a static pair of a cached delegate and an n_
 * method, which the runtime can register so that Java calls on a managed subclass reach the
 * managed override. The class reference, method IDs and delegates are static, shared by all
 * instances and filled in on first use. An object of exactly this type is called with virtual
 * dispatch, while a managed subclass is called non-virtually on this Java class, so a subclass
 * calling base reaches the Java code.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Android.Runtime;
using Android.Util;
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Graphics;
using Java.Lang;
 
namespace FlurrySdk
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.flurry.android']/class[@name='AppCircle']"
	[global::Android.Runtime.Register ("com/flurry/android/AppCircle", DoNotGenerateAcw=true)]
	public class AppCircle : global::Java.Lang.Object {
		/// <summary>
		/// Cached global reference to the Java class, filled on first use of class_ref.
		/// </summary>
		internal static IntPtr java_class_handle;
		/// <summary>
		/// java_class_handle is passed by ref, so FindClass resolves the class only while the cache
		/// is IntPtr.Zero and stores the handle there; later reads return the cached value. Every
		/// method-ID lookup below goes through this property, which resolves the class before any
		/// ID.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/flurry/android/AppCircle", ref java_class_handle);
			}
		}

		/// <summary>
		/// This is the target of non-virtual calls when the managed instance is a subclass. It is
		/// always the AppCircle class itself, never the Java class registered for the subclass.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// Every member compares GetType() against this. If they are equal, the object is exactly
		/// AppCircle and a normal virtual JNI call is used; any managed subclass fails the test and
		/// takes the non-virtual path.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (AppCircle); }
		}

		/// <summary>
		/// The runtime uses this to wrap an existing Java reference. transfer says whether the new
		/// wrapper takes over that reference (TransferLocalRef) or leaves it with the caller
		/// (DoNotTransfer).
		/// </summary>
		protected AppCircle (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}


		/// <summary>
		/// Method ID of the no-argument Java constructor. It is looked up on the first direct
		/// construction of an exact AppCircle and reused afterwards; subclass construction never
		/// reads it.
		/// </summary>
		static IntPtr id_ctor;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.flurry.android']/class[@name='AppCircle']/constructor[@name='AppCircle' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public AppCircle () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If a Java object is already attached to this wrapper, the constructor returns early
			// and no second Java instance is created.
			if (Handle != IntPtr.Zero)
				return;
			// For a managed subclass such as MyCircle : AppCircle, GetType() is MyCircle.
			// CreateInstance then builds the Java type registered for MyCircle rather than a plain
			// AppCircle, so Java calls can reach the subclass's overrides. SetHandle takes
			// ownership of the local reference it returns.
			if (GetType () != typeof (AppCircle)) {
				SetHandle (
						JNIEnv.CreateInstance (GetType (), "()V", new JValue [0]),
						JniHandleOwnership.TransferLocalRef);
				return;
			}

			// Only an exact AppCircle reaches this point. The constructor ID is resolved once and
			// then kept in the static field.
			if (id_ctor == IntPtr.Zero)
				id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
			// NewObject returns a local reference. TransferLocalRef gives it to the wrapper, which
			// then owns it, so nothing here deletes it separately.
			SetHandle (JNIEnv.NewObject (class_ref, id_ctor), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Holds the delegate for the Java-to-managed getAllOffers() callback once it has been
		/// created. Later registrations reuse this one instance, and the static field keeps it
		/// reachable for as long as Java may call it.
		/// </summary>
		static Delegate cb_getAllOffers;
#pragma warning disable 0169
		/// <summary>
		/// The Register attribute on AllOffers names this method as its third argument. Through
		/// that name the runtime gets the delegate when it registers native methods for a
		/// subclass's Java type. A delegate is built only while the cache is null.
		/// </summary>
		static Delegate GetGetAllOffersHandler ()
		{
			if (cb_getAllOffers == null)
				cb_getAllOffers = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetAllOffers);
			return cb_getAllOffers;
		}

		/// <summary>
		/// Runs when Java calls getAllOffers() on a subclass object. It finds the managed object
		/// for native__this without taking ownership of Java's reference, then reads the AllOffers
		/// property, which may be overridden.
		/// </summary>
		static IntPtr n_GetAllOffers (IntPtr jnienv, IntPtr native__this)
		{
			global::FlurrySdk.AppCircle __this = global::Java.Lang.Object.GetObject<global::FlurrySdk.AppCircle> (native__this, JniHandleOwnership.DoNotTransfer);
			// Converts the managed IList into a local reference to a Java list, because Java
			// expects a jobject back from this callback.
			return JavaList.ToLocalJniHandle (__this.AllOffers);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for the zero-argument getAllOffers overload. The string overload further down
		/// keeps its own field because its JNI signature differs.
		/// </summary>
		static IntPtr id_getAllOffers;
		/// <summary>
		/// Each read calls Java. The java.util.List that comes back is wrapped in a JavaList, which
		/// owns the returned local reference.
		/// </summary>
		public virtual global::System.Collections.IList AllOffers {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.flurry.android']/class[@name='AppCircle']/method[@name='getAllOffers' and count(parameter)=0]"
			[Register ("getAllOffers", "()Ljava/util/List;", "GetGetAllOffersHandler")]
			get {
				// Resolved lazily against class_ref. After the first read, the ID is reused for
				// every instance.
				if (id_getAllOffers == IntPtr.Zero)
					id_getAllOffers = JNIEnv.GetMethodID (class_ref, "getAllOffers", "()Ljava/util/List;");
				// Worked case: on a wrapper of exact type AppCircle, GetType() equals
				// ThresholdType, so CallObjectMethod dispatches virtually. On a subclass instance,
				// CallNonvirtualObjectMethod runs AppCircle's own Java getAllOffers, so a subclass
				// override that reads base.AllOffers does not loop back through n_GetAllOffers.
				if (GetType () == ThresholdType)
					return global::Android.Runtime.JavaList.FromJniHandle (JNIEnv.CallObjectMethod  (Handle, id_getAllOffers), JniHandleOwnership.TransferLocalRef);
				else
					return global::Android.Runtime.JavaList.FromJniHandle (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, id_getAllOffers), JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Delegate cache for the hasAds() callback, shared by all instances.
		/// </summary>
		static Delegate cb_hasAds;
#pragma warning disable 0169
		/// <summary>
		/// Supplies a Func&lt;IntPtr, IntPtr, bool&gt;. Its two pointers are the JNI environment
		/// and the Java this reference, and its bool is the jboolean result of the ()Z signature.
		/// </summary>
		static Delegate GetHasAdsHandler ()
		{
			if (cb_hasAds == null)
				cb_hasAds = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_HasAds);
			return cb_hasAds;
		}

		/// <summary>
		/// Returns the managed HasAds value directly, so a subclass that overrides HasAds answers
		/// Java callers too.
		/// </summary>
		static bool n_HasAds (IntPtr jnienv, IntPtr native__this)
		{
			global::FlurrySdk.AppCircle __this = global::Java.Lang.Object.GetObject<global::FlurrySdk.AppCircle> (native__this, JniHandleOwnership.DoNotTransfer);
			return __this.HasAds;
		}
#pragma warning restore 0169

		/// <summary>
		/// ID for hasAds() with signature ()Z, resolved on the first read of HasAds.
		/// </summary>
		static IntPtr id_hasAds;
		/// <summary>
		/// No value is kept on the managed object; every read makes a fresh JNI call.
		/// </summary>
		public virtual bool HasAds {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.flurry.android']/class[@name='AppCircle']/method[@name='hasAds' and count(parameter)=0]"
			[Register ("hasAds", "()Z", "GetHasAdsHandler")]
			get {
				if (id_hasAds == IntPtr.Zero)
					id_hasAds = JNIEnv.GetMethodID (class_ref, "hasAds", "()Z");
				// This is the same exact-type test the other members use; here only the boolean
				// call variants differ.
				if (GetType () == ThresholdType)
					return JNIEnv.CallBooleanMethod  (Handle, id_hasAds);
				else
					return JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, id_hasAds);
			}
		}

		/// <summary>
		/// Delegate cache for the isLaunchCanvasOnBannerClicked() callback; a delegate is created
		/// only while this is null.
		/// </summary>
		static Delegate cb_isLaunchCanvasOnBannerClicked;
#pragma warning disable 0169
		/// <summary>
		/// Registered under the name given as the third argument of the Register attribute on
		/// IsLaunchCanvasOnBannerClicked.
		/// </summary>
		static Delegate GetIsLaunchCanvasOnBannerClickedHandler ()
		{
			if (cb_isLaunchCanvasOnBannerClicked == null)
				cb_isLaunchCanvasOnBannerClicked = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsLaunchCanvasOnBannerClicked);
			return cb_isLaunchCanvasOnBannerClicked;
		}

		/// <summary>
		/// Forwards a Java call to the managed property, so a subclass that overrides
		/// IsLaunchCanvasOnBannerClicked also answers callers on the Java side.
		/// </summary>
		static bool n_IsLaunchCanvasOnBannerClicked (IntPtr jnienv, IntPtr native__this)
		{
			global::FlurrySdk.AppCircle __this = global::Java.Lang.Object.GetObject<global::FlurrySdk.AppCircle> (native__this, JniHandleOwnership.DoNotTransfer);
			// The property is virtual, so this reaches the most-derived managed override.
			return __this.IsLaunchCanvasOnBannerClicked;
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for the zero-argument boolean query, resolved on the first read.
		/// </summary>
		static IntPtr id_isLaunchCanvasOnBannerClicked;
		/// <summary>
		/// Getter only. Each read queries the Java object, so the result always reflects its
		/// current state rather than a managed copy.
		/// </summary>
		public virtual bool IsLaunchCanvasOnBannerClicked {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.flurry.android']/class[@name='AppCircle']/method[@name='isLaunchCanvasOnBannerClicked' and count(parameter)=0]"
			[Register ("isLaunchCanvasOnBannerClicked", "()Z", "GetIsLaunchCanvasOnBannerClickedHandler")]
			get {
				if (id_isLaunchCanvasOnBannerClicked == IntPtr.Zero)
					id_isLaunchCanvasOnBannerClicked = JNIEnv.GetMethodID (class_ref, "isLaunchCanvasOnBannerClicked", "()Z");
				// An exact AppCircle is called virtually; a subclass goes straight to AppCircle's
				// Java method.
				if (GetType () == ThresholdType)
					return JNIEnv.CallBooleanMethod  (Handle, id_isLaunchCanvasOnBannerClicked);
				else
					return JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, id_isLaunchCanvasOnBannerClicked);
			}
		}

		/// <summary>
		/// Delegate cache for the isLaunchCatalogOnBannerClicked() callback.
		/// </summary>
		static Delegate cb_isLaunchCatalogOnBannerClicked;
#pragma warning disable 0169
		/// <summary>
		/// The runtime looks this up by name from the Register attribute on
		/// IsLaunchCatalogOnBannerClicked.
		/// </summary>
		static Delegate GetIsLaunchCatalogOnBannerClickedHandler ()
		{
			if (cb_isLaunchCatalogOnBannerClicked == null)
				cb_isLaunchCatalogOnBannerClicked = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsLaunchCatalogOnBannerClicked);
			return cb_isLaunchCatalogOnBannerClicked;
		}

		/// <summary>
		/// Resolves the managed object for the Java this reference without owning it, then returns
		/// the value of the virtual property.
		/// </summary>
		static bool n_IsLaunchCatalogOnBannerClicked (IntPtr jnienv, IntPtr native__this)
		{
			global::FlurrySdk.AppCircle __this = global::Java.Lang.Object.GetObject<global::FlurrySdk.AppCircle> (native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsLaunchCatalogOnBannerClicked;
		}
#pragma warning restore 0169

		/// <summary>
		/// ID for the catalog flag query, shared by all instances once resolved.
		/// </summary>
		static IntPtr id_isLaunchCatalogOnBannerClicked;
		/// <summary>
		/// Read-only, and every read costs one JNI call; nothing is stored on the managed side.
		/// </summary>
		public virtual bool IsLaunchCatalogOnBannerClicked {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.flurry.android']/class[@name='AppCircle']/method[@name='isLaunchCatalogOnBannerClicked' and count(parameter)=0]"
			[Register ("isLaunchCatalogOnBannerClicked", "()Z", "GetIsLaunchCatalogOnBannerClickedHandler")]
			get {
				if (id_isLaunchCatalogOnBannerClicked == IntPtr.Zero)
					id_isLaunchCatalogOnBannerClicked = JNIEnv.GetMethodID (class_ref, "isLaunchCatalogOnBannerClicked", "()Z");
				// For a subclass, the non-virtual call keeps a base-property read from re-entering
				// n_IsLaunchCatalogOnBannerClicked.
				if (GetType () == ThresholdType)
					return JNIEnv.CallBooleanMethod  (Handle, id_isLaunchCatalogOnBannerClicked);
				else
					return JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, id_isLaunchCatalogOnBannerClicked);
			}
		}

		/// <summary>
		/// Delegate cache for the zero-argument getOffer() callback, which is separate from the
		/// one-string overload further down.
		/// </summary>
		static Delegate cb_getOffer;
#pragma warning disable 0169
		/// <summary>
		/// Builds a Func&lt;IntPtr, IntPtr, IntPtr&gt;, whose last IntPtr is the object reference
		/// returned to Java.
		/// </summary>
		static Delegate GetGetOfferHandler ()
		{
			if (cb_getOffer == null)
				cb_getOffer = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetOffer);
			return cb_getOffer;
		}

		/// <summary>
		/// Runs when Java calls getOffer() on a subclass object and returns whatever the managed
		/// Offer property yields.
		/// </summary>
		static IntPtr n_GetOffer (IntPtr jnienv, IntPtr native__this)
		{
			global::FlurrySdk.AppCircle __this = global::Java.Lang.Object.GetObject<global::FlurrySdk.AppCircle> (native__this, JniHandleOwnership.DoNotTransfer);
			// ToLocalJniHandle gives Java a new local reference to the Java object behind the
			// returned Offer.
			return JNIEnv.ToLocalJniHandle (__this.Offer);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for getOffer() with the zero-argument signature, used only by the Offer
		/// property.
		/// </summary>
		static IntPtr id_getOffer;
		/// <summary>
		/// Each read calls Java and wraps the result. GetObject&lt;Offer&gt; finds or creates the
		/// managed wrapper for the returned local reference and, through TransferLocalRef, takes
		/// ownership of it.
		/// </summary>
		public virtual global::FlurrySdk.Offer Offer {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.flurry.android']/class[@name='AppCircle']/method[@name='getOffer' and count(parameter)=0]"
			[Register ("getOffer", "()Lcom/flurry/android/Offer;", "GetGetOfferHandler")]
			get {
				if (id_getOffer == IntPtr.Zero)
					id_getOffer = JNIEnv.GetMethodID (class_ref, "getOffer", "()Lcom/flurry/android/Offer;");
				// Both branches pass ownership of the returned reference to the wrapper in the
				// same way; they differ only in dispatch.
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::FlurrySdk.Offer> (JNIEnv.CallObjectMethod  (Handle, id_getOffer), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::FlurrySdk.Offer> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, id_getOffer), JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Delegate cache for the acceptOffer(Context, long) callback.
		/// </summary>
		static Delegate cb_acceptOffer_Landroid_content_Context_J;
#pragma warning disable 0169
		/// <summary>
		/// The Action has four parameters: the JNI environment, this, the Context reference and the
		/// 64-bit value.
		/// </summary>
		static Delegate GetAcceptOffer_Landroid_content_Context_JHandler ()
		{
			if (cb_acceptOffer_Landroid_content_Context_J == null)
				cb_acceptOffer_Landroid_content_Context_J = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, long>) n_AcceptOffer_Landroid_content_Context_J);
			return cb_acceptOffer_Landroid_content_Context_J;
		}

		/// <summary>
		/// Wraps the Context reference without taking ownership. p1 arrives as a long matching the
		/// J in the signature and is passed on unchanged.
		/// </summary>
		static void n_AcceptOffer_Landroid_content_Context_J (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, long p1)
		{
			global::FlurrySdk.AppCircle __this = global::Java.Lang.Object.GetObject<global::FlurrySdk.AppCircle> (native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.Context p0 = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_p0, JniHandleOwnership.DoNotTransfer);
			// Calls the virtual method, so a subclass override runs with the wrapped Context.
			__this.AcceptOffer (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// ID for acceptOffer. The suffix of the name records the JNI parameter types,
		/// Landroid/content/Context; and J.
		/// </summary>
		static IntPtr id_acceptOffer_Landroid_content_Context_J;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.flurry.android']/class[@name='AppCircle']/method[@name='acceptOffer' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='long']]"
		[Register ("acceptOffer", "(Landroid/content/Context;J)V", "GetAcceptOffer_Landroid_content_Context_JHandler")]
		public virtual unsafe void AcceptOffer (global::Android.Content.Context p0, long p1)
		{
			if (id_acceptOffer_Landroid_content_Context_J == IntPtr.Zero)
				id_acceptOffer_Landroid_content_Context_J = JNIEnv.GetMethodID (class_ref, "acceptOffer", "(Landroid/content/Context;J)V");
			// p0 goes in as a JValue built from the Context wrapper's existing handle, so no local
			// reference is created or deleted for it. Contrast the string parameters elsewhere,
			// which each need one.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle, id_acceptOffer_Landroid_content_Context_J, new JValue (p0), new JValue (p1));
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_acceptOffer_Landroid_content_Context_J, new JValue (p0), new JValue (p1));
		}

		/// <summary>
		/// Delegate cache for the two-string addUserCookie callback.
		/// </summary>
		static Delegate cb_addUserCookie_Ljava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// The two trailing IntPtr parameters of the Action are the Java string references for p0
		/// and p1.
		/// </summary>
		static Delegate GetAddUserCookie_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_addUserCookie_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_addUserCookie_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_AddUserCookie_Ljava_lang_String_Ljava_lang_String_);
			return cb_addUserCookie_Ljava_lang_String_Ljava_lang_String_;
		}

		/// <summary>
		/// Both Java strings are copied into managed strings without releasing Java's references,
		/// which stay with the caller of the native method.
		/// </summary>
		static void n_AddUserCookie_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::FlurrySdk.AppCircle __this = global::Java.Lang.Object.GetObject<global::FlurrySdk.AppCircle> (native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			// Hands the copied strings to the virtual managed method, which a subclass may
			// override.
			__this.AddUserCookie (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// ID for addUserCookie(String, String), resolved on the first call.
		/// </summary>
		static IntPtr id_addUserCookie_Ljava_lang_String_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.flurry.android']/class[@name='AppCircle']/method[@name='addUserCookie' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[Register ("addUserCookie", "(Ljava/lang/String;Ljava/lang/String;)V", "GetAddUserCookie_Ljava_lang_String_Ljava_lang_String_Handler")]
		public virtual unsafe void AddUserCookie (string p0, string p1)
		{
			// Resolved once, then reused by every instance and every later call.
			if (id_addUserCookie_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
				id_addUserCookie_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "addUserCookie", "(Ljava/lang/String;Ljava/lang/String;)V");
			// NewString creates one local reference per argument. They must exist before the call
			// because JValue carries JNI handles, not managed strings.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			// Both branches pass the same two string handles in the same order as the Java
			// parameters.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle, id_addUserCookie_Ljava_lang_String_Ljava_lang_String_, new JValue (native_p0), new JValue (native_p1));
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_addUserCookie_Ljava_lang_String_Ljava_lang_String_, new JValue (native_p0), new JValue (native_p1));
			// Both local references are deleted after the call returns, so repeated calls on a
			// long-lived thread do not accumulate references in the JNI local reference table.
			JNIEnv.DeleteLocalRef (native_p0);
			JNIEnv.DeleteLocalRef (native_p1);
		}

		/// <summary>
		/// Delegate cache for the clearUserCookies() callback.
		/// </summary>
		static Delegate cb_clearUserCookies;
#pragma warning disable 0169
		/// <summary>
		/// The delegate takes only the environment and this pointers, because the Java method has
		/// no parameters.
		/// </summary>
		static Delegate GetClearUserCookiesHandler ()
		{
			if (cb_clearUserCookies == null)
				cb_clearUserCookies = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_ClearUserCookies);
			return cb_clearUserCookies;
		}

		/// <summary>
		/// With no arguments to convert, the callback only resolves the managed object and calls
		/// the virtual method.
		/// </summary>
		static void n_ClearUserCookies (IntPtr jnienv, IntPtr native__this)
		{
			global::FlurrySdk.AppCircle __this = global::Java.Lang.Object.GetObject<global::FlurrySdk.AppCircle> (native__this, JniHandleOwnership.DoNotTransfer);
			__this.ClearUserCookies ();
		}
#pragma warning restore 0169

		/// <summary>
		/// ID for clearUserCookies() with signature ()V.
		/// </summary>
		static IntPtr id_clearUserCookies;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.flurry.android']/class[@name='AppCircle']/method[@name='clearUserCookies' and count(parameter)=0]"
		[Register ("clearUserCookies", "()V", "GetClearUserCookiesHandler")]
		public virtual unsafe void ClearUserCookies ()
		{
			if (id_clearUserCookies == IntPtr.Zero)
				id_clearUserCookies = JNIEnv.GetMethodID (class_ref, "clearUserCookies", "()V");
			// No arguments or references need cleanup, so only the dispatch choice matters here.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle, id_clearUserCookies);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_clearUserCookies);
		}

		/// <summary>
		/// Separate from cb_getAllOffers because this callback takes an extra string and is
		/// registered under a different signature.
		/// </summary>
		static Delegate cb_getAllOffers_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Named by the Register attribute on GetAllOffers(string).
		/// </summary>
		static Delegate GetGetAllOffers_Ljava_lang_String_Handler ()
		{
			if (cb_getAllOffers_Ljava_lang_String_ == null)
				cb_getAllOffers_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_GetAllOffers_Ljava_lang_String_);
			return cb_getAllOffers_Ljava_lang_String_;
		}

		/// <summary>
		/// Copies the Java string into a managed string without owning the Java reference, then
		/// calls the managed overload.
		/// </summary>
		static IntPtr n_GetAllOffers_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::FlurrySdk.AppCircle __this = global::Java.Lang.Object.GetObject<global::FlurrySdk.AppCircle> (native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// The managed result becomes a local reference to a Java list, which is what Java
			// expects back.
			IntPtr __ret = JavaList.ToLocalJniHandle (__this.GetAllOffers (p0));
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// The overload's own method ID, separate from id_getAllOffers because the signature has a
		/// String parameter.
		/// </summary>
		static IntPtr id_getAllOffers_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.flurry.android']/class[@name='AppCircle']/method[@name='getAllOffers' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("getAllOffers", "(Ljava/lang/String;)Ljava/util/List;", "GetGetAllOffers_Ljava_lang_String_Handler")]
		public virtual unsafe global::System.Collections.IList GetAllOffers (string p0)
		{
			// Resolved by name and full signature, so it cannot collide with the zero-argument
			// getAllOffers.
			if (id_getAllOffers_Ljava_lang_String_ == IntPtr.Zero)
				id_getAllOffers_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "getAllOffers", "(Ljava/lang/String;)Ljava/util/List;");
			// Local reference for p0; it must outlive the Java call below.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			global::System.Collections.IList __ret;
			// The returned list is wrapped with TransferLocalRef before the argument reference is
			// released.
			if (GetType () == ThresholdType)
				__ret = JavaList.FromJniHandle (JNIEnv.CallObjectMethod  (Handle, id_getAllOffers_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			else
				__ret = JavaList.FromJniHandle (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, id_getAllOffers_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			// The JavaList holds its own reference to the result, so deleting native_p0 here does
			// not affect __ret.
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}

		/// <summary>
		/// Delegate cache for the getHook callback, whose Java signature takes a Context, a String
		/// and an int.
		/// </summary>
		static Delegate cb_getHook_Landroid_content_Context_Ljava_lang_String_I;
#pragma warning disable 0169
		/// <summary>
		/// The Func has five inputs and one output: environment, this, Context, String, int, and
		/// the View reference returned to Java.
		/// </summary>
		static Delegate GetGetHook_Landroid_content_Context_Ljava_lang_String_IHandler ()
		{
			if (cb_getHook_Landroid_content_Context_Ljava_lang_String_I == null)
				cb_getHook_Landroid_content_Context_Ljava_lang_String_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, int, IntPtr>) n_GetHook_Landroid_content_Context_Ljava_lang_String_I);
			return cb_getHook_Landroid_content_Context_Ljava_lang_String_I;
		}

		/// <summary>
		/// Converts each Java argument: the Context wrapper is looked up without ownership, the
		/// string is copied, and the int p2 is passed as is.
		/// </summary>
		static IntPtr n_GetHook_Landroid_content_Context_Ljava_lang_String_I (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, int p2)
		{
			global::FlurrySdk.AppCircle __this = global::Java.Lang.Object.GetObject<global::FlurrySdk.AppCircle> (native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.Context p0 = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_p0, JniHandleOwnership.DoNotTransfer);
			string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			// The View returned by the managed method goes back to Java as a new local reference.
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.GetHook (p0, p1, p2));
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// ID for getHook, whose signature returns android/view/View.
		/// </summary>
		static IntPtr id_getHook_Landroid_content_Context_Ljava_lang_String_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.flurry.android']/class[@name='AppCircle']/method[@name='getHook' and count(parameter)=3 and parameter[1][@type='android.content.Context'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='int']]"
		[Register ("getHook", "(Landroid/content/Context;Ljava/lang/String;I)Landroid/view/View;", "GetGetHook_Landroid_content_Context_Ljava_lang_String_IHandler")]
		public virtual unsafe global::Android.Views.View GetHook (global::Android.Content.Context p0, string p1, int p2)
		{
			// Looked up once against class_ref, then reused.
			if (id_getHook_Landroid_content_Context_Ljava_lang_String_I == IntPtr.Zero)
				id_getHook_Landroid_content_Context_Ljava_lang_String_I = JNIEnv.GetMethodID (class_ref, "getHook", "(Landroid/content/Context;Ljava/lang/String;I)Landroid/view/View;");
			// Only p1 needs a temporary local reference. p0 is passed by its existing handle and
			// p2 as a plain jint.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			global::Android.Views.View __ret;
			// The View that Java returns is wrapped with TransferLocalRef, so the managed View
			// owns that reference and the caller does not release it.
			if (GetType () == ThresholdType)
				__ret = global::Java.Lang.Object.GetObject<global::Android.Views.View> (JNIEnv.CallObjectMethod  (Handle, id_getHook_Landroid_content_Context_Ljava_lang_String_I, new JValue (p0), new JValue (native_p1), new JValue (p2)), JniHandleOwnership.TransferLocalRef);
			else
				__ret = global::Java.Lang.Object.GetObject<global::Android.Views.View> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, id_getHook_Landroid_content_Context_Ljava_lang_String_I, new JValue (p0), new JValue (native_p1), new JValue (p2)), JniHandleOwnership.TransferLocalRef);
			// The string reference is released only after the result has been wrapped.
			JNIEnv.DeleteLocalRef (native_p1);
			return __ret;
		}

		/// <summary>
		/// Delegate cache for the one-string getOffer callback.
		/// </summary>
		static Delegate cb_getOffer_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Registered by the runtime under the handler name in the Register attribute on
		/// GetOffer(string).
		/// </summary>
		static Delegate GetGetOffer_Ljava_lang_String_Handler ()
		{
			if (cb_getOffer_Ljava_lang_String_ == null)
				cb_getOffer_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_GetOffer_Ljava_lang_String_);
			return cb_getOffer_Ljava_lang_String_;
		}

		/// <summary>
		/// Copies the string argument and calls the managed overload, which may be overridden.
		/// </summary>
		static IntPtr n_GetOffer_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::FlurrySdk.AppCircle __this = global::Java.Lang.Object.GetObject<global::FlurrySdk.AppCircle> (native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.GetOffer (p0));
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// ID for the one-argument getOffer overload, distinct from id_getOffer used by the Offer
		/// property.
		/// </summary>
		static IntPtr id_getOffer_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.flurry.android']/class[@name='AppCircle']/method[@name='getOffer' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("getOffer", "(Ljava/lang/String;)Lcom/flurry/android/Offer;", "GetGetOffer_Ljava_lang_String_Handler")]
		public virtual unsafe global::FlurrySdk.Offer GetOffer (string p0)
		{
			// Resolved by full signature, so the zero-argument getOffer is never picked by
			// mistake.
			if (id_getOffer_Ljava_lang_String_ == IntPtr.Zero)
				id_getOffer_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "getOffer", "(Ljava/lang/String;)Lcom/flurry/android/Offer;");
			// The sequence is: create the string reference, call Java, wrap the returned Offer,
			// then delete the string reference before returning.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			global::FlurrySdk.Offer __ret;
			// The Offer wrapper takes ownership of the returned local reference.
			if (GetType () == ThresholdType)
				__ret = global::Java.Lang.Object.GetObject<global::FlurrySdk.Offer> (JNIEnv.CallObjectMethod  (Handle, id_getOffer_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			else
				__ret = global::Java.Lang.Object.GetObject<global::FlurrySdk.Offer> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, id_getOffer_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			// native_p0 is released whichever dispatch branch ran.
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}

		/// <summary>
		/// Delegate cache for the launchCanvasOnBannerClicked(boolean) callback.
		/// </summary>
		static Delegate cb_launchCanvasOnBannerClicked_Z;
#pragma warning disable 0169
		/// <summary>
		/// The Action's bool parameter matches the Z parameter in the Java signature.
		/// </summary>
		static Delegate GetLaunchCanvasOnBannerClicked_ZHandler ()
		{
			if (cb_launchCanvasOnBannerClicked_Z == null)
				cb_launchCanvasOnBannerClicked_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_LaunchCanvasOnBannerClicked_Z);
			return cb_launchCanvasOnBannerClicked_Z;
		}

		/// <summary>
		/// Java's boolean arrives already as a C# bool and is passed straight to the managed
		/// method.
		/// </summary>
		static void n_LaunchCanvasOnBannerClicked_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::FlurrySdk.AppCircle __this = global::Java.Lang.Object.GetObject<global::FlurrySdk.AppCircle> (native__this, JniHandleOwnership.DoNotTransfer);
			__this.LaunchCanvasOnBannerClicked (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// ID for launchCanvasOnBannerClicked with signature (Z)V.
		/// </summary>
		static IntPtr id_launchCanvasOnBannerClicked_Z;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.flurry.android']/class[@name='AppCircle']/method[@name='launchCanvasOnBannerClicked' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("launchCanvasOnBannerClicked", "(Z)V", "GetLaunchCanvasOnBannerClicked_ZHandler")]
		public virtual unsafe void LaunchCanvasOnBannerClicked (bool p0)
		{
			// Resolved on the first call and then reused.
			if (id_launchCanvasOnBannerClicked_Z == IntPtr.Zero)
				id_launchCanvasOnBannerClicked_Z = JNIEnv.GetMethodID (class_ref, "launchCanvasOnBannerClicked", "(Z)V");
			// JValue(bool) carries the flag as a jboolean, and no reference needs cleaning up
			// afterwards.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle, id_launchCanvasOnBannerClicked_Z, new JValue (p0));
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_launchCanvasOnBannerClicked_Z, new JValue (p0));
		}

		/// <summary>
		/// Delegate cache for the launchCatalogOnBannerClicked(boolean) callback.
		/// </summary>
		static Delegate cb_launchCatalogOnBannerClicked_Z;
#pragma warning disable 0169
		static Delegate GetLaunchCatalogOnBannerClicked_ZHandler ()
		{
			if (cb_launchCatalogOnBannerClicked_Z == null)
				cb_launchCatalogOnBannerClicked_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_LaunchCatalogOnBannerClicked_Z);
			return cb_launchCatalogOnBannerClicked_Z;
		}

		/// <summary>
		/// Resolves the managed object and forwards the boolean unchanged to the virtual method.
		/// </summary>
		static void n_LaunchCatalogOnBannerClicked_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::FlurrySdk.AppCircle __this = global::Java.Lang.Object.GetObject<global::FlurrySdk.AppCircle> (native__this, JniHandleOwnership.DoNotTransfer);
			__this.LaunchCatalogOnBannerClicked (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// ID for launchCatalogOnBannerClicked, which has the same (Z)V shape as the canvas variant
		/// but resolves to a different Java method.
		/// </summary>
		static IntPtr id_launchCatalogOnBannerClicked_Z;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.flurry.android']/class[@name='AppCircle']/method[@name='launchCatalogOnBannerClicked' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("launchCatalogOnBannerClicked", "(Z)V", "GetLaunchCatalogOnBannerClicked_ZHandler")]
		public virtual unsafe void LaunchCatalogOnBannerClicked (bool p0)
		{
			// Looked up once by name and signature.
			if (id_launchCatalogOnBannerClicked_Z == IntPtr.Zero)
				id_launchCatalogOnBannerClicked_Z = JNIEnv.GetMethodID (class_ref, "launchCatalogOnBannerClicked", "(Z)V");
			// A subclass calls AppCircle's Java method non-virtually, so base calls from an
			// override do not re-enter the callback.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle, id_launchCatalogOnBannerClicked_Z, new JValue (p0));
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_launchCatalogOnBannerClicked_Z, new JValue (p0));
		}

		/// <summary>
		/// Cache for the one-argument openCatalog callback; the two-argument overload below keeps
		/// its own cache.
		/// </summary>
		static Delegate cb_openCatalog_Landroid_content_Context_;
#pragma warning disable 0169
		static Delegate GetOpenCatalog_Landroid_content_Context_Handler ()
		{
			if (cb_openCatalog_Landroid_content_Context_ == null)
				cb_openCatalog_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OpenCatalog_Landroid_content_Context_);
			return cb_openCatalog_Landroid_content_Context_;
		}

		/// <summary>
		/// Runs for Java calls to openCatalog(Context) on a subclass object.
		/// </summary>
		static void n_OpenCatalog_Landroid_content_Context_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::FlurrySdk.AppCircle __this = global::Java.Lang.Object.GetObject<global::FlurrySdk.AppCircle> (native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.Context p0 = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OpenCatalog (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// ID for openCatalog(Context). It shares the Java name with the two-argument overload but
		/// resolves to a different method by signature.
		/// </summary>
		static IntPtr id_openCatalog_Landroid_content_Context_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.flurry.android']/class[@name='AppCircle']/method[@name='openCatalog' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("openCatalog", "(Landroid/content/Context;)V", "GetOpenCatalog_Landroid_content_Context_Handler")]
		public virtual unsafe void OpenCatalog (global::Android.Content.Context p0)
		{
			// Resolved once against class_ref.
			if (id_openCatalog_Landroid_content_Context_ == IntPtr.Zero)
				id_openCatalog_Landroid_content_Context_ = JNIEnv.GetMethodID (class_ref, "openCatalog", "(Landroid/content/Context;)V");
			// The Context goes in by its existing handle, so there is nothing to release
			// afterwards.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle, id_openCatalog_Landroid_content_Context_, new JValue (p0));
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_openCatalog_Landroid_content_Context_, new JValue (p0));
		}

		/// <summary>
		/// Cache for the openCatalog(Context, String) callback.
		/// </summary>
		static Delegate cb_openCatalog_Landroid_content_Context_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetOpenCatalog_Landroid_content_Context_Ljava_lang_String_Handler ()
		{
			if (cb_openCatalog_Landroid_content_Context_Ljava_lang_String_ == null)
				cb_openCatalog_Landroid_content_Context_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_OpenCatalog_Landroid_content_Context_Ljava_lang_String_);
			return cb_openCatalog_Landroid_content_Context_Ljava_lang_String_;
		}

		/// <summary>
		/// Wraps the Context without ownership, copies the string, then calls the two-argument
		/// managed overload.
		/// </summary>
		static void n_OpenCatalog_Landroid_content_Context_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::FlurrySdk.AppCircle __this = global::Java.Lang.Object.GetObject<global::FlurrySdk.AppCircle> (native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.Context p0 = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_p0, JniHandleOwnership.DoNotTransfer);
			string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.OpenCatalog (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// ID for the two-argument openCatalog, resolved by full signature.
		/// </summary>
		static IntPtr id_openCatalog_Landroid_content_Context_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.flurry.android']/class[@name='AppCircle']/method[@name='openCatalog' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='java.lang.String']]"
		[Register ("openCatalog", "(Landroid/content/Context;Ljava/lang/String;)V", "GetOpenCatalog_Landroid_content_Context_Ljava_lang_String_Handler")]
		public virtual unsafe void OpenCatalog (global::Android.Content.Context p0, string p1)
		{
			// Looked up on the first call only.
			if (id_openCatalog_Landroid_content_Context_Ljava_lang_String_ == IntPtr.Zero)
				id_openCatalog_Landroid_content_Context_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "openCatalog", "(Landroid/content/Context;Ljava/lang/String;)V");
			// Only the string argument needs a local reference; the Context is passed by its
			// handle.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle, id_openCatalog_Landroid_content_Context_Ljava_lang_String_, new JValue (p0), new JValue (native_p1));
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_openCatalog_Landroid_content_Context_Ljava_lang_String_, new JValue (p0), new JValue (native_p1));
			// The string reference is deleted after the call, on either dispatch path.
			JNIEnv.DeleteLocalRef (native_p1);
		}

		/// <summary>
		/// Delegate cache for the removeOffers(List) callback.
		/// </summary>
		static Delegate cb_removeOffers_Ljava_util_List_;
#pragma warning disable 0169
		static Delegate GetRemoveOffers_Ljava_util_List_Handler ()
		{
			if (cb_removeOffers_Ljava_util_List_ == null)
				cb_removeOffers_Ljava_util_List_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_RemoveOffers_Ljava_util_List_);
			return cb_removeOffers_Ljava_util_List_;
		}

		/// <summary>
		/// Runs for Java calls to removeOffers on a subclass object.
		/// </summary>
		static void n_RemoveOffers_Ljava_util_List_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::FlurrySdk.AppCircle __this = global::Java.Lang.Object.GetObject<global::FlurrySdk.AppCircle> (native__this, JniHandleOwnership.DoNotTransfer);
			// Wraps the incoming java.util.List in a JavaList without taking ownership of Java's
			// reference.
			global::System.Collections.IList p0 = (global::System.Collections.IList) global::Android.Runtime.JavaList.FromJniHandle (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.RemoveOffers (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// ID for removeOffers. The signature names only java/util/List, with no element type, so
		/// the Java method is found by the raw List type.
		/// </summary>
		static IntPtr id_removeOffers_Ljava_util_List_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.flurry.android']/class[@name='AppCircle']/method[@name='removeOffers' and count(parameter)=1 and parameter[1][@type='java.util.List&lt;com.flurry.android.Offer&gt;']]"
		[Register ("removeOffers", "(Ljava/util/List;)V", "GetRemoveOffers_Ljava_util_List_Handler")]
		public virtual unsafe void RemoveOffers (global::System.Collections.IList p0)
		{
			// Resolved once, then reused.
			if (id_removeOffers_Ljava_util_List_ == IntPtr.Zero)
				id_removeOffers_Ljava_util_List_ = JNIEnv.GetMethodID (class_ref, "removeOffers", "(Ljava/util/List;)V");
			// ToLocalJniHandle produces a local reference to a Java list for p0, which is passed
			// to Java below.
			IntPtr native_p0 = global::Android.Runtime.JavaList.ToLocalJniHandle (p0);
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle, id_removeOffers_Ljava_util_List_, new JValue (native_p0));
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_removeOffers_Ljava_util_List_, new JValue (native_p0));
			// The local list reference is released after the call, whichever dispatch path ran.
			JNIEnv.DeleteLocalRef (native_p0);
		}

		/// <summary>
		/// Delegate cache for the setAppCircleCallback callback.
		/// </summary>
		static Delegate cb_setAppCircleCallback_Lcom_flurry_android_AppCircleCallback_;
#pragma warning disable 0169
		static Delegate GetSetAppCircleCallback_Lcom_flurry_android_AppCircleCallback_Handler ()
		{
			if (cb_setAppCircleCallback_Lcom_flurry_android_AppCircleCallback_ == null)
				cb_setAppCircleCallback_Lcom_flurry_android_AppCircleCallback_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetAppCircleCallback_Lcom_flurry_android_AppCircleCallback_);
			return cb_setAppCircleCallback_Lcom_flurry_android_AppCircleCallback_;
		}

		/// <summary>
		/// Runs when Java calls setAppCircleCallback on a subclass object.
		/// </summary>
		static void n_SetAppCircleCallback_Lcom_flurry_android_AppCircleCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::FlurrySdk.AppCircle __this = global::Java.Lang.Object.GetObject<global::FlurrySdk.AppCircle> (native__this, JniHandleOwnership.DoNotTransfer);
			// Resolves the callback reference to the managed IAppCircleCallback type without
			// taking ownership of Java's reference.
			global::FlurrySdk.IAppCircleCallback p0 = global::Java.Lang.Object.GetObject<global::FlurrySdk.IAppCircleCallback> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetAppCircleCallback (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// ID for setAppCircleCallback, whose parameter is the Java callback type in the signature.
		/// </summary>
		static IntPtr id_setAppCircleCallback_Lcom_flurry_android_AppCircleCallback_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.flurry.android']/class[@name='AppCircle']/method[@name='setAppCircleCallback' and count(parameter)=1 and parameter[1][@type='com.flurry.android.AppCircleCallback']]"
		[Register ("setAppCircleCallback", "(Lcom/flurry/android/AppCircleCallback;)V", "GetSetAppCircleCallback_Lcom_flurry_android_AppCircleCallback_Handler")]
		public virtual unsafe void SetAppCircleCallback (global::FlurrySdk.IAppCircleCallback p0)
		{
			// Looked up on the first call and then reused.
			if (id_setAppCircleCallback_Lcom_flurry_android_AppCircleCallback_ == IntPtr.Zero)
				id_setAppCircleCallback_Lcom_flurry_android_AppCircleCallback_ = JNIEnv.GetMethodID (class_ref, "setAppCircleCallback", "(Lcom/flurry/android/AppCircleCallback;)V");
			// p0 is passed by its existing JNI handle through JValue, so no local reference is
			// created here and none is deleted.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle, id_setAppCircleCallback_Lcom_flurry_android_AppCircleCallback_, new JValue (p0));
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_setAppCircleCallback_Lcom_flurry_android_AppCircleCallback_, new JValue (p0));
		}

		/// <summary>
		/// Delegate cache for the setDefaultNoAdsMessage callback.
		/// </summary>
		static Delegate cb_setDefaultNoAdsMessage_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetDefaultNoAdsMessage_Ljava_lang_String_Handler ()
		{
			if (cb_setDefaultNoAdsMessage_Ljava_lang_String_ == null)
				cb_setDefaultNoAdsMessage_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetDefaultNoAdsMessage_Ljava_lang_String_);
			return cb_setDefaultNoAdsMessage_Ljava_lang_String_;
		}

		/// <summary>
		/// Copies the Java string without owning it and passes it to the managed method.
		/// </summary>
		static void n_SetDefaultNoAdsMessage_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::FlurrySdk.AppCircle __this = global::Java.Lang.Object.GetObject<global::FlurrySdk.AppCircle> (native__this, JniHandleOwnership.DoNotTransfer);
			// Calls the virtual method, so a subclass override receives Java's call.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetDefaultNoAdsMessage (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// ID for setDefaultNoAdsMessage(String).
		/// </summary>
		static IntPtr id_setDefaultNoAdsMessage_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.flurry.android']/class[@name='AppCircle']/method[@name='setDefaultNoAdsMessage' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("setDefaultNoAdsMessage", "(Ljava/lang/String;)V", "GetSetDefaultNoAdsMessage_Ljava_lang_String_Handler")]
		public virtual unsafe void SetDefaultNoAdsMessage (string p0)
		{
			// Resolved on the first call only.
			if (id_setDefaultNoAdsMessage_Ljava_lang_String_ == IntPtr.Zero)
				id_setDefaultNoAdsMessage_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setDefaultNoAdsMessage", "(Ljava/lang/String;)V");
			// A temporary local reference holds the message string for the duration of the call.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle, id_setDefaultNoAdsMessage_Ljava_lang_String_, new JValue (native_p0));
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_setDefaultNoAdsMessage_Ljava_lang_String_, new JValue (native_p0));
			// The message reference is released once Java has returned.
			JNIEnv.DeleteLocalRef (native_p0);
		}
	}
}
