namespace Com.Brabebex.Shared
{
	public static class Constants
	{
		/// <summary>
		/// The app's id at the crash-report server.
		/// </summary>
		public const string APP_ID = "YOUR_CRASH_REPORTS_APP_ID";
	}
}
