using System;
using System.IO;
using System.Linq;
using System.Threading;
using Android.Host;
using Brabebex.Connector;
using Brabebex.Services.Droid;
using TinyIoC;
using Xunit;

namespace Brabebex.Tests
{
	/// <summary>
	/// The app on a device of the Android stand-in, started as stubs/AndroidHost starts it, and driven
	/// through the host's commands.
	/// </summary>
	public sealed class AppDevice : IDisposable
	{
		public readonly string Folder;
		public Device Device { get; private set; }

		/// <param name="user">A user whose e-mail and password the device keeps, past the tutorial, as after
		/// a sign-up; null for a fresh device.</param>
		public AppDevice(string microphoneWav = null, Credentials user = null)
		{
			Folder = Path.Combine(Path.GetTempPath(), "brabebex-app-" + Guid.NewGuid().ToString("N"));
			if (user != null)
			{
				Directory.CreateDirectory(Path.Combine(Folder, "shared_prefs"));
				File.WriteAllText(Path.Combine(Folder, "shared_prefs", "brabebex_settings.xml"), "<map><string name=\"Login\">" + user.userEMail
					+ "</string><string name=\"Password\">" + user.userPassword + "</string><string name=\"TutorialCompleted\">True</string></map>");
			}
			Start(microphoneWav);
		}

		/// <summary>Starts the app on this device, as a new process would.</summary>
		public void Start(string microphoneWav = null)
		{
			Device = Device.Start(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ComBrabebex.dll"), Folder, microphoneWav);
		}

		/// <summary>Ends the app as a killed process ends: its background work stops with it.</summary>
		public void Stop()
		{
			Device.Stop();
			BrabebexApplicationService.Stop(null);
			Session session;
			if (TinyIoCContainer.Current.TryResolve(out session))
				session.Dispose();
		}

		public void Dispose()
		{
			Stop();
		}

		public string Screen
		{
			get { return Device.Screen(); }
		}

		/// <summary>Waits until the screen shows all of the texts; the screen is the answer.</summary>
		public string WaitFor(params string[] texts)
		{
			string screen = null;
			for (var i = 0; i < 300; i++)
			{
				screen = Device.Screen();
				Assert.Null(Device.Crashed);
				if (texts.All(screen.Contains))
					return screen;
				Thread.Sleep(100);
			}
			throw new Xunit.Sdk.XunitException("The screen never showed " + string.Join(", ", texts) + ":\n" + screen);
		}

		/// <summary>Picks row N of the sliding menu, once the menu has closed after the last pick.</summary>
		public void MenuRow(int row)
		{
			Device.Wait(100);
			Device.Menu();
			WaitFor("#list");
			Device.Row("list", row);
		}

		public string Log
		{
			get { return File.Exists(Path.Combine(Folder, "log.txt")) ? File.ReadAllText(Path.Combine(Folder, "log.txt")) : ""; }
		}
	}
}
