/*
 * Wraps a Java class so C# code can call it through JNI. Each public instance method looks up its
 * Java method ID once, keeps it in a static field, and calls it on this object's Handle. The
 * static n_ methods handle the reverse direction: when Java calls a registered method, they turn
 * the raw JNI handles back into managed objects and dispatch to the C# virtual method, so a
 * managed subclass override runs. All method lookups resolve against the single class handle
 * cached through class_ref. Get is the static way to obtain an instance for a Context.
 */
using System;
using Android.Runtime;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Content;
using Android.OS;
using Android.Content.PM;
using Android.Media;
using Android.Views;
using Android.Widget;
using Android.App;
using Java.Lang;
using Java.IO;
using Android.Util;
namespace Com.Brabebex.Debug.HV
{
	[global::Android.Runtime.Register ("com/brabebex/debug/hv/ViewServer", DoNotGenerateAcw=true)]
	public class ViewServer : Java.Lang.Object
	{
		/// <summary>
		/// Cached JNI class handle. It starts as IntPtr.Zero and is filled in by FindClass on first
		/// use of class_ref.
		/// </summary>
		internal static IntPtr java_class_handle;
		/// <summary>
		/// Every method ID lookup and nonvirtual call in this class goes through this handle.
		/// Passing the field by ref lets FindClass store the handle, so the class lookup is not
		/// repeated on every access.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/brabebex/debug/hv/ViewServer", ref java_class_handle);
			}
		}

		/// <summary>
		/// The Java class that the non-virtual call path targets when a managed subclass is
		/// involved.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// Compared against GetType() in each wrapper to decide whether the instance is exactly
		/// this class or a managed subclass.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (ViewServer); }
		}

		/// <summary>
		/// Wraps an existing Java object. The transfer mode decides whether this wrapper takes over
		/// the given JNI reference or leaves it with the caller.
		/// </summary>
		protected ViewServer (IntPtr javaReference, JniHandleOwnership transfer)
			: base (javaReference, transfer)
		{
		}

		/// <summary>
		/// The delegate is created on first request and reused afterwards. The handler name in the
		/// Register attribute below points the runtime at the getter, and the getter hands back
		/// this cached delegate.
		/// </summary>
		static Delegate cb_addWindow_Landroid_app_Activity_;
		static IntPtr id_addWindow_Landroid_app_Activity_;
		static Delegate GetAddWindow_Landroid_app_Activity_Handler ()
		{
			if (cb_addWindow_Landroid_app_Activity_ == null)
				cb_addWindow_Landroid_app_Activity_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_AddWindow_Landroid_app_Activity_);
			return cb_addWindow_Landroid_app_Activity_;
		}

		/// <summary>
		/// Java calls into managed code through this entry point. DoNotTransfer is used because the
		/// caller still owns the incoming references, so the wrappers must not release them.
		/// </summary>
		static void n_AddWindow_Landroid_app_Activity_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			ViewServer __this = global::Java.Lang.Object.GetObject<ViewServer> (native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.App.Activity p0 = global::Java.Lang.Object.GetObject<global::Android.App.Activity> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.AddWindow (p0);
		}

#pragma warning disable 0169
		/// <summary>
		/// The name and JNI signature must match the Java method exactly. Otherwise GetMethodID
		/// finds nothing and Java-side overrides never reach this method.
		/// </summary>
		[Register ("addWindow", "(Landroid/app/Activity;)V", "GetAddWindow_Landroid_app_Activity_Handler")]
		public virtual unsafe void AddWindow (global::Android.App.Activity p0)
		{
			if (id_addWindow_Landroid_app_Activity_ == IntPtr.Zero)
				id_addWindow_Landroid_app_Activity_ = JNIEnv.GetMethodID (class_ref, "addWindow", "(Landroid/app/Activity;)V");
			// If the runtime type is exactly ViewServer, a normal virtual call lets Java dispatch
			// as usual. For a managed subclass, the call is forced to this class's Java
			// implementation. A virtual call there would be routed back to the C# override and
			// recurse.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_addWindow_Landroid_app_Activity_, new JValue (p0));
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_addWindow_Landroid_app_Activity_, new JValue (p0));
		}
#pragma warning restore 0169

		static Delegate cb_addWindow_Landroid_view_View_Ljava_lang_String_;
		static IntPtr id_addWindow_Landroid_view_View_Ljava_lang_String_;
		static Delegate GetAddWindow_Landroid_view_View_Ljava_lang_String_Handler ()
		{
			if (cb_addWindow_Landroid_view_View_Ljava_lang_String_ == null)
				cb_addWindow_Landroid_view_View_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_AddWindow_Landroid_view_View_Ljava_lang_String_);
			return cb_addWindow_Landroid_view_View_Ljava_lang_String_;
		}

		static void n_AddWindow_Landroid_view_View_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			ViewServer __this = global::Java.Lang.Object.GetObject<ViewServer> (native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Views.View p0 = global::Java.Lang.Object.GetObject<global::Android.Views.View> (native_p0, JniHandleOwnership.DoNotTransfer);
			string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.AddWindow (p0, p1);
		}

#pragma warning disable 0169
		/// <summary>
		/// This overload takes a View plus a string instead of an Activity. The JNI signature is
		/// what separates it from the other addWindow.
		/// </summary>
		[Register ("addWindow", "(Landroid/view/View;Ljava/lang/String;)V", "GetAddWindow_Landroid_view_View_Ljava_lang_String_Handler")]
		public virtual unsafe void AddWindow (global::Android.Views.View p0, string p1)
		{
			if (id_addWindow_Landroid_view_View_Ljava_lang_String_ == IntPtr.Zero)
				id_addWindow_Landroid_view_View_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "addWindow", "(Landroid/view/View;Ljava/lang/String;)V");
			// A C# string cannot be passed as a JValue directly, so a Java string is created
			// first. It is a local reference owned by this method.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_addWindow_Landroid_view_View_Ljava_lang_String_, new JValue (p0), new JValue (native_p1));
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_addWindow_Landroid_view_View_Ljava_lang_String_, new JValue (p0), new JValue (native_p1));
			// Releases the temporary Java string once the call returns, so repeated calls do not
			// pile up local references.
			JNIEnv.DeleteLocalRef (native_p1);
		}
#pragma warning restore 0169

		static IntPtr id_get_Landroid_content_Context_;
		/// <summary>
		/// The empty handler name means Java has no managed override hook for this static method;
		/// it is only callable from C#.
		/// </summary>
		[Register ("get", "(Landroid/content/Context;)Lcom/brabebex/debug/hv/ViewServer;", "")]
		public static unsafe ViewServer Get (global::Android.Content.Context p0)
		{
			if (id_get_Landroid_content_Context_ == IntPtr.Zero)
				id_get_Landroid_content_Context_ = JNIEnv.GetStaticMethodID (class_ref, "get", "(Landroid/content/Context;)Lcom/brabebex/debug/hv/ViewServer;");
			// TransferLocalRef hands the returned local reference to the wrapper, so no separate
			// release is needed here. If the same Java object already has a managed wrapper,
			// GetObject may return that instance.
			ViewServer __ret = global::Java.Lang.Object.GetObject<ViewServer> (JNIEnv.CallStaticObjectMethod  (class_ref, id_get_Landroid_content_Context_, new JValue (p0)), JniHandleOwnership.TransferLocalRef);
			return __ret;
		}

		static Delegate cb_removeWindow_Landroid_app_Activity_;
		static IntPtr id_removeWindow_Landroid_app_Activity_;
		static Delegate GetRemoveWindow_Landroid_app_Activity_Handler ()
		{
			if (cb_removeWindow_Landroid_app_Activity_ == null)
				cb_removeWindow_Landroid_app_Activity_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_RemoveWindow_Landroid_app_Activity_);
			return cb_removeWindow_Landroid_app_Activity_;
		}

		static void n_RemoveWindow_Landroid_app_Activity_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			ViewServer __this = global::Java.Lang.Object.GetObject<ViewServer> (native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.App.Activity p0 = global::Java.Lang.Object.GetObject<global::Android.App.Activity> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.RemoveWindow (p0);
		}

#pragma warning disable 0169
		/// <summary>
		/// Counterpart to the Activity overload of addWindow. It uses the same dispatch pattern and
		/// its own cached ID and delegate.
		/// </summary>
		[Register ("removeWindow", "(Landroid/app/Activity;)V", "GetRemoveWindow_Landroid_app_Activity_Handler")]
		public virtual unsafe void RemoveWindow (global::Android.App.Activity p0)
		{
			if (id_removeWindow_Landroid_app_Activity_ == IntPtr.Zero)
				id_removeWindow_Landroid_app_Activity_ = JNIEnv.GetMethodID (class_ref, "removeWindow", "(Landroid/app/Activity;)V");
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_removeWindow_Landroid_app_Activity_, new JValue (p0));
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_removeWindow_Landroid_app_Activity_, new JValue (p0));
		}
#pragma warning restore 0169

		static Delegate cb_removeWindow_Landroid_view_View_;
		static IntPtr id_removeWindow_Landroid_view_View_;
		static Delegate GetRemoveWindow_Landroid_view_View_Handler ()
		{
			if (cb_removeWindow_Landroid_view_View_ == null)
				cb_removeWindow_Landroid_view_View_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_RemoveWindow_Landroid_view_View_);
			return cb_removeWindow_Landroid_view_View_;
		}

		static void n_RemoveWindow_Landroid_view_View_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			ViewServer __this = global::Java.Lang.Object.GetObject<ViewServer> (native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Views.View p0 = global::Java.Lang.Object.GetObject<global::Android.Views.View> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.RemoveWindow (p0);
		}

#pragma warning disable 0169
		/// <summary>
		/// View-based removal. The signature takes only the View, with no string name as in the
		/// matching addWindow.
		/// </summary>
		[Register ("removeWindow", "(Landroid/view/View;)V", "GetRemoveWindow_Landroid_view_View_Handler")]
		public virtual unsafe void RemoveWindow (global::Android.Views.View p0)
		{
			if (id_removeWindow_Landroid_view_View_ == IntPtr.Zero)
				id_removeWindow_Landroid_view_View_ = JNIEnv.GetMethodID (class_ref, "removeWindow", "(Landroid/view/View;)V");
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_removeWindow_Landroid_view_View_, new JValue (p0));
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_removeWindow_Landroid_view_View_, new JValue (p0));
		}
#pragma warning restore 0169

		static Delegate cb_setFocusedWindow_Landroid_app_Activity_;
		static IntPtr id_setFocusedWindow_Landroid_app_Activity_;
		static Delegate GetSetFocusedWindow_Landroid_app_Activity_Handler ()
		{
			if (cb_setFocusedWindow_Landroid_app_Activity_ == null)
				cb_setFocusedWindow_Landroid_app_Activity_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetFocusedWindow_Landroid_app_Activity_);
			return cb_setFocusedWindow_Landroid_app_Activity_;
		}

		static void n_SetFocusedWindow_Landroid_app_Activity_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			ViewServer __this = global::Java.Lang.Object.GetObject<ViewServer> (native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.App.Activity p0 = global::Java.Lang.Object.GetObject<global::Android.App.Activity> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetFocusedWindow (p0);
		}

#pragma warning disable 0169
		/// <summary>
		/// Marks the window of the given Activity as focused. The Java object does the work; this
		/// method only forwards the reference.
		/// </summary>
		[Register ("setFocusedWindow", "(Landroid/app/Activity;)V", "GetSetFocusedWindow_Landroid_app_Activity_Handler")]
		public virtual unsafe void SetFocusedWindow (global::Android.App.Activity p0)
		{
			if (id_setFocusedWindow_Landroid_app_Activity_ == IntPtr.Zero)
				id_setFocusedWindow_Landroid_app_Activity_ = JNIEnv.GetMethodID (class_ref, "setFocusedWindow", "(Landroid/app/Activity;)V");
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_setFocusedWindow_Landroid_app_Activity_, new JValue (p0));
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_setFocusedWindow_Landroid_app_Activity_, new JValue (p0));
		}
#pragma warning restore 0169

		static Delegate cb_setFocusedWindow_Landroid_view_View_;
		static IntPtr id_setFocusedWindow_Landroid_view_View_;
		static Delegate GetSetFocusedWindow_Landroid_view_View_Handler ()
		{
			if (cb_setFocusedWindow_Landroid_view_View_ == null)
				cb_setFocusedWindow_Landroid_view_View_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetFocusedWindow_Landroid_view_View_);
			return cb_setFocusedWindow_Landroid_view_View_;
		}

		static void n_SetFocusedWindow_Landroid_view_View_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			ViewServer __this = global::Java.Lang.Object.GetObject<ViewServer> (native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Views.View p0 = global::Java.Lang.Object.GetObject<global::Android.Views.View> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetFocusedWindow (p0);
		}

#pragma warning disable 0169
		/// <summary>
		/// View overload of setFocusedWindow. Its method ID is cached separately from the Activity
		/// overload because the signatures differ.
		/// </summary>
		[Register ("setFocusedWindow", "(Landroid/view/View;)V", "GetSetFocusedWindow_Landroid_view_View_Handler")]
		public virtual unsafe void SetFocusedWindow (global::Android.Views.View p0)
		{
			if (id_setFocusedWindow_Landroid_view_View_ == IntPtr.Zero)
				id_setFocusedWindow_Landroid_view_View_ = JNIEnv.GetMethodID (class_ref, "setFocusedWindow", "(Landroid/view/View;)V");
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_setFocusedWindow_Landroid_view_View_, new JValue (p0));
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_setFocusedWindow_Landroid_view_View_, new JValue (p0));
		}
#pragma warning restore 0169

		// class ViewServer.NoopViewServer
		[global::Android.Runtime.Register ("com/brabebex/debug/hv/ViewServer$NoopViewServer", DoNotGenerateAcw=true)]
		public class NoopViewServer : ViewServer {
			
			/// <summary>
			/// Has only the handle-wrapping constructor. All behavior is inherited from ViewServer,
			/// so calls still go through its cached IDs, with ThresholdType remaining ViewServer.
			/// </summary>
			protected NoopViewServer (IntPtr javaReference, JniHandleOwnership transfer)
				: base (javaReference, transfer)
			{
			}
		}
		
	}
}
