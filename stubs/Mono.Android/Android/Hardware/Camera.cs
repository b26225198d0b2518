// Stand-in for Android.Hardware.Camera and the surface views it previews on. The device has no camera:
// a preview shows nothing; parameters keep what is set.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Views;

namespace Android.Hardware
{
	public class Camera : Java.Lang.Object
	{
		readonly Parameters _parameters = new Parameters();

		public class Size : Java.Lang.Object
		{
			public Size(int width, int height)
			{
				Width = width;
				Height = height;
			}

			public int Width { get; set; }
			public int Height { get; set; }
		}

		public class Parameters : Java.Lang.Object
		{
			readonly Dictionary<string, string> _values = new Dictionary<string, string>();

			public IList<Size> SupportedPictureSizes
			{
				get { return new List<Size> { new Size(640, 480), new Size(1280, 960) }; }
			}

			public IList<Size> SupportedPreviewSizes
			{
				get { return new List<Size> { new Size(640, 480) }; }
			}

			public void Set(string key, int value) { _values[key] = value.ToString(); }
			public void SetRotation(int rotation) { Set("rotation", rotation); }
			public void SetPictureSize(int width, int height) { _values["picture-size"] = width + "x" + height; }
			public void SetPreviewSize(int width, int height) { _values["preview-size"] = width + "x" + height; }
		}

		public Parameters GetParameters() { return _parameters; }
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
