/*
 * Appends one line to location.log in external storage, the file LocationLogActivity displays.
 */
using System;

namespace Com.Brabebex.Shared {
	class FileLogger
	{
		public static void AddLine(String line) {
			using (System.IO.StreamWriter file = System.IO.File.AppendText(Android.OS.Environment.ExternalStorageDirectory + "/location.log")) {
				file.WriteLine(line);
				file.Flush();
				file.Close();
			}
		}
	}
}
