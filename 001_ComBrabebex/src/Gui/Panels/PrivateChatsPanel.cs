/*
 * Lists the user's private chats and loads their avatars in the background. UpdatePanelContinue
 * queries the session's chats and keeps those with another subscriber. Each item gets that
 * subscriber, a missed count and a time label, and the list is sorted newest first and posted to
 * the UI thread for SetList. The adapter shows a single "no chats" row for an empty list. It also
 * runs at most one worker that drains requested row positions, loads and scales avatars, caches
 * them by weak reference, and pushes each bitmap into its visible row. OnDestroy recycles the
 * bitmaps in the adapter's LRU list.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;

using Brabebex.Caching;
using Brabebex.Connector;
using Brabebex.Services;

namespace Com.Brabebex.Gui.Panels {
    public class PrivateChatsPanel : Panel {

        private static readonly Color GrayColor = new Color(unchecked((int)0xff7d7d7d));
        private static readonly Color GreenColor = new Color(unchecked((int)0xff009999));
        /// <summary>
        /// GetTime treats this value as "no time" and returns an empty string for it.
        /// </summary>
        private static readonly DateTime DefaultDate = new DateTime(1970, 1, 1);
        private static readonly string EmptyString = "";

        public class PrivateChatsItem : Java.Lang.Object {

            private Chat chat;
            private User user;
            private int missedBits;
            private string lastBitTime;

            public PrivateChatsItem(Chat chat, User user, int missedBits, string lastBitTime) {
                this.chat = chat;
                this.user = user;
                this.missedBits = missedBits;
                this.lastBitTime = lastBitTime;
            }

            public Chat Chat {
                get { return chat; }
            }

            public User User {
                get { return user; }
            }

            public int MissedBits {
                get { return missedBits; }
            }

            public string LastBitTime {
                get { return lastBitTime; }
            }

            /// <summary>
            /// Turns a bit's time into its list label: the local clock time for today, the
            /// yesterday text, a days-ago text up to six days, and the date otherwise. dateOfBit is
            /// compared with today's UTC midnight and converted with ToLocalTime, so it is expected
            /// in UTC.
            /// </summary>
            public static string GetTime(Context context, DateTime dateOfBit) {
                if (dateOfBit == DefaultDate) {
                    return EmptyString;
                }

                DateTime toDay = DateTime.UtcNow;
                double diff = (toDay.Date - dateOfBit).TotalDays;
                // The +1 counts a partial day before midnight as a whole day. A bit at 18:00
                // yesterday gives diff 0.25 and days 1 (yesterday), and 2.5 gives 3 (days-ago
                // text). A bit later today gives a zero or negative diff that truncates to 0
                // (clock time).
                int days = (diff > 0) ? ((int)diff + 1) : (int)diff;
                if (days == 0) {
                    return dateOfBit.ToLocalTime().ToShortTimeString();
                }

                if (days < 2) {
                    return context.Resources.GetText(Resource.String.PrivateChatsTimeYesterdayText);
                }

                if (days < 7) {
                    String format = context.Resources.GetText(Resource.String.PrivateChatsTimeDaysAgoText);
                    return String.Format(format, days);
                }

                return dateOfBit.ToString("ddd d MMM");
            }
        }

        /// <summary>
        /// Holds the row's child views in the row's Tag so recycled rows skip FindViewById; the
        /// avatar worker also reads it to update a visible row.
        /// </summary>
        private class ViewHolder : Java.Lang.Object {
            public ViewGroup userInfoLayout;
            public ImageView userAvatar;
            public TextView userName;
            public TextView lastBitTime;
            public TextView missedBits;
            public TextView noChats;
        }

        internal class PrivateChatsAdapter : BaseAdapter {

            private LayoutInflater inflater;
            private List<PrivateChatsItem> chatsList;

            /// <summary>
            /// A mutable box around a bitmap, so both weak-reference maps and lru share one object
            /// per loaded avatar.
            /// </summary>
            internal class BitmapContainer {
                public Bitmap Target {
                    get; set;
                }
            }

            /// <summary>
            /// Every loaded avatar container is touched here, so these are the bitmaps OnDestroy
            /// recycles; 10 is the capacity passed to LRUList.
            /// </summary>
            internal readonly LRUList<BitmapContainer> lru = new LRUList<BitmapContainer>(10);
            /// <summary>
            /// Maps a row position to its avatar container by weak reference. An entry whose
            /// container was collected reads as null and makes GetView request that row again.
            /// </summary>
            private readonly ConcurrentDictionary<int, WeakReference> avatars = new ConcurrentDictionary<int, WeakReference>();
            /// <summary>
            /// Keyed by avatar ID, so rows that share an avatar reuse one loaded bitmap instead of
            /// querying it again.
            /// </summary>
            private readonly ConcurrentDictionary<string, WeakReference> uniqueAvatars = new ConcurrentDictionary<string, WeakReference>();
            /// <summary>
            /// Positions waiting for the worker, capped at six in GetView so that only the most
            /// recent requests get loaded.
            /// </summary>
            private readonly ConcurrentQueue<int> positionsRequested = new ConcurrentQueue<int>();

            private readonly int imageHeight, imageWidth;
            private Bitmap defaultBitmap;
            private readonly String noChatsText;
            private readonly Context context;
            private readonly ListView privateChatsList;
            /// <summary>
            /// 0 while no worker runs. Each request increments it, and the increment to 1 starts a
            /// worker; values above 1 tell a running worker that new requests arrived.
            /// </summary>
            private int positionsVersion = 0;

            public PrivateChatsAdapter(Context context, ListView privateChatsList) {
                this.context = context;
                this.privateChatsList = privateChatsList;
                inflater = LayoutInflater.From(context);
                // Avatars are scaled to a square whose side is the PrivateChatsAvatarHeight
                // dimension.
                imageWidth = imageHeight = (int)context.Resources.GetDimension(Resource.Dimension.PrivateChatsAvatarHeight);

                Stream myStream = context.Resources.OpenRawResource(Resource.Drawable.ProfileDefaultAvatar);
                Bitmap rawDefaultBitmap = BitmapFactory.DecodeStream(myStream);
                myStream.Close();
                // The placeholder is decoded and scaled once, and the unscaled decode is recycled
                // after PrepareBitmap returns. Rows still loading, or whose load failed, all share
                // the scaled placeholder.
                defaultBitmap = Com.Brabebex.Shared.Utils.PrepareBitmap(rawDefaultBitmap, imageWidth, imageHeight);
                rawDefaultBitmap.Recycle();

                noChatsText = context.Resources.GetText(Resource.String.PrivateChatsNoPrivateChats);
            }

            public void SetList(List<PrivateChatsItem> chatsList) {
                // Cached avatars and pending positions are dropped before the new list is
                // installed, because position keys and queued positions refer to the old list's
                // rows.
                avatars.Clear();
                uniqueAvatars.Clear();

                while (!positionsRequested.IsEmpty) {
                    int position;
                    positionsRequested.TryDequeue(out position);
                }

                this.chatsList = chatsList;
                this.NotifyDataSetChanged();
            }

            public override long GetItemId(int position) {
                return position;
            }

            public override int Count {
                get {
                    // A null or empty list still reports one row, which GetView fills with the
                    // no-chats text; GetItem returns null for it.
                    if ((this.chatsList == null) || (this.chatsList.Count() == 0)) {
                        return 1;
                    } else {
                        return this.chatsList.Count();
                    }
                }
            }

            public override Java.Lang.Object GetItem(int position) {
                if ((this.chatsList == null) || (this.chatsList.Count() == 0)) {
                    return null;
                } else {
                    return this.chatsList[position];
                }
            }

            public override View GetView(int position, View convertView, ViewGroup parent) {
                View view = convertView;
                ViewHolder holder;

                if (view == null) {
                    view = inflater.Inflate(Resource.Layout.PrivateChatsListItem, null);
                    holder = new ViewHolder();
                    holder.userInfoLayout = view.FindViewById<ViewGroup>(Resource.Id.PrivateChatsItemUserInfoLayout);
                    holder.userAvatar = view.FindViewById<ImageView>(Resource.Id.PrivateChatsItemUserAvatar);
                    holder.userName = view.FindViewById<TextView>(Resource.Id.PrivateChatsItemUserName);
                    holder.lastBitTime = view.FindViewById<TextView>(Resource.Id.PrivateChatsItemLastBitTime);
                    holder.missedBits = view.FindViewById<TextView>(Resource.Id.PrivateChatsItemMissedBits);
                    holder.noChats = view.FindViewById<TextView>(Resource.Id.PrivateChatsItemNoChats);
                    view.Tag = holder;
                } else {
                    holder = (ViewHolder)view.Tag;
                }

                if ((position == 0) && ((this.chatsList == null) || (this.chatsList.Count() == 0))) {
                    MakeNoChatsVisible(holder);
                    return view;
                }

                PrivateChatsItem chatsItem = chatsList[position];
                MakeUserInfoVisible(holder);

                // A zero count hides the badge explicitly, because a recycled row may still show
                // an earlier count.
                if (chatsItem.MissedBits != 0) {
                    holder.missedBits.Visibility = ViewStates.Visible;
                    holder.missedBits.Text = chatsItem.MissedBits.ToString();
                } else {
                    holder.missedBits.Visibility = ViewStates.Gone;
                }

                holder.userName.Text = chatsItem.User.Profile.Name;

                holder.lastBitTime.Text = chatsItem.LastBitTime;
                holder.lastBitTime.Visibility = ViewStates.Visible;

                BitmapContainer existingCell = null;
                WeakReference weakRef;
                if (avatars.TryGetValue(position, out weakRef)) {
                    existingCell = (BitmapContainer)weakRef.Target;
                }

                // Requests a row only when its avatar isn't cached and it isn't already queued, so
                // repeated binds of the same row don't enqueue duplicates.
                if ((existingCell == null) && (!positionsRequested.Contains(position))) {
                    positionsRequested.Enqueue(position);
                    // Drops the oldest positions until at most six remain. With six queued, a
                    // seventh pushes out the first, which is requested again the next time its row
                    // is bound.
                    while (positionsRequested.Count > 6) {
                        int dropped;
                        if (!positionsRequested.TryDequeue(out dropped)) {
                            break;
                        }
                    }

                    // Only the increment from 0 to 1 starts a worker; later increments while it
                    // runs just raise the counter.
                    if (Interlocked.Increment(ref positionsVersion) == 1) {
                        ThreadPool.QueueUserWorkItem(_ =>
                        {
                            // Resets the counter so that the wait below counts only requests made
                            // after the worker started.
                            Interlocked.Exchange(ref positionsVersion, 1);

                            // Repeats until the closing CompareExchange finds the counter still at
                            // 1, meaning no request came in during the drain, and sets it to 0. A
                            // later GetView's increment to 1 then starts a new worker.
                            do {
                                System.Threading.Thread.Sleep(100);
                                // Exchange returns the count before resetting it to 1. The worker
                                // therefore keeps sleeping in 100 ms steps until a whole step
                                // passes with no new request, which lets fast scrolling settle
                                // before any loading.
                                while (Interlocked.Exchange(ref positionsVersion, 1) != 1) {
                                    System.Threading.Thread.Sleep(100);
                                }

                                while (!positionsRequested.IsEmpty) {
                                    int requestedPosition;
                                    if (positionsRequested.TryDequeue(out requestedPosition)) {
                                        Avatar avatar = null;
                                        BitmapContainer existingBody = null;
                                        // A list set meanwhile gives the position to another chat.
                                        List<PrivateChatsItem> positionList = chatsList;
                                        try {
                                            // An empty list makes GetItem return null, and a null
                                            // avatar fails at avatar.ID; both throw here and land
                                            // in the catch.
                                            PrivateChatsItem requestedItem = (PrivateChatsItem)GetItem(requestedPosition);
                                            avatar = requestedItem.User.Avatar;
                                            WeakReference cachedRef;
                                            if (uniqueAvatars.TryGetValue(avatar.ID, out cachedRef)) {
                                                existingBody = (BitmapContainer)cachedRef.Target;
                                            }

                                            if (existingBody == null) {
                                                // A cache miss, or a weak reference whose container
                                                // was collected, queries and scales the avatar body
                                                // on this worker thread rather than the UI thread.
                                                Bitmap bitmap = Com.Brabebex.Shared.Utils.PrepareBitmap(avatar.QueryAvatarBody(), imageWidth, imageHeight);
                                                existingBody = new BitmapContainer { Target = bitmap };
                                            }

                                            lru.Touch(existingBody);

                                        } catch {
                                            // Any failure shows the placeholder. If the avatar was
                                            // already read, the placeholder container is also
                                            // stored under its ID, so rows with that avatar reuse
                                            // it until SetList clears the caches.
                                            existingBody = new BitmapContainer { Target = defaultBitmap };
                                        }

                                        // Both maps get the same weak reference, so the container
                                        // stays reachable only while something else, such as lru,
                                        // references it.
                                        WeakReference bodyRef = new WeakReference(existingBody);
                                        if (avatar != null) {
                                            uniqueAvatars[avatar.ID] = bodyRef;
                                        }
                                        if (positionList == chatsList) {
                                            avatars[requestedPosition] = bodyRef;
                                        }

                                        ((Activity)this.context).RunOnUiThread(() =>
                                        {
                                            // GetChildAt uses the index among visible children,
                                            // so the row on screen gets the bitmap here; a row
                                            // off screen takes it from the avatars map when shown.
                                            View childView = this.privateChatsList.GetChildAt(requestedPosition - this.privateChatsList.FirstVisiblePosition);
                                            if (childView != null) {
                                                ViewHolder childHolder = (ViewHolder)childView.Tag;
                                                if (childHolder != null) {
                                                    childHolder.userAvatar.SetImageBitmap(existingBody.Target);
                                                    // Rebinding the rows lets GetView pick up the newly
                                                    // cached avatar as well.
                                                    NotifyDataSetChanged();
                                                }
                                            }
                                        });

                                    }
                                }
                            } while (Interlocked.CompareExchange(ref positionsVersion, 0, 1) != 1);
                        });
                    }
                }

                // Until the worker finishes, the row shows the placeholder.
                if (existingCell != null) {
                    holder.userAvatar.SetImageBitmap(existingCell.Target);
                } else {
                    holder.userAvatar.SetImageBitmap(defaultBitmap);
                }

                return view;
            }

            private void MakeNoChatsVisible(ViewHolder viewHolder) {
                viewHolder.userInfoLayout.Visibility = ViewStates.Gone;
                viewHolder.noChats.Visibility = ViewStates.Visible;
                viewHolder.noChats.Text = noChatsText;
            }

            private void MakeUserInfoVisible(ViewHolder viewHolder) {
                viewHolder.userInfoLayout.Visibility = ViewStates.Visible;
                viewHolder.noChats.Visibility = ViewStates.Gone;
            }
        }

        private PrivateChatsAdapter privateChatsAdapter;
        private ListView privateChatsList;
        private ProgressBar progress;
        private Task<IEnumerable<Chat>> chatsTask;

        private ViewGroup rootView;

        public override PanelId Id {
            get {
                return PanelId.PrivateChatsPanel;
            }
        }

        private void ShowProgressBar() {
            this.progress.Visibility = ViewStates.Visible;
            this.privateChatsList.Visibility = ViewStates.Gone;
        }

        private void HideProgressBar() {
            this.progress.Visibility = ViewStates.Gone;
            this.privateChatsList.Visibility = ViewStates.Visible;
        }

		/// <summary>
		/// New notifications reload the list without showing the progress bar, so the current rows
		/// stay visible meanwhile.
		/// </summary>
		public override void UpdateMissedNotifications(int missedNotifications) {
			base.UpdateMissedNotifications (missedNotifications);
			UpdatePanelContinue ();
		}

        /// <summary>
        /// A full refresh hides the list behind the progress bar until the result handler calls
        /// HideProgressBar.
        /// </summary>
        public override void UpdatePanel() {
            ShowProgressBar();
            UpdatePanelContinue();
        }

        public void UpdatePanelContinue() {
			// Captured on the calling thread before the query, so the continuation can post its UI
			// changes back to it.
			SynchronizationContext uiContext = SynchronizationContext.Current;

			chatsTask = panelObserver.Session.QueryAvailableChatsAsync(Chat.Type.Private);
			chatsTask.ContinueWith((chats) => {
				// Only the latest query is applied; a result from an older call, since replaced in
				// chatsTask, is ignored.
				if (chats == chatsTask && !chats.IsFaulted) {
					List<PrivateChatsItem> chatsList = new List<PrivateChatsItem>();
					var pushSettings = TinyIoC.TinyIoCContainer.Current.Resolve<PushNotificationsSettings>();
					foreach (Chat channel in chats.Result) {
						if (channel.ChatType == Chat.Type.Private) {
							// Subscribers are queried for each chat in turn, and chats whose only
							// subscriber is the current user are skipped.
							var subscribers = channel.QuerySubscribers();
							var otherSubscribers = subscribers.Where(q => {
								return q != panelObserver.Session.User;
							});

							if (otherSubscribers != null && otherSubscribers.Count() > 0) {
								int numMissedMessages = 0;
								var newMessages = pushSettings.NewMessages;
								// The missed count comes from the push-settings entry keyed by the
								// chat ID and stays 0 when there is no such entry.
								if (newMessages.Where(q => {
									return q.Key == channel.ID;
								}).Count() > 0) {
									numMissedMessages = pushSettings.NewMessages.First(q => {
										return q.Key == channel.ID;
									}) .Value;
								}
								// The first subscriber other than the current user stands for the
								// chat. Its time label is computed now, so it changes only on the
								// next reload.
								PrivateChatsItem chatsItem = new PrivateChatsItem(channel, otherSubscribers.First(), numMissedMessages, PrivateChatsItem.GetTime(Activity, channel.DateTime));
								chatsList.Add(chatsItem);
							}
						}
					}

					// Newest first by the chat's DateTime.
					chatsList = chatsList.OrderByDescending(x => x.Chat.DateTime).ToList<PrivateChatsItem>();
					uiContext.Post((obj) =>
					{
						// OnDestroy nulls the adapter, so a result that arrives after the panel is
						// destroyed is dropped.
						if (this.privateChatsAdapter != null) {
							this.privateChatsAdapter.SetList(chatsList);
							HideProgressBar();
						}
					}, null);
				} else if (chats == chatsTask) {
					uiContext.Post((obj) =>
					{
						// A failed query hides the progress bar; a lost connection also gets its dialog.
						if (this.privateChatsAdapter != null) {
							HideProgressBar();
							if (chats.IsFaulted && chats.Exception.InnerException is global::Brabebex.Connector.Client.Model.RestApiException) {
								Brabebex.Shared.Utils.ShowNoConnectionDialog(Activity);
							}
						}
					}, null);
				}
			});
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) {
            base.OnCreateView(inflater, container, savedInstanceState);
            var activity = this.Activity;

            View view = inflater.Inflate(Resource.Layout.PrivateChats, container, false);
            PrepareCommonButtons(view);
            PreparePanel(Id);

            rootView = view.FindViewById<ViewGroup>(Resource.Id.PrivateChatsRootView);

            // set main title click
            LinearLayout mainTitle = view.FindViewById<LinearLayout>(Resource.Id.PrivateChatsMenuLayout);
            mainTitle.Click += (sender, args) => {
                panelObserver.ToggleSlidingMenu();
            };

            this.privateChatsList = view.FindViewById<ListView>(Resource.Id.PrivateChatsListView);
            // The adapter gets the ListView so its avatar worker can find visible rows with
            // GetChildAt.
            privateChatsAdapter = new PrivateChatsAdapter(activity, privateChatsList);
            this.privateChatsList.Adapter = privateChatsAdapter;
            privateChatsList.ItemClick += (sender, args) => {
                var chatItem = (PrivateChatsItem)privateChatsAdapter.GetItem(args.Position);
                // The no-chats row has no item, so clicking it does nothing.
                if (chatItem != null) {
                    panelObserver.SwitchToPanel(PanelId.PrivateChatPanel, new ControllerAdapter(chatItem.Chat, chatItem.User));
                }
            };

            this.progress = view.FindViewById<ProgressBar>(Resource.Id.PrivateChatsProgressBar);
            return view;
        }

        public override void OnDestroy() {
            base.OnDestroy();

            if (privateChatsAdapter != null) {
                // The bitmaps of containers still in lru are recycled explicitly before the
                // references are dropped.
                foreach (var container in privateChatsAdapter.lru) {
                    var target = container.Target;
                    if (target != null) {
                        target.Recycle();
                    }
                }
            }

            // With the adapter and task nulled, query results still pending fail their null check
            // and are dropped.
            privateChatsAdapter = null;
            privateChatsList = null;
            chatsTask = null;
            Brabebex.Shared.Utils.UnbindDrawables(rootView);
            rootView = null;
            System.GC.Collect();
        }
    }
}
