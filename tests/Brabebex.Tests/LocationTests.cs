using System.Threading;
using Android.App;
using Android.Host;
using Brabebex.Connector;
using Brabebex.Services.Droid;
using Xunit;

namespace Brabebex.Tests
{
	// one position for the whole process: not while the app tests place their devices
	[Collection("Server")]
	public class LocationTests
	{
		[Fact]
		public void EarthLocationServiceReportsTheHostsPositions()
		{
			Device.SetLocation(50.0875, 14.4213);
			var service = new EarthLocationService(new Application());
			service.Start();
			try
			{
				// the service reads the last known position on its own thread once started
				Assert.True(ServerFixture.WaitFor(() => service.LastKnownLocation != null));
				Assert.Equal(50.0875, service.LastKnownLocation.LatitudeDegrees);

				var changed = new ManualResetEvent(false);
				Location reported = null;
				service.OnSignificantLocationChange += location => { reported = location; changed.Set(); };
				Device.SetLocation(53.5461, 9.9661);
				Assert.True(changed.WaitOne(5000));
				Assert.Equal(9.9661, reported.LongitudeDegrees);
				Assert.Equal(53.5461, service.CurrentLocation.LatitudeDegrees);
			}
			finally
			{
				service.Stop();
			}
		}
	}
}
