/*
 * Builds the per-row state for the private chat list. Each ChatItem wraps one bit and picks one of
 * the eight row drawables from the bit's ID: the first half is used for the current user and the
 * second half for others. It also sorts the bit's age into a stroke type. RefreshStroke is meant
 * to be called with the previous row's stroke type and time, so a time header shows only where the
 * grouping changes. ViewHolder keeps a row's views together.
 */
using System;
using System.Linq;

using Java.Lang;
using Android.Graphics;
using Android.Views;
using Android.Widget;

namespace Com.Brabebex.Gui.Panels
{
	public class ChatItem : Java.Lang.Object
	{
		public static readonly int[] UserBitmapsId =  {Resource.Drawable.PrivateChatRec1, Resource.Drawable.PrivateChatRec2, Resource.Drawable.PrivateChatRec3, Resource.Drawable.PrivateChatRec4,
		                              Resource.Drawable.PrivateChatRec5, Resource.Drawable.PrivateChatRec6, Resource.Drawable.PrivateChatRec7, Resource.Drawable.PrivateChatRec8};

		static readonly int BitmapsCount = UserBitmapsId.Count();
		
		global::Brabebex.Connector.Bit bit;
		StrokeType strokeType;
		bool strokeIsVisible;
		int bitmapIndex;
		bool currentUser;
		
		public ChatItem (global::Brabebex.Connector.Bit bit, bool currentUser)
		{
			this.bit = bit;
			this.currentUser = currentUser;
			strokeType = GetStrokeType(bit);
			
			// Determine user or opponent bitmap by ID
			int sum = 0;
			// The running sum is reduced mod 10 at every step, so it ends in 0..9. The loop below
			// folds it into 0..3 by subtracting half the table, e.g. 9 → 5 → 1, which gives index
			// 1 for the current user and 5 for anyone else.
			for (int i = 0; i < bit.ID.Length; i++) {
				sum += bit.ID[i];
				sum %= 10;
			}
			while (sum > BitmapsCount/2 - 1) {
				sum -= BitmapsCount/2;
			}
			
			if (currentUser)
				bitmapIndex = sum;
			else
				bitmapIndex = sum + BitmapsCount / 2;
		}

		public global::Brabebex.Connector.Bit Bit { get {return bit;} }
		
		public int BitmapIndex {get {return bitmapIndex;}}

		public bool IsCurrentUser {get {return currentUser;}}
		
		public DateTime BitTime {
			get {return bit.DateTime;}
		}
		
		public StrokeType StrokeType {
			get {return strokeType;}
		}
		
		public bool StrokeIsVisible {get {return strokeIsVisible;}}
		
		// Calculate stroke type by bitTime
		private static StrokeType GetStrokeType(global::Brabebex.Connector.Bit bit)
		{
			DateTime dateTime = bit.DateTime;
			
			var nowTime = DateTime.UtcNow;

			// Measures days from the bit to the start of today (UTC). A bit from before today gets
			// one extra day and is then truncated, so 22:00 yesterday (0.08 days) gives 1,
			// Yesterday. A bit from today gives a negative fraction that truncates to 0, Today.
			var diffDay = (nowTime.Date - dateTime).TotalDays;
			var daysAgo = (int)(diffDay > 0 ? diffDay + 1 : diffDay);

			if (daysAgo < 2) {
				if ((nowTime - dateTime).TotalMinutes < 60) {
					return StrokeType.LessOneHour;
				}
				if (daysAgo == 0) {
					return StrokeType.Today;
				} else {
					return StrokeType.Yesterday;
				}
			} else if (daysAgo < 7) {
				if (daysAgo == 2) {
					return StrokeType.TwoDaysAgo;
				} else if (daysAgo == 3) {
					return StrokeType.ThreeDaysAgo;
				} else if (daysAgo == 4) {
					return StrokeType.FourDaysAgo;
				} else if (daysAgo == 5) {
					return StrokeType.FiveDaysAgo;
				} else if (daysAgo == 6) {
					return StrokeType.SixDaysAgo;
				}
			} else {
				return StrokeType.Date;
			}
			return StrokeType.Date;
		}
		
		// Update stroke type and stroke is visible; a Date stroke shows again on another date
		public void RefreshStroke(StrokeType type, DateTime previousTime)
		{
			strokeType = GetStrokeType(bit);
			
			// Null marks the first row, which always shows its header.
			if (type == StrokeType.Null) 
			{
				strokeIsVisible = true;
			} else 
			{
				// && binds before ||, so the header is visible when the type differs from the
				// previous row's, or when both are Date but their calendar dates differ.
				strokeIsVisible = !(type == strokeType) || strokeType == StrokeType.Date && previousTime.Date != BitTime.Date;
			}
		}
	}
	
	
	// Holds views of chat row
	public class ViewHolder : Java.Lang.Object
	{
		public ViewGroup timeAgoLayout;
		public TextView timeAgoText;
		public ImageView curBitImage;
		public ImageView curPlayImage;
		public ImageView oppBitImage;
		public ImageView oppPlayImage;
	}
}
