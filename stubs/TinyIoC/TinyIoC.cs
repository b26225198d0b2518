// Stand-in for the TinyIoC container (not served by any registry): the members this project calls.
// A registered instance is what Resolve returns.
using System;
using System.Collections.Generic;

namespace TinyIoC
{
	public sealed class TinyIoCContainer
	{
		static readonly TinyIoCContainer _current = new TinyIoCContainer();

		readonly Dictionary<Type, object> _instances = new Dictionary<Type, object>();

		public static TinyIoCContainer Current
		{
			get { return _current; }
		}

		public void Register<T>(T instance) where T : class
		{
			lock (_instances)
				_instances[typeof(T)] = instance;
		}

		public T Resolve<T>() where T : class
		{
			T instance;
			if (!TryResolve(out instance))
				throw new InvalidOperationException("Unable to resolve type: " + typeof(T).FullName);
			return instance;
		}

		public bool TryResolve<T>(out T instance) where T : class
		{
			object found;
			lock (_instances)
				_instances.TryGetValue(typeof(T), out found);
			instance = found as T;
			return instance != null;
		}
	}
}
