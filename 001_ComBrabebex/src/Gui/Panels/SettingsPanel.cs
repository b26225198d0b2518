/*
 * Builds the settings screen as a Panel. It inflates the layout, reads ApplicationSettings from
 * the TinyIoC container, and wires each row to change one setting and commit it. Wi-Fi-only can be
 * toggled from both its check box and its row. Work-in-background and notifications open
 * BitsDialogFragment pickers whose results are written back and shown in status text. Logout runs
 * the session's LogoffAsync and continues on the UI scheduler. FetchNotificationsAsArray and
 * RefreshNotificationsText convert between the stored list and the dialog's bool array, and both
 * rely on option indexes matching enum values.
 */
namespace Com.Brabebex.Gui.Panels
{
    using global::Brabebex.Caching;
    using global::Brabebex.Connector.Client.Model;
    using global::Brabebex.Services;
    using Com.Facebook;
    using Com.Brabebex;
    using Com.Brabebex.Gui;
    using Android.App;
    using Android.Content;
    using Android.OS;
    using Android.Runtime;
    using Android.Util;
    using Android.Views;
    using Android.Widget;
    using System;
    using System.Collections.Generic;
    using System.Text;
    using System.Threading.Tasks;
    using TinyIoC;

    class SettingsPanel : Panel
    {
        /// <summary>
        /// Labels for the work-in-background dialog. A position in this array is cast straight to
        /// WorkInBackgroundStatus.
        /// </summary>
        private string[] workInBackgroundOptions;

        /// <summary>
        /// Labels for the notification choices. Its length sets the size of every bool array built
        /// below.
        /// </summary>
        private string[] notificationsStringArray;

        /// <summary>
        /// Index of the current work-in-background option, taken from the enum value. A value of -1
        /// opens the dialog with the first option preselected.
        /// </summary>
        private int workInBackgroundPos;

        /// <summary>
        /// Kept as a field so RefreshNotificationsText can update it after the notifications dialog
        /// is confirmed.
        /// </summary>
        private TextView notificationsStatusText;

        /// <summary>
        /// Mirrors the committed Wi-Fi-only value, so the CheckedChange handler can tell a direct
        /// tap from a change made in code.
        /// </summary>
        private bool wifiOnly;

        /// <summary>
        /// Kept as a field so UpdateLogoutButton can change its visibility after a logoff
        /// completes.
        /// </summary>
        private View logoutButton;

        /// <summary>
        /// Shown while logoff runs and dismissed by the continuation, whatever the outcome.
        /// </summary>
        private ProgressDialog progressDialog;

        public SettingsPanel()
            : base()
        {
        }

        public override PanelId Id
        {
            get
            {
                return PanelId.SettingsPanel;
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            View view = inflater.Inflate(Resource.Layout.Settings, container, false);

            PrepareCommonButtons(view);
            PreparePanel(this.Id);

            // Both arrays are read once per view creation, and the click handlers below capture
            // them.
            workInBackgroundOptions = this.Resources.GetStringArray(Resource.Array.WorkInBackgroundOptions);
            notificationsStringArray = this.Resources.GetStringArray(Resource.Array.NotificationsOptions);

            {
                View aboutButton = view.FindViewById<View>(Resource.Id.AboutLayout);

                aboutButton.Click += delegate(object sender, EventArgs args)
                {
                    Intent intent = new Intent();
                    intent.SetClass(this.Activity, typeof(AboutActivity));
                    StartActivity(intent);
                };
            }

            {
                View backButton = view.FindViewById<View>(Resource.Id.SettingsBackButton);

                backButton.Click += delegate(object sender, EventArgs args)
                {
                    panelObserver.Back();
                };
            }

            var context = this.Activity;

            var applicationSettings = TinyIoCContainer.Current.Resolve<ApplicationSettings>();
            // The enum value doubles as the index into WorkInBackgroundOptions.
            workInBackgroundPos = (int)applicationSettings.WorkInBackground;

            // Used both when reading and when rebuilding the notifications list. A confirm clears
            // the list and re-adds only values below this size, so any stored value at or above it
            // is dropped.
            int notificationArraySize = notificationsStringArray.Length;

            CheckBox wifiOnlyCheckBox = view.FindViewById<CheckBox>(Resource.Id.WiFiOnlyCheckbox);
            wifiOnlyCheckBox.Checked = applicationSettings.WiFiOnly;
            wifiOnly = applicationSettings.WiFiOnly;

            wifiOnlyCheckBox.CheckedChange += delegate(object sender, CheckBox.CheckedChangeEventArgs e)
            {
                // Tapping the Wi-Fi row sets wifiOnly first and then sets Checked, which raises
                // this event again. The comparison then finds them equal, so that path does not
                // commit a second time. Only a direct tap on the check box gets through.
                if (wifiOnly != wifiOnlyCheckBox.Checked)
                {
                    wifiOnly = wifiOnlyCheckBox.Checked;
                    applicationSettings.WiFiOnly = wifiOnly;
                    applicationSettings.Commit();
                }
            };

            // The row commits before it updates the check box, so the CheckedChange it triggers
            // finds nothing new to save.
            view.FindViewById<View>(Resource.Id.WiFiLayout).Click += (sender, args) =>
            {
                wifiOnly = !wifiOnly;
                applicationSettings.WiFiOnly = wifiOnly;
                applicationSettings.Commit();
                wifiOnlyCheckBox.Checked = wifiOnly;
            };

            TextView workInBackgroundStatusText = view.FindViewById<TextView>(Resource.Id.CurrentBackgroundStatus);
            // When the status is NotSelected, the text keeps whatever the layout defines, and the array
            // is not indexed.
            if (applicationSettings.WorkInBackground != WorkInBackgroundStatus.NotSelected)
            {
                workInBackgroundStatusText.Text = workInBackgroundOptions[workInBackgroundPos];
            }

            view.FindViewById<View>(Resource.Id.WorkInBackgroundLayout).Click += delegate(object sender, EventArgs args)
            {
                // The dialog opens with the stored position preselected, falling back to 0 when
                // the position is -1.
                BitsDialogFragment dialogFragment = BitsDialogFragment.NewInstance(
                    context,
                    DialogType.CheckboxDialogType,
                    Resource.String.SettingsWorkInBackgroundDlg,
                    workInBackgroundOptions,
                    workInBackgroundPos != -1 ? workInBackgroundPos : 0);
                dialogFragment.PositionSet += delegate(object dialogSender, int position)
                {
                    // The chosen position is cast straight to WorkInBackgroundStatus. The order of
                    // WorkInBackgroundOptions must therefore match the enum's numeric values.
                    applicationSettings.WorkInBackground = (WorkInBackgroundStatus)position;
                    applicationSettings.Commit();
                    // The field is updated so the next dialog opens on the new choice, and the
                    // label is read from the same index.
                    workInBackgroundPos = position;
                    workInBackgroundStatusText.Text = workInBackgroundOptions[workInBackgroundPos];
                };

                dialogFragment.Show(FragmentManager, "workInBackgroundDialog");
            };

            notificationsStatusText = view.FindViewById<TextView>(Resource.Id.CurrentNotificationsStatus);
            // For example, if Notifications holds values 0 and 2 and there are three labels, this
            // gives [true, false, true], and the text shows the first and third labels joined by
            // ", ".
            bool[] notifications = FetchNotificationsAsArray(applicationSettings.Notifications, notificationArraySize);
            RefreshNotificationsText(notifications);

            view.FindViewById<View>(Resource.Id.NotificationsLayout).Click += delegate(object sender, EventArgs args)
            {
                // The array is rebuilt from the stored settings on every open, so toggles left in
                // a cancelled dialog are discarded.
                notifications = FetchNotificationsAsArray(applicationSettings.Notifications, notificationArraySize);

                BitsDialogFragment dialogFragment = BitsDialogFragment.NewMultiChoiceInstance(
                    context,
                    Resource.String.SettingsNotificationDlg,
                    notificationsStringArray,
                    notifications,
                    Resource.String.SettingsNotificationDlgOk,
                    Resource.String.SettingsNotificationDlgCancel);
                dialogFragment.MultiChoiceConfirmed += delegate(object dialogSender)
                {
                    // The settings list is cleared and refilled in place. Index i of
                    // NotificationsOptions is taken to mean the NotificationsEnum value i.
                    var notificationsList = applicationSettings.Notifications;
                    notificationsList.Clear();
                    for (int i = 0; i < notificationArraySize; i++)
                    {
                        if (notifications[i])
                        {
                            notificationsList.Add((NotificationsEnum)i);
                        }
                    }

                    applicationSettings.Commit();
                    RefreshNotificationsText(notifications);
                };
                dialogFragment.MultiChoiceClicked += delegate(object dialogSender, int which, bool isChecked)
                {
                    // Each click writes into the captured array. Nothing is saved until
                    // MultiChoiceConfirmed runs.
                    notifications[which] = isChecked;
                };

                dialogFragment.Show(FragmentManager, "notificationsDialog");
            };

            view.FindViewById<LinearLayout>(Resource.Id.SupportLayout).Click += (sender, args) =>
            {
                // Opens an e-mail to the addresses in the resource array, with the settings
                // subject and no body.
                Shared.Utils.SendEmail(this.Activity, Resources.GetStringArray(Resource.Array.BrabebexEmailAddresses), Resources.GetString(Resource.String.SettingsSendEmailSubject), null);
            };

            // Captured here on the UI thread, so the logoff continuation runs there and can show
            // dialogs and change views.
            var uiContext = TaskScheduler.FromCurrentSynchronizationContext();
            logoutButton = view.FindViewById<LinearLayout>(Resource.Id.LogoutLayout);
            logoutButton.Click += delegate(object sender, EventArgs args)
            {
                var progressMessage = this.Activity.Resources.GetText(Resource.String.SettingsLoggingOutText);
                // Indeterminate and not cancelable, so the user cannot leave the dialog while
                // logoff is pending.
                this.progressDialog = ProgressDialog.Show(this.Activity, "", progressMessage, true, false);
                this.panelObserver.Session.LogoffAsync().ContinueWith(result =>
                {
                    // Dismissed first on every outcome: success, fault or cancellation.
                    progressDialog.Dismiss();

                    // The credentials are cleared only when the task neither faulted nor was
                    // cancelled.
                    if (!result.IsCanceled && (!result.IsFaulted))
                    {
                        var registrationSettings = TinyIoCContainer.Current.Resolve<EMailRegistrationSettings>();
                        registrationSettings.Password = string.Empty;
                        registrationSettings.Login = string.Empty;
                        registrationSettings.Commit();

                        // Visibility is recomputed from IsRegistered after the stored credentials
                        // are cleared.
                        UpdateLogoutButton();

                        Shared.Utils.ShowDialog(this.Activity, Resource.String.SettingsLogOutSuccessfulText);
                    }
                    else if (result.Exception != null && result.Exception.InnerException is RestApiException)
                    {
                        // A RestApiException wrapped as the inner exception is reported as no
                        // connection. Any other fault, or a cancellation, falls through to the
                        // generic failure message.
                        Shared.Utils.ShowNoConnectionDialog(this.Activity);
                    }
                    else
                    {
                        Shared.Utils.ShowDialog(this.Activity, Resource.String.SettingsLogOutFailedText);
                    }
                }, uiContext);
            };
            // Sets the initial visibility when the view is created, before any logoff.
            UpdateLogoutButton();

            // This layout opens LocationLogActivity through the hosting activity.
            view.FindViewById<LinearLayout>(Resource.Id.InvisibleButton).Click += delegate(object sender, EventArgs args)
            {
                Intent intent = new Intent();
                intent.SetClass(this.Activity, typeof(LocationLogActivity));
                this.Activity.StartActivity(intent);
            };

            return view;
        }

        /// <summary>
        /// Slot i is true when the list contains (NotificationsEnum)i. List values at or above size
        /// have no slot and are ignored. An empty list gives all false.
        /// </summary>
        private bool[] FetchNotificationsAsArray(List<NotificationsEnum> notifications, int size)
        {
            var notificationsList = new bool[size];
            for (int i = 0; i < size; i++)
            {
                if (notifications.Contains((NotificationsEnum)i))
                {
                    notificationsList[i] = true;
                }
            }

            return notificationsList;
        }

        /// <summary>
        /// Joins the labels of the checked slots with ", ", adding the separator only before the
        /// second and later items. When nothing is checked, the text becomes empty. The array must
        /// be no longer than notificationsStringArray.
        /// </summary>
        private void RefreshNotificationsText(bool[] notifications)
        {
            var stringBuilder = new StringBuilder();
            for (int i = 0; i < notifications.Length; i++)
            {
                if (notifications[i])
                {
                    if (stringBuilder.Length != 0)
                    {
                        stringBuilder.Append(", ");
                    }

                    stringBuilder.Append(notificationsStringArray[i]);
                }
            }

            notificationsStatusText.Text = stringBuilder.ToString();
        }

        /// <summary>
        /// Shows logout only while the observer reports registration. Gone also removes the row
        /// from the layout, rather than leaving a blank space.
        /// </summary>
        private void UpdateLogoutButton()
        {
            if (this.panelObserver.IsRegistered)
            {
                this.logoutButton.Visibility = ViewStates.Visible;
            }
            else
            {
                this.logoutButton.Visibility = ViewStates.Gone;
            }
        }
    }
}
