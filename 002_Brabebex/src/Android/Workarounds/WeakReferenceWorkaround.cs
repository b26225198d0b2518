using System;
using System.Runtime.CompilerServices;
using Android.Runtime;

namespace Android.Workarounds {

	/// <summary>
	/// WeakReferenceContainer is a holder class for JavaObject/strong types
	/// </summary>
	public class WeakReferenceContainer {
		public object Target { get; private set; }
		public WeakReferenceContainer(object target) {
			Target = target;
		}
	}

	/// <summary>
	/// Drop-in WeakReference that keeps IJavaObject targets behind a WeakReferenceContainer.
	/// </summary>
	public class WeakReferenceWorkaround : WeakReference {

		// keeps each holder alive for as long as its Java-backed object lives
		static readonly ConditionalWeakTable<object, WeakReferenceContainer> containers = new ConditionalWeakTable<object, WeakReferenceContainer>();

		public WeakReferenceWorkaround(object target) : base(DecorateTarget(target)) {
		}

		public override object Target {
			get {
				var container = base.Target as WeakReferenceContainer;
				if (container != null)
					return container.Target;
				return base.Target;
			}
			set {
				base.Target = DecorateTarget(value);
			}
		}

		/// <summary>
		/// Java-backed objects are wrapped in a managed holder before being weakly referenced; the
		/// Target getter unwraps it, so callers see the original object.
		/// </summary>
		static object DecorateTarget(object target) {
			return target is IJavaObject ? containers.GetValue(target, key => new WeakReferenceContainer(key)) : target;
		}


	}

}
