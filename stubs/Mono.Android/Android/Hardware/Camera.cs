// Stand-in for Android.Hardware.Camera and the surface views it previews on. The device has no camera:
// nothing opens one, and a preview shows nothing.
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Views;

namespace Android.Hardware
{
	public class Camera : Java.Lang.Object
	{
		public class Size : Java.Lang.Object
		{
			public int Width { get; private set; }
			public int Height { get; private set; }
		}

		public class Parameters : Java.Lang.Object
		{
			public IList<Size> SupportedPictureSizes { get { return new List<Size>(); } }
			public IList<Size> SupportedPreviewSizes { get { return new List<Size>(); } }

			public void Set(string key, int value) { }
			public void SetRotation(int rotation) { }
			public void SetPictureSize(int width, int height) { }
			public void SetPreviewSize(int width, int height) { }
		}

		public Parameters GetParameters() { return new Parameters(); }
		public void SetParameters(Parameters parameters) { }
		public void SetDisplayOrientation(int degrees) { }
		public void SetPreviewDisplay(ISurfaceHolder holder) { }
		public void StartPreview() { }
		public void StopPreview() { }
		public void Release() { }
	}
}

namespace Android.Views
{
	public enum SurfaceType
	{
		PushBuffers = 3
	}

	public interface ISurfaceHolderCallback : Runtime.IJavaObject
	{
		void SurfaceChanged(ISurfaceHolder holder, Format format, int width, int height);
		void SurfaceCreated(ISurfaceHolder holder);
		void SurfaceDestroyed(ISurfaceHolder holder);
	}

	public interface ISurfaceHolder : Runtime.IJavaObject
	{
		void AddCallback(ISurfaceHolderCallback callback);
		void SetType(SurfaceType type);
	}

	public class SurfaceView : View
	{
		sealed class Holder_ : Java.Lang.Object, ISurfaceHolder
		{
			public void AddCallback(ISurfaceHolderCallback callback) { }
			public void SetType(SurfaceType type) { }
		}

		readonly ISurfaceHolder _holder = new Holder_();

		public SurfaceView(Context context) : base(context)
		{
		}

		public ISurfaceHolder Holder
		{
			get { return _holder; }
		}
	}
}
