using System;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using System.Collections.Generic;
using System.Threading.Tasks;
using Com.Brabebex.Push;
using Com.Brabebex.Push.Gcm;
using Android.Util;
using TinyIoC;
using Brabebex.Services;
using Brabebex.Services.Droid;


namespace Com.Brabebex.Shared {
    [Application]
    public class BrabebexApplication : Application, PushBroadcastReceiverObserver {
        private static string Tag = "BrabebexApplication";
	
        public global::Brabebex.Connector.BrabebexService BrabebexService;

        public global::Brabebex.Connector.Session BrabebexSession;

        public global::Brabebex.Connector.Chat BrabebexChat;

        private Task publishContactsTask;

        private BroadcastReceiver pushBroadcastReceiver;

        private readonly System.IO.DirectoryInfo externalStorageDirectory = new System.IO.DirectoryInfo(System.IO.Path.Combine(Android.OS.Environment.ExternalStorageDirectory.AbsolutePath, "BrabebexStub"));

        public BrabebexApplication(IntPtr handle, Android.Runtime.JniHandleOwnership transfer)
            : base(handle, transfer) {
        }

        ~BrabebexApplication() {
        }

        public override void OnTerminate() {
        }

        public override void OnCreate() {
            base.OnCreate();

            // Load libspeex.so
            Java.Lang.JavaSystem.LoadLibrary("speex");

            try {
                GCMRegistrar.CheckDevice(this);
                GCMRegistrar.CheckManifest(this);
				
                // Get GCM registration id
                string regId = GCMRegistrar.GetRegistrationId(this);
				
                // Check if regid already presents
                if (string.IsNullOrEmpty(regId)) {
					
                    // Register with GCM
                    if (null == pushBroadcastReceiver) {
                        pushBroadcastReceiver = new PushBroadcastReceiver(this);
                    }
					
                    RegisterReceiver(pushBroadcastReceiver, new IntentFilter(PushBroadcastReceiver.REGISTERED_MESSAGE_ACTION));
                    GCMRegistrar.Register(this, new string[] { "YOUR_GCM_SENDER_ID" });
                }

				
            } catch (Exception e) {
                Log.Debug(Tag, "OnCreate GCM exception: " + e.Message);
            }

        }

        public void Registered(string registrationId) {
            // StartService sets the session on a worker thread, under the same lock.
            lock (this) {
                if (BrabebexSession == null) {
                    gcmRegId = registrationId;
                } else {
                    BrabebexSession.PublishPushTokenAsync(registrationId);
                }
            }
            if (null != pushBroadcastReceiver) {        
                UnregisterReceiver(pushBroadcastReceiver);
                pushBroadcastReceiver = null;
            }
        }
		
        string gcmRegId;

        public void StartService() {
            if (BrabebexService == null) {
                string pushToken = GCMRegistrar.GetRegistrationId(this);
                if(string.IsNullOrEmpty(pushToken)) {
                    Log.Debug(Tag, "++PublishPushToken is needed");
                    pushToken = null;
                }

                string baseApiAddress = Resources.GetString(Resource.String.ServerBaseApiAddress);
                TinyIoCContainer container = global::Brabebex.Services.Droid.BrabebexApplicationService.GetTinyIoCContainer(this, baseApiAddress, pushToken);

                BrabebexService = container.Resolve<global::Brabebex.Connector.BrabebexService>();
                lock (this) {
                    BrabebexSession = container.Resolve<global::Brabebex.Connector.Session>();
                    // Each position the device takes goes to the location log.
                    container.Resolve<global::Brabebex.Connector.ILocationProvider>().OnSignificantLocationChange += location => FileLogger.AddLine(LocationLogActivity.LogLine(location));

                    if (!string.IsNullOrEmpty(gcmRegId)) {
                        BrabebexSession.PublishPushTokenAsync(gcmRegId);
                        gcmRegId = null;
                    }
                }
            }

            BrabebexApplicationService.Start(this);
        }

        public Task StartServiceAsync() {
            return Task.Factory.StartNew(() => { StartService(); });
        }

        public void StopService() {
            BrabebexApplicationService.Stop(this);

            if (null != pushBroadcastReceiver) {        
                UnregisterReceiver(pushBroadcastReceiver);
                pushBroadcastReceiver = null;
            }
        }


        public void SendContacts() {
            List<Contact> contacts = Utils.PopulateContactsList(this);
            SendContacts(contacts);
        }

        public void SendContacts(IEnumerable<Contact> contacts) {
            if (BrabebexSession != null && publishContactsTask == null) {
                global::Brabebex.Services.AddressBookSettings addressBookSettings = TinyIoCContainer.Current.Resolve<global::Brabebex.Services.AddressBookSettings>();
                if (!addressBookSettings.AdressBookSent) {
                    List<global::Brabebex.Connector.Contact> globalContacts = new List<global::Brabebex.Connector.Contact>();
                    foreach(var contact in contacts) {
                        if(string.IsNullOrEmpty(contact.Name)) {
                            continue;
                        }

                        #if DEBUG
                        if (BrabebexSession.DeviceID == "bdeaf395186d0bfd" && contact.Name != "Sample Tester") {
                            continue;
                        }
                        #endif

                        global::Brabebex.Connector.Contact globalContact = null;
                        bool isFound = false;
                        foreach(var item in globalContacts) {
                            if(item.Name == contact.Name) {
                                globalContact = item;
                                isFound = true;
                                break;
                            }
                        }
                        if(!isFound) {
                            globalContact = new global::Brabebex.Connector.Contact();
                            globalContact.Name = contact.Name;
                        }

                        if(!string.IsNullOrEmpty(contact.Phone)) {
                            globalContact.Phones.Add(contact.Phone);
                        }
                        if(!string.IsNullOrEmpty(contact.Email)) {
                            globalContact.EMails.Add(contact.Email);
                        }

                        if(!isFound) {
                            globalContacts.Add(globalContact);
                        }
                    }

                    if(globalContacts.Count > 0) {
                        
                        publishContactsTask = BrabebexSession.PublishContactsAsync(globalContacts);

                        publishContactsTask.ContinueWith(
                            (task) => {
                                if(task.Exception == null || task.Exception != null && !(task.Exception.InnerException is global::Brabebex.Connector.Client.Model.RestApiException)) { 
                                    addressBookSettings.AdressBookSent = true;
                                    addressBookSettings.Commit();
                                }
                                publishContactsTask = null;
                            }
                        );
                     }
                }
            }
        }

        public Task UploadProfilePhotoAsync(string file) {
            return Task.Factory.StartNew(() => {
                UploadProfilePhoto(file);
            });
        }


        public void UploadProfilePhoto(string filePath) {

            if(BrabebexSession != null && BrabebexSession.User != null && !string.IsNullOrEmpty(filePath) && BrabebexSession.User.Avatar == null) { 
                Utils.UploadProfilePhoto(BrabebexSession.User, filePath, true);
            }
        }
            

        /// <summary>
        /// Delete All Files and Directories in Path
        /// </summary>
        /// <param name="target_dir"></param>
        public static void DeleteDirectory(string target_dir) {
            if (!System.IO.Directory.Exists(target_dir)) {
                // Path is neither actual file nor directory
                return;
            }

            try {
                string[] files = System.IO.Directory.GetFiles(target_dir);
                string[] dirs = System.IO.Directory.GetDirectories(target_dir);

                if (files != null) {   
                    foreach (string file in files) {
                        System.IO.File.SetAttributes(file, System.IO.FileAttributes.Normal);
                        System.IO.File.Delete(file);
                    } 
                } 
                if (dirs != null) {    
                    foreach (string dir in dirs) {
                        DeleteDirectory(dir);
                    }
                }

                System.IO.Directory.Delete(target_dir, false);
            } catch (Exception e) {
                Log.Debug(Tag, e.Message + " " + e.StackTrace);
            }
        }
            
    }
}
