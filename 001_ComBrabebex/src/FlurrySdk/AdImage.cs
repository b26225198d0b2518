/*
 * Wraps a Java com/flurry/android/AdImage object so managed code can read its height, width, id,
 * MIME type and image bytes. Each accessor gets the Java class through class_ref and looks up its
 * JNI method ID on first use, keeping it in a static field. It then calls that method on this
 * instance's Handle and converts the result to a .NET value.
 */
using System;
using Android.Runtime;

namespace FlurrySdk
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.flurry.android']/class[@name='AdImage']"
	[global::Android.Runtime.Register ("com/flurry/android/AdImage", DoNotGenerateAcw=true)]
	public sealed class AdImage : global::FlurrySdk.Ak {
		internal static IntPtr java_class_handle;
		/// <summary>
		/// Looks up the Java class on first access, then reuses the handle kept in
		/// java_class_handle.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/flurry/android/AdImage", ref java_class_handle);
			}
		}

		/// <summary>
		/// These two overrides tell the Java.Lang.Object base which Java class and managed type
		/// this wrapper represents.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (AdImage); }
		}

		/// <summary>
		/// Only wraps an existing Java reference; transfer states whether this wrapper takes
		/// ownership of that handle.
		/// </summary>
		internal AdImage (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		static IntPtr id_getHeight;
		public int Height {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.flurry.android']/class[@name='AdImage']/method[@name='getHeight' and count(parameter)=0]"
			[Register ("getHeight", "()I", "GetGetHeightHandler")]
			get {
				// A zero ID means the lookup has not run yet; "()I" is the JNI signature of a
				// no-argument method returning int.
				if (id_getHeight == IntPtr.Zero)
					id_getHeight = JNIEnv.GetMethodID (class_ref, "getHeight", "()I");
				return JNIEnv.CallIntMethod  (Handle, id_getHeight);
			}
		}

		static IntPtr id_getId;
		public long Id {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.flurry.android']/class[@name='AdImage']/method[@name='getId' and count(parameter)=0]"
			[Register ("getId", "()J", "GetGetIdHandler")]
			get {
				if (id_getId == IntPtr.Zero)
					id_getId = JNIEnv.GetMethodID (class_ref, "getId", "()J");
				// The "()J" signature means the Java method returns long, matching the property
				// type.
				return JNIEnv.CallLongMethod  (Handle, id_getId);
			}
		}

		static IntPtr id_getMimeType;
		public unsafe string MimeType {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.flurry.android']/class[@name='AdImage']/method[@name='getMimeType' and count(parameter)=0]"
			[Register ("getMimeType", "()Ljava/lang/String;", "GetGetMimeTypeHandler")]
			get {
				if (id_getMimeType == IntPtr.Zero)
					id_getMimeType = JNIEnv.GetMethodID (class_ref, "getMimeType", "()Ljava/lang/String;");
				// The Java string arrives as a local reference; TransferLocalRef lets GetString
				// release it after converting.
				return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getMimeType), JniHandleOwnership.TransferLocalRef);
			}
		}

		static IntPtr id_getWidth;
		public int Width {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.flurry.android']/class[@name='AdImage']/method[@name='getWidth' and count(parameter)=0]"
			[Register ("getWidth", "()I", "GetGetWidthHandler")]
			get {
				if (id_getWidth == IntPtr.Zero)
					id_getWidth = JNIEnv.GetMethodID (class_ref, "getWidth", "()I");
				return JNIEnv.CallIntMethod  (Handle, id_getWidth);
			}
		}

		static IntPtr id_getImageData;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.flurry.android']/class[@name='AdImage']/method[@name='getImageData' and count(parameter)=0]"
		[Register ("getImageData", "()[B", "")]
		public unsafe byte[] GetImageData ()
		{
			if (id_getImageData == IntPtr.Zero)
				id_getImageData = JNIEnv.GetMethodID (class_ref, "getImageData", "()[B");
			// Hands over the local reference to the Java byte[] and converts it into a managed
			// byte array.
			return (byte[]) JNIEnv.GetArray (JNIEnv.CallObjectMethod  (Handle, id_getImageData), JniHandleOwnership.TransferLocalRef, typeof (byte));
		}

	}
}
