/*
 * Shows chat channels in two tabs, available and locked, and lets the user open a channel's
 * stream. The panel fetches each tab's list asynchronously from panelObserver.Session and shows a
 * progress bar while waiting. It then stores the result in the nested ChannelsAdapter and scrolls
 * to the current channel. A tab's list is fetched again only when it is missing or a refresh is
 * forced. The latest query for each tab is kept in a field, so answers from an older query, or
 * ones arriving after OnDestroy, are dropped. The adapter picks the list by its Filter and draws
 * each row with name, user count, new marker and distance.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Content;

using Com.Brabebex.Push;
using Com.Brabebex.Shared;

using TinyIoC;
using Brabebex.Connector;
using Brabebex.Services;
using System.Threading.Tasks;

namespace Com.Brabebex.Gui.Panels {

/// <summary>
/// Handles clicks on the invite button and touches on the two filter buttons. OnCreateView must run
/// before any update method, because those use the views and adapter it creates; after OnDestroy
/// these are null.
/// </summary>
public class ChannelsPanel : Panel, View.IOnClickListener, View.IOnTouchListener
{
    public enum ChannelsFilter // indeksy dla filtrów
    {
        AvailableChannels = 0,
        LockedChannels = 1
    };

    private ChannelsAdapter channelsAdapter;
    private ListView channelsList;
    private ProgressBar progress;
    private ViewGroup rootView;

    /// <summary>
    /// The green is a packed ARGB value, negative because the alpha byte is 0xFF, so the colour is
    /// opaque.
    /// </summary>
    private static Color BlackColor = Color.Black;
    private static Color GreenColor = new Color(-16737895);

    private Button filterAvailableButton;
    private Button filterLockedButton;
    private Button currentFilter;

    /// <summary>
    /// Set by OnPause and cleared by OnResume; while it is true, updates leave the new-channel
    /// notifications in place.
    /// </summary>
    private bool isPaused;

    /// <summary>
    /// Each continuation compares its own task with these fields. Starting a new query, or clearing
    /// the fields in OnDestroy, therefore makes older continuations stop.
    /// </summary>
    private Task<IEnumerable<Chat>> queryAvailableChatsTask;
    private Task<IEnumerable<Chat>> queryLockedChatsTask;

    public ChannelsPanel()
        : base()
    {
    }

    public override PanelId Id
    {
        get
        {
            return PanelId.ChannelsPanel;
        }
    }

    private void ShowProgressBar()
    {
        progress.Visibility = ViewStates.Visible;
        // Invisible rather than Gone, so the list keeps its layout space while loading.
        channelsList.Visibility = ViewStates.Invisible;
    }

    private void HideProgressBar()
    {
        progress.Visibility = ViewStates.Gone;
        channelsList.Visibility = ViewStates.Visible;
    }

    public override void UpdateMissedNotifications(int missedNotifications)
    {
        base.UpdateMissedNotifications(missedNotifications);
        // A change in missed notifications forces the selected tab to be refetched and the other
        // tab's list to be dropped.
        UpdatePanelContinue(true);
    }

    public override void UpdatePanel()
    {
        // A plain update fetches the selected tab only if its list is not loaded yet.
        UpdatePanelContinue(false);
    }

    /// <summary>
    /// Example: with the locked tab selected and force true, locked channels are queried and the
    /// available list is set to null. Switching to the available tab later finds it null and
    /// fetches it. Only the selected tab's query runs here.
    /// </summary>
    public void UpdatePanelContinue(bool force)
    {
        if (channelsAdapter.Filter == ChannelsFilter.AvailableChannels)
        {
            if (force || channelsAdapter.AvailableChannelsList == null)
            {
                UpdateAvailableChannels();
            }
            // A forced refresh drops the other tab's list too, so that picking that tab fetches it anew.
            if (force)
            {
                channelsAdapter.LockedChannelsList = null;
            }
        }
        if (channelsAdapter.Filter == ChannelsFilter.LockedChannels)
        {
            if (force || channelsAdapter.LockedChannelsList == null)
            {
                UpdateLockedChannels();
            }
            if (force)
            {
                channelsAdapter.AvailableChannelsList = null;
            }
        }

        // While the panel is not paused, any pending new-channel count is reset and notifications
        // of type NewGeoChannelNotification are cleared.
        if (!isPaused)
        {
            var settings = TinyIoCContainer.Current.Resolve<PushNotificationsSettings>();

            if (settings.MissedNewChannels > 0)
            {
                settings.ClearNewChannels();
                GCMIntentService.ClearNotifications(Activity.ApplicationContext, NotificationType.NewGeoChannelNotification);
            }
        }
    }

    override public void OnResume()
    {
        base.OnResume();
        isPaused = false;
    }

    override public void OnPause()
    {
        base.OnPause();
        isPaused = true;
    }

    private void UpdateAvailableChannels()
    {
        ShowProgressBar();
        // FromCurrentSynchronizationContext throws when the calling thread has no synchronization
        // context, so this must be called on the UI thread. The captured scheduler brings the
        // final continuation back there.
        var uiContext = TaskScheduler.FromCurrentSynchronizationContext();
        // The available list is built from two queries in sequence: public chats first, then
        // geo-enabled chats appended to them.
        queryAvailableChatsTask = panelObserver.Session.QueryAvailableChatsAsync(Chat.Type.Public);
        // This continuation has no scheduler argument, so it runs on the default scheduler rather
        // than the UI thread; that is why its other branch uses RunOnUiThread.
        queryAvailableChatsTask.ContinueWith(
            publicChats =>
            {
                // The field is compared before it is reassigned below; after that it refers to the
                // geo query, which the inner continuation checks.
                if (publicChats == queryAvailableChatsTask && !publicChats.IsFaulted)
                {
                    List<Chat> availableChannelsList = publicChats.Result.ToList();
                    queryAvailableChatsTask = panelObserver.Session.QueryAvailableChatsAsync(Chat.Type.GeoEnabled);
                    queryAvailableChatsTask.ContinueWith(
                        geoChats =>
                        {
                            // A superseded answer, or one after OnDestroy, is dropped whole.
                            if (geoChats != queryAvailableChatsTask)
                            {
                                return;
                            }
                            // If the geo query failed, the public chats alone are shown. If the
                            // public query failed or was replaced, the geo query never starts.
                            if (!geoChats.IsFaulted)
                            {
                                availableChannelsList.AddRange(geoChats.Result);
                            }
                            channelsAdapter.AvailableChannelsList = availableChannelsList;

                            // Scrolls to the current channel, if present, by its index in the
                            // combined list, using == to match.
                            for (int i = 0; i < availableChannelsList.Count(); i++)
                            {
                                if (availableChannelsList[i] == panelObserver.CurrentChannel)
                                {
                                    channelsList.SetSelection(i);
                                    break;
                                }
                            }

                            HideProgressBar();
                        },
                        uiContext);
                }
                else
                {
                    // Taken both when the public query failed and when a newer query replaced it;
                    // in both cases only the progress bar is hidden.
                    Activity.RunOnUiThread(() =>
                    {
                        // channelsAdapter is null after OnDestroy, so a late answer does nothing
                        // then.
                        if (channelsAdapter == null)
                        {
                            return;
                        }
                        HideProgressBar();
                    });
                }
            });
    }

    private void UpdateLockedChannels()
    {
        ShowProgressBar();
        var uiContext = TaskScheduler.FromCurrentSynchronizationContext();
        // Locked channels come from a single GeoDisabled query, and its continuation runs on the
        // UI thread through uiContext.
        queryLockedChatsTask = panelObserver.Session.QueryAvailableChatsAsync(Chat.Type.GeoDisabled);
        queryLockedChatsTask.ContinueWith(
            geoChats =>
            {
                // A superseded query, or one after OnDestroy, touches nothing; a failed one keeps
                // the previous locked list, but the progress bar is hidden.
                if (geoChats != queryLockedChatsTask)
                {
                    return;
                }
                if (!geoChats.IsFaulted)
                {
                    List<Chat> lockedChannelsList = geoChats.Result.ToList();
                    channelsAdapter.LockedChannelsList = lockedChannelsList;

                    // Same selection step as for available channels, on the locked list.
                    for (int i = 0; i < lockedChannelsList.Count(); i++)
                    {
                        if (lockedChannelsList[i] == panelObserver.CurrentChannel)
                        {
                            channelsList.SetSelection(i);
                            break;
                        }
                    }
                }

                HideProgressBar();
            },
            uiContext);
    }

    public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
    {
        base.OnCreateView(inflater, container, savedInstanceState);

        Activity activity = Activity;
        // Inflated without attaching to container; the view is returned for the caller to attach.
        View view = inflater.Inflate(Resource.Layout.Channels, container, false);
        PrepareCommonButtons(view);
        PreparePanel(Id);

        rootView = view.FindViewById<ViewGroup>(Resource.Id.CommonRootView);

        Button inviteButton = view.FindViewById<Button>(Resource.Id.ChannelsInviteFriendButton);
        inviteButton.SetOnClickListener(this);

        LinearLayout menuButton = view.FindViewById<LinearLayout>(Resource.Id.ChannelsMenuLayout);
        menuButton.Click += (sender, args) =>
        {
            panelObserver.ToggleSlidingMenu();
        };

        // buttons for filters
        filterAvailableButton = view.FindViewById<Button>(Resource.Id.ChannelsAvailableButton);
        filterAvailableButton.SetOnTouchListener(this);
        filterLockedButton = view.FindViewById<Button>(Resource.Id.ChannelsLockedButton);
        filterLockedButton.SetOnTouchListener(this);

        channelsList = view.FindViewById<ListView>(Resource.Id.ChannelsListView);
        channelsAdapter = new ChannelsAdapter(Activity, panelObserver);
        channelsList.Adapter = channelsAdapter;
        channelsList.ItemClick += (sender, args) =>
        {
            // Locked channels cannot be opened; tapping one shows an alert instead.
            if (channelsAdapter.Filter == ChannelsFilter.LockedChannels)
            {
                Utils.ShowDialog(activity, Resource.String.AlertDialogChannelIsLockedTitle, Resource.String.AlertDialogChannelIsLockedMessage);
                return;
            }

            Chat channel = channelsAdapter.GetChannel(args.Position);
            // Opening another channel passes a new ControllerAdapter for it, while tapping the
            // current channel switches to the stream with null.
            if (channel != panelObserver.CurrentChannel)
            {
                panelObserver.SwitchToPanel(PanelId.StreamPanel, new ControllerAdapter(channel));
            }
            else
            {
                panelObserver.SwitchToPanel(PanelId.StreamPanel, null);
            }
        };

        progress = view.FindViewById<ProgressBar>(Resource.Id.ChannelsProgressBar);

        // Selects the available tab at start; currentFilter is still null here, so FilterSelected
        // does not return early.
        FilterSelected(filterAvailableButton);

        return view;
    }

    // obsługa zdarzeń dla filtrów
    public bool OnTouch(View v, MotionEvent e)
    {
        MotionEventActions action = e.Action;

        // Only ACTION_DOWN is handled. It plays the click sound, switches the filter, updates at
        // once and returns true so the touch is consumed; other actions return false.
        if (action == MotionEventActions.Down) // ACTION_DOWN
        {
            v.PlaySoundEffect(SoundEffects.Click);
            FilterSelected(v);
            UpdatePanel();
            return true;
        }
        return false;
    }

    private void FilterSelected(View filterButton)
    {
        // Tapping the already selected tab returns here, so the adapter is not notified again.
        // UpdatePanel still runs from OnTouch, but it fetches only if that tab's list is null.
        if (filterButton == currentFilter)
            return;

        filterAvailableButton.Selected = false;
        filterLockedButton.Selected = false;

        // Any button other than filterAvailableButton selects the locked filter.
        if (filterButton == filterAvailableButton)
            channelsAdapter.Filter = ChannelsFilter.AvailableChannels;
        else
            channelsAdapter.Filter = ChannelsFilter.LockedChannels;

        if (currentFilter != null)
            currentFilter.Selected = false;
        currentFilter = (Button)filterButton;
        currentFilter.Selected = true;
    }

    public override void OnDestroy()
    {
        base.OnDestroy();

        // Unbinds drawables from the root view. The task fields and views are then nulled, so
        // pending continuations see a mismatch and return.
        Utils.UnbindDrawables(rootView);
        rootView = null;

        queryAvailableChatsTask = null;
        queryLockedChatsTask = null;
        channelsList = null;
        channelsAdapter = null;

        GC.Collect();
    }

    void View.IOnClickListener.OnClick(View v)
    {
        if (v.Id == Resource.Id.ChannelsInviteFriendButton)
        {
            panelObserver.SwitchToPanel(PanelId.InvitePanel, null);
        }
    }

    /// <summary>
    /// Holds both tab lists and serves the one chosen by Filter. Every setter calls
    /// NotifyDataSetChanged so the list view redraws, and a null list means not loaded, giving
    /// Count 0.
    /// </summary>
    internal class ChannelsAdapter : BaseAdapter
    {
        List<Chat> availableChannelsList;
        List<Chat> lockedChannelsList;

        private readonly Activity context;
        private readonly IPanelObserver panelObserver;
        private ChannelsFilter filter = ChannelsFilter.AvailableChannels;
        private readonly string distanceFormat;
        private readonly string distanceKmFormat;

        public ChannelsAdapter(Activity context, IPanelObserver panelObserver)
            : base()
        {
            this.context = context;
            this.panelObserver = panelObserver;
            distanceFormat = context.GetString(Resource.String.ChannelsDistanceText);
            distanceKmFormat = context.GetString(Resource.String.ChannelsDistanceKmText);
        }

        public List<Chat> AvailableChannelsList
        {
            get
            {
                return availableChannelsList;
            }
            set
            {
                availableChannelsList = value;
                NotifyDataSetChanged();
            }
        }

        public List<Chat> LockedChannelsList
        {
            get
            {
                return lockedChannelsList;
            }
            set
            {
                lockedChannelsList = value;
                NotifyDataSetChanged();
            }
        }

        public ChannelsFilter Filter
        {
            get
            {
                return filter;
            }
            set
            {
                filter = value;
                NotifyDataSetChanged();
            }
        }

        public Chat GetChannel(int position)
        {
            // Indexes the current filter's list directly, so it relies on that list being loaded,
            // which holds for positions below a nonzero Count.
            if (filter == ChannelsFilter.AvailableChannels)
            {
                return availableChannelsList[position];
            }
            else
            {
                return lockedChannelsList[position];
            }
        }

        public override long GetItemId(int position)
        {
            // The position doubles as the item ID, so IDs change when the list changes.
            return position;
        }

        public override int Count
        {
            get
            {
                var count = 0;
                if (filter == ChannelsFilter.AvailableChannels)
                {
                    if (availableChannelsList != null)
                    {
                        count = availableChannelsList.Count;
                    }
                }
                else if (lockedChannelsList != null)
                {
                    count = lockedChannelsList.Count;
                }
                return count;
            }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            // Returns the position converted to a Java object, not the Chat; GetChannel is used to
            // get the channel itself.
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View v = convertView;
            // Reuses the recycled row when the list view supplies one; otherwise it inflates a new
            // row with no parent.
            if (v == null)
            {
                v = context.LayoutInflater.Inflate(Resource.Layout.ChannelsListItem, null);
            }

            ImageView geoIcon = v.FindViewById<ImageView>(Resource.Id.ChannelItemGlobeIcon);
            ImageView distanceIcon = v.FindViewById<ImageView>(Resource.Id.ChannelItemDistIcon);
            TextView distTextView = v.FindViewById<TextView>(Resource.Id.ChannelItemDistText);
            ImageView newChatIcon = v.FindViewById<ImageView>(Resource.Id.ChannelItemNotVisited);

            Chat channel = GetChannel(position);

            TextView nameTextView = v.FindViewById<TextView>(Resource.Id.ChannelItemChannelName);
            nameTextView.Text = channel.Name;

            TextView userCountTextView = v.FindViewById<TextView>(Resource.Id.ChannelItemUsersCount);
            userCountTextView.Text = channel.UsersCount.ToString();

            // dodanie ikonki dla nowego czatu
            if (filter == ChannelsFilter.AvailableChannels && channel.ChatType != Chat.Type.Public && !channel.Visited)
            {
                newChatIcon.Visibility = ViewStates.Visible;
            }
            else
            {
                newChatIcon.Visibility = ViewStates.Gone;
            }

            // The current channel's texts are green. Every other row is set back to black, which
            // matters because rows are reused.
            if (channel == panelObserver.CurrentChannel)
            {
                nameTextView.SetTextColor(GreenColor);
                userCountTextView.SetTextColor(GreenColor);
                distTextView.SetTextColor(GreenColor);
            }
            else
            {
                nameTextView.SetTextColor(BlackColor);
                userCountTextView.SetTextColor(BlackColor);
                distTextView.SetTextColor(BlackColor);
            }

            // Public channels show the globe icon and hide the distance; other types show the
            // distance icon and text.
            if (channel.ChatType == Chat.Type.Public)
            {
                distanceIcon.Visibility = ViewStates.Gone;
                distTextView.Visibility = ViewStates.Gone;
                geoIcon.Visibility = ViewStates.Visible;
            }
            else
            {
                distanceIcon.Visibility = ViewStates.Visible;
                geoIcon.Visibility = ViewStates.Gone;
                distTextView.Visibility = ViewStates.Visible;
                // Distances under 1000 m use the metre format; others use the km format with
                // integer division. For example, 850.9 m shows 850, while 2500.7 m becomes 2500
                // and then 2 km. A null distance shows a dash.
                if (channel.DistanceInMeters != null)
                {
                    if (channel.DistanceInMeters < 1000.0 && channel.DistanceInMeters != null)
                        distTextView.Text = String.Format(distanceFormat, (int)channel.DistanceInMeters);
                    else
                        distTextView.Text = String.Format(distanceKmFormat, (int)channel.DistanceInMeters / 1000);
                }
                else
                    distTextView.Text = "-";
            }

            return v;
        }
    };
}

}
