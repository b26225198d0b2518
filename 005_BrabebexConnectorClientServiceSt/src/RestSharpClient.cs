/*
 * Wraps a REST chat and voice-message service behind IRestApi, sending JSON to an API host and
 * file uploads to a separate storage host. Every call goes through InvokeRestRequest, which checks
 * the status code and flips the shared online flag. Reads are served through three persistent
 * caches keyed by resource path, and writes invalidate the keys they affect. When registration,
 * login or entering a chat fails for lack of a connection, the request is queued in fields and
 * replayed by GoOnline after the next successful request. Register or Login must run first,
 * because most requests read _registeredDevice and the caches that InitializeCaching builds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using RestSharp;
using RestSharp.Authenticators;
using Newtonsoft.Json;
using Brabebex.Caching;
using System.Globalization;
using System.IO;
using System.Text;

namespace Brabebex.Connector.Client.ServiceStack
{
	using Brabebex.Connector.Client.Model;

	/// <summary>
	/// Keeps session state in fields (current user, registered device, caches, deferred work) and
	/// does no locking of its own.
	/// </summary>
	public class RestSharpClient : IRestApi
	{
		/// <summary>
		/// Client for JSON API calls; PostAudio and PostAvatar use _storage instead, and
		/// SetCredentials gives both clients the same authenticator.
		/// </summary>
		private readonly RestClient _client;
		private readonly RestClient _storage;

		/// <summary>
		/// Together with the two cache fields below, replaced on every InitializeCaching call, so
		/// their contents follow the device and user folder chosen at that moment.
		/// </summary>
		private PersistentCache _cacheOfPersistentData;
		private PersistentCache _cacheOfPersistentQueries;
		private PersistentCache _cacheOfQueries;

		/// <summary>
		/// When false, InvokeRestRequest fails before sending anything, so cached reads fall back
		/// to stored data and writes throw.
		/// </summary>
		public bool ConnectivityEnabled { get; set; }

		/// <summary>
		/// Starts false, so the first successful request runs GoOnline's replay of deferred work.
		/// </summary>
		private bool _isOnline;
		/// <summary>
		/// Device whose registration, or whose device half of a deferred login, GoOnline still has
		/// to replay.
		/// </summary>
		private Device _needDeferredRegister;
		private User _needDeferredLogin;
		private Device _registeredDevice;
		/// <summary>
		/// Channels whose EnterChat failed; GoOnline drains them in insertion order.
		/// </summary>
		private readonly List<Channel> _needEnterChannels = new List<Channel>();

		public RestSharpClient(string apiHost, string uploadHost)
		{
			_client = new RestClient(apiHost);
			_storage = new RestClient(uploadHost);

			ConnectivityEnabled = true;
		}

		/// <summary>
		/// Only the major part, the text before the first dot, is compared, and it is compared as a
		/// string: client "1.4" and server "1.9" pass, while "2.0" against "1.0" throws, and so
		/// does "01" against "1".
		/// </summary>
		void checkApiVersion(string clientVersion, string serverVersion)
		{
			var clientParts = clientVersion.Split('.');
			var serverParts = serverVersion.Split('.');

			if (serverParts[0] != clientParts[0])
				throw new IncompatibleServerVersion(String.Format("Server version {0} incompatible with client version {1}", serverVersion, clientVersion));
		}

		/// <summary>
		/// Posts the device to "connect" and returns the raw JSON. A full registration first drops
		/// credentials and the user so the device connects anonymously; a push-token publish keeps
		/// the current session. A missing "apiVersion" key throws KeyNotFoundException from the
		/// dictionary indexer.
		/// </summary>
		private string RegisterUnsafe(Device device, bool justPublishPushToken = false)
		{
			if (!justPublishPushToken)
			{
				SetCredentials(null);
				_user = null;
			}

			InitializeCaching(device.DeviceID, device.ClientVersion);

			var content = InvokeRestRequest(() =>
				_client.Post(new RestRequest(WithLog("connect"))
					.AddHeader("Accept", "application/json")
					.AddHeader("X-Device-Id", device.DeviceID)
					.AddParameter("application/json", JsonConvert.SerializeObject(device), ParameterType.RequestBody)),
				HttpStatusCode.OK).Content;

			var parameters = JsonConvert.DeserializeObject<IDictionary<string, string>>(content);

			checkApiVersion(device.ClientVersion, parameters["apiVersion"]);

			// Set only after the version check passes, so an incompatible server leaves the
			// previous device in place.
			_registeredDevice = device;

			return content;
		}

		private User _user;

		public void PublishPushToken(Device device)
		{
			RegisterUnsafe(device, true);
		}

		public void PublishContacts(IEnumerable<Contact> contacts)
		{
			if (_user == null)
				throw new RestApiException("Not authorized");

			InvokeRestRequest(() =>
				_client.Post(new RestRequest(WithLog(string.Format("users/{0}/contacts", _user.ID)))
					.AddHeader("X-Device-Id", _registeredDevice.DeviceID)  
					.AddParameter("application/json", JsonConvert.SerializeObject(contacts), ParameterType.RequestBody)),
				HttpStatusCode.NoContent);
		}

		public void PublishLocation(double latitude, double longitude)
		{
			InvokeRestRequest(() =>
				_client.Post(new RestRequest(WithLog("track"))
					.AddHeader("X-Device-Id", _registeredDevice.DeviceID)
					.AddParameter("application/json", JsonConvert.SerializeObject(new GeoData { LatitudeDegrees = latitude, LongitudeDegrees = longitude }), ParameterType.RequestBody)),
				HttpStatusCode.NoContent);

			// A tracked location can unlock geo channels, so the lists are fetched anew.
			InvalidateChannels();
		}

		/// <summary>
		/// Clears any pending replay, then registers. A version mismatch propagates; any other
		/// RestApiException stores the device for GoOnline and returns the marker "Offline-Cache"
		/// instead of server content.
		/// </summary>
		public string Register(Device device)
		{
			try
			{
				_needDeferredRegister = null;
				_needDeferredLogin = null;

				return RegisterUnsafe(device);
			}
			catch (IncompatibleServerVersion)
			{
				throw;
			}
			catch (RestApiException)
			{
				_needDeferredRegister = _registeredDevice = device;
				_needDeferredLogin = null;

				return "Offline-Cache";
			}
		}

		/// <summary>
		/// These four keys are exactly the ones GetChannels, GetChats and GetChannelsGeo use, so
		/// changing the resource strings there requires changing them here.
		/// </summary>
		public void InvalidateChannels()
		{
			_cacheOfQueries.Invalidate("channels/public");
			_cacheOfQueries.Invalidate("channels/chat");
			_cacheOfQueries.Invalidate("channels/geo");
			_cacheOfQueries.Invalidate("channels/geo?unlocked=false");
		}

		public void InvalidateChannelUsers(string channelId)
		{
			_cacheOfQueries.Invalidate(String.Format("channels/{0}/users", channelId));
		}

		public void InvalidateChannelSubscribers(string channelId)
		{
			_cacheOfQueries.Invalidate(String.Format("channels/{0}/subscribers", channelId));
		}

		public void InvalidateChannelBits(string channelId)
		{
			// The trailing "?" matches every cached page key built by RestJsonPagedCachedGet, e.g.
			// "channels/42/bits?start=0&limit=20", so all pages of one channel are dropped at
			// once.
			_cacheOfQueries.InvalidateStartingWith(String.Format("channels/{0}/bits?", channelId));
		}

		/// <summary>
		/// The server answers 201 with the new id as plain text, which becomes user.ID.
		/// </summary>
		public User RegisterUser(Device device, User user)
		{
			user.ID = InvokeRestRequest(() =>
					_client.Post(new RestRequest(WithLog("users"))
					.AddHeader("Accept", "text/plain")
					.AddHeader("X-Device-Id", device.DeviceID)
					.AddParameter("application/json", JsonConvert.SerializeObject(user), ParameterType.RequestBody)),
				HttpStatusCode.Created).Content;

			// Runs while _user still holds the previous value, so the cache folder is chosen from
			// that earlier user, not the new one.
			InitializeCaching(device.DeviceID, device.ClientVersion);
			InvalidateChannels();

			return _user = user;
		}

		/// <summary>
		/// Signs out by reconnecting the registered device without credentials. If that request
		/// fails, the previous authenticator is put back and _user stays set, so the session is
		/// unchanged.
		/// </summary>
		public void Logoff()
		{
			if (_user == null)
				throw new RestApiException("Not authorized");

			// SetCredentials gives both clients the same authenticator, so saving the storage one
			// is enough to restore both.
			var previousAuthenticator = _storage.Authenticator;

			try
			{
				_client.Authenticator = _storage.Authenticator = null;

				InvokeRestRequest(() =>
					_client.Post(new RestRequest(WithLog("connect"))
						.AddHeader("Accept", "application/json")
						.AddHeader("X-Device-Id", _registeredDevice.DeviceID)
						.AddParameter("application/json", JsonConvert.SerializeObject(_registeredDevice), ParameterType.RequestBody)),
					HttpStatusCode.OK);

				_user = null;
			}
			catch
			{
				_client.Authenticator = _storage.Authenticator = previousAuthenticator; // restore

				throw;
			}
		}

		/// <summary>
		/// Sets credentials before the request so "connect" is sent authenticated, and returns the
		/// "userId" field of the response.
		/// </summary>
		private string LoginUnsafe(Device device, User user)
		{
			SetCredentials(user);
			InitializeCaching(device.DeviceID, device.ClientVersion);

			var content = InvokeRestRequest(() =>
				_client.Post(new RestRequest(WithLog("connect"))
					.AddHeader("Accept", "application/json")
					.AddHeader("X-Device-Id", device.DeviceID)
					.AddParameter("application/json", JsonConvert.SerializeObject(device), ParameterType.RequestBody)),
				HttpStatusCode.OK).Content;

			_registeredDevice = device;

			// Channel lists depend on who is logged in, so they are dropped before anything reads
			// them.
			InvalidateChannels();

			var parameters = JsonConvert.DeserializeObject<IDictionary<string, string>>(content);

			checkApiVersion(device.ClientVersion, parameters["apiVersion"]);

			return parameters["userId"];
		}

		/// <summary>
		/// On success the server's user id is remembered under "domain/login" in the cache, e.g.
		/// "corp/ann". When the server cannot be reached, that remembered id is used instead and
		/// the login is queued for GoOnline; without a remembered id the original exception is
		/// rethrown.
		/// </summary>
		public User Login(Device device, User user)
		{
			var queryKey = user.Domain + "/" + user.Login;

			// The login map is kept in the device's own cache folder, where a new client looks.
			_user = null;

			try
			{
				_needDeferredRegister = null;
				_needDeferredLogin = null;

				user.ID = LoginUnsafe(device, user);

				_cacheOfQueries.Put(queryKey, Encoding.Unicode.GetBytes(user.ID));
			}
			catch (IncompatibleServerVersion)
			{
				throw;
			}
			catch (RestApiException e)
			{
				// A server that answered (wrong credentials and the like) is final; the cached
				// id stands in only when the server can't be reached.
				if (e.InnerException is InvalidOperationException && !(e.InnerException is WebException))
				{
					// the refused credentials are not sent again
					SetCredentials(null);
					throw;
				}

				// A missing entry goes to fetchNewData, which rethrows the login failure; an
				// existing entry, even an expired one, is returned as it is, so the id is never
				// refetched here.
				user.ID = Encoding.Unicode.GetString(
					_cacheOfQueries.Request(
						queryKey,
						fetchNewData: _ => { throw e; },
						updateExpiredData: (_, bytes) => bytes)
				);

				_needDeferredRegister = _registeredDevice = device;
				_needDeferredLogin = user;
			}

			// The profile is read through the user's own query cache, so it also succeeds offline
			// when it was fetched before.
			_user = user;
			// Rebuilt now that _user is set, so the caches move to the folder named after this
			// user's id.
			InitializeCaching(device.DeviceID, device.ClientVersion);
			return _user = GetUserProfile(user.ID);
		}

		public bool TryGetLocalAvatar(Avatar avatar, out byte[] avatarBody)
		{
			// The key uses only the URL path: a URL whose path is /a/b.png gives
			// "download-avatar/a/b.png", so the same path on two hosts shares one entry.
			return _cacheOfPersistentData.TryGet("download-avatar" + new Uri(avatar.Url).AbsolutePath, out avatarBody);
		}

		public byte[] DownloadAvatar(Avatar avatar)
		{
			// Avatar bytes live in the persistent data cache and are downloaded directly from the
			// URL, not through the REST client.
			return QueryUsingCache(_cacheOfPersistentData, "download-avatar" + new Uri(avatar.Url).AbsolutePath,
					_ => DownloadData(avatar.Url));
		}

		public bool TryGetLocalAudio(Bit bit, out byte[] bitBody)
		{
			return _cacheOfPersistentData.TryGet("download-bit" + new Uri(bit.Url).AbsolutePath, out bitBody);
		}

		public byte[] DownloadAudio(Bit bit)
		{
			// Same keying as avatars, with the "download-bit" prefix.
			return QueryUsingCache(_cacheOfPersistentData, "download-bit" + new Uri(bit.Url).AbsolutePath, 
					_ => DownloadData(bit.Url));
		}
		
		public List<Channel> GetChannels()
		{
			return RestJsonGet<List<Channel>>("channels/public");
		}

		public List<Channel> GetChats()
		{
			if (_user == null)
				throw new RestApiException("Not authorized");

			return RestJsonGet<List<Channel>>("channels/chat");
		}

		/// <summary>
		/// The two variants are cached under different keys, and InvalidateChannels clears both of
		/// them.
		/// </summary>
		public List<Channel> GetChannelsGeo(bool enabled)
		{
			if (_user == null)
				throw new RestApiException("Not authorized");
			var resource = "channels/geo";
			if (!enabled)
			{
				resource += "?unlocked=false";
			}

			return RestJsonGet<List<Channel>>(resource);
		}

		/// <summary>
		/// The page is returned in reverse of the server's order.
		/// </summary>
		public List<Bit> GetChannelBits(Channel channel, int limit = 20, int start = 0)
		{
			var result = RestJsonPagedGet<List<Bit>>(string.Format("channels/{0}/bits", channel.ID), start, limit);
			result.Reverse();
			return result;
		}

		public List<User> GetChannelSubscribers(Channel channel)
		{
			if (_user == null)
				throw new RestApiException("Not authorized");

			return RestJsonGet<List<User>>(string.Format("channels/{0}/subscribers", channel.ID));
		}

		public List<User> GetChannelUsers(Channel channel)
		{
			// This request must be available for anonymous user
			return RestJsonGet<List<User>>(string.Format("channels/{0}/users", channel.ID));
		}

		public List<User> GetBlockedUsers()
		{
			if (_user == null)
				throw new RestApiException("Not authorized");

			return RestJsonGet<List<User>>("users/block");
		}

		public void BlockUser(string userId)
		{
			if (_user == null)
				throw new RestApiException("Not authorized");

			InvokeRestRequest(() =>
				_client.Put(new RestRequest(WithLog(string.Format("users/block/{0}", userId)))
					.AddHeader("X-Device-Id", _registeredDevice.DeviceID)),
				HttpStatusCode.NoContent);
		}

		public void UnblockUser(string userId)
		{
			if (_user == null)
				throw new RestApiException("Not authorized");

			InvokeRestRequest(() =>
				_client.Delete(new RestRequest(WithLog(string.Format("users/block/{0}", userId)))
					.AddHeader("X-Device-Id", _registeredDevice.DeviceID)),
				HttpStatusCode.NoContent);
		}

		/// <summary>
		/// Only these three report types map to server strings; any other enum value throws before
		/// a request is sent.
		/// </summary>
		public void ReportUser(string userId, TypeReport typeReport)
		{
			if (_user == null)
				throw new RestApiException("Not authorized");

			string typeReportAsString;
			switch(typeReport) {
			case TypeReport.SexuallyExplicit:
				typeReportAsString = "SEXUALLY_EXPLICIT";
				break;
			case TypeReport.Harrassment:
				typeReportAsString = "REPORT_HARASSMENT";
				break;
			case TypeReport.Spam:
				typeReportAsString = "REPORT_SPAM";
				break;
			default:
				throw new ArgumentException("Unknown report type " + typeReport.ToString());
			}

			var data = new Dictionary<string, string> {
				{ "userId", userId },
				{ "reportType", typeReportAsString }
			};
			InvokeRestRequest(() =>
				_client.Post(new RestRequest(WithLog("users/reported"))
					.AddHeader("X-Device-Id", _registeredDevice.DeviceID)
					.AddParameter("application/json", JsonConvert.SerializeObject(data), ParameterType.RequestBody)),
				HttpStatusCode.NoContent);
		}

		public void NotifyNewBitInChannel(string channelId)
		{
			// Uses the same prefix as InvalidateChannelBits, so every cached page of the channel
			// is dropped.
			_cacheOfQueries.InvalidateStartingWith(String.Format("channels/{0}/bits?", channelId));
		}

		/// <summary>
		/// Single bits, channels and bit authors are read through the persistent query cache rather
		/// than the general query cache, so InvalidateChannels and the other invalidators do not
		/// touch them.
		/// </summary>
		public Bit GetOneBit(Channel channel, string bitId)
		{
			return RestJsonCachedGet<Bit>(_cacheOfPersistentQueries, string.Format("channels/{0}/bits/{1}", channel.ID, bitId));
		}

		public Channel GetOneChannel(string channelId)
		{
			return RestJsonCachedGet<Channel>(_cacheOfPersistentQueries, string.Format("channels/{0}", channelId));
		}

		public User GetChannelBitUser(Channel channel, Bit bit)
		{
			return RestJsonCachedGet<User>(_cacheOfPersistentQueries, string.Format("channels/{0}/bits/{1}/user", channel.ID, bit.ID));
		}

		public Avatar GetChannelBitAvatar(Channel channel, Bit bit)
		{
			return RestJsonCachedGet<Avatar>(_cacheOfPersistentQueries, string.Format("channels/{0}/bits/{1}/avatar", channel.ID, bit.ID));
		}

		public List<Avatar> GetUserAvatars(User user)
		{
			return RestJsonGet<List<Avatar>>(String.Format("users/{0}/avatars", user.ID));
		}

		public Avatar GetUserCurrentAvatar(User user)
		{
			return RestJsonGet<Avatar>(string.Format("users/{0}/avatar", user.ID));
		}

		public User GetUserProfile(string id)
		{
			return RestJsonGet<User>(string.Format("users/{0}", id));
		}

		public void SetUserCurrentAvatar(User user, Avatar avatar)
		{
			if (_user == null)
				throw new RestApiException("Not authorized");

			InvokeRestRequest(() =>
					_client.Post(new RestRequest(WithLog(String.Format("users/{0}/avatars/{1}/current", user.ID, avatar.ID)))
					.AddHeader("X-Device-Id", _registeredDevice.DeviceID)
					.AddHeader("Accept", "application/json")),
				HttpStatusCode.NoContent);

			// Only the current-avatar key is dropped; the cached avatar list and profile stay as
			// they are.
			_cacheOfQueries.Invalidate(String.Format("users/{0}/avatar", user.ID));
		}

		public void SetUserProfile(User user)
		{
			if (_user == null)
				throw new RestApiException("Not authorized");

			var profileResource = string.Format("users/{0}", user.ID);

			InvokeRestRequest(() =>
					_client.Put(new RestRequest(WithLog(profileResource))
					.AddHeader("X-Device-Id", _registeredDevice.DeviceID)
					.AddHeader("Accept", "application/json")
					.AddParameter("application/json", JsonConvert.SerializeObject(user), ParameterType.RequestBody)),
				HttpStatusCode.NoContent);

			_cacheOfQueries.Invalidate(profileResource);
		}

		/// <summary>
		/// Uploads to the storage host as multipart form data under a random GUID file name. The
		/// Bit is assembled locally from the response headers; First throws if X-Bit-Id or Location
		/// is missing.
		/// </summary>
		public Bit PostAudio(Channel channel, Avatar avatar, byte[] body, TimeSpan duration)
		{
			if (_user == null)
				throw new RestApiException("Not authorized");

			var request = new RestRequest("bit")
				.AddHeader("X-Device-Id", _registeredDevice.DeviceID)
				.AddHeader("Accept", "text/plain")
				.AddParameter("duration", duration.TotalSeconds.ToString(CultureInfo.InvariantCulture))
				.AddParameter("channel-id", channel.ID)
				.AddFile("bit", body, Guid.NewGuid().ToString());

			if (avatar != null)
				request.AddParameter("avatar-id", avatar.ID);

			var response = InvokeRestRequest(() =>
					_storage.Post(request),
				HttpStatusCode.Created);

			_cacheOfQueries.InvalidateStartingWith(String.Format("channels/{0}/bits?", channel.ID));

			return new Bit
			{
				ID = (string)response.Headers.First(x => x.Name == "X-Bit-Id").Value,
				Comment = "",
				Duration = duration.TotalSeconds,
				RecordTime = (long)(DateTime.UtcNow.Subtract(new System.DateTime(1970, 1, 1, 0, 0, 0))).TotalMilliseconds,
				Url = (string)response.Headers.First(x => x.Name == "Location").Value,
				User = _user,
				Avatar = avatar
			};
		}

		public Avatar PostAvatar(User user, byte[] body, bool isDefault)
		{
			if (_user == null)
				throw new RestApiException("Not authorized");

			var request = new RestRequest("avatar")
				.AddHeader("X-Device-Id", _registeredDevice.DeviceID)
				.AddHeader("Accept", "text/plain")
				.AddParameter("user-id", user.ID)
				.AddParameter("current", isDefault.ToString())
				.AddFile("avatar", body, Guid.NewGuid().ToString());

			var response = InvokeRestRequest(() =>
					_storage.Post(request), HttpStatusCode.Created);

			// Both the avatar list and the profile are dropped, since the profile can carry the
			// current avatar.
			_cacheOfQueries.Invalidate(String.Format("users/{0}/avatars", user.ID));
			_cacheOfQueries.Invalidate(String.Format("users/{0}", user.ID));

			return new Avatar
			{
				ID = (string)response.Headers.First(x => x.Name == "X-Avatar-Id").Value,
				Url = (string)response.Headers.First(x => x.Name == "Location").Value,
				UploadTime = (long)(DateTime.UtcNow.Subtract(new System.DateTime(1970, 1, 1, 0, 0, 0))).TotalMilliseconds
			};
		}

		public Channel PostChat(string name, Chat.Type chatType, string ownerId, string subscriberId)
		{
			if (_user == null)
				throw new RestApiException("Not authorized");

			var request = new RestRequest("chats")
				.AddHeader("X-Device-Id", _registeredDevice.DeviceID)
				.AddHeader("Accept", "application/json");

			var data = new Dictionary<string, string>();

			data["name"] = name;
			data["userId1"] = ownerId;
			data["userId2"] = subscriberId;

			request.AddParameter("application/json", JsonConvert.SerializeObject(data), ParameterType.RequestBody);

			var response = InvokeRestRequest(() =>
					_client.Post(request), HttpStatusCode.OK);

			InvalidateChannels();

			return JsonConvert.DeserializeObject<Channel>(response.Content);
		}

		/// <summary>
		/// Registers this device in the channel and drops the channel's cached user list, which the
		/// new entry changes.
		/// </summary>
		private void EnterChatUnsafe(Channel channel)
		{
			var request = new RestRequest(WithLog(string.Format("/channels/{0}/devices", channel.ID)))
				.AddHeader("X-Device-Id", _registeredDevice.DeviceID);

			InvokeRestRequest(() =>
				_client.Post(request),
				HttpStatusCode.NoContent);

			_cacheOfQueries.Invalidate(string.Format("channels/{0}/users", channel.ID));
		}

		/// <summary>
		/// A failed entry is queued rather than thrown, so the caller sees success and GoOnline
		/// retries it later.
		/// </summary>
		public void EnterChat(Channel channel)
		{
			try
			{
				EnterChatUnsafe(channel);
			}
			catch (RestApiException)
			{
				_needEnterChannels.Add(channel);
			}
		}

		public void DeleteAvatar(string userId, string avatarId)
		{
			if (_user == null)
				throw new RestApiException("Not authorized");

			var request = new RestRequest(WithLog(String.Format("users/{0}/avatars/{1}", userId, avatarId)))
					.AddHeader("X-Device-Id", _registeredDevice.DeviceID);

			InvokeRestRequest(() =>
					_client.Delete(request),
				HttpStatusCode.NoContent);

			_cacheOfQueries.Invalidate(String.Format("users/{0}/avatars", userId));
			_cacheOfQueries.Invalidate(String.Format("users/{0}", userId));
		}

		/// <summary>
		/// Wraps only WebException; other failures propagate unwrapped, so the cache callbacks
		/// below still see them.
		/// </summary>
		private byte[] DownloadData(string url)
		{
			try
			{
				using (var webClient = new WebClient())
					return webClient.DownloadData(WithLog(url));
			}
			catch (WebException e)
			{
				throw new RestApiException("Failed to download audio", e);
			}
		}

		/// <summary>
		/// Single gate for all HTTP calls. A disabled connection, a transport error or an
		/// unexpected status each becomes a RestApiException and marks the client offline; success
		/// marks it online, which may replay deferred work before the response is returned.
		/// </summary>
		private RestSharp.IRestResponse InvokeRestRequest(
			Func<RestSharp.IRestResponse> request,
			HttpStatusCode expectedCode)
		{
			RestSharp.IRestResponse response = null;

			try
			{
				if (!ConnectivityEnabled)
					throw new RestApiException("Limited connectivity");

				response = request();

				if (response.ErrorException != null)
					throw new RestApiException(response.ErrorMessage, response.ErrorException);

				if (expectedCode != response.StatusCode)
				{
					var message = String.Format("Server Invalid Response: Code {0}, Content {1}",
						response.StatusCode, response.Content);

					// The status and body travel in an InvalidOperationException, which Login
					// checks to tell a refusing server from an unreachable one.
					throw new RestApiException("Server Error", new InvalidOperationException(message));
				}

				GoOnline();

				return response;
			}
			catch (RestApiException)
			{
				GoOffline();

				throw;
			}
		}

		/// <summary>
		/// Strings are stored as UTF-16 bytes via Encoding.Unicode, so readers of these keys must
		/// decode with the same encoding.
		/// </summary>
		private string QueryUsingCache(PersistentCache cache, string key, Func<string, string> request)
		{
			var bytes = QueryUsingCache(cache, key, requestKey => Encoding.Unicode.GetBytes(request(requestKey)));
			return Encoding.Unicode.GetString(bytes);
		}

		/// <summary>
		/// A missing entry is fetched and any failure propagates. An entry the cache asks to
		/// refresh is refetched, and if that fails the stale bytes are returned instead, which is
		/// how reads keep working offline.
		/// </summary>
		private byte[] QueryUsingCache(PersistentCache cache, string key, Func<string, byte[]> request)
		{
			return cache.Request(
				key,
				fetchNewData: requestKey => {
					try { 
						var result = request(requestKey); 
						GoOnline(); return result;
					}
					catch { 
						GoOffline(); throw; 
					}
				},
				updateExpiredData: (requestKey, cachedData) => {
					try { 
						var result = request(requestKey); 
						GoOnline(); return result; 
					}
					catch { 
						GoOffline(); 
						return cachedData; 
					}
				}
			);
		}

		/// <summary>
		/// Passing null removes authentication from both clients; otherwise the Basic user name is
		/// "Domain(Login)", e.g. "corp(ann)".
		/// </summary>
		void SetCredentials(User user)
		{
			var credentials = user == null
				? null
				: new HttpBasicAuthenticator(user.Domain + "(" + user.Login + ")", user.Password);
			
			_storage.Authenticator = _client.Authenticator = credentials;
		}

		/// <summary>
		/// Get JSON from resource with paging by start and limit. 
		/// </summary>
		public TResult RestJsonPagedGet<TResult>(string resource, int start, int limit)
		{
			return RestJsonPagedCachedGet<TResult>(_cacheOfQueries, resource, start, limit);
		}

		/// <summary>
		/// Get JSON from resource. 
		/// </summary>
		public TResult RestJsonGet<TResult>(string resource)
		{
			// Goes through the general query cache, so stale data can be returned while offline.
			return RestJsonCachedGet<TResult>(_cacheOfQueries, resource);
		}

		/// <summary>
		/// Get JSON from resource using cache. 
		/// </summary>
		public TResult RestJsonCachedGet<TResult>(PersistentCache cache, string resource)
		{
			// The cache key and the requested resource are the same string, which is why the
			// Invalidate calls use bare resource paths.
			string content = QueryUsingCache(cache, resource,
				queriedResource =>
					InvokeRestRequest(() =>
							_client.Get(new RestRequest(WithLog(queriedResource))
								.AddHeader("X-Device-Id", _registeredDevice.DeviceID)
								.AddHeader("Accept", "application/json")),
						HttpStatusCode.OK).Content);

			return JsonConvert.DeserializeObject<TResult>(content);
		}

		/// <summary>
		/// Get JSON from resource with paging by start and limit. 
		/// </summary>
		public TResult RestJsonPagedCachedGet<TResult>(PersistentCache cache, string resource, int start, int limit)
		{
			// Each page is cached apart, under its request: the resource with start and limit.
			string content = QueryUsingCache(cache, resource + "?start=" + start + "&limit=" + limit,
				queriedResource =>
					InvokeRestRequest(() =>
							_client.Get(new RestRequest(WithLog(queriedResource))
								.AddHeader("X-Device-Id", _registeredDevice.DeviceID)
								.AddHeader("Accept", "application/json")),
						HttpStatusCode.OK).Content);

			return JsonConvert.DeserializeObject<TResult>(content);
		}

		void InitializeCaching(string device, string version)
		{
			// The folder is the temp directory plus device id plus current user id, or the device
			// folder alone when no one is logged in, so each user on a device gets separate
			// caches.
			var cachePath = Path.Combine(
				Path.GetTempPath(),
				device + "/" + (_user == null ? "" : _user.ID)
			);

			// The first two dot-separated parts are read as hexadecimal and packed into one
			// number, e.g. "1.2" gives 0x10002 and "1.10" gives 0x10010; a version without a
			// second part throws IndexOutOfRangeException.
			var pair = version.Split('.');
			var cachePvn = (int.Parse(pair[0], NumberStyles.HexNumber) << 16 | int.Parse(pair[1], NumberStyles.HexNumber));

			Console.WriteLine("CacheVersion: {0} -> 0x{1:X}\nCachePath: {2}", version, cachePvn, cachePath);

			_cacheOfPersistentQueries = new PersistentCache(cachePvn,
				cachePath,
				"persistent_queries",
				-1,
				30*1024*1024,
				5000);

			_cacheOfPersistentData = new PersistentCache(cachePvn,
				cachePath,
				"persistent",
				-1,
				30*1024*1024,
				5000);

			_cacheOfQueries = new PersistentCache(cachePvn,
				cachePath,
				"queries",
				-1,
				10*1024*1024,
				5000);
		}

		/// <summary>
		/// Runs at most once per offline-to-online transition. Pending login takes precedence over
		/// pending registration because LoginUnsafe connects the stored device itself.
		/// </summary>
		void GoOnline()
		{
			if (_isOnline)
				return;

			// Set before the replay so the nested requests, which call GoOnline again, return at
			// once instead of recursing.
			_isOnline = true;

			try
			{
				if (_needDeferredLogin != null) {
					// If this throws, InvokeRestRequest has already called GoOffline and the
					// fields below stay set, so the next success tries again.
					LoginUnsafe(_needDeferredRegister, _needDeferredLogin);
					_needDeferredRegister = null;
					_needDeferredLogin = null;
				} else if (_needDeferredRegister != null) {
					RegisterUnsafe(_needDeferredRegister);
					_needDeferredRegister = null;
				}

				while (_needEnterChannels.Any())
				{
					// Removed only after success, so a failing channel stays at the head of the
					// queue and the ones behind it wait.
					EnterChatUnsafe(_needEnterChannels.First());
					_needEnterChannels.RemoveAt(0);
				}
			}
			catch (IncompatibleServerVersion)
			{
				throw;
			}
			catch (RestApiException)
			{
				// The request that brought the client online has succeeded all the same; what
				// failed here stays queued.
			}
		}

		void GoOffline()
		{
			if (!_isOnline)
				return;

			_isOnline = false;
		}

		/// <summary>
		/// Returns its argument unchanged; every request path passes through it.
		/// </summary>
		string WithLog(string stringToLog)
		{
			return stringToLog;
		}
	}
}
