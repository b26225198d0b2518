/*
 * Runs a session against a REST API plus a push notification listener, and hands out cached client
 * wrappers for users, chats, avatars and bits. The constructor routes listener events into
 * connection and bit events, signs in through ConnectAs, then goes online, which starts the
 * listener and a timer that calls ForceUpdateAsync after 15 s and then every 120 s.
 * ForceUpdateAsync invalidates REST caches and re-runs the chat-list queries, and each chat type
 * keeps at most one running query, held through a weak reference. _currentUserProxy is replaced on
 * login and logoff, and on the guest paths the outgoing proxy is rebound to a non-authorized
 * client. _monitor keeps timer changes, the connectivity flag, disposal and the pending query
 * slots consistent across threads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using Brabebex.Caching;
using Brabebex.Connector.Client.Model;
using System.Threading.Tasks;
using System.Diagnostics.Contracts;

namespace Brabebex.Connector.Client
{
	internal sealed class SessionClient:
		Session,
		IAvatarsFactory,
		IBitsFactory,
        IUsersFactory,
        IChatsFactory
	{
        #region Fields

	    /// <summary>
	    /// Period of the background refresh in milliseconds (2 minutes), and also the due time
	    /// whenever ForceUpdateAsync reschedules.
	    /// </summary>
	    private const Int32 RefreshTimeout = 120000;
        /// <summary>
        /// Due time in milliseconds of the first refresh after ForceOnlineAsync, so that refresh
        /// comes after 15 s rather than after a full period.
        /// </summary>
        private const Int32 OnlineRefreshTimeout = 15000;
		private readonly Device _device;
		private readonly IRestApi _restApi;
		/// <summary>
		/// Replaced, not mutated, by ConnectAs and Logoff; CreateUser returns it for any model it
		/// reports as the same user.
		/// </summary>
		private UserClientProxy _currentUserProxy;
		/// <summary>
		/// Client caches keyed by model ID; the factory methods below give Request a lambda that
		/// builds the client for an ID, then refresh that client's model.
		/// </summary>
		private readonly WeakCache<String, UserClient> _users;
		private readonly WeakCache<String, ChatClient> _chats;
		private readonly WeakCache<String, AvatarClient> _avatars;
		private readonly WeakCache<String, BitClient> _bits;
        private readonly ILocationProvider _locationProvider;
		private readonly NotificationListener _notificationListener;
	    private readonly Timer _refreshTimer;
        private readonly Timer _notificationErrorTimer;

        /// <summary>
        /// Guards _refreshTimer changes, ConnectivityEnabled writes, _disposed and the four
        /// pending-query slots below.
        /// </summary>
        private readonly Object _monitor = new Object();
        /// <summary>
        /// Weak references to the latest chat-list task for each chat type; a live, unfinished task
        /// is returned instead of a duplicate request, and a collected one lets a new request
        /// start.
        /// </summary>
        private WeakReference _channelTask;
        private WeakReference _chatTask;
        private WeakReference _geoEnabledTask;
        private WeakReference _geoDisabledTask;
        /// <summary>
        /// Set by each chat's OnChatEnter handler; ForceUpdateAsync copies it into a local once, so
        /// a concurrent change cannot switch chats halfway through a refresh.
        /// </summary>
        private ChatClient _currentChat;
        private Boolean _disposed;

        /// <summary>
        /// The same list instance goes to every user client built here; it is cleared and refilled
        /// in place, never replaced.
        /// </summary>
        private readonly List<Model.User> _blockedUsers = new List<Model.User>();

        #endregion

        #region Initialization

        /// <summary>
        /// Order matters: _users and _currentUserProxy must exist before ConnectAs calls
        /// CreateUser, listener handlers are attached before ConnectAs starts the listener, and the
        /// timer must exist before ForceOnlineAsync arms it.
        /// </summary>
        public SessionClient(IRestApi restApi, String listenerHost, Int32 listenerPort, Device device, Credentials credentials)
        {
            // The location provider is optional: TryResolve leaves it null when none is
            // registered, and every use below checks for null.
            TinyIoC.TinyIoCContainer.Current.TryResolve(out _locationProvider);

            _device = device;
            _restApi = restApi;
            _users = new WeakCache<String, UserClient>();
            _chats = new WeakCache<String, ChatClient>();
            _avatars = new WeakCache<String, AvatarClient>();
            _bits = new WeakCache<String, BitClient>();
            _currentUserProxy = new UserClientProxy();
            _notificationListener = new NotificationListener(_restApi, listenerHost, listenerPort, device, this);
            _notificationListener.OnNewBit += bit => FireChatBitEvent(this, new BitEventArgs { Bit = bit });
            _notificationListener.OnConnected += () => FireConnectionStateChangedEvent(this, new ConnectionStateEventArgs(ConnectionState.Online, null));
            _notificationListener.OnDisconnected += () => FireConnectionStateChangedEvent(this, new ConnectionStateEventArgs(ConnectionState.Offline, null));
            _notificationListener.OnConnectionError += error => FireConnectionStateChangedEvent(this, new ConnectionStateEventArgs(ConnectionState.Error, error));

            ConnectAs(credentials);

            if (_locationProvider != null)
                _locationProvider.OnSignificantLocationChange += PublishDeviceLocation;
            
            // Created stopped, with infinite due time and period; ForceOnlineAsync on the next
            // line arms it.
            _refreshTimer = new Timer(_ => ForceUpdateAsync(), null, Timeout.Infinite, Timeout.Infinite);
            ForceOnlineAsync();
        }

        #endregion

        #region Methods

        public override void ForceUpdateAsync()
        {
            // Rescheduling first means any manual refresh pushes the next timed one a full two
            // minutes (120000 ms) out, so timed and manual refreshes do not stack. Offline or
            // disposed, the timer stays stopped.
            lock (_monitor)
            {
                if (_restApi.ConnectivityEnabled && !_disposed)
                    _refreshTimer.Change(RefreshTimeout, RefreshTimeout);
            }

            // The refresh runs on a worker task, and the queries it starts are not awaited, so
            // their results only refill caches and their exceptions are not observed here.
            Task.Factory.StartNew(() =>
            {
                Console.WriteLine("BACKGROUND METADATA UPDATE");
                _restApi.InvalidateChannels();
                QueryAvailableChatsAsync(Chat.Type.Public);

                // Private and geo lists are queried only for a signed-in user; a guest refreshes
                // public channels only.
                if (_currentUserProxy.IsLoggedIn)
                {
                    QueryAvailableChatsAsync(Chat.Type.Private);
                    QueryAvailableChatsAsync(Chat.Type.GeoDisabled);
                    QueryAvailableChatsAsync(Chat.Type.GeoEnabled);
                }

                var curChat = _currentChat;
                if (curChat != null)
                {
                    _restApi.InvalidateChannelUsers(curChat.ID);
                    _restApi.InvalidateChannelBits(curChat.ID);

                    if (_currentUserProxy.IsLoggedIn)
                    {
                        _restApi.InvalidateChannelSubscribers(curChat.ID);
                        curChat.QuerySubscribersAsync();
                    }

                    curChat.QueryHistoryAsync(20, 0);
                    curChat.QueryParticipantsAsync();
                }
            });
        }

		/// <summary>
		/// Follows the guest branch of ConnectAs but calls Logoff instead of Register, and it ends
		/// by stopping the listener instead of starting it.
		/// </summary>
		public override void Logoff()
		{
            var noNameUser = new Model.User { ID = "guest", Name = "guest" };

            _restApi.Logoff();
            
            var oldUserClient = _currentUserProxy;
		    // CreateUser still sees the old proxy here, so a guest model it reports as the same
		    // user returns that proxy; otherwise the proxy comes from _users under ID "guest". The
		    // cast holds because both paths yield a UserClientProxy.
		    _currentUserProxy = (UserClientProxy)CreateUser(noNameUser);

            // The outgoing proxy keeps its model but is rebound to a non-authorized client, so
            // code still holding the previous current user stops acting as authorized.
            if (oldUserClient != null && oldUserClient.ActualUserClient != null)
            {
                oldUserClient.ActualUserClient = new UserClientNonAuthorized(
                    _restApi,
                    oldUserClient.ActualUserClient.Model,
                    _blockedUsers,
                    this,
                    this
                );
            }
            _blockedUsers.Clear();
            // With base.User null, PublishDeviceLocation stops publishing.
            base.User = null;
			_notificationListener.Stop();
		}

        /// <summary>
        /// Handles location events and is also called from ConnectAs; it publishes only while
        /// base.User is set, and the empty catch swallows every exception.
        /// </summary>
        private void PublishDeviceLocation(Location location)
        {
            try
            {
                if (base.User != null)
                    _restApi.PublishLocation(location.LatitudeDegrees, location.LongitudeDegrees);
            }
            catch
            {}
        }

		public override void PublishPushToken(String pushToken)
		{
			// The token is stored on the shared device object first, so later calls that pass
			// _device carry it as well.
			_device.PushToken = pushToken;
			_restApi.PublishPushToken(_device);
		}

        public override void ForceOnlineAsync()
        {
            _notificationListener.Start();
            // First refresh after 15 s, then every 120 s; ConnectivityEnabled is set last, and
            // ForceUpdateAsync reschedules only while it is true.
            _refreshTimer.Change(OnlineRefreshTimeout, RefreshTimeout);
            _restApi.ConnectivityEnabled = true;
        }

        public override void ForceOfflineAsync()
        {
            _notificationListener.Stop();
            // Stopping the timer and clearing ConnectivityEnabled under one lock means a
            // concurrent ForceUpdateAsync cannot re-arm the timer between the two steps.
            lock (_monitor)
            {
                _refreshTimer.Change(Timeout.Infinite, Timeout.Infinite);
                _restApi.ConnectivityEnabled = false;
            }
        }

        public override void ConnectAs(Credentials credentials)
        {
            // Matched by reference, so only the Credentials.None instance itself takes the guest
            // path; any other instance goes through Login.
            if (ReferenceEquals(credentials, Credentials.None))
            {
                var noNameUser = new Model.User { ID = "guest", Name = "guest" };
            
                _restApi.Register(_device);
                var oldUserClient = _currentUserProxy;
                
                _currentUserProxy = (UserClientProxy)CreateUser(noNameUser);

                if (oldUserClient != null && oldUserClient.ActualUserClient != null)
                {
                    oldUserClient.ActualUserClient = new UserClientNonAuthorized(
                        _restApi,
                        oldUserClient.ActualUserClient.Model,
                        _blockedUsers,
                        this,
                        this
                    );
                }
                _blockedUsers.Clear();
                base.User = null;
            }
            else
            {
                var userInfo = new Model.User
                {
                    Domain = credentials.userDomain.Serialize(),
                    Login = credentials.userEMail,
                    Password = credentials.userPassword
                };

                // The server's reply replaces userInfo, so the proxy and the authorized client are
                // built from the returned user, not from the request fields.
                userInfo = _restApi.Login(_device, userInfo);

                // Unlike the guest path, the previous proxy is left as it is; only the new proxy
                // gets an authorized client.
                _currentUserProxy = (UserClientProxy)CreateUser(userInfo);

                _currentUserProxy.ActualUserClient = new UserClientAuthorized(
                    _restApi,
                    userInfo,
                    _blockedUsers,
                    this,
                    this
                );

                base.User = _currentUserProxy;

                // Must follow the base.User assignment, because PublishDeviceLocation does nothing
                // while it is null.
                if (_locationProvider != null)
                {
                    var location = _locationProvider.LastKnownLocation;
                    if (location != null)
                        PublishDeviceLocation(location);
                }

                // Refilled in place; a RestApiException leaves the list empty and login still
                // succeeds, while any other exception propagates out of ConnectAs.
                _blockedUsers.Clear();
                try
                {
                    var blocked = _restApi.GetBlockedUsers();
                    foreach (var b in blocked)
                        _blockedUsers.Add(b);
                }
                catch (RestApiException)
                {
                }
            }

            _notificationListener.Start();
         }

	    public override Chat CreateChat(String chatName, Chat.Type chatType, User owner, User subscriber)
	    {
            // Owner and subscriber must be UserClient instances; any other User implementation
            // makes the cast throw InvalidCastException.
            return _currentUserProxy.CreateChat(chatName, chatType, ((UserClient)owner).ID, ((UserClient)subscriber).ID);
	    }

        public override void DeleteChat(Chat chat)
        {
            _currentUserProxy.DeleteChat(chat);
        }

	    public override void PublishContacts(IEnumerable<Contact> contacts)
	    {
			// Copies only name, e-mails and phones; Select is lazy, so the mapping runs when
			// PublishContacts enumerates it.
			_restApi.PublishContacts(contacts.Select(x=> new Model.Contact {
				Name = x.Name,
				EMails = x.EMails,
				Phones = x.Phones
			}));
		}

	    /// <summary>
	    /// Each case follows one pattern: under _monitor, reuse the stored task if it is alive and
	    /// unfinished, or else start a new one and store it weakly. Example: two calls while a
	    /// public fetch runs get the same task, and a call after it completes starts a fresh fetch.
	    /// Any other chat type throws ArgumentException.
	    /// </summary>
	    public override Task<IEnumerable<Chat>> QueryAvailableChatsAsync(Chat.Type chatType)
        {
            switch (chatType)
            {
                case Chat.Type.Public:
                    {
                        lock (_monitor)
                        {
                            if (_channelTask != null)
                            {
                                var t = (Task<IEnumerable<Chat>>)_channelTask.Target;
                                if (t != null && !t.IsCompleted)
                                    return t;
                            }
                            // The task fetches channels, but its result is a deferred Select, so
                            // CreateChat runs for each channel only when a caller enumerates the
                            // result, and runs again on every enumeration.
                            var task = Task<IEnumerable<Chat>>.Factory.StartNew(() => 
                                _restApi.GetChannels().Select<Model.Channel, Chat>(channel => 
                                    CreateChat(channel)));

                            // A weak reference does not keep the task alive; once it is collected
                            // Target is null, and the next call starts a new fetch.
                            _channelTask = new WeakReference(task);
                            return task;
                        }
                    }

                case Chat.Type.Private:
                    {
                        lock (_monitor)
                        {
                            if (_chatTask != null)
                            {
                                var t = (Task<IEnumerable<Chat>>)_chatTask.Target;
                                if (t != null && !t.IsCompleted)
                                    return t;
                            }
                            var task = Task<IEnumerable<Chat>>.Factory.StartNew(() => 
                                _restApi.GetChats().Select<Model.Channel, Chat>(channel => 
                                    CreateChat(channel)));

                            _chatTask = new WeakReference(task);
                            return task;
                        }
                    }

                case Chat.Type.GeoEnabled:
                    {
                        lock (_monitor)
                        {
                            if (_geoEnabledTask != null)
                            {
                                var t = (Task<IEnumerable<Chat>>)_geoEnabledTask.Target;
                                if (t != null && !t.IsCompleted)
                                    return t;
                            }
                            var task = Task<IEnumerable<Chat>>.Factory.StartNew(() => 
                                _restApi.GetChannelsGeo(true).Select<Model.Channel, Chat>(channel => 
                                    CreateChat(channel)));

                            _geoEnabledTask = new WeakReference(task);
                            return task;
                        }
                    }

                case Chat.Type.GeoDisabled:
                    {
                        lock (_monitor)
                        {
                            if (_geoDisabledTask != null)
                            {
                                var t = (Task<IEnumerable<Chat>>)_geoDisabledTask.Target;
                                if (t != null && !t.IsCompleted)
                                    return t;
                            }
                            var task = Task<IEnumerable<Chat>>.Factory.StartNew(() => 
                                _restApi.GetChannelsGeo(false).Select<Model.Channel, Chat>(channel => 
                                    CreateChat(channel)));

                            _geoDisabledTask = new WeakReference(task);
                            return task;
                        }
                    }

                default: 
                    throw new ArgumentException();
            }
        }

        public override void Dispose()
        {
            if (_locationProvider != null)
                _locationProvider.OnSignificantLocationChange -= PublishDeviceLocation;

            lock (_monitor)
            {
                // _disposed is set under the same lock ForceUpdateAsync takes to reschedule, so a
                // racing refresh never calls Change on the disposed timer.
                _disposed = true;
                _refreshTimer.Dispose();
            }
            _notificationListener.Stop();
            // Disposal only detaches the location handler, disposes the timer and stops the
            // listener; the instance is not meant to be reused afterwards.
            GC.SuppressFinalize(this);
        }
        
        /// <summary>
        /// The IsSame check comes first, so the current user resolves to _currentUserProxy and
        /// returns without UpdateModel. Any other model goes through _users, where a new ID gets a
        /// proxy that wraps a non-authorized client, and the result then receives the incoming
        /// model.
        /// </summary>
        public UserClient CreateUser(Model.User model)
		{
            // resolve current user by the model
            if (_currentUserProxy.IsSame(model))
            {
                return _currentUserProxy;
            }

            // otherwise resolve by the user id
            var user = _users.Request(model.ID, id =>
            {
                var proxy = new UserClientProxy
                {
                    ActualUserClient = new UserClientNonAuthorized(_restApi, model, _blockedUsers, this, this)
                };
                return proxy;
            });
			user.UpdateModel(model);
			return user;
		}

        private UserClient GetCurrentUser()
        {
            return _currentUserProxy;
        }

        public override IEnumerable<User> GetBlockedUsers()
        {
            // Deferred: user clients are built on enumeration, so an enumeration after a login or
            // logoff reflects the list at that time.
            return _blockedUsers.Select<Model.User, User>(user => CreateUser(user));
        }

        public override User FindUserById(String userId)
        {
            // resolve others only though the web service
            return _users.Request(userId, id => 
            {
                var user = _restApi.GetUserProfile(id);
                return CreateUser(user);
            });
        }

        /// <summary>
        /// Haversine great-circle distance in metres between two points given in degrees, with an
        /// Earth radius of 6,376,500 m. Example: (0,0) to (0,1) gives dA ≈ 7.615e-5, dC ≈ 0.0174533
        /// and a result of about 111,290 m.
        /// </summary>
        public static double CalculateDistance(Double Lat1, Double Long1, Double Lat2, Double Long2)
        {
            Double dRetVal = Double.MinValue;
            // π/180, which converts degrees to radians.
            Double dDegreesToRadians = 0.017453292519943295;
            Double dLat1InRad = Lat1 * dDegreesToRadians;
            Double dLong1InRad = Long1 * dDegreesToRadians;
            Double dLat2InRad = Lat2 * dDegreesToRadians;
            Double dLong2InRad = Long2 * dDegreesToRadians;
            Double dLongitude = dLong2InRad - dLong1InRad;
            Double dLatitude = dLat2InRad - dLat1InRad;
            Double dA = Math.Pow(Math.Sin(dLatitude / 2.0), 2.0) + Math.Cos(dLat1InRad) * Math.Cos(dLat2InRad) * Math.Pow(Math.Sin(dLongitude / 2.0), 2.0);
            Double dC = 2.0 * Math.Asin(Math.Sqrt(dA));
            Double dEarthRadius = 6376500.0;
            dRetVal = dEarthRadius * dC;
            return dRetVal;
        }

        public ChatClient CreateChat(Model.Channel model)
		{
			// The OnChatEnter hook is attached inside the factory lambda, so it is added once per
			// created client, not on every call.
			var chat = _chats.Request(model.ID, id => {
				var client = new ChatClient(_restApi, model, GetCurrentUser, this, this, this, _notificationListener);
				client.OnChatEnter += enteredChat => _currentChat = enteredChat;
				return client;
			});

			chat.UpdateModel(model);

            // The distance is recomputed on every call when the chat has a location and the device
            // has a last known one; it is measured from the incoming model's GeoData to the device
            // position.
            if (chat.Location != null && _locationProvider != null)
            {
                var loc = _locationProvider.LastKnownLocation;
                if (loc != null)
                {
                   double distance = CalculateDistance(model.GeoData.LatitudeDegrees, model.GeoData.LongitudeDegrees, loc.LatitudeDegrees, loc.LongitudeDegrees);
                   chat.SetDistance(distance);

                }
            }

            return chat;
		
		}

        public AvatarClient CreateAvatar(Model.Avatar model, Model.User user)
		{
			// The user is only used when a new avatar client is built, while UpdateModel runs on
			// every call.
			var avatar = _avatars.Request(model.ID, id => new AvatarClient(_restApi, model, user));
			avatar.UpdateModel(model);
			return avatar;
		}

        public BitClient CreateBit(Model.Bit model, Model.Channel channel)
		{
			// CreateChat(channel) runs only inside the factory, so the channel's chat client is
			// created or refreshed only for a bit not yet cached.
			var bit = _bits.Request(model.ID, id => new BitClient(_restApi, model, CreateChat(channel), this, this));
			bit.UpdateModel(model);
			return bit;
		}

    	public override String DeviceID
        {
            get { return _device.DeviceID; }
        }

	    #endregion

	}
}
