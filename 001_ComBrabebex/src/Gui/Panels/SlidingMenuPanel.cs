/*
 * Shows the sliding menu as a list of five fixed rows, each opening one panel. The inner adapter
 * tracks which row is highlighted and the missed counts per panel, and draws badges and event
 * icons from them. A row tap is forwarded to the observer taken from MainActivity, which is the
 * PanelsController. The first OnResume tells that controller to finish its setup.
 * UpdateMissedNotifications stores incoming counts, tints the menu background by their sum and
 * hands them to the adapter once it exists.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Graphics.Drawables;
using Android.Support.V4.App;
using System.Collections.Generic;
using Com.Brabebex.Shared;
using Android.Graphics;
using Android.Support.V4.View;
using Brabebex.Connector.Client.Model;

namespace Com.Brabebex.Gui.Panels {
    public class SlidingMenuPanel : ListFragment {

        /// <summary>
        /// One menu row: its text, its normal, selected and event icons, and the panel it opens;
        /// iconEvRes stays -1 when no event icon is given.
        /// </summary>
        internal class SlidingMenuItem : Java.Lang.Object {
            public int nameRes;
            public int iconRes;
            public int iconSelRes;
            public int iconEvRes;
            public PanelId panelId; 

            public SlidingMenuItem(int nameRes, int iconRes, int iconSelRes, PanelId panelId, int iconEvRes = -1) {
                this.nameRes = nameRes;
                this.iconRes = iconRes;
                this.iconSelRes = iconSelRes;
                this.iconEvRes = iconEvRes;
                this.panelId = panelId;
            }
        }

        internal class SlidingMenuAdapter : BaseAdapter<SlidingMenuItem> {
            
            private readonly Context context;

            /// <summary>
            /// Index of the highlighted row, or -1 when the current panel has no row.
            /// </summary>
            private int selectedPosition;

            public int SelectedPosition {
                get {
                    return selectedPosition;
                }
                set {
                    selectedPosition = value;
                    NotifyDataSetChanged();
                }
            }

            /// <summary>
            /// With no row selected, this reports StreamPanel.
            /// </summary>
            public PanelId GetSelectedPanelId() {
                if (selectedPosition != -1) {
                    return items[selectedPosition].panelId;
                }
                return PanelId.StreamPanel;
            }

            /// <summary>
            /// Searches the five rows in order and redraws only when the selection moves. Panels
            /// without a row, such as LoginPanel or PrivateChatPanel, set -1 and always redraw.
            /// </summary>
            public void SetSelectedPosition(PanelId panelId) {
                for (int i = 0; i < items.Length; i++) {
                    if (items[i].panelId == panelId) {
                        if (selectedPosition != i) {
                            selectedPosition = i;
                            NotifyDataSetChanged();
                        }
                        return;
                    }
                }
                selectedPosition = -1;
                NotifyDataSetChanged();
            }

            public override SlidingMenuItem this[int position] {
                get {
                    return items[position];
                }
            }

            private Dictionary<PanelId, int> missedNotifications = new Dictionary<PanelId, int>();

            /// <summary>
            /// Array order is the list position that selectedPosition refers to. Only the Channels
            /// and PrivateChats rows have event icons, matching the two keys PanelsController puts
            /// into the counts.
            /// </summary>
            readonly SlidingMenuItem[] items = new SlidingMenuItem[] {
                new SlidingMenuItem(Resource.String.SlidingMenuCurrentChanelText, Resource.Drawable.SlidingMenuCurrentChanel, Resource.Drawable.SlidingMenuCurrentChanelSelected, PanelId.StreamPanel),
                new SlidingMenuItem(Resource.String.SlidingMenuChannelsText, Resource.Drawable.SlidingMenuChannels, Resource.Drawable.SlidingMenuChannelsSelected, PanelId.ChannelsPanel, Resource.Drawable.SlidingMenuChannelsEvents),
                new SlidingMenuItem(Resource.String.SlidingMenuPrivateChatsText, Resource.Drawable.SlidingMenuPrivateChats, Resource.Drawable.SlidingMenuPrivateChatsSelected, PanelId.PrivateChatsPanel, Resource.Drawable.SlidingMenuPrivateChatsEvent), 
                new SlidingMenuItem(Resource.String.SlidingMenuMyProfileText, Resource.Drawable.SlidingMenuMyProfile, Resource.Drawable.SlidingMenuMyProfileSelected, PanelId.ProfilePanel), 
                new SlidingMenuItem(Resource.String.SlidingMenuSettingsText, Resource.Drawable.SlidingMenuSettings, Resource.Drawable.SlidingMenuSettingsSelected, PanelId.SettingsPanel), 
            };
                

            public SlidingMenuAdapter(Context context) {
                this.context = context;
            }

            #region implemented abstract members of BaseAdapter


            public override int Count {
                get {
                    return items.Length;
                }
            }

            public override Java.Lang.Object GetItem(int position) {
                return items[position];
            }

            public override long GetItemId(int position) {
                return position;
            }

            /// <summary>
            /// Reuses convertView when one is given. The selected row gets the selected color and
            /// icon. A row with a nonzero count shows the badge and, unless selected, the event
            /// icon and color. Example: Channels with count 2 and not selected shows badge 2 and
            /// its event icon. A zero count or a missing key hides the badge.
            /// </summary>
            public override View GetView(int position, View convertView, ViewGroup parent) {
                if (null == convertView) {
                    convertView = LayoutInflater.From(context)
                        .Inflate(Resource.Layout.SlidingMenuRow, null);
                }

                ImageView icon = (ImageView)convertView.FindViewById(Resource.Id.SlidingMenuRowIcon);
                TextView text = (TextView)convertView.FindViewById(Resource.Id.SlidingMenuRowTitle);
                TextView badge = (TextView)convertView.FindViewById(Resource.Id.SlidingMenuRowMissedBits);

                SlidingMenuItem item = this[position];

                text.SetText(item.nameRes);
 
                if (position == selectedPosition) {
                    text.SetTextColor(MenuSelTextColor);
                    icon.SetImageResource(item.iconSelRes);
                } else {
                    text.SetTextColor(MenuTextColor);
                    icon.SetImageResource(item.iconRes);
                }

                PanelId panelId = item.panelId;
                int missedCount;
                if (missedNotifications.TryGetValue(panelId, out missedCount)) {
                    if (missedCount == 0) {
                        badge.Visibility = ViewStates.Gone;
                    } else {
                        badge.Visibility = ViewStates.Visible;
                        badge.Text = missedCount.ToString();
                        if (position != selectedPosition) {
                            icon.SetImageResource(item.iconEvRes);
                            text.SetTextColor(MenuEvTextColor);
                        }
                    }
                } else {
                    badge.Visibility = ViewStates.Gone;
                }                    


                return convertView;
            }

            public void UpdateMissedBits(Dictionary<PanelId, int> missedNotifications) {
                // Keeps the caller's dictionary itself; later changes to it show on the next
                // redraw.
                this.missedNotifications = missedNotifications;
                NotifyDataSetChanged();
            }
            #endregion
        }

        /// <summary>
        /// Counts received so far; they are only stored while the adapter does not exist yet.
        /// </summary>
        private Dictionary<PanelId, int> missedNotifications = new Dictionary<PanelId, int>();

        private SlidingMenuAdapter adapter;

        private ViewGroup rootView;

        private ISlidingMenuPanelObserver slidingMenuPanelObserver;

        /// <summary>
        /// True until the first OnResume of this fragment instance.
        /// </summary>
        bool needCallback = true;

        private static Color MenuTextColor = Android.Graphics.Color.Argb(255, 0, 153, 153);
        private static Color MenuSelTextColor = new Color(-26317);
        private static Color MenuEvTextColor = new Color(-131072);

        public SlidingMenuPanel() {
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) {
            base.OnCreateView(inflater, container, savedInstanceState);
            View v = inflater.Inflate(Resource.Layout.SlidingMenu, null);
            rootView = v.FindViewById<ViewGroup>(Resource.Id.SlidingMenuRootView);

            return v;
        }

        public override void OnActivityCreated(Bundle savedInstanceState) {
            base.OnActivityCreated(savedInstanceState);

            // The host must be MainActivity; its observer is the PanelsController.
            slidingMenuPanelObserver = ((MainActivity)Activity).SlidingMenuPanelObserver;

            adapter = new SlidingMenuAdapter(Activity);
            ListAdapter = adapter;
            // Counts stored before the adapter existed are drawn now.
            var stored = missedNotifications;
            // Nulling the field first keeps the stored map from being compared with itself, so the
            // counts actually reach the new adapter.
            missedNotifications = null;
            UpdateMissedNotifications(stored);

            ListView.ItemClick += (object sender, AdapterView.ItemClickEventArgs args) => {
                SlidingMenuItem item = (SlidingMenuItem)(sender as ListView).GetItemAtPosition(args.Position);
                // Row taps go straight to the controller, which closes the menu and switches
                // panels.
                slidingMenuPanelObserver.SwitchToPanelFromSlidingMenu(item.panelId); 
            };
        }

        public override void OnResume() {
            base.OnResume();

            // Calls the controller's OnActivityCreated once, after the menu fragment is up; that
            // call subscribes to notification settings and handles a launch notification.
            if (needCallback) {
                needCallback = false;
                slidingMenuPanelObserver.OnActivityCreated();
            }
        }

        /// <summary>
        /// These members use the adapter created in OnActivityCreated, so they need that method to
        /// have run.
        /// </summary>
        public int SelectedPosition {
            get {
                return adapter.SelectedPosition;
            }
            set {
                adapter.SelectedPosition = value;
            }
        }

        public PanelId GetSelectedPanelId() {
            return adapter.GetSelectedPanelId();
        }

        public void SetSelectedPosition(PanelId panelId) {
            adapter.SetSelectedPosition(panelId);
        }

        public void UpdateMissedNotifications(Dictionary<PanelId, int> missedNotifications) {
            // If the counts are unchanged, the method returns early without redrawing.
            bool isUnchanged = Utils.DictionaryEquals(this.missedNotifications, missedNotifications);
            if (isUnchanged) {
                return;
            }
            this.missedNotifications = missedNotifications;
            // Example: PrivateChats 3 and Channels 0 sum to 3, so the root takes MenuEvTextColor;
            // when all counts are zero it takes MenuTextColor.
            int total = 0;
            foreach (var panelId in this.missedNotifications.Keys) {
                total += this.missedNotifications[panelId];
            }
            // Before the views and the adapter exist, the counts are only stored;
            // OnActivityCreated draws them later.
            if (rootView != null && adapter != null) {
                if (total == 0) {
                    rootView.SetBackgroundColor(MenuTextColor);
                } else {
                    rootView.SetBackgroundColor(MenuEvTextColor);
                }

                adapter.UpdateMissedBits(missedNotifications);
            }
        }

    } 
}
