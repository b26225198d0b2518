/*
 * Runs a record button and a bottom play/record button through a small state machine and forwards
 * the user's gestures to an observer. Pressing the record button switches the bottom button to
 * record mode and schedules a delayed start. Holding past the delay records in walkie-talkie mode
 * until release, while a quick tap starts recorder mode, which a later tap stops. The observer
 * calls RecordingFinished when recording ends, and that decides whether to send now or wait for a
 * tap.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Graphics.Drawables;

namespace Com.Brabebex.Gui {
	public class RecordingBar : Java.Lang.Object, Android.Views.View.IOnTouchListener, Android.Views.View.IOnClickListener {

		public interface IRecordBarObserver {
			bool StartRecord();
			void StopRecord();
			void SendRecord();
			void DiscardRecord();
			void StartPlay();
			void PausePlay();
		}
		/// <summary>
		/// Posted with a delay on touch down; if it runs before the finger lifts, the press counts
		/// as a hold and recording starts in walkie-talkie mode.
		/// </summary>
		internal class DelayRunnable : Java.Lang.Object, Java.Lang.IRunnable {
			RecordingBar recordBar;
			public DelayRunnable(RecordingBar recordBar) {
				this.recordBar = recordBar;
			}
			public void Run() {
				recordBar.StartRecord(RecordingState.WalkieTalkieMode);
			}
		}
		enum RecordingState {
			Standby,
			ModeSelection,
			WalkieTalkieMode,
			RecorderMode,
			RecorderModeWaitingForSend,
		}
		/// <summary>
		/// Milliseconds the record button must stay pressed before the press counts as a
		/// walkie-talkie hold.
		/// </summary>
		const int WalkieTalkieModeDelay = 300;

		Button recordButton;
		StreamBottomButton bottomButton;
		IRecordBarObserver observer;
		RecordingState recordingState = RecordingState.Standby;
		Handler handler  = new Handler();
		DelayRunnable delayRunnable;
		Drawable micDrawable;
		/// <summary>
		/// Set when a release asked the observer to stop, so RecordingFinished sends at once
		/// instead of waiting for another tap.
		/// </summary>
		bool forcedStop = false;

		public RecordingBarState RecordingBarState {
			get {
				if (bottomButton.Mode == StreamBottomButton.ButtonMode.RecordMode) {
					return RecordingBarState.Recording;
				}
				//Mode == Play
				if (bottomButton.PlayState == PlayState.Paused) {
					return RecordingBarState.Paused;
				}
				return RecordingBarState.Playing;
			}
		}

		public RecordingBar(IRecordBarObserver observer, Button recordButton, StreamBottomButton bottomButton, bool showPlayPause = true) {
			this.observer = observer;
			this.recordButton = recordButton;
			this.bottomButton = bottomButton;

			recordButton.SetOnTouchListener(this);
			bottomButton.SetOnClickListener(this);
			delayRunnable = new DelayRunnable(this);
			// Index 1 is the top compound drawable, kept so RefreshRecordButton can restore the
			// mic icon after showing the send text.
			micDrawable = recordButton.GetCompoundDrawables()[1];
			bottomButton.ShowPlayPause(showPlayPause);
			bottomButton.PlayState = PlayState.Playing;
		}

		public bool OnTouch(View v, MotionEvent e) {
			if (v == recordButton) {
				switch (e.Action) {
				case MotionEventActions.Down:
					if (recordingState == RecordingState.Standby) {
						forcedStop = false;
						bottomButton.Mode = StreamBottomButton.ButtonMode.RecordMode;
						// Removing any pending runnable first keeps at most one delayed start
						// queued.
						handler.RemoveCallbacks(delayRunnable);
						handler.PostDelayed(delayRunnable, WalkieTalkieModeDelay);
						recordingState = RecordingState.ModeSelection;
					}
					break;
				case MotionEventActions.Up:
					// Cancelling here is what tells a tap from a hold: a release within 300 ms
					// leaves the state at ModeSelection, so recorder mode starts.
					handler.RemoveCallbacks(delayRunnable);
					if (recordingState == RecordingState.ModeSelection) {
						StartRecord(RecordingState.RecorderMode);
					} else if (recordingState == RecordingState.RecorderMode) {
						StopRecord();
					} else if (recordingState == RecordingState.WalkieTalkieMode) {
						StopRecord();
					} else if (recordingState == RecordingState.RecorderModeWaitingForSend) {
						SendRecord();
					}
					break;
				}
				return false;
			}
			return false;
		}
		public void OnClick(View v) {
			if (v == bottomButton) {
				if (bottomButton.Mode == StreamBottomButton.ButtonMode.RecordMode) {
					DiscardRecord();
				} else {
					if (bottomButton.PlayState == PlayState.Playing) {
						bottomButton.PlayState = PlayState.Paused;
						observer.PausePlay();
					} else {
						bottomButton.PlayState = PlayState.Playing;
						observer.StartPlay();
					}
				}
			}
		}
		/// <summary>
		/// Does nothing while a recording is active, for example if the delayed runnable fires
		/// late. If the observer refuses to start, the bar returns to Standby and play mode.
		/// </summary>
		void StartRecord(RecordingState state) {
			if (recordingState != RecordingState.WalkieTalkieMode &&
			    recordingState != RecordingState.RecorderMode &&
			    recordingState != RecordingState.RecorderModeWaitingForSend) {
				if (observer.StartRecord()) {
					recordingState = state;
					RefreshRecordButton();
				} else {
					bottomButton.Mode = StreamBottomButton.ButtonMode.PlayMode;
					recordingState = RecordingState.Standby;
					handler.RemoveCallbacks(delayRunnable);
				}
			}
		}
		void DiscardRecord() {
			if (recordingState != RecordingState.Standby) {
				bottomButton.Mode = StreamBottomButton.ButtonMode.PlayMode;
				recordingState = RecordingState.Standby;
				RefreshRecordButton();
				observer.DiscardRecord();
			}
		}
		/// <summary>
		/// Only asks the observer to stop; the state changes later, when the observer calls
		/// RecordingFinished.
		/// </summary>
		void StopRecord() {
			forcedStop = true;
			observer.StopRecord();
		}
		void SendRecord() {
			if (recordingState != RecordingState.Standby) {
				bottomButton.Mode = StreamBottomButton.ButtonMode.PlayMode;
				recordingState = RecordingState.Standby;
				RefreshRecordButton();
				observer.SendRecord();
			}
		}

		void RefreshRecordButton() {
			if (recordingState == RecordingState.RecorderMode ||
			    recordingState == RecordingState.RecorderModeWaitingForSend) {
				recordButton.SetCompoundDrawablesWithIntrinsicBounds(null, null, null, null);
				recordButton.SetText(Resource.String.StreamSendText);
			} else {
				recordButton.SetCompoundDrawablesWithIntrinsicBounds(null, micDrawable, null, null);
				recordButton.Text = "";
			}
		}

		/// <summary>
		/// In walkie-talkie mode the recording is always sent. In recorder mode it is sent only if
		/// a tap stopped it; otherwise the state moves to waiting, and the next release sends it.
		/// </summary>
		public void RecordingFinished() {
			if (recordingState == RecordingState.WalkieTalkieMode) {
				SendRecord();
			} else if (recordingState == RecordingState.RecorderMode) {
				if (forcedStop) {
					SendRecord();
				} else
					recordingState = RecordingState.RecorderModeWaitingForSend;
			}
		}
	}
}
