/*
 * Runs a four-page swipeable tutorial, after which the app moves on to the main screen.
 * TutorialActivity builds one TutorialFragment per step and feeds them to a ViewPager through
 * TutorialFragmentAdapter. A circle indicator tracks the pages, and a page-change listener
 * relabels the skip button on the last page. Each fragment inflates the same layout, shows only
 * the views for its own step, and fills a gallery through ImageAdapter. ImageAdapter renders each
 * thumbnail as a center-cropped rounded square and highlights the selected position. Pressing the
 * skip button stores completion in TutorialSettings, starts MainActivity and finishes this
 * activity.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics;
using Com.Viewpagerindicator;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Support.V4.View;

using Brabebex.Connector;
using Com.Brabebex;

namespace Com.Brabebex.Gui
{
	/// <summary>
	/// Portrait only, and orientation and keyboard changes are listed in ConfigurationChanges. The
	/// activity itself handles those changes rather than being recreated, so the pager and
	/// fragments survive a rotation.
	/// </summary>
	[Activity (Label = "@string/AppName", Theme="@android:style/Theme.NoTitleBar", ScreenOrientation=ScreenOrientation.Portrait, ConfigurationChanges=ConfigChanges.Orientation | ConfigChanges.KeyboardHidden | ConfigChanges.Keyboard)]
	public class TutorialActivity : FragmentActivity
	{
		public TutorialFragmentAdapter mAdapter;
		public ViewPager mPager;
		public CirclePageIndicator mIndicator;
		private Button skipButton;
		/// <summary>
		/// Pages are built once in OnCreate and shared with the adapter. The adapter indexes this
		/// same list, so its order is the page order.
		/// </summary>
		private List<Android.Support.V4.App.Fragment> fragments;

		protected override void OnStart ()
		{
			base.OnStart ();
			FlurrySdk.FlurryAgent.OnStartSession (this, "YOUR_FLURRY_API_KEY");
			// The flag is static, so the "Enter in tutorial" event is logged at most once per
			// process, even if OnStart runs again after the activity is stopped.
			if (FlurryFirstStartTutorial) {
				FlurryFirstStartTutorial = false;
				FlurrySdk.FlurryAgent.LogEvent ("Enter in tutorial", true);
			}
		}

		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);

			SetContentView (Resource.Layout.TutorialMain);

			fragments = new List<Android.Support.V4.App.Fragment> ();
			// Creates steps 0 through FragmentsCount - 1; with FragmentsCount = 4 that is steps 0
			// to 3. Each fragment uses its index to choose which views to show.
			for (int i = 0; i < FragmentsCount; i++) {
				fragments.Add (new TutorialFragment (i));
			}

			mAdapter = new TutorialFragmentAdapter (SupportFragmentManager, fragments);

			mPager = FindViewById<ViewPager> (Resource.Id.TutorialPager);
			mPager.Adapter = mAdapter;
			// Converts 10 dp to pixels for the current screen density. For example, at a density
			// of 2.0 the gap between pages is 20 px.
			mPager.PageMargin = (int)TypedValue.ApplyDimension (ComplexUnitType.Dip, 10, Resources.DisplayMetrics);


			mIndicator = FindViewById<CirclePageIndicator> (Resource.Id.TutorialIndicator);
			// The listener is set on the indicator, not the pager. The indicator is attached to
			// the pager with SetViewPager and is the component that sees page changes.
			mIndicator.SetViewPager (mPager);
			//for next actio (skip or close)
			mIndicator.SetOnPageChangeListener (new MyPageChangeListener (this));

			skipButton = FindViewById<Button> (Resource.Id.TutorialSkipButton);
			// Completion is committed before MainActivity is started. Finish then removes the
			// tutorial from the back stack, so pressing back will not return to it.
			skipButton.Click += (sender, e) => {
				global::Brabebex.Services.TutorialSettings tutorialSettings = TinyIoC.TinyIoCContainer.Current.Resolve<global::Brabebex.Services.TutorialSettings> ();
				tutorialSettings.TutorialCompleted = true;
				FlurrySdk.FlurryAgent.LogEvent ("Finish tutorial", true);
				tutorialSettings.Commit ();
				Intent intent = new Intent ();
				intent.SetClass (this, typeof(MainActivity));
				StartActivity (intent);
				Finish ();
			};
		}	


		protected override void OnDestroy() {
			base.OnDestroy();
			// Releases the drawables under the root view when the activity is destroyed. The
			// explicit collection right after asks the runtime to reclaim the freed bitmaps.
			Com.Brabebex.Shared.Utils.UnbindDrawables (FindViewById<ViewGroup> (Resource.Id.TutorialMainRootView));
			System.GC.Collect ();
		}

		protected override void OnStop ()
		{
			base.OnStop ();
			FlurrySdk.FlurryAgent.OnEndSession (this);
		}

		/// <summary>
		/// Holds a reference to the activity so it can change skipButton's text. Both labels are
		/// read once in the constructor rather than on every page change.
		/// </summary>
		internal class MyPageChangeListener : Java.Lang.Object, ViewPager.IOnPageChangeListener
		{
			TutorialActivity parent;
			String skipText;
			String closeText;

			public MyPageChangeListener(TutorialActivity parent){
				this.parent = parent;
				skipText = parent.Resources.GetText (Resource.String.TutorialSkipButtonText);
				closeText = parent.Resources.GetText (Resource.String.TutorialCloseButtonText);
			}

			public void OnPageScrollStateChanged (int state) {}
			public void OnPageScrolled (int position, float positionOffset, int positionOffsetPixels) {}

			/// <summary>
			/// With four pages, only position 3 shows the close label. Swiping back from it to
			/// position 2 restores the skip label.
			/// </summary>
			public void OnPageSelected(int position) {
				if (position == TutorialActivity.FragmentsCount - 1) {
					parent.skipButton.Text = closeText;
				} else {
					parent.skipButton.Text = skipText;
				}
			}
		}

		/// <summary>
		/// Decides how many fragments OnCreate builds and which position OnPageSelected treats as
		/// the last page. Both must stay consistent with the step branches in TutorialFragment.
		/// </summary>
		static int FragmentsCount = 4;
		static bool FlurryFirstStartTutorial = true;
	}
	
	public class TutorialFragmentAdapter : FragmentPagerAdapter {

		private List<Android.Support.V4.App.Fragment> fragments;

		public TutorialFragmentAdapter (Android.Support.V4.App.FragmentManager fm, List<Android.Support.V4.App.Fragment> fragments) : base(fm) {
			this.fragments = fragments;
		}
		
		/// <summary>
		/// Returns the pre-built fragment from the shared list. A position outside 0 to Count - 1
		/// throws from the list indexer.
		/// </summary>
		public override Android.Support.V4.App.Fragment GetItem (int position) {
			return fragments [position];
		}
		
		public override int Count {
			get {
				return fragments.Count;
			}
		}
	}

	/// <summary>
	/// One page of the tutorial. It handles clicks on its own gallery and passes the clicked
	/// position to the adapter.
	/// </summary>
	internal class TutorialFragment : Android.Support.V4.App.Fragment, Brabebex.Gui.BrabebexGallery.BitsAdapterView<ISpinnerAdapter>.IOnItemClickListener {
		private const string KEY_CONTENT = "TestFragment:Content";

		private int mStep;

		private ImageAdapter imageAdapter;

		private Brabebex.Gui.BrabebexGallery.BitsGallery gallery;

		private ViewGroup rootView;

		/// <summary>
		/// The parameterless constructor leaves mStep at 0, so a fragment created without a step
		/// shows step 1's views.
		/// </summary>
		public TutorialFragment ()
		{
		}

		public TutorialFragment (int step) {
			mStep = step;
		}


		public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			base.OnCreateView (inflater, container, savedInstanceState);

			Android.Support.V4.App.FragmentActivity parent = Activity;
			
			View view = inflater.Inflate (Resource.Layout.Tutorial, container, false);
			
			rootView = view.FindViewById<ViewGroup> (Resource.Id.TutorialRootView);

			View step1_1 = view.FindViewById<View> (Resource.Id.TutorialStep1Arrows);
			View step1_2 = view.FindViewById<View> (Resource.Id.TutorialStep1Text);
			View step2_1 = view.FindViewById<View> (Resource.Id.TutorialStep2Arrow);
			View step2_2 = view.FindViewById<View> (Resource.Id.TutorialStep2Text);
			View step3_1 = view.FindViewById<View> (Resource.Id.TutorialStep3Arrow);
			View step3_2 = view.FindViewById<View> (Resource.Id.TutorialStep3Button);
			View step3_3 = view.FindViewById<View> (Resource.Id.TutorialStep3Text);
			View step4_1 = view.FindViewById<View> (Resource.Id.TutorialStep4Image);
			View step4_2 = view.FindViewById<View> (Resource.Id.TutorialStep4Text);

			gallery = view.FindViewById<Brabebex.Gui.BrabebexGallery.BitsGallery> (Resource.Id.TutorialBitsGallery);
			imageAdapter = new ImageAdapter (parent,
			                                gallery);

			gallery.Adapter = imageAdapter;
			gallery.OnItemClickListener = this;

			gallery.SetSpacing ((int)Android.Util.TypedValue.ApplyDimension (Android.Util.ComplexUnitType.Dip, 3,
			                                                    Resources.DisplayMetrics));

			// Runs after the adapter is attached, so the gallery starts on the last thumbnail.
			ResetGallery ();
			
			// Hides every step's views first so that only the branch below decides what is
			// visible.
			step1_1.Visibility = ViewStates.Gone;
			step1_2.Visibility = ViewStates.Gone;
			step2_1.Visibility = ViewStates.Gone;
			step2_2.Visibility = ViewStates.Gone;
			step3_1.Visibility = ViewStates.Gone;
			step3_2.Visibility = ViewStates.Gone;
			step3_3.Visibility = ViewStates.Gone;
			step4_1.Visibility = ViewStates.Gone;
			step4_2.Visibility = ViewStates.Gone;

			// Steps 0, 1 and 2 each show their own views. Any other value, including 3, falls
			// through to the final branch and shows step 4's image and text.
			if (mStep == 0) {
				step1_1.Visibility = ViewStates.Visible;
				step1_2.Visibility = ViewStates.Visible;
			} else if (mStep == 1) {
				step2_1.Visibility = ViewStates.Visible;
				step2_2.Visibility = ViewStates.Visible;
			} else if (mStep == 2) {
				step3_1.Visibility = ViewStates.Visible;
				step3_2.Visibility = ViewStates.Visible;
				step3_3.Visibility = ViewStates.Visible;
			} else {
				step4_1.Visibility = ViewStates.Visible;
				step4_2.Visibility = ViewStates.Visible;
			}
			
			return view;
		}

		#region IOnItemClickListener implementation

		/// <summary>
		/// Only updates the adapter's selection. The SelectedItem setter moves the gallery and
		/// redraws the items.
		/// </summary>
		public void OnItemClick (Brabebex.Gui.BrabebexGallery.BitsAdapterView<ISpinnerAdapter> parent, View view, int position, long id)
		{
			imageAdapter.SelectedItem = position;
		}

		#endregion

		public void ResetGallery () {
			// With seven thumbnails this selects index 6. The null and zero-count guards keep the
			// method from failing if it runs before the adapter exists or when the adapter is
			// empty.
			if (imageAdapter != null && imageAdapter.Count != 0) {
				gallery.SetPosition (imageAdapter.Count - 1);
				imageAdapter.SelectedItem = imageAdapter.Count - 1;
			}
		}

		/// <summary>
		/// Clears the fields after unbinding so the fragment no longer holds on to the views, the
		/// adapter or the gallery.
		/// </summary>
		public override void OnDestroy() {
			base.OnDestroy();
			Com.Brabebex.Shared.Utils.UnbindDrawables (rootView);
			rootView = null;
			imageAdapter = null;
			gallery = null;
			System.GC.Collect ();
		}
	}

	public class ImageAdapter : BaseAdapter {
		private Context context;
							
		private Brabebex.Gui.BrabebexGallery.BitsGallery gallery;
		
		private LayoutInflater inflater;
		
		private int imageWidth;
		
		private int imageHeight;
		
		private int selectedItem;
		
		/// <summary>
		/// Seven entries, two of which repeat drawables. Count reports this array's length, and
		/// GetView opens the drawable at the requested position.
		/// </summary>
		private int[] thumbIds = new int[] {Resource.Drawable.TutorialFace2,
			Resource.Drawable.TutorialFace1,
			Resource.Drawable.TutorialFace3,
			Resource.Drawable.TutorialFace4,
			Resource.Drawable.TutorialFace5,
			Resource.Drawable.TutorialFace2,
			Resource.Drawable.TutorialFace1
		};
				
		public ImageAdapter(Context context, Brabebex.Gui.BrabebexGallery.BitsGallery gallery) {
		    this.context = context;
		    this.gallery = gallery;
		    // Thumbnails are square: one dimension resource sets both the width and the height
		    // used by PrepareBitmap.
		    imageWidth = imageHeight = (int) context.Resources.GetDimension(Resource.Dimension.tutorial_preview_size);

		    inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
		}

		public override int Count {
			get {
				return thumbIds.Length;
			}
		}
		
		/// <summary>
		/// Neither method identifies items; the adapter is driven only by positions and the
		/// thumbIds array.
		/// </summary>
		public override Java.Lang.Object GetItem(int position) {
		    return null;
		}
		
		public override long GetItemId(int position) {
		    return 0;
		}
		
		public override View GetView (int position, View convertView, ViewGroup parent) {
			// Reuses a recycled FrameLayout when one is passed in. Otherwise it builds one and
			// inflates the item layout into it, attached to the frame.
			var v = convertView as FrameLayout;
			
			if (v == null) {
				v = new FrameLayout (parent.Context);
				inflater.Inflate (Resource.Layout.GalleryItem, v, true);
			}
			
			var selectedCover = v.FindViewById<View> (Resource.Id.GallerySelectionItemImage);
			var selectedBackground = v.FindViewById<View> (Resource.Id.GallerySelectionArrowImage);
			
			// Each item shows its selection cover and arrow only when its position equals
			// SelectedItem, so changing the selection needs a redraw to update every item.
			if (position == SelectedItem) {
				selectedCover.Visibility = ViewStates.Visible;
				selectedBackground.Visibility = ViewStates.Visible;
			} else {
				selectedCover.Visibility = ViewStates.Gone;
				selectedBackground.Visibility = ViewStates.Gone;
			}
			
			var chatPhoto = v.FindViewById<ImageView> (Resource.Id.GalleryItemImage);
			
			// Decodes the raw drawable on every GetView call. The decoded bitmap is recycled once
			// PrepareBitmap has drawn it onto a new bitmap, so only the prepared copy stays on the
			// ImageView.
			var thumbImage = context.Resources.OpenRawResource (thumbIds [position]);
			var bitmap = BitmapFactory.DecodeStream(thumbImage);
			thumbImage.Close();
			chatPhoto.SetImageBitmap (PrepareBitmap (bitmap));
			bitmap.Recycle();
			
			return v;
		}

		public int SelectedItem {
			get {
				return selectedItem;
			}
			set {
				// Skipping the update when the value is unchanged avoids a needless gallery move
				// and redraw. Otherwise the gallery is scrolled to the new position and all items
				// are redrawn to move the highlight.
				if (selectedItem != value) {
					selectedItem = value;
					gallery.SetSelection(value);
					NotifyDataSetChanged ();
				}
			}
		}

		public Bitmap PrepareBitmap(Bitmap input) {

		    // Scales the shorter side to fit the square, so the longer side overflows and gets
		    // cropped. For example, a 200x400 input with a 100 px target gives a scale of 0.5 from
		    // the width, which produces 100x200.
		    float scale = input.Width < input.Height ?
		        (float)imageWidth / (float)input.Width :
		        (float)imageHeight / (float)input.Height
		        ;

		    Bitmap bmOverlay = Bitmap.CreateBitmap(imageWidth, imageHeight, Bitmap.Config.Argb8888);
		    Canvas canvas = new Canvas(bmOverlay);
		    Paint paint = new Paint();

		    paint.AntiAlias = true;
		    paint.FilterBitmap = true;
		    paint.Dither = true;

		    Matrix matrix = new Matrix();
		    matrix.PostScale(scale, scale);
		    // Centers the scaled image. In the 200x400 example the offsets are (100 - 100) / 2 = 0
		    // and (100 - 200) / 2 = -50, so 50 px are cut from both the top and the bottom.
		    matrix.PostTranslate((imageWidth - scale * input.Width) / 2f, (imageHeight - scale * input.Height) / 2f);

		    paint.Color = Color.Black;
		    // Draws an opaque rounded square as a mask. Its corner radius uses integer division,
		    // so a 100 px side gives a radius of 8.
		    canvas.DrawRoundRect(new RectF(0, 0, imageWidth, imageHeight), imageWidth / 12, imageHeight / 12, paint);
		    // With SrcIn, the photo is kept only where the mask was drawn, which gives the image
		    // the mask's rounded corners.
		    paint.SetXfermode(new PorterDuffXfermode(PorterDuff.Mode.SrcIn));
		    canvas.DrawBitmap(input, matrix, paint);

		    return bmOverlay;
		}
						
	}
}
