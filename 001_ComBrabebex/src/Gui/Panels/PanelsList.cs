/*
 * Defines the panel ids, the display info kept for each panel, and the StrokeType buckets.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Com.Brabebex;

namespace Com.Brabebex.Gui.Panels
{
	public struct PanelInfo
	{
		public string name;
		public int iconRes;
		public int notifications;
	};

	public enum PanelId
	{
		StreamPanel = 0,
		ProfilePanel,
		InvitePanel,
		ContactsPanel,
		ChannelsPanel,
		LoginPanel,
		MyProfilePanel,
		ChannelUsersPanel,
		SettingsPanel, 
		PrivateChatPanel,
		PrivateChatsPanel,
		AskPhonePanel,
		SlidingMenuPanel,
		
		/// <summary>
		/// Keep this member last, so that its value, 13 here, equals the number of ids above it. A
		/// new panel goes before it, and the values must run in sequence from 0.
		/// </summary>
		PanelsCount //This will automatically get the count of panels
	}

	public enum StrokeType
	{
		LessOneHour,
		Today,
		Yesterday,
		TwoDaysAgo,
		ThreeDaysAgo,
		FourDaysAgo,
		FiveDaysAgo,
		SixDaysAgo,
		Date,
		Null
	}
}
