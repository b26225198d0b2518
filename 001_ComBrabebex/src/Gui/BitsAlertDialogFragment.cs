/*
 * Shows a dialog fragment with a custom layout: an optional icon, title and message, up to three
 * positive buttons and one optional negative button. The constructor stores the resource ids in
 * the fragment arguments, and OnCreate copies them into fields. OnCreateView reads those fields to
 * fill in or hide each view. OnResume turns the window into a borderless, undimmed, wrap-content
 * box. Every button click dismisses the fragment and then raises both the specific event and
 * OnButtonClick. Cancelling the dialog raises the negative pair of events without going through
 * Dismiss.
 */
using System;
using Android.App;
using Android.OS;
using Android.Content;
using Android.Support.V4.App;
using Android.Widget;
using System.Linq;
using Android.Views;
using Android.Graphics.Drawables;
using Android.Graphics;

namespace Com.Brabebex.Gui
{
	public class BitsAlertDialogFragment : Android.Support.V4.App.DialogFragment
	{
		internal class CancelListener : Java.Lang.Object, IDialogInterfaceOnCancelListener
		{
			private BitsAlertDialogFragment parent;
			public CancelListener (BitsAlertDialogFragment parent)
			{
				this.parent = parent;
			}
			public void OnCancel (IDialogInterface dialog)
			{
				if (parent.OnNegativeClick != null)
				{
					parent.OnNegativeClick();
				}
				if (parent.OnButtonClick != null)
				{
					parent.OnButtonClick(ButtonType.NegativeButton, 0);
				}
			}
		}
		
		public delegate void BitsAlertDialogPositiveClicked();
		public event BitsAlertDialogPositiveClicked OnPositiveClick;
		
		public delegate void BitsAlertDialogNegativeClicked();
		public event BitsAlertDialogNegativeClicked OnNegativeClick;
		
		public enum ButtonType {
			PositiveButton,
			NegativeButton
		}
		
		public delegate void BitsAlertDialoButtonClicked (ButtonType type, int position);
		public event BitsAlertDialoButtonClicked OnButtonClick;
		
		/// <summary>
		/// The fragment tag the callers show the dialog under.
		/// </summary>
		public static string BitsAlertDialog = "BitsAlertDialogFragment";
		
		public static BitsAlertDialogFragment NewInstance (Context context, int titleResId, int messageResId, int iconResId, int positiveResId, int negativeResId)
		{
			return new BitsAlertDialogFragment (context, titleResId, messageResId, iconResId, positiveResId, negativeResId);
		}
		
		/// <summary>
		/// Filled from the arguments in OnCreate. A value of 0 hides the matching view;
		/// positiveResId is the exception, because its labels are always looked up.
		/// </summary>
		private int titleResId, messageResId, iconResId, positiveResId, negativeResId;
		
		/// <summary>
		/// The positive buttons in layout order. This array's length caps the number of positive
		/// buttons at three, and its index becomes each button's Tag.
		/// </summary>
		private static readonly int[] positiveButtonsResources = {Resource.Id.AlertDialogPositive1Button, Resource.Id.AlertDialogPositive2Button, Resource.Id.AlertDialogPositive3Button};
		private Button[] positiveButtons = new Button[positiveButtonsResources.Count()];
		
		private Button negativeButton;
		
		/// <summary>
		/// The system recreates the fragment with this constructor and gives back its arguments.
		/// </summary>
		public BitsAlertDialogFragment ()
		{
		}
		
		/// <summary>
		/// Constructor arguments are held in the arguments, so a fragment recreated by the system
		/// has them too; RetainInstance keeps this instance across rotation.
		/// </summary>
		public BitsAlertDialogFragment (Context context, int titleResId, int messageResId, int iconResId, int positiveResId, int negativeResId)
		{
			Bundle args = new Bundle ();
			args.PutInt ("titleResId", titleResId);
			args.PutInt ("messageResId", messageResId);
			args.PutInt ("iconResId", iconResId);
			args.PutInt ("positiveResId", positiveResId);
			args.PutInt ("negativeResId", negativeResId);
			Arguments = args;
		}
	
		/// <summary>
		/// Reads the ids back from the arguments, so a fragment rebuilt through the empty
		/// constructor gets the same values. A key that was never stored reads as 0, which hides
		/// that element. RetainInstance keeps this object, and its event subscribers, across
		/// rotation.
		/// </summary>
		public override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);
			RetainInstance = true;
			titleResId = Arguments.GetInt ("titleResId");
			messageResId = Arguments.GetInt ("messageResId");
			iconResId = Arguments.GetInt ("iconResId");
			positiveResId = Arguments.GetInt ("positiveResId");
			negativeResId = Arguments.GetInt ("negativeResId");
		}
		
		public override Android.Views.View OnCreateView (Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState)
		{   
			// Requested before the layout is inflated, because the window accepts feature requests
			// only before content is added.
			Dialog.Window.RequestFeature(WindowFeatures.NoTitle); 
			Android.Views.View view = inflater.Inflate (Resource.Layout.AlertDialog, container, true);
				
			Android.Content.Res.Resources rsc = Activity.Resources;
			string[] buttonLabels = null;
			// A string-array resource yields one label per button. Any other id makes
			// GetStringArray throw; that exception is swallowed, and the id is read as a single
			// string below, giving exactly one button.
			try
			{
				buttonLabels = rsc.GetStringArray (positiveResId);
			}
			catch
			{
			}
			
			if (buttonLabels == null)
			{
				buttonLabels = new string[]{rsc.GetText (positiveResId)};
			}
			
			// Every button is wired, but only the first buttonLabels.Count() are shown. For
			// example, an array of two labels shows buttons 0 and 1 and hides button 2.
			for (int i = 0 ; i < positiveButtonsResources.Count() ; i++)
			{
				Button positiveButton = view.FindViewById<Button> (positiveButtonsResources [i]);
				positiveButton.Click += PositiveButtonClick;
				positiveButton.Tag = i;
				positiveButtons[i] = positiveButton;
				
				if (i < buttonLabels.Count())
				{
					positiveButton.Text = buttonLabels [i];
				}
				else
				{
					positiveButton.Visibility = ViewStates.Gone;
				}
			}
			
			negativeButton = view.FindViewById<Button> (Resource.Id.AlertDialogNegativeButton);
			negativeButton.Click += NegativeButtonClick;
			
			// With no negative label the button is hidden, and cancelling is the only way left to
			// take the negative path.
			if (negativeResId != 0)
			{
				negativeButton.Text = rsc.GetText (negativeResId);
			}
			else
			{
				negativeButton.Visibility = ViewStates.Gone;
			}
			
			Android.Widget.TextView title = view.FindViewById<TextView>(Resource.Id.AlertDialogTitle);
			if (titleResId != 0)
			{
				title.Text = rsc.GetText (titleResId);
			}
			else
			{
				title.Visibility = ViewStates.Gone;
			}
			
			Android.Widget.TextView message = view.FindViewById<TextView>(Resource.Id.AlertDialogMessage);
			if (messageResId != 0)
			{
				message.Text = rsc.GetText (messageResId);
			}
			else
			{
				message.Visibility = ViewStates.Gone;
			}
			
			Android.Widget.ImageView icon = view.FindViewById<ImageView>(Resource.Id.AlertDialogIcon);
			if (iconResId != 0)
			{
				icon.SetImageDrawable (rsc.GetDrawable (iconResId));
			}
			else
			{
				icon.Visibility = ViewStates.Gone;
			}
			
			return view;
		}
		
		public override void OnResume ()
		{
			// Applied on every resume, so the custom layout keeps its own size and transparent
			// corners instead of the default dialog frame and dim.
			Dialog.Window.SetLayout (WindowManagerLayoutParams.WrapContent, WindowManagerLayoutParams.WrapContent);
			Dialog.Window.SetBackgroundDrawable (new ColorDrawable(global::Android.Graphics.Color.Transparent));
			Dialog.Window.ClearFlags (WindowManagerFlags.DimBehind);
			// A cancel, for example through Back, is reported the same way as the negative button,
			// with position 0.
			Dialog.SetOnCancelListener (new CancelListener(this));
			SetStyle (StyleNoFrame, 16973829);
			base.OnResume ();
		}
		
		private void PositiveButtonClick (object sender, EventArgs e)
		{
			// The dialog is dismissed before the events fire, so handlers see it already closing.
			Dismiss ();
			if (OnPositiveClick != null)
			{
				OnPositiveClick();
			}
			if (OnButtonClick != null)
			{
				// Tag holds the index assigned in OnCreateView, so the position is 0, 1 or 2 in
				// layout order.
				OnButtonClick(ButtonType.PositiveButton, (int)((Button)sender).Tag);
			}
		}
		
		private void NegativeButtonClick (object sender, EventArgs e)
		{
			Dismiss ();
			if (OnNegativeClick != null)
			{
				OnNegativeClick();
			}
			if (OnButtonClick != null)
			{
				OnButtonClick(ButtonType.NegativeButton, 0);
			}
		}
		
		/// <summary>
		/// Detaches the click handlers attached in OnCreateView, so the buttons no longer hold
		/// references to this fragment.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			base.Dispose (disposing);
			if (disposing) {
				
				negativeButton.Click -= NegativeButtonClick;
				
				for (int i = 0 ; i < positiveButtonsResources.Count() ; i++)
				{
					positiveButtons [i].Click -= PositiveButtonClick;
				}
			}
		}
	}
}
