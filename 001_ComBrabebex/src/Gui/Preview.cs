using System;
using System.Collections.Generic;

using Android.Content;
using Android.Graphics;
using Android.Hardware;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Media;
using System.IO;
using Android.Widget;

using Camera = Android.Hardware.Camera;

namespace Com.Brabebex.Gui
{
	// A simple wrapper around a Camera and a SurfaceView that renders a centered preview of the Camera
	// to the surface. We need to center the SurfaceView because not all devices have cameras that
	// support preview sizes at the same aspect ratio as the device's display.
	class Preview : ViewGroup, ISurfaceHolderCallback
	{
		const String TAG = "Preview";

		/// <summary>
		/// Target edge for still pictures; GetOptimalImageSize picks the smallest supported size
		/// strictly larger than this on both sides.
		/// </summary>
		const int IMAGE_WIDTH = 640;
		const int IMAGE_HEIGHT = 640;

		SurfaceView mSurfaceView;
		ISurfaceHolder mHolder;
		Camera.Size mPreviewSize;
		IList<Camera.Size> mSupportedPreviewSizes;
		Camera mCamera;
		
		internal Preview (Context context) : base(context)
		{
			mSurfaceView = new SurfaceView(context);
			var previewLayout = FindViewById<LinearLayout>(Resource.Id.previewLayout);
			if (previewLayout != null)	
				previewLayout.AddView(mSurfaceView);
			AddView(mSurfaceView, new LayoutParams(LayoutParams.FillParent, LayoutParams.FillParent));

			// Install a SurfaceHolder.Callback so we get notified when the
			// underlying surface is created and destroyed.
			mHolder = mSurfaceView.Holder;
			mHolder.AddCallback (this);
			// deprecated setting, but required on Android versions prior to 3.0
			mHolder.SetType (SurfaceType.PushBuffers);
		}
	
		
		/// <summary>
		/// Applies rotation and picture size to the camera, then records its preview sizes and
		/// requests layout so OnMeasure can choose a preview size. A null camera changes nothing
		/// else.
		/// </summary>
		public void SetCamera(Camera camera, bool frontCamera) 
		{
			mCamera = camera;
			if (mCamera != null) 
			{
				BuildVersionCodes version = Android.OS.Build.VERSION.SdkInt;
				if (version >= BuildVersionCodes.Gingerbread)
				{
					Camera.Parameters parameters = mCamera.GetParameters();
					if (frontCamera)
						parameters.SetRotation(270);
					else
						parameters.SetRotation(90);
					Camera.Size imageSize = GetOptimalImageSize(parameters.SupportedPictureSizes);
					if (imageSize != null)
						parameters.SetPictureSize(imageSize.Width, imageSize.Height);
					mCamera.SetParameters(parameters);


				}
				else 
				{
					Camera.Parameters parameters = mCamera.GetParameters();
					// Below Gingerbread the front camera is selected through a raw parameter; if
					// SetParameters rejects the result, the camera is released and mCamera
					// cleared, so callers must not reuse the camera they passed in.
					if (frontCamera)
						parameters.Set("camera-id", 2);
					try 
					{
						Camera.Size imageSize = GetOptimalImageSize(parameters.SupportedPictureSizes);
						if (imageSize != null)
							parameters.SetPictureSize(imageSize.Width, imageSize.Height);
						parameters.SetRotation(90);
						mCamera.SetParameters(parameters);
					}
					catch(Java.Lang.RuntimeException e) 
					{
						e.PrintStackTrace();
						mCamera.Release();
						mCamera = null;
						return;
					}
					
				}
				
				mSupportedPreviewSizes = mCamera.GetParameters().SupportedPreviewSizes;
				// The display orientation is always set to 90, independent of the front or back
				// rotation chosen for captured pictures.
				mCamera.SetDisplayOrientation(90);
				RequestLayout();
			}
		}
		
		/// <summary>
		/// Returns null when no size is larger than 640x640 on both sides; callers then leave the
		/// picture size unchanged. A candidate replaces the current pick only when it is smaller on
		/// both sides, so with 800x700 and 700x800 the first one listed stays.
		/// </summary>
		internal static Camera.Size GetOptimalImageSize (IList<Camera.Size> sizes)
		{
			Camera.Size optimalSize = null;

			foreach (var size in sizes)
			{
				if (size.Width > IMAGE_WIDTH && size.Height > IMAGE_HEIGHT) 
				{
					if (optimalSize != null)
					{
						if (optimalSize.Width > size.Width && optimalSize.Height > size.Height)
							optimalSize = size;
					}
					else
						optimalSize = size;						
				}
			}

			return optimalSize;
		}

		public void SwitchCamera(Camera camera, bool frontCamera)
		{
			SetCamera (camera, frontCamera);
			// SetCamera may release the camera and clear mCamera on older devices.
			if (mCamera == null)
				return;
			try 
			{
				camera.SetPreviewDisplay (mHolder);
			} 
			catch (Java.IO.IOException exception) 
			{
				Log.Error (TAG, "IOException caused by setPreviewDisplay()", exception);
			}
			Camera.Parameters parameters = camera.GetParameters();
			// The preview size is chosen anew from this camera's sizes, for the size last measured.
			mPreviewSize = GetOptimalPreviewSize(mSupportedPreviewSizes, MeasuredWidth, MeasuredHeight);
			parameters.SetPreviewSize(mPreviewSize.Width, mPreviewSize.Height);
			RequestLayout();

			camera.SetParameters(parameters);
		}

		protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
		{
			int width = ResolveSize(SuggestedMinimumWidth, widthMeasureSpec);
			int height = ResolveSize(SuggestedMinimumHeight, heightMeasureSpec);
			SetMeasuredDimension(width, height);

			if (mSupportedPreviewSizes != null) 
			{
				mPreviewSize = GetOptimalPreviewSize(mSupportedPreviewSizes, width, height);
			}
		}

		protected override void OnLayout(bool changed, int l, int t, int r, int b) 
		{
			if (changed && ChildCount > 0) 
			{
				View child = GetChildAt(0);
				
				int width = r - l;
				int height = b - t;
				
				int previewWidth = width;
				int previewHeight = height;
				if (mPreviewSize != null) 
				{
					previewWidth = mPreviewSize.Width;
					previewHeight = mPreviewSize.Height;
				}

				// The preview is shown rotated 90 degrees, so width and height are swapped to
				// portrait before the aspect ratio is compared.
				if (previewHeight < previewWidth) 
				{
					int temp = previewHeight;
					previewHeight = previewWidth;
					previewWidth = temp;
				}

				// Compares width/height ratios by cross-multiplying to avoid division. For a
				// 1080x1920 view and a 480x640 preview, 1080*640 < 1920*480, so the child fills
				// the width and gets a height of 640*1080/480 = 1440, centered vertically with 240
				// px above and below.
				if (width * previewHeight > height * previewWidth) 
				{
					int scaledChildWidth = previewWidth * height / previewHeight;
					child.Layout((width - scaledChildWidth) / 2, 0, (width + scaledChildWidth) / 2, height);
				} 
				else 
				{
					int scaledChildHeight = previewHeight * width / previewWidth;
					child.Layout(0, (height - scaledChildHeight) / 2, width, (height + scaledChildHeight) / 2);
				}
			}
		}

		public void SurfaceCreated (ISurfaceHolder holder) 
		{
			// The Surface has been created, acquire the camera and tell it where to draw.
			try 
			{
				if (mCamera != null) 
				{
					mCamera.SetPreviewDisplay(holder);
				}
			} 
			catch (Java.IO.IOException exception) 
			{
				Log.Error (TAG, "IOException caused by setPreviewDisplay()", exception);
			}
		}

		public void SurfaceDestroyed(ISurfaceHolder holder) 
		{
			// Surface will be destroyed when we return, so stop the preview.
			if (mCamera != null) 
			{
				mCamera.StopPreview();
			}
		}

		
		/// <summary>
		/// Camera sizes are landscape and the preview is shown rotated, so the view's sides are
		/// taken long side first: picks the size whose height is closest to the view's short side
		/// among sizes within 0.1 of its long/short ratio; if none is that close, it picks the
		/// closest height overall. Returns null only when the list is null or empty.
		/// </summary>
		Camera.Size GetOptimalPreviewSize(IList<Camera.Size> sizes, int w, int h) 
		{
			const double ASPECT_TOLERANCE = 0.1;
			double targetRatio = (double) Math.Max(w, h) / Math.Min(w, h);
			if (sizes == null) 
			{
				return null;
			}
			
			Camera.Size optimalSize = null;
			double minDiff = Double.MaxValue;

			// Try to find an size match aspect ratio and size
			int targetHeight = Math.Min(w, h);
			foreach (var size in sizes) 
			{
				double ratio = (double) size.Width / size.Height;
				if (Math.Abs(ratio - targetRatio) > ASPECT_TOLERANCE) continue;

				if (Math.Abs(size.Height - targetHeight) < minDiff) 
				{
					optimalSize = size;
					minDiff = Math.Abs(size.Height - targetHeight);
				}
			}

			// Cannot find the one match the aspect ratio, ignore the requirement
			if (optimalSize == null) 
			{
				minDiff = Double.MaxValue;
				foreach (var size in sizes) 
				{
					if (Math.Abs(size.Height - targetHeight) < minDiff) 
					{
						optimalSize = size;
						minDiff = Math.Abs(size.Height - targetHeight);
					}
				}
			}
			return optimalSize;
		}

		/// <summary>
		/// Expects both mCamera and mPreviewSize to be set by the time the surface first reports
		/// its size.
		/// </summary>
		public void SurfaceChanged(ISurfaceHolder holder, Format format, int w, int h) {
			Camera.Parameters parameters = mCamera.GetParameters();
			parameters.SetPreviewSize(mPreviewSize.Width, mPreviewSize.Height);
			RequestLayout();
			mCamera.SetParameters(parameters);
			mCamera.StartPreview();
		}
	}
}
