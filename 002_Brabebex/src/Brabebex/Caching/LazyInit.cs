using System;
using System.Threading;

namespace Brabebex.Caching {

	/// <summary>
	/// Thread safe lazy initialization of a value
	/// </summary>
	public class LazyInit<TValue> {

		// If this is non-null, it can be assumed to be immutable.  The double
		// boxing is intentional, and it is used to distinguish between the cases
		// when a factory outputs a null value, and when a factory exception was
		// thrown.
		object _monitor;
		Func<TValue> _factory;
		object _boxed;

		/// <summary>
		/// Initializes a new instance of the <see cref="Brabebex.Caching.LazyInit`1"/> class.
		/// </summary>
		/// <param name="factory">Factory for value instance creation.</param>
		public LazyInit(Func<TValue> factory) {
			_monitor = new object();
			_factory = factory;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Brabebex.Caching.LazyInit`1"/> class as
		/// done before using one instance only
		/// </summary>
		/// <param name="value">Value.</param>
		public LazyInit(TValue value) {
			// Built already resolved: no monitor or factory is set, and Value always returns from
			// the first unlocked check.
			_boxed = new BoxedValue {
				Value = value
			};
		}

		/// <summary>
		/// The first read skips the lock; only a miss locks and checks again, so the factory runs
		/// at most once per instance unless it throws.
		/// </summary>
		public TValue Value {
			get {
				TValue value;

				if (this.TryGetValue(out value))
					return value;

				lock (this._monitor) {
					if (!this.TryGetValue(out value))
						value = this.CreateValue();
					return value;
				}
			}

		}


		bool TryGetValue(out TValue value) {
			value = default(TValue);
			if (this._boxed != null) {

				var boxedValue = this._boxed as BoxedValue;
				if (boxedValue != null) {
					value = boxedValue.Value;
					return true;
				}

				var exception = this._boxed as BoxedException;
				if (exception != null)
					throw exception.Exception;

			}
			return false;

		}

		TValue CreateValue() {
			try {

				var factory = this._factory;
				// The factory is swapped before it runs, so a factory that reads Value on the same
				// instance gets InvalidOperationException instead of recursing.
				this._factory = delegate {
					throw new InvalidOperationException("The initialization function tries to access Value on this instance");
				};

				TValue value = factory();
				this._boxed = new BoxedValue {
					Value = value
				};

				return value;

			} catch (Exception exception) {
				// A failed factory is remembered, so every later Value read rethrows the same
				// exception instead of retrying.
				this._boxed = new BoxedException {
					Exception = exception
				};
				throw;
			}
		}

		class BoxedValue {
			internal TValue Value;
		}

		class BoxedException {
			internal Exception Exception;
		}
		
	}

}
