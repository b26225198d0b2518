// Stand-in for Mono.Android's Java.Lang and Java.IO: managed objects with a handle, and the Java
// exceptions and helpers the app uses. No Java VM runs here.
using System;
using System.Collections.Generic;
using System.Threading;
using Android.Runtime;

namespace Java.Lang
{
	public class Object : IJavaObject
	{
		public Object()
		{
			Handle = JNIEnv.NewHandle(this);
		}

		public Object(IntPtr handle, JniHandleOwnership transfer)
		{
			Handle = handle == IntPtr.Zero ? JNIEnv.NewHandle(this) : JNIEnv.Peer(handle, this);
		}

		public IntPtr Handle { get; private set; }

		protected virtual IntPtr ThresholdClass
		{
			get { return IntPtr.Zero; }
		}

		protected virtual Type ThresholdType
		{
			get { return GetType(); }
		}

		protected void SetHandle(IntPtr value, JniHandleOwnership transfer)
		{
			Handle = value;
		}

		/// <summary>
		/// The managed object for a handle: its peer, or a new wrapper of T (or of T's Invoker for an
		/// interface or abstract class) made with the (IntPtr, JniHandleOwnership) constructor.
		/// </summary>
		public static T GetObject<T>(IntPtr handle, JniHandleOwnership transfer) where T : class
		{
			if (handle == IntPtr.Zero)
				return null;
			var peer = JNIEnv.Peer(handle) as T;
			if (peer != null)
				return peer;
			var type = typeof(T);
			if (type.IsInterface || type.IsAbstract)
				type = type.Assembly.GetType(type.FullName + "Invoker", false) ?? type;
			var constructor = type.GetConstructor(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic,
				null, new[] { typeof(IntPtr), typeof(JniHandleOwnership) }, null);
			return constructor == null ? null : (T)constructor.Invoke(new object[] { handle, transfer });
		}

		public void Dispose()
		{
			Dispose(true);
		}

		protected virtual void Dispose(bool disposing)
		{
		}

		public static implicit operator Object(string value)
		{
			return value == null ? null : new String(value);
		}

		public static implicit operator Object(int value)
		{
			return new Integer(value);
		}

		public static implicit operator Object(bool value)
		{
			return new Boolean(value);
		}

		public static explicit operator string(Object value)
		{
			return value == null ? null : value.ToString();
		}

		public static explicit operator int(Object value)
		{
			return ((Integer)value).IntValue();
		}

		public static explicit operator bool(Object value)
		{
			return ((Boolean)value).BooleanValue();
		}
	}

	public sealed class String : Object
	{
		readonly string _value;

		public String(string value)
		{
			_value = value;
		}

		public override string ToString()
		{
			return _value;
		}
	}

	public sealed class Integer : Object
	{
		readonly int _value;

		public Integer(int value)
		{
			_value = value;
		}

		public int IntValue()
		{
			return _value;
		}

		public override string ToString()
		{
			return _value.ToString();
		}
	}

	public sealed class Boolean : Object
	{
		readonly bool _value;

		public Boolean(bool value)
		{
			_value = value;
		}

		public bool BooleanValue()
		{
			return _value;
		}

		public override string ToString()
		{
			return _value ? "true" : "false";
		}
	}

	public interface IRunnable : IJavaObject
	{
		void Run();
	}

	public class Runnable : Object, IRunnable
	{
		readonly Action _action;

		public Runnable(Action action)
		{
			_action = action;
		}

		public virtual void Run()
		{
			if (_action != null)
				_action();
		}
	}

	public class Throwable : System.Exception, IJavaObject
	{
		readonly IntPtr _handle = JNIEnv.NewHandle();

		public Throwable()
		{
		}

		public Throwable(string message) : base(message)
		{
		}

		public Throwable(string message, System.Exception cause) : base(message, cause)
		{
		}

		public IntPtr Handle
		{
			get { return _handle; }
		}

		public void Dispose()
		{
		}

		public void PrintStackTrace()
		{
			Android.Util.Log.Error("System.err", ToString());
		}
	}

	public class Exception : Throwable
	{
		public Exception()
		{
		}

		public Exception(string message) : base(message)
		{
		}
	}

	public class RuntimeException : Exception
	{
		public RuntimeException()
		{
		}

		public RuntimeException(string message) : base(message)
		{
		}
	}

	public class IllegalArgumentException : RuntimeException
	{
		public IllegalArgumentException()
		{
		}

		public IllegalArgumentException(string message) : base(message)
		{
		}
	}

	public class IllegalStateException : RuntimeException
	{
		public IllegalStateException(string message) : base(message)
		{
		}
	}

	public static class JavaSystem
	{
		/// <summary>
		/// Native libraries are loaded by P/Invoke on demand; this only records the request.
		/// </summary>
		public static void LoadLibrary(string libName)
		{
			Android.Util.Log.Info("JavaSystem", "loadLibrary " + libName);
		}

		public static long CurrentTimeMillis()
		{
			return (long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalMilliseconds;
		}
	}

	public class Thread : Object
	{
		public interface IUncaughtExceptionHandler : IJavaObject
		{
			void UncaughtException(Thread thread, Throwable ex);
		}
	}
}

namespace Java.IO
{
	public class IOException : Java.Lang.Exception
	{
		public IOException()
		{
		}

		public IOException(string message) : base(message)
		{
		}
	}

	public interface ISerializable : IJavaObject
	{
	}
}
