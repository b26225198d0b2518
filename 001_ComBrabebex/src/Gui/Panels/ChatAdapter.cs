/*
 * Binds a list of chat messages ("bits") to rows, drawing each on the current user's side or the
 * other side by comparing the bit's user with the user given to the constructor. Replacing or
 * adding bits rebuilds the ChatItem wrappers, reruns the stroke pass so the headers between
 * messages stay consistent, and notifies the list. One playing position marks which row shows the
 * pause icon. Callers can change that position without a full rebind and patch a single row
 * through UpdateChatItem.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;

using Brabebex.Connector;

namespace Com.Brabebex.Gui.Panels {
    class ChatAdapter : BaseAdapter {

        private Context context;
        private List<ChatItem> chatItems;
        private string[] strokeArray;
        private User currentUser;
        private LayoutInflater inflater;
        /// <summary>
        /// Loaded in the order of ChatItem.UserBitmapsId, so a ChatItem's BitmapIndex selects its
        /// drawable directly.
        /// </summary>
        private List<Drawable> userBitmaps = new List<Drawable>();
        /// <summary>
        /// -1 means no row is playing; any other value is a row position that GetView compares
        /// against.
        /// </summary>
        private int playingPosition = -1;
        private Drawable playButtonDrawable;
        private Drawable pauseButtonDrawable;

        public ChatAdapter(Context context, User currentUser) {
            this.chatItems = new List<ChatItem>();
            this.context = context;
            this.currentUser = currentUser;
            this.inflater = LayoutInflater.From(context);
            this.strokeArray = context.Resources.GetStringArray(Resource.Array.PrivateChatStrokes);

            for (int i = 0; i < ChatItem.UserBitmapsId.Count(); ++i) {
                this.userBitmaps.Add(context.Resources.GetDrawable(ChatItem.UserBitmapsId[i]));
            }

            this.playButtonDrawable = context.Resources.GetDrawable(Resource.Drawable.PrivateChatPlay);
            this.pauseButtonDrawable = context.Resources.GetDrawable(Resource.Drawable.PrivateChatPause);
        }

        public List<Bit> Bits {
            // A null list just empties the adapter; either way the strokes are recomputed from the
            // first item before the list is notified.
            set {
                chatItems.Clear();
                if (value != null) {
                    foreach (var bit in value) {
                        ChatItem chatItem = new ChatItem(bit, bit.User == currentUser);
                        chatItems.Add(chatItem);
                    }
                }
                RefreshStrokes();
                NotifyDataSetChanged();
            }
        }

        /// <summary>
        /// With update false only the stored position changes, which lets the caller redraw one
        /// visible row through UpdateChatItem instead of rebinding every row.
        /// </summary>
        public void SetPlayingPosition(int position, bool update) {
            playingPosition = position;
            if (update) {
                NotifyDataSetChanged();
            }
        }

        public int PlayingPosition {
            get { return playingPosition; }
        }

        public Bit GetBit(int position) {
            return chatItems[position].Bit;
        }

        public void Add(Bit bit) {
            // A new item's header depends on the one before it, so the stroke pass runs over the
            // whole list again after the append.
            var chatItem = new ChatItem(bit, bit.User == currentUser);
            chatItems.Add(chatItem);
            RefreshStrokes();
            NotifyDataSetChanged();
        }

        public List<ChatItem> ChatItems {
            get { return this.chatItems; }
        }

        /// <summary>
        /// Returns the position itself, not the chat item; callers reach the data through GetBit or
        /// ChatItems.
        /// </summary>
        public override Java.Lang.Object GetItem(int position) {
            return position;
        }

        public override long GetItemId(int position) {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent) {
            // Rows are recycled, so every branch below sets the header visibility and both sides'
            // images, clearing whatever the previous item left there.
            var chatItem = chatItems[position];
            ViewHolder holder;

            View view = convertView;
            if (view == null) {
                view = inflater.Inflate(Resource.Layout.PrivateChatListItem, null);
                holder = new ViewHolder();
                holder.timeAgoLayout = view.FindViewById<ViewGroup>(Resource.Id.PrivateChatItemTimeAgoLayout);
                holder.timeAgoText = view.FindViewById<TextView>(Resource.Id.PrivateChatItemTimeAgoText);
                holder.curBitImage = view.FindViewById<ImageView>(Resource.Id.PrivateChatItemCurBitImage);
                holder.curPlayImage = view.FindViewById<ImageView>(Resource.Id.PrivateChatItemCurPlayImage);
                holder.oppBitImage = view.FindViewById<ImageView>(Resource.Id.PrivateChatItemOppBitImage);
                holder.oppPlayImage = view.FindViewById<ImageView>(Resource.Id.PrivateChatItemOppPlayImage);
                view.Tag = holder;
            } else {
                holder = (ViewHolder)view.Tag;
            }

            if (chatItem.StrokeIsVisible) {
                holder.timeAgoLayout.Visibility = ViewStates.Visible;
                switch (chatItem.StrokeType) {
                    case StrokeType.Date:
                        // Date strokes show the bit's day, for example "Tue 5 Mar" in an English
                        // culture.
                        holder.timeAgoText.Text = chatItem.BitTime.ToString("ddd d MMM");
                        break;
                    default:
                        // Other stroke types index the PrivateChatStrokes string array by their
                        // numeric enum value, so the array's order has to follow the enum's.
                        holder.timeAgoText.Text = strokeArray[(Int16)chatItem.StrokeType];
                        break;
                }
            } else {
                holder.timeAgoLayout.Visibility = ViewStates.Gone;
            }

            if (chatItem.IsCurrentUser) {
                holder.curBitImage.SetImageDrawable(this.userBitmaps[chatItem.BitmapIndex]);
                holder.oppBitImage.SetImageDrawable(null);

                if (position == playingPosition) {
                    holder.curPlayImage.SetImageDrawable(this.pauseButtonDrawable);
                } else {
                    holder.curPlayImage.SetImageDrawable(this.playButtonDrawable);
                }

                // The opposite side's play image is cleared so that a recycled row that last
                // showed the other user's bit keeps no stale icon.
                holder.oppPlayImage.SetImageBitmap(null);
            } else {
                holder.oppBitImage.SetImageDrawable(this.userBitmaps[chatItem.BitmapIndex]);
                holder.curBitImage.SetImageDrawable(null);

                if (position == playingPosition) {
                    holder.oppPlayImage.SetImageDrawable(this.pauseButtonDrawable);
                } else {
                    holder.oppPlayImage.SetImageDrawable(this.playButtonDrawable);
                }

                holder.curPlayImage.SetImageBitmap(null);
            }

            return view;
        }

        /// <summary>
        /// One row per ChatItem, and each ChatItem wraps one bit.
        /// </summary>
        public override int Count {
            get { return chatItems.Count; }
        }

        /// <summary>
        /// Each item is refreshed with the previous item's already-updated stroke type and its time,
        /// so the pass has to run front to back; the first item gets Null.
        /// </summary>
        private void RefreshStrokes() {
            for (int i = 0; i < chatItems.Count; ++i) {
                chatItems[i].RefreshStroke((i > 0) ? chatItems[i - 1].StrokeType : StrokeType.Null, (i > 0) ? chatItems[i - 1].BitTime : DateTime.MinValue);
            }
        }

        public override bool IsEnabled(int position) {
            return true;
        }

        /// <summary>
        /// Changes only the play/pause icon of a row view that GetView produced, since its Tag must
        /// hold the ViewHolder. A position of -1 (nothing playing) or a null view is ignored.
        /// </summary>
        public void UpdateChatItem(int position, View view, bool playing) {
            if (position == -1 || view == null) {
                return;
            }

            var chatItem = chatItems[position];
            var holder = (ViewHolder)view.Tag;
            if (chatItem.IsCurrentUser) {
                if (playing) {
                    holder.curPlayImage.SetImageDrawable(this.pauseButtonDrawable);
                } else {
                    holder.curPlayImage.SetImageDrawable(this.playButtonDrawable);
                }
            } else {
                if (playing) {
                    holder.oppPlayImage.SetImageDrawable(this.pauseButtonDrawable);
                } else {
                    holder.oppPlayImage.SetImageDrawable(this.playButtonDrawable);
                }
            }
        }
    }
}
