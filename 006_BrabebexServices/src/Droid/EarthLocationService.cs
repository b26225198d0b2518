/*
 * Runs Android location updates on a dedicated looper thread and exposes the latest fix through
 * properties and an event. Start creates the worker thread and blocks until the worker has
 * prepared its looper or failed; Stop quits that looper and joins the thread, and both are
 * serialized by one lock. The worker registers network and passive updates and seeds the last
 * known location from the newer of the cached network and GPS fixes. It then loops, and each
 * update callback runs on that looper thread, may prefer a recent, more accurate cached GPS fix,
 * and raises OnSignificantLocationChange.
 */
using System;
using Android.OS;
using Android.Locations;
using Android.Content;
using Android.Util;
using Brabebex.Connector;
using System.Threading;
using Location = Brabebex.Connector.Location;

namespace Brabebex.Services.Droid
{
	public class EarthLocationService : Java.Lang.Object, ILocationListener, ILocationProvider
	{
		/// <summary>
		/// Minimum time between updates in milliseconds, passed to RequestLocationUpdates.
		/// </summary>
		const long SAMPLING_RATE = 1000;
		/// <summary>
		/// Minimum distance in meters between updates, passed to RequestLocationUpdates.
		/// </summary>
		const float PRECISION = 1f;
		/// <summary>
		/// Two minutes in milliseconds: in OnLocationChanged, a cached GPS fix is still preferred
		/// only if it is newer than the incoming fix's time minus this gap.
		/// </summary>
		const long TIME_GAP = 2 * 60 * 1000;

		Context context;

		Location currentLocation = Location.None;
		Looper looper;
		Thread thread;
		Location lastKnownLocation = Location.None;
		bool gpsEnabled = true;
		bool networkEnabled = true;
		/// <summary>
		/// Lock and condition for handing the prepared looper from the worker thread back to Start.
		/// </summary>
		readonly object looperWaiter = new object ();

		/// <summary>
		/// Serializes Start and Stop so that thread and looper change together.
		/// </summary>
		readonly object monitor = new object ();

		public EarthLocationService (Context context)
		{
			this.context = context;
		}

		public void Start ()
		{
			lock (monitor) {
				if (thread != null) {
					throw new InvalidOperationException ("Service already started");
				}
				Console.WriteLine ("EarthLocationService Starting");
				// Start holds this lock while launching the worker, so the worker cannot pulse
				// until Monitor.Wait releases it, and the pulse cannot be missed.
				lock (looperWaiter) {
					thread = new Thread (StartInner);
					thread.Start ();
					// Waits once: the worker pulses a single time, also when preparing the looper
					// fails and leaves looper null.
					if (looper == null) {
						Monitor.Wait (looperWaiter);
					}
				}
				Console.WriteLine ("EarthLocationService Starting Done");
			}
		}


		public void Stop ()
		{
			lock (monitor) {
				if (thread == null) {
					throw new InvalidOperationException ("Service already stopped");
				}
				Console.WriteLine ("EarthLocationService Stopping");
				// A null looper means the worker failed before preparing it, so there is nothing
				// to quit or join.
				if (looper != null) {
					looper.Quit ();
					// Join returns after Looper.Loop exits and the worker's finally block has
					// removed the updates.
					thread.Join ();
				}
				looper = null;
				thread = null;
				Console.WriteLine ("EarthLocationService Stopping Done");
			}
		}

		void StartInner ()
		{
			LocationManager locationManager = null;
			try {
				Console.WriteLine ("EarthLocationService Started");
				// The pulse in the finally block wakes Start even if GetSystemService or
				// Looper.Prepare throws.
				lock (looperWaiter) {
					try {
						locationManager = (LocationManager)context.GetSystemService (Context.LocationService);
						Looper.Prepare ();
						looper = Looper.MyLooper ();
					} finally {
						Monitor.Pulse (looperWaiter);
					}
				}

				locationManager.GetProviders (false);

				// A provider the device lacks throws IllegalArgumentException; the other request
				// is still made.
				try {
					locationManager.RequestLocationUpdates (LocationManager.NetworkProvider, SAMPLING_RATE, PRECISION, this, looper);
				} catch (Java.Lang.IllegalArgumentException) {
				}
				try {
					locationManager.RequestLocationUpdates (LocationManager.PassiveProvider, SAMPLING_RATE, PRECISION, this, looper);
				} catch (Java.Lang.IllegalArgumentException) {
				}
				Android.Locations.Location network = locationManager.GetLastKnownLocation (LocationManager.NetworkProvider);
				Android.Locations.Location gps = locationManager.GetLastKnownLocation (LocationManager.GpsProvider);

				// The newer cached fix wins, for example gps.Time 5000 against network.Time 3000
				// picks gps; with equal times, network is used.
				if (gps == null && network != null)
					SetLastKnownLocation (network);
				if (network == null && gps != null)
					SetLastKnownLocation (gps);
				if (gps != null && network != null)
					SetLastKnownLocation (gps.Time > network.Time ? gps : network);

				// Blocks here, dispatching location callbacks, until Stop calls Quit on this
				// looper.
				Looper.Loop ();
			} catch (Exception ex) {
				Console.WriteLine ("LocationManager Exception: " + ex);

			} finally {
				// Runs after the loop ends or on any failure, so this listener stops receiving
				// updates.
				if (locationManager != null)
					locationManager.RemoveUpdates (this);
				Console.WriteLine ("EarthLocationService Finished");
			}
		}

		void SetCurrentLocation (Android.Locations.Location location)
		{
			// Also copies the value into lastKnownLocation, so LastKnownLocation tracks every live
			// update.
			currentLocation = new Location { AccuracyMeters = location.Accuracy, LatitudeDegrees = location.Latitude, LongitudeDegrees = location.Longitude };
			lastKnownLocation = currentLocation;
		}

		void SetLastKnownLocation (Android.Locations.Location location)
		{
			lastKnownLocation = new Location { AccuracyMeters = location.Accuracy, LatitudeDegrees = location.Latitude, LongitudeDegrees = location.Longitude };
		}

		public Brabebex.Connector.Location LastKnownLocation {
			get { return lastKnownLocation; }
		}

		Action<Location> significantLocationChange;

		public event Action<Location> OnSignificantLocationChange {
			add { significantLocationChange += value; }
			remove { significantLocationChange -= value; }
		}

		public Location CurrentLocation {
			get { return this.currentLocation; }
		}

		public void OnLocationChanged (Android.Locations.Location location)
		{
			var locationManager = (LocationManager)context.GetSystemService (Context.LocationService);
			var lastGpsLocation = locationManager.GetLastKnownLocation (LocationManager.GpsProvider);
			bool updated = false;
			// Lower Accuracy is better; for example, a cached GPS fix of 5 m at time 100000 beats
			// a 20 m fix at time 150000, since 100000 + 120000 > 150000.
			if (lastGpsLocation != null &&
			    lastGpsLocation.Accuracy < location.Accuracy &&
			    lastGpsLocation.Time + TIME_GAP > location.Time) {
				SetCurrentLocation (lastGpsLocation);
				updated = true;
			}
			if (!updated)
				SetCurrentLocation (location);

			// Handlers are invoked on the looper thread, not on the thread that subscribed.
			if (significantLocationChange != null)
				significantLocationChange (this.CurrentLocation);
		}

		public void OnProviderDisabled (string provider)
		{
			// These flags only record provider state; they are not read anywhere in this class.
			if (provider.Equals (LocationManager.GpsProvider))
				gpsEnabled = false;

			if (provider.Equals (LocationManager.NetworkProvider))
				networkEnabled = false;
		}

		public void OnProviderEnabled (string provider)
		{
			if (provider.Equals (LocationManager.GpsProvider))
				gpsEnabled = true;

			if (provider.Equals (LocationManager.NetworkProvider))
				networkEnabled = true;
		}

		public void OnStatusChanged (string provider, Availability status, Android.OS.Bundle extras)
		{
			Android.Util.Log.Error ("Brabebex", provider + "status changed. Handler not implemented");
		}
	}
}
