/*
 * Shows a chat's stream of audio bits: a horizontal gallery of sender avatars with durations, a
 * large picture and name for the selected sender, and a recording bar for sending a new bit.
 * UpdatePanel enters the chat, loads the history into the ImageAdapter and selects the newest bit,
 * while OnChatBitEvent appends bits that arrive later and selects them. ItemClicked is the one
 * path for changing the selection: it marks the adapter item, loads the avatar, shows the matching
 * buttons and, depending on its flags, starts playback through PlayBit. When the shared Player
 * finishes a bit, PlayerHandleOnCompletion selects the next one, so the stream plays forward on
 * its own. Player, Recorder and session events are subscribed in OnCreateView and unsubscribed in
 * OnDestroy.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Text;
using Android.Views;
using Android.Widget;
using Android.Util;
using Android.Views.Animations;
using Com.Brabebex.Gui.BrabebexGallery;
using Com.Brabebex.Shared;
using Com.Brabebex.Shared.Sound;
using Brabebex.Connector;
using Brabebex.Connector.Client.Model;
using Bit = Brabebex.Connector.Bit;
using User = Brabebex.Connector.User;

namespace Com.Brabebex.Gui.Panels
{
    /// <summary>
    /// Serves as the gallery's click and touch listener, although OnDown and OnUp do nothing. It
    /// also acts as the recording bar's observer through the methods in the Recording bar region.
    /// </summary>
    public class StreamPanel : Panel
        ,BitsAdapterView<Android.Widget.ISpinnerAdapter>.IOnItemClickListener
        ,BitsAdapterView<Android.Widget.ISpinnerAdapter>.IOnTouchListener
        ,RecordingBar.IRecordBarObserver
    {
        /// <summary>
        /// Supplies one gallery cell per bit. Each cell shows the sender's rounded avatar, the
        /// bit's duration and a blocked marker, and only the selected position shows the selection
        /// images. An item's identity is simply its position.
        /// </summary>
        public class ImageAdapter : BaseAdapter
        {
            /// <summary>
            /// Stays null until a history list is assigned. While it is null, Count is 0 and
            /// AddNewBit ignores new bits.
            /// </summary>
            private List<Bit> bitsList;
            /// <summary>
            /// Width and height both come from StreamGalleryHeight, so every cell picture is
            /// square.
            /// </summary>
            private readonly int imageHeight;
            private readonly Context context;
            private readonly int imageWidth;
            private LayoutInflater inflater;
            private BitsGallery gallery;
            /// <summary>
            /// Index into bitsList; it starts at 0 even when the list is empty, so callers check it
            /// against Count before using it.
            /// </summary>
            private int selectedItem = 0;
            /// <summary>
            /// The default avatar already rounded to cell size; it is shown while an avatar loads,
            /// when a bit has none, and when a load or decode fails.
            /// </summary>
            internal Bitmap defaultBitmap;

            public ImageAdapter(Context context, BitsGallery gallery)
            {
                this.context = context;
                imageWidth = imageHeight = (int)context.Resources.GetDimension(Resource.Dimension.StreamGalleryHeight);
                inflater = (LayoutInflater)context.GetSystemService(Android.Content.Context.LayoutInflaterService);
                this.gallery = gallery;
                // The resource is decoded at full size and turned into a new cell-sized rounded
                // bitmap. The full-size one is then recycled because only the rounded copy is
                // kept.
                var defStream =  context.Resources.OpenRawResource(Resource.Drawable.ProfileDefaultAvatar);
                var def = BitmapFactory.DecodeStream(defStream);
                defStream.Close();
                defaultBitmap = PrepareBitmap(def); def.Recycle();
            }

            public int SelectedItem
            {
                get { return selectedItem; }
                // Moves the gallery to the position and redraws every cell, so only the new
                // position shows the selection images.
                set
                {
                    selectedItem = value;
                    gallery.SetSelection(value);
                    NotifyDataSetChanged();
                }
            }

            public List<Bit> BitsList
            {
                // Assigning null only drops the list and raises no change notification. A
                // non-empty list also selects its newest bit.
                set
                {
                    bitsList = value;
                    if (bitsList != null)
                    {
                        NotifyDataSetChanged();
                        // For example, with 20 bits SelectedItem becomes 19, which also scrolls
                        // the gallery there.
                        if (bitsList.Count != 0) SelectedItem = bitsList.Count - 1;
                    }
                }
            }

            /// <summary>
            /// Appends at the end without touching the selection; OnChatBitEvent decides what to
            /// select afterwards.
            /// </summary>
            public void AddNewBit(Bit bit)
            {
                if (bitsList != null)
                {
                    bitsList.Add(bit);
                    NotifyDataSetChanged();
                }
            }

            /// <summary>
            /// The List indexer throws for a position outside 0..Count-1, and the call fails with a
            /// null reference while no list is set.
            /// </summary>
            public Bit GetBit(int position)
            {
                return bitsList[position];
            }

            public User GetUser(int position)
            {
                return bitsList[position].User;
            }

            public override int Count
            {
                get
                {
                    if (bitsList != null)
                        return bitsList.Count;
                    else
                        return 0;
                }
            }

            /// <summary>
            /// Returns the boxed position, not the bit; the panel reads bits through GetBit
            /// instead.
            /// </summary>
            public override Java.Lang.Object GetItem(int position)
            {
                return new Java.Lang.Integer(position);
            }

            public override long GetItemId(int position)
            {
                return position;
            }

            /// <summary>
            /// A convertView that is a FrameLayout is reused, otherwise a new frame is built and
            /// GalleryItem is inflated into it. Every part is then set again, because a reused
            /// frame still holds another bit's avatar, selection and blocked state.
            /// </summary>
            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                FrameLayout frameLayout = convertView as FrameLayout;
                // Captured for the avatar continuation, which finds the cell again by this
                // position once the load ends.
                var bitPosition = position;
                if (frameLayout == null)
                {
                    frameLayout = new FrameLayout(parent.Context);
                    inflater.Inflate(Resource.Layout.GalleryItem, frameLayout);
                }

                var left = frameLayout.FindViewById<View>(Resource.Id.GallerySelectionItemImage);
                var right = frameLayout.FindViewById<View>(Resource.Id.GallerySelectionArrowImage);
                if (position == SelectedItem)
                {
                    left.Visibility = ViewStates.Visible;
                    right.Visibility = ViewStates.Visible;
                }
                else
                {
                    left.Visibility = ViewStates.Gone;
                    right.Visibility = ViewStates.Gone;
                }

                var picUser = frameLayout.FindViewById<ImageView>(Resource.Id.GalleryItemImage);
                picUser.SetImageBitmap(defaultBitmap);
                if (bitsList[position].Avatar == null)
                {
                    picUser.SetImageBitmap(defaultBitmap);
                }
                else
                {
                    // If the avatar task has already completed, the picture is drawn at once.
                    // Otherwise the default is shown and the continuation asks the gallery for its
                    // view at bitPosition, so the result does not land on this frame if it has
                    // been reused for another bit meanwhile.
                    var bitmapTask = bitsList[position].Avatar.QueryAvatarBodyAsync();
                    if (bitmapTask.Status == TaskStatus.RanToCompletion)
                    {
                        if (bitsList != null)
                            picUser.SetImageBitmap(PrepareBitmap(bitmapTask.Result));
                    }
                    else
                    {
                        if (bitsList != null)
                        {
                            picUser.SetImageBitmap(defaultBitmap);
                            // GetView runs on the UI thread, so this scheduler makes the
                            // continuation run there too, where views may be changed.
                            bitmapTask.ContinueWith(x =>
                            {
                                var view = gallery.GetView(bitPosition);
                                if (view != null)
                                {
                                    var pic = view.FindViewById<ImageView>(Resource.Id.GalleryItemImage);
                                    if (x.IsFaulted || x.IsCanceled)
                                    {
                                        pic.SetImageBitmap(defaultBitmap);
                                    }
                                    else
                                    {
                                        pic.SetImageBitmap(PrepareBitmap(x.Result));
                                    }
                                }
                            },
                                                 TaskScheduler.FromCurrentSynchronizationContext());
                        }
                    }
                }
                var bitDuration = frameLayout.FindViewById<TextView>(Resource.Id.GalleryTimeText);
                // Format gives minutes, seconds and at most one tenth-digit, for example 01:05.3;
                // F drops a zero tenth and the trim the point before it, so 01:05.0 shows as 01:05.
                bitDuration.Text = bitsList[position].Duration.ToString(@"mm':'ss'.'F").TrimEnd('.');

                var blockedUserWarning = frameLayout.FindViewById<ImageView>(Resource.Id.GalleryItemBlockImage);
                // The blocked marker follows the sender's current IsBlocked value; UpdateBlocked
                // redraws the cells so a change becomes visible.
                if (bitsList[position].User.IsBlocked)
                {
                    blockedUserWarning.Visibility = ViewStates.Visible;
                }
                else
                {
                    blockedUserWarning.Visibility = ViewStates.Gone;
                }

                return frameLayout;
            }

            /// <summary>
            /// Decodes the bytes downsampled close to cell size, rounds the result and recycles the
            /// intermediate bitmap. If the bytes cannot be decoded, the shared defaultBitmap is
            /// returned, so callers must not recycle what this returns.
            /// </summary>
            public Bitmap PrepareBitmap(byte[] body)
            {
                var firstBitmap = StreamPanel.PrepareBitmap(body, imageWidth, imageHeight);
                if (firstBitmap == null) return defaultBitmap;
                var result = PrepareBitmap(firstBitmap);
                firstBitmap.Recycle();
                return result;
            }

            /// <summary>
            /// Scales the input to fill the square cell by its shorter side and centres it,
            /// cropping the overflow. For example, a 300x150 input into a 60 cell gives scale
            /// 60/150 = 0.4, a scaled size of 120x60, and an offset of (60-120)/2 = -30
            /// horizontally and 0 vertically, so the middle 60 columns stay. The input is not
            /// recycled here; its caller owns it.
            /// </summary>
            public Bitmap PrepareBitmap(Bitmap input)
            { 
                float scale;
                scale = input.Width < input.Height ? ((float)imageWidth / input.Width) : ((float)imageHeight / input.Height);
                var output = Bitmap.CreateBitmap(imageWidth, imageHeight, Bitmap.Config.Argb8888);
                var canvas = new Canvas(output);
                var paint = new Paint();
                paint.AntiAlias = true;
                paint.FilterBitmap = true;
                paint.Dither = true;
                var matrix = new Matrix();
                matrix.PostScale(scale, scale);
                matrix.PostTranslate((imageWidth - (scale * input.Width)) / 2, (imageHeight - scale * input.Height) / 2);
                paint.Color = Android.Graphics.Color.Black;
                // Draws an opaque rounded square as a mask; the corner radius is a twelfth of the
                // side, so a 60 cell gets a radius of 5.
                canvas.DrawRoundRect(new RectF(0, 0, imageWidth, imageHeight), imageWidth/12, imageHeight/12, paint);
                // With SrcIn, the bitmap drawn next keeps only the pixels where the mask is
                // opaque, so the corners stay transparent.
                paint.SetXfermode(new PorterDuffXfermode(PorterDuff.Mode.SrcIn));
                canvas.DrawBitmap(input, matrix, paint);
                return output;
            }
            internal class BitmapContainer
            {
                public Bitmap Target { get; set; }
            }
        }
        /// <summary>
        /// Bit flags, tested with &amp;. Init selects without playing and scrolls the gallery
        /// there. ForcePlay plays even a blocked sender's bit. Null plays unless the sender is
        /// blocked.
        /// </summary>
        private enum ItemClickedFlags
        {
            Null = 0,
            Init = 1,
            ForcePlay = 2
        }

        /// <summary>
        /// Static, so it is shared by every StreamPanel instance. It is cleared on attach and set
        /// on detach, and OnChatBitEvent checks it before touching views.
        /// </summary>
        private static bool closed = false;
        public static bool FirstEnteringFlurry = true;

        private BitsGallery picGallery;
        private ImageView picUser;
        private ImageAdapter imgAdapt;
        private ViewGroup userLayout;
        private ViewGroup recordingLayout;
        private ProgressBar recordingProgress;
        private TextView recordingTime;
        private TextView userNameText;
        private Button profileButton;
        private Button editProfileButton;
        private Button startChatButton;
        private View channelUsersButton;
        /// <summary>
        /// Set by StartRecord and consumed by the first recorder progress event, which swaps the
        /// user area for the recording area once.
        /// </summary>
        private bool showRecordProgress;
        private RecordingBar recordingBar;
        /// <summary>
        /// Audio and duration of the last finished recording. SendRecord sends them and
        /// DiscardRecord clears the audio.
        /// </summary>
        private byte[] audioResult;
        private TimeSpan audioDuration;
        /// <summary>
        /// The full-size default avatar used for the large picture, kept apart from the adapter's
        /// rounded copy.
        /// </summary>
        private Bitmap defaultBitmap;
        /// <summary>
        /// Sender of the selected bit. It is compared by reference with the session user and inside
        /// the avatar continuation.
        /// </summary>
        private User selectedUser;
        private TextView streamPausedText;
        private TextView streamResumedText;
        private TextView peopleInCountText;
        private FrameLayout streamLayout;
        private ProgressBar streamProgress;
        private TextView chatNameText;
        private View thanksForReg;
        private ViewGroup rootView;
        /// <summary>
        /// The latest audio query; PlayBit compares finished tasks against it so that only the
        /// newest request plays.
        /// </summary>
        private Task<byte[]> currentAudio;
        /// <summary>
        /// The large picture bitmap that the panel decoded in a continuation. It is recycled when
        /// replaced or when the panel is destroyed.
        /// </summary>
        private Bitmap picBitmap;

        public StreamPanel()
        {
        }

        public override PanelId Id
        {
            get { return PanelId.StreamPanel; }
        }

        #region Panel

        /// <summary>
        /// The spinner is hidden once EnterChatAsync ends, whether the task failed or not, because
        /// the continuation runs in either case; history is not reloaded here.
        /// </summary>
        public override void ReenterChat()
        {
            ShowProgressBar();
            TaskScheduler uiScheduler = TaskScheduler.FromCurrentSynchronizationContext();
            controllerAdapter.Chat.EnterChatAsync().ContinueWith(y =>
            {
                HideProgressBar();
            }, uiScheduler);
        }

        /// <summary>
        /// The chat is entered first; only then do the history and participant queries start, and
        /// they run side by side. Only the history continuation hides the spinner.
        /// </summary>
        public override void UpdatePanel()
        {
            chatNameText.Text = controllerAdapter.Chat.Name;
            peopleInCountText.Text = "";
            ShowProgressBar();
            // Captured here on the UI thread, because the inner continuations that change views
            // must run on it and the outer continuation has no such context.
            TaskScheduler uiScheduler = TaskScheduler.FromCurrentSynchronizationContext();
            controllerAdapter.Chat.EnterChatAsync().ContinueWith(y =>
            {
                var queryHistoryTask = controllerAdapter.Chat.QueryHistoryAsync(20, 0);
                queryHistoryTask.ContinueWith(x =>
                    {
                        // Exception is checked before Result because reading Result on a faulted
                        // task throws. A null message falls back to the exception's type name.
                        if (queryHistoryTask.Exception == null)
                        {
                            var bits = queryHistoryTask.Result.ToList();
                            imgAdapt.BitsList = bits;
                            if (bits.Count != 0)
                            {
                                // The BitsList setter has already selected this bit; Init
                                // additionally scrolls the gallery and fills the user area without
                                // starting playback.
                                ItemClicked(bits.Count - 1, ItemClickedFlags.Init);
                            }
                            else
                            {
                                // With an empty history the sender area is cleared, because there
                                // is no bit to describe.
                                profileButton.Visibility = ViewStates.Gone;
                                editProfileButton.Visibility = ViewStates.Gone;
                                startChatButton.Visibility = ViewStates.Gone;
                                picUser.SetImageBitmap(null);
                                userNameText.Text = "";
                            }
                        }
                        else if (queryHistoryTask.Exception.Message != null)
                        {
                            ShowMessage(queryHistoryTask.Exception.Message);
                        }
                        else
                        {
                            ShowMessage(queryHistoryTask.Exception.GetType().ToString());
                        }
                        HideProgressBar();
                    }, uiScheduler);
                var participantsTask = controllerAdapter.Chat.QueryParticipantsAsync();
                participantsTask.ContinueWith(participants =>
                {
                    var total = 0;
                    // The count falls back to 0 when the query failed or returned null.
                    if (participants.Exception == null && participants.Result != null)
                    {
                        total = participants.Result.Count();
                    }
                    peopleInCountText.Text = total.ToString();
                }, uiScheduler);
            });
        }

        /// <summary>
        /// Swaps the gallery and stream area for the spinner; HideProgressBar reverses exactly
        /// these three changes.
        /// </summary>
        private void ShowProgressBar()
        {
            picGallery.Visibility = ViewStates.Gone;
            streamProgress.Visibility = ViewStates.Visible;
            streamLayout.Visibility = ViewStates.Gone;
        }

        private void HideProgressBar()
        {
            picGallery.Visibility = ViewStates.Visible;
            streamProgress.Visibility = ViewStates.Gone;
            streamLayout.Visibility = ViewStates.Visible;
        }
        #endregion

        #region BitsAdapterView
        /// <summary>
        /// Position must be a valid index into the adapter's list, because GetBit throws otherwise.
        /// The "Fetching..." text set below is replaced by the sender's name before the method
        /// returns.
        /// </summary>
        private void ItemClicked(int position, ItemClickedFlags flags = ItemClickedFlags.Null)
        {
            var uiScheduler = TaskScheduler.FromCurrentSynchronizationContext();
            var init = ((flags & ItemClickedFlags.Init) != 0);
            var forcePlay = ((flags & ItemClickedFlags.ForcePlay) != 0);
            if (init)
            {
                // Only Init scrolls the gallery itself; a tap is already on the item, and
                // automatic selections scroll in their callers.
                picGallery.SetPosition(position);
            }

            imgAdapt.SelectedItem = position;
            profileButton.Visibility = ViewStates.Gone;
            editProfileButton.Visibility = ViewStates.Gone;
            startChatButton.Visibility = ViewStates.Gone;
            userNameText.Text = "Fetching...";
            var bit = imgAdapt.GetBit(position);
            if (bit.Avatar == null)
            {
                picUser.SetImageBitmap(defaultBitmap);
            }
            else
            {
                // The large picture is decoded at 450x450. If the avatar is already loaded it is
                // shown at once; otherwise the default stays until the continuation runs.
                var bitmapTask = bit.Avatar.QueryAvatarBodyAsync();
                if (bitmapTask.Status == TaskStatus.RanToCompletion)
                {
                    picUser.SetImageBitmap(PrepareBitmap(bitmapTask.Result, 450, 450));
                }
                else
                {
                    picUser.SetImageBitmap(defaultBitmap);
                    bitmapTask.ContinueWith(t =>
                    {
                        // A slower load for a bit selected before does not replace the picture
                        // of the sender selected since.
                        if (selectedUser != bit.User) return;
                        if (t.IsFaulted || t.IsCanceled)
                        {
                            picUser.SetImageBitmap(defaultBitmap);
                        }
                        else
                        {
                            // The static PrepareBitmap returns null for undecodable bytes, in
                            // which case the default picture stays. The previous picBitmap is
                            // recycled only after a new one exists.
                            var bitmap = PrepareBitmap(t.Result, 450, 450);
                            if (bitmap != null)
                            {
                                if (picBitmap != null) picBitmap.Recycle();
                                picUser.SetImageBitmap(bitmap);
                                picBitmap = bitmap;
                            }
                        }
                    }, uiScheduler);
                }
            }
            selectedUser = bit.User;
            userNameText.Text = selectedUser.Profile.Name;
            // A reference comparison: the user's own bits offer Edit profile, while anyone else's
            // offer Profile and Start chat.
            if (selectedUser != panelObserver.Session.User)
            {
                startChatButton.Visibility = ViewStates.Visible;
                profileButton.Visibility = ViewStates.Visible;
            }
            else
            {
                editProfileButton.Visibility = ViewStates.Visible;
            }
            // A tap always plays. An automatic selection plays unless the sender is blocked; for a
            // blocked sender the completion handler is called directly, so the stream moves on to
            // the next bit as if this one had played. Init never plays.
            if (forcePlay)
            {
                PlayBit();
            }
            else if (!init)
            {
                if (!bit.User.IsBlocked)
                {
                    PlayBit();
                }
                else
                {
                    PlayerHandleOnCompletion(new AudioEvent<PlayerResult>(new PlayerResult()));
                }
            }
        }

        /// <summary>
        /// A tap on a gallery item always plays it, even when the sender is blocked.
        /// </summary>
        public void OnItemClick(BitsAdapterView<Android.Widget.ISpinnerAdapter> parent, View view, int position, long id)
        {
            ItemClicked(position, ItemClickedFlags.ForcePlay);
        }

        public void OnDown(BitsAdapterView<Android.Widget.ISpinnerAdapter> parent)
        {
        }

        public void OnUp(BitsAdapterView<Android.Widget.ISpinnerAdapter> parent)
        {
        }

        #endregion

        #region Android Callbacks

        public override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
        }

        /// <summary>
        /// Order matters here. Every view field must be found and the adapter created before
        /// UpdatePanel runs, because UpdatePanel and its continuations write to them. The session
        /// subscription follows UpdatePanel.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            var activity = Activity;
            var view = inflater.Inflate(Resource.Layout.Stream, container, false);

            PrepareCommonButtons(view);
            PreparePanel(Id);
            rootView = view.FindViewById<ViewGroup>(Resource.Id.StreamRootView);
            streamLayout = view.FindViewById<FrameLayout>(Resource.Id.StreamLayout);
            streamProgress = view.FindViewById<ProgressBar>(Resource.Id.StreamProgressBar);
            userLayout = view.FindViewById<ViewGroup>(Resource.Id.StreamUserLayout);
            recordingLayout = view.FindViewById<ViewGroup>(Resource.Id.StreamRecordingLayout);
            recordingProgress = view.FindViewById<ProgressBar>(Resource.Id.StreamRecordingView);
            recordingTime = view.FindViewById<TextView>(Resource.Id.StreamRecordingTimeText);
            picUser = view.FindViewById<ImageView>(Resource.Id.StreamUserImage);
            picGallery = view.FindViewById<BitsGallery>(Resource.Id.StreamBitsGallery);
            userNameText = view.FindViewById<TextView>(Resource.Id.StreamUserNameText);
            // The adapter gets the gallery so that setting SelectedItem can also move the gallery.
            picGallery.Adapter = imgAdapt = new ImageAdapter(activity, picGallery);
            picGallery.OnItemClickListener = this;
            picGallery.OnDownListener = this;
            // Converts 3 dp into pixels for the current screen; at a density of 2.0 this gives 6
            // px.
            picGallery.SetSpacing((int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 3, Resources.DisplayMetrics));
            var openSlidingMenu = view.FindViewById<View>(Resource.Id.StreamMenuLayout);
            openSlidingMenu.Click += (sender, args) => panelObserver.ToggleSlidingMenu();

            // Record bar
            var playBitmapButton = view.FindViewById<Button>(Resource.Id.StreamRecordButton);
            var recordBottomButton = view.FindViewById<StreamBottomButton>(Resource.Id.StreamBottomButton);
            recordingBar = new RecordingBar(this, playBitmapButton, recordBottomButton, showPlayPause: true);

            // Decoded at full size without rounding, for the large sender picture.
            var stream = activity.Resources.OpenRawResource(Resource.Drawable.ProfileDefaultAvatar);
            defaultBitmap = BitmapFactory.DecodeStream(stream);
            stream.Close();
            profileButton = view.FindViewById<Button>(Resource.Id.StreamUserProfileButton);
            // The profile, edit and chat buttons act on selectedUser; the null check covers taps
            // while no bit has been selected.
            profileButton.Click += (sender, args) =>
                {
                    if (selectedUser != null)
                    {
                        panelObserver.SwitchToPanel(PanelId.ProfilePanel, new ControllerAdapter(selectedUser));
                    }
                };
            editProfileButton = view.FindViewById<Button>(Resource.Id.StreamEditProfileButton);
            editProfileButton.Click += (sender, args) =>
                {
                    if (selectedUser != null)
                    {
                        panelObserver.SwitchToPanel(PanelId.MyProfilePanel, new ControllerAdapter(selectedUser));
                    }
                };
            startChatButton = view.FindViewById<Button>(Resource.Id.StreamStartChatButton);
            startChatButton.Click += (sender, args) =>
                {
                    if (selectedUser != null)
                    {
                        // A user who is not registered is sent to registration, tagged as coming
                        // from Start chat, instead of opening a private chat.
                        if (!panelObserver.IsRegistered)
                        {
                            panelObserver.StartRegistration(RegFromType.RegFromStartChat);
                        }
                        else
                        {
                            panelObserver.SwitchToPanel(PanelId.PrivateChatPanel, new ControllerAdapter(selectedUser));
                        }
                    }
                };
            channelUsersButton = view.FindViewById<View>(Resource.Id.StreamChannelUsersButton);
            // Opens the channel users panel, then refreshes the visitor count the same way
            // UpdatePanel does.
            channelUsersButton.Click += (sender, args) =>
                {
                    panelObserver.SwitchToPanel(PanelId.ChannelUsersPanel, new ControllerAdapter(panelObserver.CurrentChannel));
                    var uiScheduler = TaskScheduler.FromCurrentSynchronizationContext();
                    var participantsTask = controllerAdapter.Chat.QueryParticipantsAsync();
                    participantsTask.ContinueWith(participants =>
                    {
                        var total = 0;
                        if (participants.Exception == null && participants.Result != null)
                        {
                            total = participants.Result.Count();
                        }
                        peopleInCountText.Text = total.ToString();
                    }, uiScheduler);
                };
            chatNameText = view.FindViewById<TextView>(Resource.Id.StreamChatNameText);
            // Removed first, so that a recreated view does not subscribe them twice.
            Player.Instance.OnCompletion -= PlayerHandleOnCompletion;
            Player.Instance.OnCompletion += PlayerHandleOnCompletion;
            Player.Instance.OnProgress -= PlayerHandleOnProgress;
            Player.Instance.OnProgress += PlayerHandleOnProgress;
            Recorder.Instance.OnCompletion -= RecorderHandleOnCompletion;
            Recorder.Instance.OnCompletion += RecorderHandleOnCompletion;
            Recorder.Instance.OnProgress -= RecorderHandleOnProgress;
            Recorder.Instance.OnProgress += RecorderHandleOnProgress;
            streamPausedText = view.FindViewById<TextView>(Resource.Id.StreamStreamPausedText);
            streamResumedText = view.FindViewById<TextView>(Resource.Id.StreamStreamResumedText);
            peopleInCountText = view.FindViewById<TextView>(Resource.Id.StreamPeopleInCountText);
            thanksForReg = view.FindViewById<View>(Resource.Id.StreamThanksForRegistrationLayout);
            UpdatePanel();
            // Subscribed after UpdatePanel, and removed first for the same reason as the player
            // and recorder handlers.
            panelObserver.Session.OnChatBitEvent -= OnChatBitEvent;
            panelObserver.Session.OnChatBitEvent += OnChatBitEvent;

            return view;
        }

        /// <summary>
        /// Bits for other chats are filtered out by reference before any UI work. Views are only
        /// touched inside RunOnUiThread.
        /// </summary>
        public void OnChatBitEvent(object sender, BitEventArgs newBit)
        {

            var chat = newBit.Bit.Chat;
            if (chat != panelObserver.CurrentChannel) return;
            Activity.RunOnUiThread(() =>
                {
                    if (closed) return;
                    // The gallery follows the new bit only if the newest bit was selected and the
                    // gallery is not in use. For example, with 5 bits and SelectedItem 4 on an
                    // idle gallery, the new bit at index 5 is selected and scrolled to. With
                    // SelectedItem 2, it is selected but not scrolled to.
                    var last = false;
                    if (imgAdapt.SelectedItem == imgAdapt.Count - 1)
                    {
                        if (!picGallery.InUse)
                        {
                            last = true;
                        }
                    }
                    imgAdapt.AddNewBit(newBit.Bit);
                    var position = imgAdapt.Count - 1;
                    // A bit that comes before the history has loaded was dropped: nothing to select.
                    if (position < 0) return;

                    // Uses Null flags, so the new bit plays unless its sender is blocked; PlayBit
                    // still requires the recording bar to be in its Playing state.
                    ItemClicked(position);
                    if (last)
                    {
                        picGallery.SetPosition(position);
                    }
                });
        }
        #endregion

        #region Audio handlers
        /// <summary>
        /// The bar counts down: its Max is the recorder limit in milliseconds (set in StartRecord)
        /// and its value is the time left. For example, with a 60 s limit and 15 s elapsed, it
        /// shows 45000 of 60000 and the text reads 00:15.
        /// </summary>
        private void RecorderHandleOnProgress(AudioEvent<Progress> result)
        {
            var progress = result.Result;
            recordingTime.Text = progress.Elapsed.ToString(@"mm\:ss");
            recordingProgress.Progress = (int)(progress.Limit - progress.Elapsed).TotalMilliseconds;
            if (showRecordProgress)
            {
                showRecordProgress = false;
                userLayout.Visibility = ViewStates.Gone;
                recordingLayout.Visibility = ViewStates.Visible;
            }
        }

        /// <summary>
        /// Only stores the result and tells the recording bar; sending waits for SendRecord.
        /// </summary>
        private void RecorderHandleOnCompletion(AudioEvent<RecorderResult> result)
        {
            // A failed recording has no audio, so the previous one is not sent again.
            audioResult = result.Result.Audio;
            audioDuration = result.Result.Duration;
            recordingBar.RecordingFinished();
        }

        private void PlayerHandleOnProgress(AudioEvent<Progress> result)
        {
        }

        /// <summary>
        /// The Player is shared, so completions while the private chat panel is current are ignored
        /// here. Playback advances when there is no error or the error is a FormatException. For
        /// example, with SelectedItem 3 of 5 bits, bit 4 is selected and played; after the last bit
        /// nothing happens and the stream stops.
        /// </summary>
        private void PlayerHandleOnCompletion(AudioEvent<PlayerResult> result)
        {
            if(panelObserver.CurrentPanelId==PanelId.PrivateChatPanel) return;
            if (!result.Result.HasError||result.Result.Error is FormatException)
            {
                if (imgAdapt.SelectedItem < imgAdapt.Count - 1)
                {

                    var selectedItem = imgAdapt.SelectedItem + 1;

                    ItemClicked(selectedItem);
                    // The gallery is scrolled only when it is idle and still showing the bit that
                    // just finished. For example, a finished bit 3 with the gallery at 3 moves it
                    // to 4.
                    if (!picGallery.InUse && (selectedItem - 1) == picGallery.SelectedItemPosition)
                    {
                        picGallery.SetPosition(selectedItem);
                    }
                }
            }
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Reads the bounds left in OutWidth and OutHeight. When either side exceeds the request,
        /// it divides the shorter side by the matching request and rounds. For example, 1200x800
        /// against 450x450 gives round(800/450) = 2, while 300x300 stays 1. A strip such as
        /// 1000x100 gives round(0.22) = 0, which the decoder treats like 1.
        /// </summary>
        private static int CalculateInSampleSize(BitmapFactory.Options options, int reqWidth, int reqHeight)
        {
            int inSampleSize = 1;
            var imageHeight = options.OutHeight;
            var imageWidth = options.OutWidth;
            if (imageHeight > reqHeight || imageWidth > reqWidth)
            {
                if (imageWidth > imageHeight)
                {
                    inSampleSize = (int)Math.Round((float)imageHeight / (float)reqHeight);
                }
                else
                {
                    inSampleSize = (int)Math.Round((float)imageWidth / (float)reqWidth);
                }
            }
            return inSampleSize;
        }

        /// <summary>
        /// Decodes in two passes over the same bytes. The first pass, with InJustDecodeBounds set,
        /// only fills the size fields. The second decodes with the computed sample size. Each pass
        /// needs its own MemoryStream because the first one is consumed. The result is null when
        /// the bytes are not a decodable image.
        /// </summary>
        public static Bitmap PrepareBitmap(byte[] body, int imageWidth, int imageHeight)
        {
            var options = new BitmapFactory.Options
            {
                InJustDecodeBounds = true
            };
            BitmapFactory.DecodeStream(new MemoryStream(body), null, options);
            options.InSampleSize = CalculateInSampleSize(options, imageWidth, imageHeight);
            options.InJustDecodeBounds = false;
            options.InDither = true;
            return BitmapFactory.DecodeStream(new MemoryStream(body), null, options);
        }

        #endregion

        #region Recording stuff

        /// <summary>
        /// Clears the static closed flag so queued new-bit work may touch this panel's views again.
        /// </summary>
        public override void OnAttach(Activity p0)
        {
            base.OnAttach(p0);
            closed = false;
        }

        /// <summary>
        /// Sets the static closed flag; new-bit work already queued with RunOnUiThread then returns
        /// without touching views.
        /// </summary>
        public override void OnDetach()
        {
            base.OnDetach();
            closed = true;
        }

        /// <summary>
        /// The singleton players and the session would otherwise keep calling this panel, so their
        /// handlers are removed first. Any exception there is swallowed so that the rest of the
        /// cleanup still runs. Bitmaps, the adapter list and view references are released next,
        /// drawables are unbound from the root view, and a collection is requested.
        /// </summary>
        public override void OnDestroy()
        {
            base.OnDestroy();
            try
            {
                panelObserver.Session.OnChatBitEvent -= OnChatBitEvent;
                Player.Instance.OnCompletion -= PlayerHandleOnCompletion;
                Player.Instance.OnProgress -= PlayerHandleOnProgress;
                Recorder.Instance.OnCompletion -= RecorderHandleOnCompletion;
                Recorder.Instance.OnProgress -= RecorderHandleOnProgress;
            }
            catch
            {
            }
            if (picBitmap != null) picBitmap.Recycle();
            defaultBitmap = null;
            if (imgAdapt != null) imgAdapt.BitsList = null;
            imgAdapt = null;
            picUser = null;
            picGallery = null;
            currentAudio = null;
            Utils.UnbindDrawables(rootView);
            rootView = null;
            GC.Collect();
        }

        /// <summary>
        /// Only a registration started from recording shows the thanks note; StartRecord hides it
        /// again.
        /// </summary>
        public override void RegistrationFinished(RegFromType type)
        {
            if (type == RegFromType.RegFromRecord)
            {
                thanksForReg.Visibility = ViewStates.Visible;
            }
        }

        #endregion

        #region Recording bar
        /// <summary>
        /// When the user is not registered, it logs analytics events, starts registration tagged as
        /// coming from recording, and returns false without recording. Otherwise it resets the
        /// countdown bar to the recorder limit, cancels any playback so the two do not overlap,
        /// starts the recorder and returns true.
        /// </summary>
        public bool StartRecord()
        {
            if (!panelObserver.IsRegistered)
            {
                FlurrySdk.FlurryAgent.EndTimedEvent("First enter in Stream");
                FlurrySdk.FlurryAgent.LogEvent("Enter login screen");
                panelObserver.StartRegistration(RegFromType.RegFromRecord);
                return false;
            }
            if (thanksForReg.Visibility == ViewStates.Visible)
            {
                thanksForReg.Visibility = ViewStates.Gone;
            }
            FlurrySdk.FlurryAgent.LogEvent("Record public bit", true);
            recordingProgress.Progress = 0;
            recordingProgress.Max = (int)Recorder.Instance.Limit.TotalMilliseconds;
            recordingProgress.Indeterminate = false;
            showRecordProgress = true;
            if (Player.Instance.PlayerState == Player.State.Playing)
            {
                Player.Instance.CancelAsync();
            }
            Recorder.Instance.StartAsync();
            return true;
        }

        /// <summary>
        /// Nothing is sent when there is no stored audio, and a recording shorter than 0.5 s (for
        /// example 0.4 s) gets the too-short dialog instead. Either way the user area is shown
        /// again afterwards.
        /// </summary>
        public void SendRecord()
        {
            FlurrySdk.FlurryAgent.EndTimedEvent("Record public bit");
            if (audioResult != null)
            {
                if (audioDuration.TotalSeconds < 0.5)
                {
                    Utils.ShowTooShortMessageDialog(Activity, null);
                }
                else
                {
                    FlurrySdk.FlurryAgent.LogEvent("Send public bit");
                    // Runs SendBit on the default pool scheduler, off the UI thread. Any error
                    // dialog is therefore posted back with RunOnUiThread.
                    var task = Task.Factory.StartNew(() =>
                                                     controllerAdapter.Chat.SendBit(audioResult, audioDuration),
                                                     CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default);
                    task.ContinueWith(task1 =>
                    {
                        // Only a RestApiException of exactly that type shows the failure dialog;
                        // other failures, or subclasses of that type, show nothing.
                        if (task1.Exception != null && task1.Exception.InnerException != null
                            && task1.Exception.InnerException.GetType() == typeof(RestApiException)
                            )
                        {
                            Activity.RunOnUiThread(() =>
                            {
                                Utils.ShowFailedToSendBitDialog(Activity, null);
                            });
                        }
                    });
                }

            }
            userLayout.Visibility = ViewStates.Visible;
            recordingLayout.Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// The recorded audio arrives later through RecorderHandleOnCompletion, not from this call.
        /// </summary>
        public void StopRecord()
        {
            Recorder.Instance.StopAsync();
        }

        /// <summary>
        /// Clearing audioResult leaves SendRecord nothing to send until a new recording completes.
        /// </summary>
        public void DiscardRecord()
        {
            Recorder.Instance.CancelAsync();
            audioResult = null;
            userLayout.Visibility = ViewStates.Visible;
            recordingLayout.Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// Plays only while the recording bar is in its Playing state. Each call cancels current
        /// playback and queries the selected bit's audio. The continuation plays only the latest
        /// request, so if bit 3 and then bit 4 are tapped quickly, bit 3's audio arriving late is
        /// dropped.
        /// </summary>
        public void PlayBit()
        {
            if (recordingBar.RecordingBarState == RecordingBarState.Playing)
            {
                Player.Instance.CancelAsync();
                currentAudio = imgAdapt.GetBit(imgAdapt.SelectedItem).QueryAudioAsync();
                currentAudio.ContinueWith(audio =>
                    {
                        if (currentAudio == audio && !currentAudio.IsFaulted)
                        {
                            Player.Instance.CancelAsync();
                            Player.Instance.StartAsync(audio.Result);
                        }
                    });
            }
        }

        /// <summary>
        /// Shows the resumed note fading out over 2 s and hides the paused note. A paused player is
        /// resumed; otherwise the selected bit is played if the index is valid, so an empty list
        /// (SelectedItem 0, Count 0) plays nothing.
        /// </summary>
        public void StartPlay()
        {
            streamResumedText.Visibility = ViewStates.Visible;
            streamPausedText.ClearAnimation();
            streamPausedText.Visibility = ViewStates.Gone;
            var fadeOut = new AlphaAnimation(1f, 0f);
            fadeOut.Duration = 2000;
            fadeOut.AnimationEnd += (sender, e) => { streamResumedText.Visibility = ViewStates.Gone; };
            streamResumedText.StartAnimation(fadeOut);
            if (Player.Instance.PlayerState == Player.State.Paused)
            {
                Player.Instance.ResumeAsync();
            }
            else if (imgAdapt.SelectedItem >= 0 && imgAdapt.SelectedItem < imgAdapt.Count)
            {
                PlayBit();
            }
        }

        /// <summary>
        /// Mirrors StartPlay: the paused note fades over 2 s, and only a playing player is paused.
        /// </summary>
        public void PausePlay()
        {
            streamPausedText.Visibility = ViewStates.Visible;
            streamResumedText.ClearAnimation();
            streamResumedText.Visibility = ViewStates.Gone;
            var fadeOut = new AlphaAnimation(1f, 0f);
            fadeOut.Duration = 2000;
            fadeOut.AnimationEnd += (sender, e) => { streamPausedText.Visibility = ViewStates.Gone; };
            streamPausedText.StartAnimation(fadeOut);
            if (Player.Instance.PlayerState == Player.State.Playing)
            {
                Player.Instance.PauseAsync();
            }
        }
        #endregion

        /// <summary>
        /// Redraws every gallery cell so the blocked markers match each sender's current IsBlocked
        /// value.
        /// </summary>
        public override void UpdateBlocked()
        {
            imgAdapt.NotifyDataSetChanged();
        }
        /// <summary>
        /// Cancels the shared player, whatever it is currently playing.
        /// </summary>
        public override void StopPlaying()
        {
            Player.Instance.CancelAsync();
        }
    }
}
