/*
 * Transforms the sliding menu's canvas according to its percentOpen value.
 */
using Android.Graphics;


namespace Com.Brabebex.Gui.SlidingMenu
{
	public interface ICanvasTransformer
	{
		void TransformCanvas (Canvas canvas, float percentOpen);
	}
}
