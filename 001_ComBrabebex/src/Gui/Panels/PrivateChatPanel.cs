/*
 * Shows a private chat with one user, plays its bits in sequence and records and sends new ones.
 * OnCreateView wires the views and subscribes to the shared Player, Recorder and session events.
 * UpdatePanel first resolves the user when only an ID is known, then UpdatePanelContinue opens the
 * chat, loads its latest 20 bits and the avatar on a pool thread, and posts them back to the UI
 * thread. PlayBit highlights a row and starts its audio, and each player completion advances to
 * the next bit. Recorder progress swaps the list for the recording layout, and completion stores
 * the clip for SendRecord. OnDestroy unsubscribes everything.
 */
using System;
using System.Linq;

using Android.OS;
using Android.App;
using Android.Util;
using Android.Views;
using Android.Content;
using Android.Widget;

using System.Threading;
using System.Threading.Tasks;

using Brabebex.Connector;
using Brabebex.Connector.Client.Model;
using Avatar = Brabebex.Connector.Avatar;
using Bit = Brabebex.Connector.Bit;
using User = Brabebex.Connector.User;
using Brabebex.Services;
using Com.Brabebex.Push;
using Android.Graphics.Drawables;
using Android.Support.V4.App;
using Android.Graphics;

using Com.Brabebex.Shared;
using Com.Brabebex.Shared.Sound;
using System.IO.IsolatedStorage;
using TinyIoC;

namespace Com.Brabebex.Gui.Panels
{
	/// <summary>
	/// Passes itself to the RecordingBar built in OnCreateView as that bar's observer.
	/// </summary>
	class PrivateChatPanel : Panel, RecordingBar.IRecordBarObserver
	{
		ListView chatList;
		ChatAdapter chatAdapter;
		RecordingBar recordingBar;
		ProgressBar recordingProgressBar;
		ViewGroup recordingLayout;
		TextView recordingTime;

		/// <summary>
		/// Holds the last successful recording until SendRecord takes it or DiscardRecord clears
		/// it. Null means there is nothing to send.
		/// </summary>
		byte[] audioResult = null;
		TimeSpan audioDuration;
	
		Chat currentChat;
		/// <summary>
		/// Adapter index of the bit being played, not counting the header row, or -1 for none. The
		/// player completion handler stops auto-advancing on -1.
		/// </summary>
		int playingPosition = -1;

		/// <summary>
		/// Set by StartRecord so that only the first recorder progress event swaps the list for the
		/// recording layout.
		/// </summary>
		bool showRecordProgress;

		TextView userName;
		ImageView userImage;
		ProgressBar loadingProgressBar;
		ViewGroup buttonsLayout;

		/// <summary>
		/// The latest audio and user lookups. Continuations compare their task against these fields
		/// and drop results from any task that has since been replaced.
		/// </summary>
		Task<byte[]> currentAudio;
		Task<User> findUserTask;

		ViewGroup rootView;
		
		public PrivateChatPanel () : base ()
		{
		}

		public override PanelId Id 
		{
			get 
			{
				return PanelId.PrivateChatPanel;
			}
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) 
		{
			base.OnCreateView(inflater, container, savedInstanceState);

			View root = inflater.Inflate(Resource.Layout.PrivateChat, container, false);
			PrepareCommonButtons(root);
			PreparePanel(Id);

			var backButtonArrowLayout = root.FindViewById<View>(Resource.Id.PrivateChatBackButton);
			backButtonArrowLayout.Click += (sender, args) => 
			{ 
				panelObserver.Back(); // NOTES: can be dangerious, because when user plays a bit and returned to the last panel, play still on 
			}; 
			
			// Setup list of bits
			chatList = root.FindViewById<ListView>(Resource.Id.PrivateChatListView);
			View headerView = inflater.Inflate(Resource.Layout.PrivateChatListHeader, chatList, false);
			// The header is added as a non-selectable row, so every list position is the adapter
			// index plus one.
			chatList.AddHeaderView(headerView, null, false);
			chatAdapter = new ChatAdapter(Activity, panelObserver.Session.User);
			chatList.Adapter = chatAdapter;
			chatList.ItemClick += delegate(object sender, AdapterView.ItemClickEventArgs args) 
			{
				// skip the header row
				if (args.Position == 0) 
					return;
				// For example, list position 3 is adapter bit 2.
				int position = args.Position - 1; 
				
				// Tapping the row that is already playing toggles between pause and resume, and
				// tapping any other row plays that row.
				if (Player.Instance.PlayerState == Player.State.Paused && position == playingPosition) 
				{
					Player.Instance.ResumeAsync();
					chatAdapter.SetPlayingPosition(playingPosition, true);
				} 
				else if (Player.Instance.PlayerState == Player.State.Playing && position == playingPosition) 
				{
					Player.Instance.PauseAsync();
					// Only the highlight is cleared while paused. playingPosition is kept so a
					// later tap on the same row resumes it.
					chatAdapter.SetPlayingPosition(-1, true);
				} 
				else 
				{
					PlayBit(position);
				}
			};
			
			// Set up recording bar
			Button upButton = root.FindViewById<Button>(Resource.Id.PrivateChatRecordButton);
			StreamBottomButton streamButton = root.FindViewById<StreamBottomButton>(Resource.Id.PrivateChatBottomButton);
			recordingBar = new RecordingBar(this, upButton, streamButton, false);

			recordingLayout = root.FindViewById<ViewGroup>(Resource.Id.PrivateChatRecordingLayout);
			recordingProgressBar = root.FindViewById<ProgressBar>(Resource.Id.PrivateChatRecordingView);
			recordingTime = root.FindViewById<TextView>(Resource.Id.PrivateChatRecordingTimeText);
			userName = root.FindViewById<TextView>(Resource.Id.PrivateChatUserNameText);
			userImage = root.FindViewById<ImageView>(Resource.Id.PrivateChatUserImage);
			loadingProgressBar = root.FindViewById<ProgressBar>(Resource.Id.PrivateChatLoadingProgressBar);
			
			buttonsLayout = root.FindViewById<ViewGroup>(Resource.Id.PrivateChatButtonsLayout);

			rootView = root.FindViewById<ViewGroup>(Resource.Id.PrivateChatRootView);

			// Removed first, so that a recreated view does not subscribe them twice.
			Player.Instance.OnCompletion -= PlayerHandleOnCompletion;
			Player.Instance.OnCompletion += PlayerHandleOnCompletion;
			Player.Instance.OnProgress -= PlayerHandleOnProgress;
			Player.Instance.OnProgress += PlayerHandleOnProgress;
			
			Recorder.Instance.OnCompletion -= RecorderHandleOnCompletion;
			Recorder.Instance.OnCompletion += RecorderHandleOnCompletion;
			Recorder.Instance.OnProgress -= RecorderHandleOnProgress;
			Recorder.Instance.OnProgress += RecorderHandleOnProgress;
			
			panelObserver.Session.OnChatBitEvent -= OnChatBitEvent;
			panelObserver.Session.OnChatBitEvent += OnChatBitEvent;
			
			return root;
		}

		public void OnChatBitEvent (object sender, BitEventArgs newBit) 
		{
			// Bits that belong to any other chat are ignored.
			if (newBit.Bit.Chat != currentChat) // currentChat is a chat in which bit is sent
				return;
			// Adapter changes are made on the UI thread. The new bit is appended and played right
			// away.
			Activity.RunOnUiThread(delegate 
            {
				chatAdapter.Add (newBit.Bit);
				PlayBit (chatAdapter.Count - 1);
			});
		}

		public override void UpdatePanel()
		{
			// Any playback is stopped before the panel reloads.
			panelObserver.StopPlaying();
			// If we have a user ID (launch from stream), then lookup the user.
			if (controllerAdapter.UserId != null) 
			{
				ShowLoadingProgressBar ();
				// Captured on the UI thread so the continuation below can touch views.
				var taskScheduler = TaskScheduler.FromCurrentSynchronizationContext();
				// find user
				findUserTask = panelObserver.Session.FindUserByIdAsync(controllerAdapter.UserId);
				findUserTask.ContinueWith(task => 
				{
					// Stale or faulted lookups are dropped. Only a fault hides the spinner, and a
					// RestApiException also shows the no-connection dialog.
					if (task != findUserTask || task.IsFaulted)
					{
						if (task.Exception != null)
						{
							HideLoadingProgressBar  ();
							if (task.Exception.InnerException is RestApiException) {
								Utils.ShowNoConnectionDialog (Activity, null);
							}
						}
						return;
					}
					// This is a little bit against the MVC root because
					// we are using the session here, I know ...
					try 
					{         
						// Any failure while clearing the friend-joined notice is ignored, so it
						// cannot block loading.
						var pushNotificationsSettings = TinyIoCContainer.Current.Resolve<PushNotificationsSettings>();
						pushNotificationsSettings.ClearFriendsJoined(controllerAdapter.UserId);
					}
					catch {}

					controllerAdapter.UpdateUser(task.Result);
                    UpdatePanelContinue();
				}, taskScheduler);
			}
			else
			{
				UpdatePanelContinue();
			}
        }

        public void UpdatePanelContinue()
        {
            // The spinner hides the list and buttons until the bits arrive.
            ShowLoadingProgressBar();

            userName.Text = controllerAdapter.User.Profile.Name;

            // set up thread scheduler
            var guiScheduler = TaskScheduler.FromCurrentSynchronizationContext();

            // Load user data in background.
            Task.Factory.StartNew(() =>
            {
				Bitmap bitmap = null;
				
                // Start chat or continue the one we already have.
                if (controllerAdapter.Chat != null)
                {
                    // Reuses the chat already held by the controller. Otherwise a private chat is
                    // created, named with the two profile names joined by "+".
                    currentChat = controllerAdapter.Chat;
                }
                else // Start conversation
                {
                    var chatName = panelObserver.Session.User.Profile.Name + "+" + controllerAdapter.User.Profile.Name;
                    currentChat = panelObserver.Session.CreateChat(chatName, Chat.Type.Private, panelObserver.Session.User, controllerAdapter.User);
                }
                // The chat is entered before its history is queried.
                currentChat.EnterChat(); // Join chat we are starting

				// Fetch bits in chat
				var bits = currentChat.QueryHistory(20);
					
				// Resets this chat's unread counter and refreshes notifications. Errors are
				// ignored.
				try 
                { 
                    var pushNotificationsSettings = TinyIoCContainer.Current.Resolve<PushNotificationsSettings>();
                    if (pushNotificationsSettings.NewMessages.Where(q => {return q.Key == currentChat.ID;}).Count() > 0)
                    {
                        pushNotificationsSettings.SetNewMessages(currentChat.ID, 0);
                    }
                    GCMIntentService.UpdateNotifications(Activity.ApplicationContext, NotificationType.NewBitNotification);
                }
                catch {}


				// Fetch user data
				Avatar av = controllerAdapter.User.Avatar;

				// The avatar is downloaded and scaled to 120x120 here, on the pool thread.
				if (av != null) {
					byte[] avatar = av.QueryAvatarBody();
					if (avatar != null)		
						bitmap = avatar.PrepareBitmap(120, 120);
				}

                Activity.RunOnUiThread(() =>
                {
                    // Replaces the adapter's whole list with the fetched bits.
                    chatAdapter.Bits = bits.ToList();
                    HideLoadingProgressBar();

                    // set user logo
                    if (bitmap != null) {
                        userImage.SetImageBitmap(bitmap);
                    }
                });
            },
            CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default);
        }
			
		private void ShowLoadingProgressBar() 
		{
			buttonsLayout.Visibility = ViewStates.Gone;
			loadingProgressBar.Visibility = ViewStates.Visible;
			chatList.Visibility = ViewStates.Gone;
		}
		
		private void HideLoadingProgressBar() 
		{
			buttonsLayout.Visibility = ViewStates.Visible;
			loadingProgressBar.Visibility = ViewStates.Gone;
			chatList.Visibility = ViewStates.Visible;
		}
		
		public bool StartRecord() 
		{
			recordingProgressBar.Progress = 0;
			// The bar's maximum is the recorder limit in milliseconds, which the progress handler
			// counts down from.
			recordingProgressBar.Max = (int)Recorder.Instance.Limit.TotalMilliseconds;
			recordingProgressBar.Indeterminate = false;
			
			showRecordProgress = true;

			FlurrySdk.FlurryAgent.LogEvent ("Record private bit", true);
			Recorder.Instance.StartAsync();
			return true;
		}
		
		public void SendRecord() 
		{
			FlurrySdk.FlurryAgent.EndTimedEvent ("Record private bit");

			// Send request to the server
			if (audioResult != null) 
			{
				// Clips shorter than half a second are refused with a dialog instead of being
				// sent.
				if (audioDuration.TotalSeconds < 0.5) 
				{
					Utils.ShowTooShortMessageDialog (Activity, null);
				} 
				else 
				{
					FlurrySdk.FlurryAgent.LogEvent ("Send private bit");
					// The clip goes once: a later recording that fails must not send it again.
					var audio = audioResult;
					audioResult = null;
					// Sending runs on the thread pool. A failure shows a dialog only when it is a
					// RestApiException, and that dialog is posted to the UI thread.
					Task.Factory.StartNew<Bit> (() => 
					{
						return currentChat.SendBit (audio, audioDuration);
					},
					CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default).ContinueWith
					 (task => 
					{ 
						if (task.Exception != null && task.Exception.InnerException is RestApiException) 
							Activity.RunOnUiThread (() => 
							{
								Utils.ShowFailedToSendBitDialog (Activity, null);
							});
					});
				}
				
			}
			
			// The list comes back whether or not anything was sent.
			chatList.Visibility = ViewStates.Visible;
			recordingLayout.Visibility = ViewStates.Gone;
		}
		
		public void StopRecord() 
		{			
			// The clip arrives later in RecorderHandleOnCompletion, not from this call.
			Recorder.Instance.StopAsync();
		}
		
		public void DiscardRecord() 
		{
			Recorder.Instance.CancelAsync();
			// Drops any clip kept from an earlier recording, so SendRecord finds nothing to send.
			audioResult = null;
			
			chatList.Visibility = ViewStates.Visible;
			recordingLayout.Visibility = ViewStates.Gone;
		}
		
		public void PlayBit (int position) 
		{
			playingPosition = position;														
			int currentlyPlaying = chatAdapter.PlayingPosition;
			if (currentlyPlaying != -1) 
			{
				// GetChildAt counts only visible children, so the child index is the adapter index
				// plus one for the header minus the first visible position. For example, bit 5
				// with list position 3 first visible is child 3.
				View rowView = chatList.GetChildAt(currentlyPlaying + 1 - chatList.FirstVisiblePosition);
				chatAdapter.UpdateChatItem(currentlyPlaying, rowView, false);
			}
			chatAdapter.SetPlayingPosition(playingPosition, true);
			
			// Posting defers the scroll until after the list has laid out. The +1 skips the
			// header.
			chatList.Post(() => chatList.SmoothScrollToPosition(playingPosition+1));

			// Audio is fetched and started only while the bar is in its Playing state. Otherwise
			// the row is just highlighted.
			if (recordingBar.RecordingBarState == RecordingBarState.Playing) {
				// cancel other plays, we cannot play them together
				Player.Instance.CancelAsync();
				// Start the new play
				currentAudio = chatAdapter.GetBit(position).QueryAudioAsync();
				currentAudio.ContinueWith(audio =>
				{
					// Stale or failed downloads are dropped. The player is cancelled again because
					// another play may have started while the download ran.
					if (audio != currentAudio || currentAudio.IsFaulted)
						return;
                    Player.Instance.CancelAsync();
					Player.Instance.StartAsync(audio.Result);
				});
			}
		}

		public void StartPlay() 
		{
		}

		public void PausePlay() 
		{
		}

		void RecorderHandleOnProgress (AudioEvent<Progress> result) 
		{ 
			var progress = result.Result;
			// Elapsed time is shown as minutes and seconds, e.g. 75 seconds gives "01:15".
			recordingTime.Text = progress.Elapsed.ToString ("mm\\:ss");
			
			// The bar shows the remaining time, so it counts down: a 60 s limit with 15 s elapsed
			// sets 45000.
			recordingProgressBar.Progress = (int)(progress.Limit - progress.Elapsed).TotalMilliseconds;
			
			if (showRecordProgress) 
			{
				showRecordProgress = false;
				
				chatList.Visibility = ViewStates.Gone;
				recordingLayout.Visibility = ViewStates.Visible;
			}
		}
		
		void RecorderHandleOnCompletion (AudioEvent<RecorderResult> result) 
		{
			// A failed recording leaves audioResult as it was. The bar is told that recording
			// finished in both cases.
			if (!result.Result.HasError) 
			{
				audioResult = result.Result.Audio;
				audioDuration = result.Result.Duration;
			}
			
			// Finish recording in gui
			recordingBar.RecordingFinished();	
		}
		
		void PlayerHandleOnProgress (AudioEvent<Progress> result) 
		{ 

		}
		
		void PlayerHandleOnCompletion (AudioEvent<PlayerResult> result) 
		{
			// Playing was stopped, exit handler
			if (playingPosition == -1)
				return;
			
			// A FormatException is handled like success, so a bit that cannot be decoded is
			// skipped and the next one plays.
			if (!result.Result.HasError || result.Result.Error is System.FormatException)
			{
				// Start playing next bit
				if (++playingPosition <= chatAdapter.Count - 1) 
				{
					PlayBit(playingPosition);
				} 
				else 
				{
					playingPosition = -1;
					chatAdapter.SetPlayingPosition(playingPosition, true);
				}
			}
		}

        public override void OnDestroy()
        {
            base.OnDestroy();
            try
            {
				// Any exception while unsubscribing from the session is ignored.
				panelObserver.Session.OnChatBitEvent -= OnChatBitEvent;
            }
            catch { }

            // Clearing these makes any pending continuation see a mismatch and return without
            // touching the views.
            currentAudio = null;
            findUserTask = null;

            Player.Instance.OnCompletion -= PlayerHandleOnCompletion;
            Player.Instance.OnProgress -= PlayerHandleOnProgress;

            Recorder.Instance.OnCompletion -= RecorderHandleOnCompletion;
            Recorder.Instance.OnProgress -= RecorderHandleOnProgress;

            // Releases the view tree's drawables and drops the view references before forcing a
            // collection.
            Utils.UnbindDrawables(rootView);
            rootView = null;
            chatList = null;
            chatAdapter = null;
            currentChat = null;

            System.GC.Collect();
        }

	} // end of PrivateChatPanel class
}
