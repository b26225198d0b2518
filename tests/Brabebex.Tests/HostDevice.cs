using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using Xunit.Sdk;

namespace Brabebex.Tests
{
	/// <summary>
	/// The app on a device of its own, started as the README starts it: stubs/AndroidHost in another
	/// process, driven through its typed commands. Devices in separate processes run at the same time.
	/// </summary>
	public sealed class HostDevice : IDisposable
	{
		readonly Process _host;
		public readonly string Folder;

		public HostDevice(string microphoneWav = null, string folder = null)
		{
			Folder = folder ?? Path.Combine(Path.GetTempPath(), "brabebex-host-" + Guid.NewGuid().ToString("N"));
			var bin = AppDomain.CurrentDomain.BaseDirectory;
			var arguments = new[] { Path.Combine(bin, "AndroidHost.exe"), Path.Combine(bin, "ComBrabebex.dll"), Folder, microphoneWav };
			_host = Process.Start(new ProcessStartInfo("mono", string.Join(" ", arguments.Where(x => x != null).Select(x => "\"" + x + "\"")))
			{
				UseShellExecute = false,
				RedirectStandardInput = true,
				RedirectStandardOutput = true
			});
		}

		/// <summary>Runs host commands (tap ID, type ID TEXT, row ID N, menu, ...) in turn; the answer is the last screen.</summary>
		public string Do(params string[] commands)
		{
			var answer = new StringBuilder();
			foreach (var command in commands)
			{
				answer.Clear();
				_host.StandardInput.WriteLine(command);
				for (var line = _host.StandardOutput.ReadLine(); line != "ok"; line = _host.StandardOutput.ReadLine())
				{
					if (line == null || line.StartsWith("error: "))
						throw new XunitException(command + ": " + line + "\n" + answer);
					answer.AppendLine(line);
				}
			}
			return answer.ToString();
		}

		/// <summary>Waits until the screen shows all of the texts; the screen is the answer.</summary>
		public string WaitFor(params string[] texts)
		{
			string screen = null;
			if (!ServerFixture.WaitFor(() => texts.All((screen = Do("screen")).Contains)))
				throw new XunitException("The screen never showed " + string.Join(", ", texts) + ":\n" + screen);
			return screen;
		}

		public void Dispose()
		{
			if (!_host.HasExited)
				_host.StandardInput.WriteLine("quit");
			if (!_host.WaitForExit(10000))
				_host.Kill();
		}
	}
}
