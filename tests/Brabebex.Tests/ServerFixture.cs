using System;
using System.IO;
using System.Threading;
using Brabebex.Connector;
using Brabebex.Connector.Client;
using Brabebex.Connector.Client.ServiceStack;
using Brabebex.Server;
using Xunit;

namespace Brabebex.Tests
{
	[CollectionDefinition("Server")]
	public sealed class ServerCollection : ICollectionFixture<ServerFixture>
	{
	}

	/// <summary>
	/// Starts the backend stand-in on free loopback ports and joins the connector to it as the app does.
	/// </summary>
	public sealed class ServerFixture : IDisposable
	{
		public readonly BrabebexServer Server;
		public readonly TestLocationProvider Location = new TestLocationProvider();
		readonly int _tcpPort;

		public ServerFixture()
		{
			// each cache holds a pool thread while it waits to save its index
			ThreadPool.SetMinThreads(64, 64);
			// the app's setting ServerBaseApiAddress names port 8080; it finds the notices at the next port
			_tcpPort = 8081;
			Server = new BrabebexServer(8080, _tcpPort, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "channels.json"));
			Server.Start();
		}

		public void Dispose()
		{
			Server.Stop();
		}

		public BrabebexService NewService(string deviceId = null)
		{
			return new BrabebexServiceClient(new RestSharpClientFactory(Server.BaseAddress, Server.BaseAddress),
				"tcp://127.0.0.1:" + _tcpPort, deviceId ?? Guid.NewGuid().ToString("N"));
		}

		public Credentials SignUp(BrabebexService service, string name)
		{
			var login = name + Guid.NewGuid().ToString("N").Substring(0, 8) + "@example.org";
			return service.Register(new Profile { Domain = Domain.Brabebex, Login = login, EMail = login, Name = name }, "secret");
		}

		public Session SignIn(string name)
		{
			var service = NewService();
			return service.Connect(SignUp(service, name));
		}

		public static bool WaitFor(Func<bool> condition)
		{
			for (var i = 0; i < 200 && !condition(); i++)
				Thread.Sleep(100);
			return condition();
		}
	}

	/// <summary>A device with no position yet, in place of the app's location service.</summary>
	public sealed class TestLocationProvider : ILocationProvider
	{
		public event Action<Location> OnSignificantLocationChange { add { } remove { } }

		public Location CurrentLocation { get { return null; } }

		public Location LastKnownLocation { get { return null; } }
	}
}
