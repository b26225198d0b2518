// Stand-in for Mono.Android's Android.Runtime.IJavaObject: a managed object backed by a Java peer.
using System;

namespace Android.Runtime
{
	public interface IJavaObject : IDisposable
	{
		IntPtr Handle { get; }
	}
}
