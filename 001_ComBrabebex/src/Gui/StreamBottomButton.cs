using System;

using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Com.Brabebex.Gui
{
	/**
	 * A button which can appear as a button in PlayMode or RecordMode
	 */
	public class StreamBottomButton : Button
	{
		public enum ButtonMode {
			PlayMode, RecordMode, GoneMode
		}

		private ButtonMode mode;
		private PlayState playState;
		private bool showPlayPause;
		
		public StreamBottomButton(IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {
		}
		
		public StreamBottomButton (Context context, IAttributeSet attrs, int defStyle) : base (context, attrs, defStyle) {
			Initialize (context);
		}

		public StreamBottomButton (Context context, IAttributeSet attrs) : base (context, attrs) {
			Initialize (context);
		}
		
		public StreamBottomButton (Context context) : base (context) {
			Initialize (context);
		}
		
		private void Initialize(Context context) {
			showPlayPause = true;
			RefreshButton ();
		}
		
		public ButtonMode Mode {
			get {
				return mode;
			}
			set {
				if (mode != value) {
					mode = value;
					RefreshButton ();
				}
			}
		}

		public PlayState PlayState {
			get {
				return playState;
			}
			set {
				if (playState != value) {
					playState = value;
					if (mode == ButtonMode.PlayMode) {
						RefreshButton ();
					}
				}
			}
		}
		
		private void RefreshButton ()
		{
			if (mode == ButtonMode.RecordMode) {
			if (this.Visibility == ViewStates.Gone) {
						this.Visibility = ViewStates.Visible;
					}
					SetText (Resource.String.StreamDiscardText);
					Android.Graphics.Drawables.Drawable topDrawable = this.Resources.GetDrawable (Resource.Drawable.StreamDiscardButton);
					this.SetCompoundDrawablesWithIntrinsicBounds (null, topDrawable, null, null);
			} else {
				if (!showPlayPause) {
						this.Visibility = ViewStates.Gone;
					} else {
						this.Visibility = ViewStates.Visible;
					}
					if (playState == PlayState.Paused) {
						SetText (Resource.String.StreamPlayText);
						Android.Graphics.Drawables.Drawable topDrawable = this.Resources.GetDrawable (Resource.Drawable.StreamPlayButton);
						this.SetCompoundDrawablesWithIntrinsicBounds (null, topDrawable, null, null);
					} else {
						SetText (Resource.String.StreamPauseText);
						Android.Graphics.Drawables.Drawable topDrawable = this.Resources.GetDrawable (Resource.Drawable.StreamPauseButton);
						this.SetCompoundDrawablesWithIntrinsicBounds (null, topDrawable, null, null);
					}
			}
		}
		
		public void ShowPlayPause (bool showPlayPause) {
			this.showPlayPause = showPlayPause;
		}
 }
}
