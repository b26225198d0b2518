/*
 * Draws a progress bar as a round dial: a disc with red and yellow sectors, a black wedge that
 * shrinks as progress rises, and two center dots. The dial repaints continuously.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Widget;


namespace Com.Brabebex.Gui
{
	/// <summary>
	/// Recording view.
	/// </summary>
	public class RecordingView : ProgressBar
	{
		public RecordingView (Context context, IAttributeSet attrs) : base (context, attrs)
		{
			Initialize ();
		}

		public RecordingView (Context context, IAttributeSet attrs, int defStyle) : base (context, attrs, defStyle)
		{
			Initialize ();
		}

		private static Color GreenColor = new Color (unchecked((int)0xFF009999));
		private static Color RedColor = new Color (unchecked((int)0xFFFE0000));
		private static Color YellowColor = new Color (unchecked ((int)0xFFFF9933));
		private static Color WhiteColor = new Color (unchecked((int)0xFFFFFFFF));

		private void Initialize ()
		{

		}

		protected override void OnDraw (Android.Graphics.Canvas canvas)
		{
			int progress = Progress;
			int max = Max;
			Paint paint = new Paint (PaintFlags.AntiAlias);
			paint.SetStyle (Paint.Style.Fill);

			RectF bounds = new RectF (canvas.ClipBounds);
			float cx = bounds.CenterX ();
			float cy = bounds.CenterY ();
			// Trims the longer side so the rect becomes a square around the center; a 200x100 clip
			// at the origin gives cx 100, cy 50, Left 50, Right 150.
			if (cx > cy) {
				bounds.Left = cx - cy;
				bounds.Right = bounds.Left + bounds.Height();
			} else if (cy > cx) {
				bounds.Top = cy - cx;
				bounds.Bottom = bounds.Top + bounds.Width();
			}
			// Grown by 3 px on each side so the black wedge reaches past the disc's rim.
			RectF sweptBounds = new RectF(bounds.Left - 3, bounds.Top - 3, bounds.Right + 3, bounds.Bottom + 3);
			float r = bounds.Width() / 2;

			paint.Color = GreenColor;
			canvas.DrawCircle(cx, cy, r, paint);
			paint.Color = RedColor;
			canvas.DrawArc (bounds, -90, -30, true, paint);
			paint.Color = YellowColor;
			canvas.DrawArc (bounds, -120, -75, true, paint);
			paint.Color = Color.Black;
			// Sweep is 360 minus the progress share, using integer math, so Max must be nonzero.
			// Progress 25 of 100 gives 270 degrees clockwise from the top, which uncovers red
			// first, then yellow, then green.
			canvas.DrawArc (sweptBounds, -90, 360 + (-360 * progress / max), true, paint);
			paint.Color = WhiteColor;
			canvas.DrawCircle (cx, cy, r / 2.32f, paint);
			paint.Color = RedColor;
			canvas.DrawCircle (cx, cy, r / 4.32f, paint);
			// Schedules another draw, so the dial repaints after every frame.
			Invalidate ();
		}
	}
}
