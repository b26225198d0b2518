/*
 * Binds the Java class com/flurry/android/Ak as an abstract managed base that only wraps existing
 * Java references.
 */
using System;
using System.Runtime.CompilerServices;
using Android.Runtime;


namespace FlurrySdk {
	[global::Android.Runtime.Register ("com/flurry/android/Ak", DoNotGenerateAcw=true)]
	public abstract class Ak : Java.Lang.Object {
		public Ak (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}
}
