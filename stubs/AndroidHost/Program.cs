// The start of the Android stand-in: a console program that does the host's part and no more. It loads
// the app assembly into the stand-in (stubs/Mono.Android), which creates the application and starts the
// launcher activity, then reads typed commands, one a line, and answers each on standard output.
using System;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;

namespace Android.Host
{
	static class Program
	{
		const string Usage = "usage: AndroidHost.exe APP_ASSEMBLY DEVICE_FOLDER [MICROPHONE_WAV]";

		const string Help = @"commands:
  screen               the current activity's views, open dialogs, toasts and notifications
  tap ID               tap the view with that id name
  press ID             put a finger on the view and keep it there
  release ID           lift the finger from the view
  type ID TEXT         type TEXT into the view with that id name
  row ID N             pick row N of the list or gallery with that id name, or page N of a ViewPager
  dialog N             press choice N of the top dialog
  back | menu          press the Back or Menu key
  location LAT LON     the device's position
  notification N       open notification N
  photo FILE           the image file the phone's picker hands back
  wait MS              wait that many milliseconds
  quit";

		static int Main(string[] args)
		{
			if (args.Length < 2)
			{
				Console.Error.WriteLine(Usage);
				return 2;
			}
			// as the tests do: each of the app's caches holds a pool thread while it waits to save its index
			System.Threading.ThreadPool.SetMinThreads(64, 64);
			var device = Device.Start(args[0], args[1], args.Length > 2 ? args[2] : null);
			Console.WriteLine(device.Screen());
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				var words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
				if (words.Length == 0)
					continue;
				if (words[0] == "quit")
					break;
				try
				{
					Console.WriteLine(Execute(device, words));
					Console.WriteLine("ok");
				}
				catch (Exception e)
				{
					while (e.InnerException != null)
						e = e.InnerException;
					Console.WriteLine("error: " + e.Message);
				}
				if (device.Crashed != null)
				{
					Console.WriteLine("the app crashed: " + device.Crashed);
					break;
				}
			}
			// the process ends at once, as a killed app's does, with the threads the app started (location,
			// notices, sound); Environment.Exit could wait on them
			_exit(0);
			return 0;
		}

		[DllImport("libc")]
		static extern void _exit(int status);

		static string Execute(Device device, string[] words)
		{
			var rest = words.Length > 1 ? words[1] : null;
			switch (words[0])
			{
				case "screen":
					return device.Screen();
				case "tap":
					device.Tap(rest);
					break;
				case "press":
					device.Press(rest);
					break;
				case "release":
					device.Release(rest);
					break;
				case "type":
					device.Type(rest, words.Length > 2 ? words[2] : "");
					break;
				case "row":
					device.Row(rest, int.Parse(words[2]));
					break;
				case "dialog":
					device.PressDialog(int.Parse(rest));
					break;
				case "back":
					device.Back();
					break;
				case "menu":
					device.Menu();
					break;
				case "location":
					Device.SetLocation(double.Parse(rest, CultureInfo.InvariantCulture), double.Parse(words[2], CultureInfo.InvariantCulture));
					device.Idle();
					break;
				case "notification":
					device.OpenNotification(int.Parse(rest));
					break;
				case "photo":
					device.PickedFile = rest;
					break;
				case "wait":
					device.Wait(int.Parse(rest));
					break;
				default:
					return Help;
			}
			return device.Screen();
		}
	}
}
