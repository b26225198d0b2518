/*
 * Wraps a platform AlertDialog with a single OK button. The constructor builds the dialog from
 * optional title and message resources, and Show displays it. Pressing OK raises OnClick with this
 * wrapper as the sender, then dismisses the dialog.
 */
using System;
using Android.App;
using Android.Content;

namespace Com.Brabebex.Gui
{
	public class BitsAlertDialog : Java.Lang.Object
	{
		internal class PositiveListener : Java.Lang.Object, IDialogInterfaceOnClickListener
		{
			private BitsAlertDialog parent;
			public PositiveListener(BitsAlertDialog parent)
			{
				this.parent = parent;
			}
			public void OnClick(IDialogInterface dialog, int which)
			{
				if (parent.OnClick != null)
				{
					parent.OnClick(parent);
				}
				parent.alertDialog.Dismiss();
				// Once the field is null, Show does nothing, so showing the alert again after OK
				// needs a new instance.
				parent.alertDialog = null;
			}
		}
		
		private Android.App.AlertDialog alertDialog;
		
		public delegate void BitsAlertDialogOnClick (object sender);
		public event BitsAlertDialogOnClick OnClick;
		
		public static BitsAlertDialog NewInstance (Context context, int titleResource, int messageResource)
		{
			return new BitsAlertDialog (context, titleResource, messageResource);
		}
		
		public BitsAlertDialog (Context context, int titleResource, int messageResource)
		{
			Android.App.AlertDialog.Builder builder = new AlertDialog.Builder (context);
			// -1 leaves the title unset. Any other value, 0 included, is passed to the builder as
			// a resource id; the message below follows the same rule.
			if (titleResource != -1)
			{
				builder.SetTitle (titleResource);
			}
			
			if (messageResource != -1)
			{
				builder.SetMessage (messageResource);
			}
			
			// The label is fixed text, not a string resource.
			builder.SetPositiveButton ("OK", new PositiveListener (this));
			
			alertDialog = builder.Create ();
		}
		
		public void Show ()
		{
			if (alertDialog != null)
			{
				alertDialog.Show ();
			}
		}
	}
}
