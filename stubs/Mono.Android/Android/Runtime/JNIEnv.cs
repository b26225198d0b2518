// Stand-in for Mono.Android's JNI layer (JNIEnv, JValue and the binding plumbing). No Java VM runs
// here: JNIEnv hands out handles for classes, methods, strings and objects, writes each call (class,
// method, arguments) to the device log and returns defaults.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Android.Runtime
{
	public enum JniHandleOwnership
	{
		DoNotTransfer = 0,
		TransferLocalRef = 1,
		TransferGlobalRef = 2
	}

	[AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
	public sealed class RegisterAttribute : Attribute
	{
		public RegisterAttribute(string name)
		{
			Name = name;
		}

		public RegisterAttribute(string name, string signature, string connector)
		{
			Name = name;
			Signature = signature;
			Connector = connector;
		}

		public string Name { get; private set; }
		public string Signature { get; set; }
		public string Connector { get; set; }
		public bool DoNotGenerateAcw { get; set; }
	}

	[AttributeUsage(AttributeTargets.ReturnValue | AttributeTargets.Parameter)]
	public sealed class GeneratedEnumAttribute : Attribute
	{
	}

	public struct JValue
	{
		internal readonly object Value;

		public JValue(IntPtr value)
		{
			Value = value;
		}

		public JValue(bool value)
		{
			Value = value;
		}

		public JValue(int value)
		{
			Value = value;
		}

		public JValue(long value)
		{
			Value = value;
		}

		public JValue(float value)
		{
			Value = value;
		}

		public JValue(double value)
		{
			Value = value;
		}

		public JValue(IJavaObject value)
		{
			Value = value == null ? IntPtr.Zero : value.Handle;
		}
	}

	public sealed class RaiseThrowableEventArgs : EventArgs
	{
		internal RaiseThrowableEventArgs(Exception e)
		{
			Exception = e;
		}

		public Exception Exception { get; private set; }

		public bool Handled { get; set; }
	}

	/// <summary>Tells the app of an exception that reached the UI thread's loop.</summary>
	public static class AndroidEnvironment
	{
		public static event EventHandler<RaiseThrowableEventArgs> UnhandledExceptionRaiser;

		internal static bool RaiseUnhandled(Exception e)
		{
			var args = new RaiseThrowableEventArgs(e);
			var raiser = UnhandledExceptionRaiser;
			if (raiser != null)
				raiser(null, args);
			return args.Handled;
		}
	}

	public static class JNINativeWrapper
	{
		public static Delegate CreateDelegate(Delegate dlg)
		{
			return dlg;
		}
	}

	public static class JNIEnv
	{
		static long _lastHandle;
		static readonly Dictionary<IntPtr, string> _names = new Dictionary<IntPtr, string>();
		static readonly Dictionary<IntPtr, WeakReference> _peers = new Dictionary<IntPtr, WeakReference>();

		internal static IntPtr NewHandle()
		{
			return new IntPtr(Interlocked.Increment(ref _lastHandle));
		}

		internal static IntPtr NewHandle(IJavaObject peer)
		{
			return Peer(NewHandle(), peer);
		}

		internal static IntPtr Peer(IntPtr handle, IJavaObject peer)
		{
			lock (_peers)
				_peers[handle] = new WeakReference(peer);
			return handle;
		}

		static IntPtr Named(string name)
		{
			var handle = NewHandle();
			lock (_names)
				_names[handle] = name;
			return handle;
		}

		static string NameOf(IntPtr handle)
		{
			string name;
			lock (_names)
				return _names.TryGetValue(handle, out name) ? name : "0x" + handle.ToString("x");
		}

		internal static object Peer(IntPtr handle)
		{
			WeakReference peer;
			lock (_peers)
				return _peers.TryGetValue(handle, out peer) ? peer.Target : null;
		}

		/// <summary>
		/// Writes the call to the device log; a call that returns an object hands out a new handle for it.
		/// </summary>
		static IntPtr Call(string kind, IntPtr target, IntPtr method, JValue[] args)
		{
			var text = string.Join(", ", (args ?? new JValue[0]).Select(x => x.Value is IntPtr ? NameOf((IntPtr)x.Value) : Convert.ToString(x.Value)));
			Util.Log.Info("JNIEnv", kind + " " + NameOf(method) + " on " + NameOf(target) + " (" + text + ")");
			return kind.Contains("Object") ? Named("result of " + NameOf(method)) : IntPtr.Zero;
		}

		public static IntPtr FindClass(string classname)
		{
			return Named(classname);
		}

		public static IntPtr FindClass(string classname, ref IntPtr cachedJniClassHandle)
		{
			if (cachedJniClassHandle == IntPtr.Zero)
				cachedJniClassHandle = FindClass(classname);
			return cachedJniClassHandle;
		}

		public static IntPtr GetMethodID(IntPtr kls, string name, string signature)
		{
			return Named(NameOf(kls) + "." + name + signature);
		}

		public static IntPtr GetStaticMethodID(IntPtr kls, string name, string signature)
		{
			return Named(NameOf(kls) + "." + name + signature);
		}

		public static IntPtr GetObjectClass(IntPtr jobject)
		{
			return Named(GetClassNameFromInstance(jobject));
		}

		public static string GetClassNameFromInstance(IntPtr jobject)
		{
			var peer = Peer(jobject);
			return peer == null ? "java/lang/Object" : peer.GetType().FullName.Replace('.', '/');
		}

		public static bool IsInstanceOf(IntPtr obj, IntPtr clazz)
		{
			return false;
		}

		public static IntPtr NewString(string text)
		{
			return text == null ? IntPtr.Zero : Named("\"" + text + "\"");
		}

		public static string GetString(IntPtr value, JniHandleOwnership transfer)
		{
			if (value == IntPtr.Zero)
				return null;
			var name = NameOf(value);
			return name.StartsWith("\"") ? name.Substring(1, name.Length - 2) : null;
		}

		public static Array GetArray(IntPtr array_ptr, JniHandleOwnership transfer, Type element_type)
		{
			return Array.CreateInstance(element_type ?? typeof(object), 0);
		}

		public static IntPtr ToLocalJniHandle(IJavaObject value)
		{
			return value == null ? IntPtr.Zero : value.Handle;
		}

		public static IntPtr NewGlobalRef(IntPtr jobject)
		{
			return jobject;
		}

		public static void DeleteGlobalRef(IntPtr jobject)
		{
		}

		public static void DeleteLocalRef(IntPtr jobject)
		{
		}

		public static IntPtr NewObject(IntPtr jclass, IntPtr jmethod, params JValue[] parms)
		{
			Call("NewObject", jclass, jmethod, parms);
			return Named("new " + NameOf(jclass));
		}

		public static IntPtr CreateInstance(Type type, string signature, params JValue[] parms)
		{
			var handle = Named("new " + type.FullName.Replace('.', '/') + signature);
			Call("CreateInstance", handle, IntPtr.Zero, parms);
			return handle;
		}

		public static void CallVoidMethod(IntPtr jobject, IntPtr jmethod, params JValue[] parms)
		{
			Call("CallVoidMethod", jobject, jmethod, parms);
		}

		public static void CallNonvirtualVoidMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod, params JValue[] parms)
		{
			Call("CallNonvirtualVoidMethod", jobject, jmethod, parms);
		}

		public static void CallStaticVoidMethod(IntPtr jclass, IntPtr jmethod, params JValue[] parms)
		{
			Call("CallStaticVoidMethod", jclass, jmethod, parms);
		}

		public static IntPtr CallObjectMethod(IntPtr jobject, IntPtr jmethod, params JValue[] parms)
		{
			return Call("CallObjectMethod", jobject, jmethod, parms);
		}

		public static IntPtr CallNonvirtualObjectMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod, params JValue[] parms)
		{
			return Call("CallNonvirtualObjectMethod", jobject, jmethod, parms);
		}

		public static IntPtr CallStaticObjectMethod(IntPtr jclass, IntPtr jmethod, params JValue[] parms)
		{
			return Call("CallStaticObjectMethod", jclass, jmethod, parms);
		}

		public static bool CallBooleanMethod(IntPtr jobject, IntPtr jmethod, params JValue[] parms)
		{
			Call("CallBooleanMethod", jobject, jmethod, parms);
			return false;
		}

		public static bool CallNonvirtualBooleanMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod, params JValue[] parms)
		{
			Call("CallNonvirtualBooleanMethod", jobject, jmethod, parms);
			return false;
		}

		public static bool CallStaticBooleanMethod(IntPtr jclass, IntPtr jmethod, params JValue[] parms)
		{
			Call("CallStaticBooleanMethod", jclass, jmethod, parms);
			return false;
		}

		public static int CallIntMethod(IntPtr jobject, IntPtr jmethod, params JValue[] parms)
		{
			Call("CallIntMethod", jobject, jmethod, parms);
			return 0;
		}

		public static int CallStaticIntMethod(IntPtr jclass, IntPtr jmethod, params JValue[] parms)
		{
			Call("CallStaticIntMethod", jclass, jmethod, parms);
			return 0;
		}

		public static long CallLongMethod(IntPtr jobject, IntPtr jmethod, params JValue[] parms)
		{
			Call("CallLongMethod", jobject, jmethod, parms);
			return 0;
		}
	}

	public static class JavaList
	{
		public static IntPtr ToLocalJniHandle(IList items)
		{
			return items == null ? IntPtr.Zero : JNIEnv.NewString("[" + items.Count + " items]");
		}

		public static IList FromJniHandle(IntPtr handle, JniHandleOwnership transfer)
		{
			return handle == IntPtr.Zero ? null : new ArrayList();
		}
	}

	public static class JavaDictionary
	{
		public static IntPtr ToLocalJniHandle(IDictionary dictionary)
		{
			if (dictionary == null)
				return IntPtr.Zero;
			var entries = new List<string>();
			foreach (DictionaryEntry entry in dictionary)
				entries.Add(entry.Key + "=" + entry.Value);
			return JNIEnv.NewString("{" + string.Join(", ", entries) + "}");
		}
	}
}
