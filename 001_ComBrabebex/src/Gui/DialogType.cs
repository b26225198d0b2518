/*
 * Lists the dialog kinds: plain list, checkbox, or multiple choice.
 */
namespace Com.Brabebex.Gui
{
	public enum DialogType
	{
		ListDialogType,
		CheckboxDialogType,
		MultiChoiceDialogType
	}
}
