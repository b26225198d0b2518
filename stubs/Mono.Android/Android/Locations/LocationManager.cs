// Stand-in for Android.Locations: the location service serves the positions the host gives
// (Device.SetLocation) to the listeners that asked for updates, on their loopers.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.OS;

namespace Android.Locations
{
	public enum Availability
	{
		OutOfService = 0,
		TemporarilyUnavailable = 1,
		Available = 2
	}

	public interface ILocationListener : Runtime.IJavaObject
	{
		void OnLocationChanged(Location location);
		void OnProviderDisabled(string provider);
		void OnProviderEnabled(string provider);
		void OnStatusChanged(string provider, Availability status, Bundle extras);
	}

	public class Location : Java.Lang.Object
	{
		public Location(string provider)
		{
			Provider = provider;
		}

		public string Provider { get; private set; }
		public double Latitude { get; set; }
		public double Longitude { get; set; }
		public float Accuracy { get; set; }
		public long Time { get; set; }
	}

	public class Criteria : Java.Lang.Object
	{
	}

	public class LocationManager : Java.Lang.Object
	{
		public const string GpsProvider = "gps";
		public const string NetworkProvider = "network";
		public const string PassiveProvider = "passive";

		sealed class Request
		{
			public string Provider;
			public ILocationListener Listener;
			public Looper Looper;
		}

		static readonly object _lock = new object();
		static readonly List<Request> _requests = new List<Request>();
		static readonly Dictionary<string, Location> _last = new Dictionary<string, Location>();
		static readonly HashSet<string> _enabled = new HashSet<string> { GpsProvider, NetworkProvider, PassiveProvider };

		internal LocationManager()
		{
		}

		public IList<string> GetProviders(bool enabledOnly)
		{
			lock (_lock)
				return new[] { GpsProvider, NetworkProvider, PassiveProvider }.Where(x => !enabledOnly || _enabled.Contains(x)).ToList();
		}

		public bool IsProviderEnabled(string provider)
		{
			lock (_lock)
				return _enabled.Contains(provider);
		}

		public void RequestLocationUpdates(string provider, long minTime, float minDistance, ILocationListener listener, Looper looper)
		{
			if (!new[] { GpsProvider, NetworkProvider, PassiveProvider }.Contains(provider))
				throw new Java.Lang.IllegalArgumentException("provider doesn't exist: " + provider);
			lock (_lock)
				_requests.Add(new Request { Provider = provider, Listener = listener, Looper = looper ?? Looper.MyLooper() });
		}

		public void RemoveUpdates(ILocationListener listener)
		{
			lock (_lock)
				_requests.RemoveAll(x => x.Listener == listener);
		}

		public Location GetLastKnownLocation(string provider)
		{
			Location location;
			lock (_lock)
				return _enabled.Contains(provider) && _last.TryGetValue(provider, out location) ? location : null;
		}

		/// <summary>
		/// The host's providers: which are enabled, and a new position from each enabled one.
		/// </summary>
		internal static void SetEnabled(IEnumerable<string> providers)
		{
			lock (_lock)
			{
				_enabled.Clear();
				_enabled.UnionWith(providers);
			}
		}

		internal static void Deliver(double latitude, double longitude)
		{
			lock (_lock)
			{
				foreach (var provider in _enabled.Where(x => x != PassiveProvider))
				{
					var location = new Location(provider)
					{
						Latitude = latitude,
						Longitude = longitude,
						Accuracy = provider == GpsProvider ? 10 : 50,
						Time = Java.Lang.JavaSystem.CurrentTimeMillis()
					};
					_last[provider] = _last[PassiveProvider] = location;
					foreach (var request in _requests.Where(x => x.Provider == provider || x.Provider == PassiveProvider))
					{
						var listener = request.Listener;
						request.Looper.Post(() => listener.OnLocationChanged(location), 0, null);
					}
				}
			}
		}
	}
}
