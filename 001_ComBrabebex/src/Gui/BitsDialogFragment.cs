/*
 * Shows a list dialog in one of three modes chosen by a DialogType stored in the fragment
 * arguments. The two factories fill the arguments, and OnCreateDialog reads them to build a
 * platform AlertDialog. In the plain list and single-choice modes, picking an item raises
 * PositionSet with its index and then dismisses the fragment. In multi-choice mode, each checkbox
 * toggle raises MultiChoiceClicked, the positive button raises MultiChoiceConfirmed and dismisses,
 * and the negative button only dismisses.
 */
using System;
using Android.App;
using Android.OS;
using Android.Content;
using Android.Support.V4.App;
using Android.Widget;

namespace Com.Brabebex.Gui
{
	public class BitsDialogFragment : Android.Support.V4.App.DialogFragment
	{
		internal class ItemClickListener : Java.Lang.Object, IDialogInterfaceOnClickListener
		{
			private BitsDialogFragment parent;
			public ItemClickListener(BitsDialogFragment parent)
			{
				this.parent = parent;
			}
			/// <summary>
			/// which is the index of the picked item in the items array.
			/// </summary>
			public void OnClick(IDialogInterface dialog, int which)
			{
				if (parent.PositionSet != null)
				{
					parent.PositionSet(parent, which);
				}
				parent.Dismiss ();
			}
		}
		
		internal class NegativeListener : Java.Lang.Object, IDialogInterfaceOnClickListener
		{
			private BitsDialogFragment parent;
			public NegativeListener(BitsDialogFragment parent)
			{
				this.parent = parent;
			}
			public void OnClick(IDialogInterface dialog, int which)
			{
				parent.Dismiss ();
			}
		}
		
		internal class MultiChoiceListener : Java.Lang.Object, IDialogInterfaceOnMultiChoiceClickListener
		{
			private BitsDialogFragment parent;
			public MultiChoiceListener(BitsDialogFragment parent)
			{
				this.parent = parent;
			}
			/// <summary>
			/// Raised on every toggle, while the dialog stays open. The caller has to track the
			/// checked state itself.
			/// </summary>
			public void OnClick(IDialogInterface dialog, int which, bool isChecked)
			{
				if (parent.MultiChoiceClicked != null)
				{
					parent.MultiChoiceClicked(parent, which, isChecked);
				}
			}
		}
		
		internal class ConfirmListener : Java.Lang.Object, IDialogInterfaceOnClickListener
		{
			private BitsDialogFragment parent;
			public ConfirmListener(BitsDialogFragment parent)
			{
				this.parent = parent;
			}
			/// <summary>
			/// Raised without the checked states; they reach the caller only through
			/// MultiChoiceClicked.
			/// </summary>
			public void OnClick(IDialogInterface dialog, int which)
			{
				if (parent.MultiChoiceConfirmed != null)
				{
					parent.MultiChoiceConfirmed(parent);
				}
				parent.Dismiss ();
			}
		}
		
		public delegate void BitsDialogFragmentPositionSet (object sender, int position);
		public event BitsDialogFragmentPositionSet PositionSet;
		
		public delegate void BitsDialogFragmentMultiChoiceConfirmed (object sender);
		public event BitsDialogFragmentMultiChoiceConfirmed MultiChoiceConfirmed;
		
		public delegate void BitsDialogFragmentMultiChoiceClicked (object sender, int which, bool isChecked);
		public event BitsDialogFragmentMultiChoiceClicked MultiChoiceClicked;
		
		/// <summary>
		/// Keys under which the factories store the arguments and OnCreateDialog reads them back.
		/// </summary>
		public static string Title = "title";
		public static string Items = "items";
		public static string Position = "position";
		public static string Type = "type";
		public static string Checked = "checked";
		public static string PositiveButtonRes = "positiveButtonRes";
		public static string NegativeButtonRes = "negativeButtonRes";
		
		public static BitsDialogFragment NewInstance (Context context, DialogType type, int titleResource, string[] array, int position = 0)
		{
			BitsDialogFragment frag = new BitsDialogFragment ();
			Bundle args = new Bundle ();
			args.PutInt (BitsDialogFragment.Title, titleResource);
			args.PutStringArray (BitsDialogFragment.Items, array);
			args.PutInt (BitsDialogFragment.Position, position);
			args.PutInt (BitsDialogFragment.Type, (int) type);
			frag.Arguments = args;
			return frag;
		}
		
		/// <summary>
		/// No Position is stored here, so it reads as 0; the multi-choice branch does not use it.
		/// checkedItems gives the starting state of each item by index.
		/// </summary>
		public static BitsDialogFragment NewMultiChoiceInstance (Context context, int titleResource, string[] array, bool[] checkedItems, int positiveButtonRes, int negativeButtonRes)
		{
			BitsDialogFragment frag = new BitsDialogFragment ();
			Bundle args = new Bundle ();
			args.PutInt (BitsDialogFragment.Title, titleResource);
			args.PutStringArray(BitsDialogFragment.Items, array);
			args.PutBooleanArray (Checked, checkedItems);
			args.PutInt (BitsDialogFragment.Type, (int) DialogType.MultiChoiceDialogType);
			args.PutInt (PositiveButtonRes, positiveButtonRes);
			args.PutInt (NegativeButtonRes, negativeButtonRes);
			frag.Arguments = args;
			return frag;
		}
		
		public override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);
			// Keeps this instance, and the event subscribers attached to it, across configuration
			// changes.
			RetainInstance = true;
		}
		
		public override Dialog OnCreateDialog (Bundle savedInstanceState)
		{
			Bundle args = this.Arguments;
			int position = args.GetInt (Position);
			string[] items =  args.GetStringArray (Items);
			int title = args.GetInt (Title);
			// A type value not handled by the switch gives a dialog with a title and no items or
			// buttons.
			DialogType type = (DialogType) args.GetInt (Type);
			
			AlertDialog.Builder builder = new AlertDialog.Builder (Activity);
			builder.SetTitle (title);
			
			switch (type) {
			case DialogType.ListDialogType:
				builder.SetItems (items, new ItemClickListener (this));
				break;
			case DialogType.CheckboxDialogType:
				// The item at position starts out checked. NewInstance defaults position to 0, so
				// the first item is preselected unless another index is given.
				builder.SetSingleChoiceItems (items, position, new ItemClickListener (this));
				break;
			case DialogType.MultiChoiceDialogType:
				int positiveButtonRes = args.GetInt (PositiveButtonRes);
				int negativeButtonRes = args.GetInt (NegativeButtonRes);
				bool[] checkedItems = args.GetBooleanArray (Checked);
				
				builder.SetPositiveButton (positiveButtonRes, new ConfirmListener (this));
				builder.SetNegativeButton (negativeButtonRes, new NegativeListener (this));
				builder.SetMultiChoiceItems (items, checkedItems, new MultiChoiceListener (this));
				break;
			}
					
			// Each call builds a new dialog from the arguments, so a dialog recreated after
			// rotation shows the same content.
			return builder.Create();
		}
	}
}
