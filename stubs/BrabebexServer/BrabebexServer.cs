// Stand-in for the app's backend server, which can't be had: an in-memory server on 127.0.0.1 that does
// the real work of what RestSharpClient and NotificationListener call. The API and the uploads share one
// HTTP address; media are served back from it under media/. JSON uses the [DataMember] names of the
// connector's Model classes. It also hosts the push service that stands in for GCM: a device registers
// (POST push/registrations?sender=...) and gets a registration id, then fetches what SendPush sends to it
// by a long poll (GET push/<id>?from=N answers {"next", "messages"} once there is a message, or after 20 s).
// And it takes the apps' crash reports (POST crashes).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Brabebex.Connector.Client.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Brabebex.Server
{
	sealed class HttpError : Exception
	{
		public readonly int Status;

		public HttpError(int status, string message) : base(message)
		{
			Status = status;
		}
	}

	public sealed class BrabebexServer
	{
		sealed class UserRecord
		{
			public User Model;
			public string Password;
			public string CurrentAvatarId;
			public readonly HashSet<string> Blocked = new HashSet<string>();
			public readonly HashSet<string> UnlockedGeo = new HashSet<string>();
			public readonly HashSet<string> ToldFriends = new HashSet<string>();
			public List<Contact> Contacts = new List<Contact>();
		}

		sealed class DeviceRecord
		{
			public Device Model;
			public string UserId;
			public string ChannelId;
			public GeoData Location;
		}

		sealed class ChannelRecord
		{
			public Channel Model;
			public double Radius;
			public string[] Members = new string[0];
			public readonly HashSet<string> Visitors = new HashSet<string>();
		}

		sealed class BitRecord
		{
			public Bit Model;
			public string ChannelId;
			public string AuthorId;
			public string AvatarId;
			public byte[] Audio;
		}

		sealed class AvatarRecord
		{
			public Avatar Model;
			public string UserId;
			public byte[] Body;
		}

		/// <summary>A registration with the push service: the messages sent to it, in order.</summary>
		sealed class PushRecord
		{
			public readonly List<IDictionary<string, string>> Messages = new List<IDictionary<string, string>>();
		}

		readonly object _lock = new object();
		readonly int _httpPort;
		readonly NotificationHub _hub;
		readonly List<UserRecord> _users = new List<UserRecord>();
		readonly Dictionary<string, DeviceRecord> _devices = new Dictionary<string, DeviceRecord>();
		readonly List<ChannelRecord> _channels = new List<ChannelRecord>();
		readonly List<BitRecord> _bits = new List<BitRecord>();
		readonly List<AvatarRecord> _avatars = new List<AvatarRecord>();
		readonly List<string[]> _reports = new List<string[]>();
		readonly List<Dictionary<string, string>> _crashes = new List<Dictionary<string, string>>();
		readonly Dictionary<string, PushRecord> _pushes = new Dictionary<string, PushRecord>();
		int _lastId;
		HttpListener _http;

		public BrabebexServer(int httpPort, int tcpPort, string channelsFile)
		{
			_httpPort = httpPort;
			_hub = new NotificationHub(tcpPort);
			foreach (JObject seed in JArray.Parse(File.ReadAllText(channelsFile)))
			{
				var channel = new ChannelRecord { Model = new Channel { ID = NewId("c"), Name = (string)seed["name"], Type = (string)seed["type"] } };
				if (seed["lt"] != null)
				{
					channel.Model.GeoData = new GeoData { LatitudeDegrees = (double)seed["lt"], LongitudeDegrees = (double)seed["lg"] };
					channel.Radius = (double)seed["radius"];
				}
				_channels.Add(channel);
			}
		}

		public string BaseAddress
		{
			get { return "http://127.0.0.1:" + _httpPort + "/"; }
		}

		/// <summary>
		/// What the server holds of a device: its push token, its last tracked location, whether its
		/// notice channel is open; of a user, the contacts; and the reports made.
		/// </summary>
		public string PushTokenOf(string deviceId)
		{
			lock (_lock)
				return _devices[deviceId].Model.PushToken;
		}

		public GeoData LocationOf(string deviceId)
		{
			lock (_lock)
				return _devices[deviceId].Location;
		}

		public IList<Contact> ContactsOf(string userId)
		{
			lock (_lock)
				return User(userId).Contacts;
		}

		public bool IsConnected(string deviceId)
		{
			return _hub.IsConnected(deviceId);
		}

		public IList<string[]> Reports
		{
			get { lock (_lock) return _reports.ToList(); }
		}

		/// <summary>The crash reports apps sent: their form fields (raw, app_id, device_id, ...).</summary>
		public IList<Dictionary<string, string>> Crashes
		{
			get { lock (_lock) return _crashes.ToList(); }
		}

		/// <summary>
		/// The push service: sends a message with these extras to the device registered with this id,
		/// which fetches it at once if it is waiting; false if no device has the id.
		/// </summary>
		public bool SendPush(string registrationId, IDictionary<string, string> extras)
		{
			lock (_lock)
			{
				PushRecord push;
				if (registrationId == null || !_pushes.TryGetValue(registrationId, out push))
					return false;
				push.Messages.Add(new Dictionary<string, string>(extras));
				Monitor.PulseAll(_lock);
				return true;
			}
		}

		public void Start()
		{
			_http = new HttpListener();
			_http.Prefixes.Add(BaseAddress);
			_http.Start();
			_hub.Start();
			var http = _http;
			new Thread(() => Listen(http)) { IsBackground = true }.Start();
		}

		public void Stop()
		{
			_http.Close();
			_hub.Stop();
		}

		void Listen(HttpListener http)
		{
			try
			{
				while (true)
				{
					var context = http.GetContext();
					ThreadPool.QueueUserWorkItem(_ => Handle(context));
				}
			}
			catch (Exception)
			{
				// the listener was stopped
			}
		}

		void Handle(HttpListenerContext context)
		{
			var response = context.Response;
			try
			{
				byte[] body;
				using (var buffer = new MemoryStream())
				{
					context.Request.InputStream.CopyTo(buffer);
					body = buffer.ToArray();
				}
				object result;
				lock (_lock)
					result = Dispatch(context.Request, response, body);
				if (result is byte[])
				{
					Write(response, 200, "application/octet-stream", (byte[])result);
				}
				else if (result is string)
				{
					Write(response, response.StatusCode, "text/plain", Encoding.UTF8.GetBytes((string)result));
				}
				else if (result != null)
				{
					Write(response, 200, "application/json", Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(result)));
				}
				else
				{
					Write(response, response.StatusCode == 200 ? 204 : response.StatusCode, null, new byte[0]);
				}
			}
			catch (HttpError e)
			{
				Write(response, e.Status, "text/plain", Encoding.UTF8.GetBytes(e.Message));
			}
			catch (Exception e)
			{
				Write(response, 500, "text/plain", Encoding.UTF8.GetBytes(e.ToString()));
			}
		}

		static void Write(HttpListenerResponse response, int status, string contentType, byte[] content)
		{
			try
			{
				response.StatusCode = status;
				if (contentType != null)
					response.ContentType = contentType;
				response.ContentLength64 = content.Length;
				response.OutputStream.Write(content, 0, content.Length);
				response.Close();
			}
			catch (Exception)
			{
				// the client has gone
			}
		}

		/// <summary>
		/// Routes one request. A returned object is sent as JSON, a string as plain text, bytes as
		/// media and null as an empty reply (204 unless the handler set another status).
		/// </summary>
		object Dispatch(HttpListenerRequest request, HttpListenerResponse response, byte[] body)
		{
			var path = request.Url.AbsolutePath.Trim('/').Split('/');
			var route = request.HttpMethod + " " + string.Join("/", path.Select((x, i) => i > 0 && IsId(x) ? "*" : x));
			var device = Device(request.Headers["X-Device-Id"]);
			var me = Authenticate(request.Headers["Authorization"]);

			switch (route)
			{
				case "POST connect":
					{
						var model = JsonConvert.DeserializeObject<Device>(Encoding.UTF8.GetString(body));
						device = Device(model.DeviceID);
						if (model.PushToken == null && device.Model != null)
							model.PushToken = device.Model.PushToken;
						device.Model = model;
						device.UserId = me == null ? null : me.Model.ID;
						return new Dictionary<string, string> { { "apiVersion", "1.0" }, { "userId", device.UserId } };
					}
				case "POST users":
					{
						var model = JsonConvert.DeserializeObject<User>(Encoding.UTF8.GetString(body));
						if (string.IsNullOrEmpty(model.Login) || string.IsNullOrEmpty(model.Domain))
							throw new HttpError(400, "Login and origin are required");
						if (_users.Any(x => x.Model.Domain == model.Domain && x.Model.Login == model.Login))
							throw new HttpError(409, "User already exists");
						var user = new UserRecord { Model = model, Password = model.Password };
						model.ID = NewId("u");
						model.Password = null;
						_users.Add(user);
						TellFriends(user);
						response.StatusCode = 201;
						return model.ID;
					}
				case "GET users/block":
					return Authorized(me).Blocked.Select(id => UserModel(User(id))).ToList();
				case "PUT users/block/*":
					Authorized(me).Blocked.Add(User(path[2]).Model.ID);
					return null;
				case "DELETE users/block/*":
					Authorized(me).Blocked.Remove(path[2]);
					return null;
				case "POST users/reported":
					{
						var report = JObject.Parse(Encoding.UTF8.GetString(body));
						_reports.Add(new[] { Authorized(me).Model.ID, (string)User((string)report["userId"]).Model.ID, (string)report["reportType"] });
						return null;
					}
				case "GET users/*":
					return UserModel(User(path[1]));
				case "PUT users/*":
					{
						var model = JsonConvert.DeserializeObject<User>(Encoding.UTF8.GetString(body));
						var user = Self(me, path[1]).Model;
						user.AboutMe = model.AboutMe;
						user.EMail = model.EMail;
						user.Name = model.Name;
						user.Phone = model.Phone;
						user.Orientation = model.Orientation;
						user.Gender = model.Gender;
						user.RelationshipStatus = model.RelationshipStatus;
						user.BirthDate = model.BirthDate;
						TellFriends(Self(me, path[1]));
						return null;
					}
				case "GET users/*/avatars":
					return _avatars.Where(x => x.UserId == User(path[1]).Model.ID).Select(x => x.Model).ToList();
				case "GET users/*/avatar":
					{
						var avatar = AvatarOf(User(path[1]));
						if (avatar == null)
							throw new HttpError(404, "No current avatar");
						return avatar;
					}
				case "POST users/*/avatars/*/current":
					Self(me, path[1]).CurrentAvatarId = Avatar(path[3], path[1]).Model.ID;
					return null;
				case "DELETE users/*/avatars/*":
					{
						var user = Self(me, path[1]);
						_avatars.Remove(Avatar(path[3], path[1]));
						if (user.CurrentAvatarId == path[3])
							user.CurrentAvatarId = null;
						return null;
					}
				case "POST users/*/contacts":
					Self(me, path[1]).Contacts = JsonConvert.DeserializeObject<List<Contact>>(Encoding.UTF8.GetString(body));
					return null;
				case "POST track":
					device.Location = JsonConvert.DeserializeObject<GeoData>(Encoding.UTF8.GetString(body));
					if (device.UserId != null)
					{
						foreach (var channel in _channels.Where(x => x.Model.Type == "GEO" && Distance(x.Model.GeoData, device.Location) <= x.Radius))
						{
							if (User(device.UserId).UnlockedGeo.Add(channel.Model.ID))
								Push(User(device.UserId), "2", "channelId", channel.Model.ID, "channelName", channel.Model.Name);
						}
					}
					return null;
				case "GET channels/public":
					return _channels.Where(x => x.Model.Type == "PUBLIC").Select(x => ChannelModel(x, me)).ToList();
				case "GET channels/chat":
					{
						var user = Authorized(me);
						return _channels.Where(x => x.Members.Contains(user.Model.ID)).Select(x => ChannelModel(x, me))
							.OrderByDescending(x => x.LastBitDate).ToList();
					}
				case "GET channels/geo":
					{
						var user = Authorized(me);
						var unlocked = request.QueryString["unlocked"] != "false";
						return _channels.Where(x => x.Model.Type == "GEO" && user.UnlockedGeo.Contains(x.Model.ID) == unlocked)
							.Select(x => ChannelModel(x, me)).ToList();
					}
				case "GET channels/*":
					return ChannelModel(Channel(path[1]), me);
				case "GET channels/*/bits":
					{
						var start = int.Parse(request.QueryString["start"] ?? "0");
						var limit = int.Parse(request.QueryString["limit"] ?? "20");
						return _bits.Where(x => x.ChannelId == Channel(path[1]).Model.ID).Reverse().Skip(start).Take(limit).Select(BitModel).ToList();
					}
				case "GET channels/*/bits/*":
					return BitModel(Bit(path[1], path[3]));
				case "GET channels/*/bits/*/user":
					return UserModel(User(Bit(path[1], path[3]).AuthorId));
				case "GET channels/*/bits/*/avatar":
					{
						var bit = Bit(path[1], path[3]);
						return bit.AvatarId == null ? AvatarOf(User(bit.AuthorId)) : Avatar(bit.AvatarId, bit.AuthorId).Model;
					}
				case "GET channels/*/subscribers":
					{
						Authorized(me);
						var channel = Channel(path[1]);
						var members = channel.Model.Type == "CHAT" ? channel.Members : channel.Visitors.ToArray();
						return members.Select(id => UserModel(User(id))).ToList();
					}
				case "GET channels/*/users":
					return Participants(Channel(path[1])).Select(id => UserModel(User(id))).ToList();
				case "POST channels/*/devices":
					{
						var channel = Channel(path[1]);
						device.ChannelId = channel.Model.ID;
						if (device.UserId != null)
							channel.Visitors.Add(device.UserId);
						return null;
					}
				case "POST chats":
					{
						var user = Authorized(me);
						var data = JObject.Parse(Encoding.UTF8.GetString(body));
						var members = new[] { User((string)data["userId1"]).Model.ID, User((string)data["userId2"]).Model.ID };
						if (!members.Contains(user.Model.ID))
							throw new HttpError(403, "Not a member of this chat");
						var chat = _channels.FirstOrDefault(x => x.Model.Type == "CHAT" && x.Members.OrderBy(id => id).SequenceEqual(members.OrderBy(id => id)));
						if (chat == null)
						{
							chat = new ChannelRecord { Model = new Channel { ID = NewId("c"), Name = (string)data["name"], Type = "CHAT" }, Members = members };
							_channels.Add(chat);
						}
						return ChannelModel(chat, me);
					}
				case "POST bit":
					return PostBit(request, response, body, device, Authorized(me));
				case "POST avatar":
					{
						var form = new Multipart(request.ContentType, body);
						var user = Self(me, form.Fields["user-id"]);
						var avatar = new AvatarRecord { UserId = user.Model.ID, Body = form.Files["avatar"] };
						avatar.Model = new Avatar { ID = NewId("a"), UploadTime = Now() };
						avatar.Model.Url = BaseAddress + "media/avatars/" + avatar.Model.ID;
						_avatars.Add(avatar);
						if (form.Fields["current"] == bool.TrueString || user.CurrentAvatarId == null)
							user.CurrentAvatarId = avatar.Model.ID;
						response.StatusCode = 201;
						response.AddHeader("X-Avatar-Id", avatar.Model.ID);
						response.AddHeader("Location", avatar.Model.Url);
						return "";
					}
				case "POST crashes":
					_crashes.Add(Encoding.UTF8.GetString(body).Split('&').Select(x => x.Split(new[] { '=' }, 2))
						.ToDictionary(x => Uri.UnescapeDataString(x[0].Replace('+', ' ')), x => x.Length > 1 ? Uri.UnescapeDataString(x[1].Replace('+', ' ')) : ""));
					response.StatusCode = 201;
					return "";
				case "POST push/registrations":
					{
						if (string.IsNullOrEmpty(request.QueryString["sender"]))
							throw new HttpError(400, "INVALID_SENDER");
						var id = NewId("r");
						_pushes[id] = new PushRecord();
						return id;
					}
				case "GET push/*":
					{
						PushRecord push;
						if (!_pushes.TryGetValue(path[1], out push))
							throw new HttpError(404, "NotRegistered");
						var from = int.Parse(request.QueryString["from"] ?? "0");
						if (push.Messages.Count <= from)
							Monitor.Wait(_lock, 20000);
						return new { next = push.Messages.Count, messages = push.Messages.Skip(from).ToList() };
					}
				case "GET media/bits/*":
					return _bits.First(x => x.Model.Url.EndsWith("/" + path[2])).Audio;
				case "GET media/avatars/*":
					return _avatars.First(x => x.Model.Url.EndsWith("/" + path[2])).Body;
			}
			throw new HttpError(404, "No such resource: " + request.HttpMethod + " " + request.Url.AbsolutePath);
		}

		object PostBit(HttpListenerRequest request, HttpListenerResponse response, byte[] body, DeviceRecord device, UserRecord user)
		{
			var form = new Multipart(request.ContentType, body);
			var channel = Channel(form.Fields["channel-id"]);
			if (channel.Model.Type == "CHAT" && !channel.Members.Contains(user.Model.ID))
				throw new HttpError(403, "Not a member of this chat");
			string avatarId;
			form.Fields.TryGetValue("avatar-id", out avatarId);
			var bit = new BitRecord { ChannelId = channel.Model.ID, AuthorId = user.Model.ID, AvatarId = avatarId, Audio = form.Files["bit"] };
			bit.Model = new Bit
			{
				ID = NewId("b"),
				RecordTime = Now(),
				Duration = double.Parse(form.Fields["duration"], CultureInfo.InvariantCulture),
				Comment = "",
				GeoData = device.Location
			};
			bit.Model.Url = BaseAddress + "media/bits/" + bit.Model.ID;
			_bits.Add(bit);

			var notice = JsonConvert.SerializeObject(new { type = 1, body = new { channelId = channel.Model.ID, bitId = bit.Model.ID } });
			// the sender's device too: the app shows its own bit when the notice comes
			foreach (var listener in _devices.Values.Where(x => x.ChannelId == channel.Model.ID))
				_hub.Send(listener.Model.DeviceID, notice);
			foreach (var member in channel.Members.Where(x => x != user.Model.ID))
				Push(User(member), "1", "chatId", channel.Model.ID, "bitId", bit.Model.ID, "username", user.Model.Name, "userId", user.Model.ID);

			response.StatusCode = 201;
			response.AddHeader("X-Bit-Id", bit.Model.ID);
			response.AddHeader("Location", bit.Model.Url);
			return "";
		}

		/// <summary>Tells the users whose uploaded contacts hold this user's e-mail or phone that the user joined, once each.</summary>
		void TellFriends(UserRecord user)
		{
			var model = user.Model;
			foreach (var friend in _users.Where(x => x.Contacts.Any(c => (c.EMails ?? new string[0]).Contains(model.EMail ?? model.Login) || (c.Phones ?? new string[0]).Contains(model.Phone ?? ""))))
				if (user.ToldFriends.Add(friend.Model.ID))
					Push(friend, "3", "username", model.Name, "userId", model.ID);
		}

		/// <summary>
		/// A push to each device of the user that gave a push token: its type and extras by name.
		/// </summary>
		void Push(UserRecord user, string type, params string[] extras)
		{
			var message = new Dictionary<string, string> { { "type", type } };
			for (var i = 0; i < extras.Length; i += 2)
				message[extras[i]] = extras[i + 1];
			foreach (var device in _devices.Values.Where(x => x.UserId == user.Model.ID && x.Model.PushToken != null))
				SendPush(device.Model.PushToken, message);
		}

		static bool IsId(string segment)
		{
			return segment.Length > 1 && "ucbar".IndexOf(segment[0]) >= 0 && segment.Skip(1).All(char.IsDigit);
		}

		string NewId(string kind)
		{
			return kind + (++_lastId);
		}

		static long Now()
		{
			return (long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalMilliseconds;
		}

		/// <summary>
		/// Great-circle distance in metres.
		/// </summary>
		static double Distance(GeoData a, GeoData b)
		{
			const double toRadians = Math.PI / 180;
			var h = Math.Pow(Math.Sin((b.LatitudeDegrees - a.LatitudeDegrees) * toRadians / 2), 2)
				+ Math.Cos(a.LatitudeDegrees * toRadians) * Math.Cos(b.LatitudeDegrees * toRadians)
				* Math.Pow(Math.Sin((b.LongitudeDegrees - a.LongitudeDegrees) * toRadians / 2), 2);
			return 2 * 6371000 * Math.Asin(Math.Sqrt(h));
		}

		/// <summary>
		/// Decides who asks from HTTP Basic "ORIGIN(login)"; no header means a guest.
		/// </summary>
		UserRecord Authenticate(string authorization)
		{
			if (authorization == null || !authorization.StartsWith("Basic "))
				return null;
			var pair = Encoding.UTF8.GetString(Convert.FromBase64String(authorization.Substring(6)));
			var colon = pair.IndexOf(':');
			var name = pair.Substring(0, colon);
			var open = name.IndexOf('(');
			if (open < 0 || !name.EndsWith(")"))
				throw new HttpError(401, "Invalid user ID");
			var origin = name.Substring(0, open);
			var login = name.Substring(open + 1, name.Length - open - 2);
			var user = _users.FirstOrDefault(x => x.Model.Domain == origin && x.Model.Login == login);
			if (user == null)
				throw new HttpError(401, "Invalid user ID");
			if (user.Password != pair.Substring(colon + 1))
				throw new HttpError(401, "Invalid password");
			return user;
		}

		static UserRecord Authorized(UserRecord me)
		{
			if (me == null)
				throw new HttpError(401, "Not authorized");
			return me;
		}

		UserRecord Self(UserRecord me, string userId)
		{
			if (Authorized(me).Model.ID != userId)
				throw new HttpError(403, "Only the user may change this");
			return me;
		}

		DeviceRecord Device(string deviceId)
		{
			if (deviceId == null)
				return new DeviceRecord();
			DeviceRecord device;
			if (!_devices.TryGetValue(deviceId, out device))
				_devices[deviceId] = device = new DeviceRecord { Model = new Device { DeviceID = deviceId } };
			return device;
		}

		UserRecord User(string userId)
		{
			var user = _users.FirstOrDefault(x => x.Model.ID == userId);
			if (user == null)
				throw new HttpError(404, "Invalid user ID");
			return user;
		}

		ChannelRecord Channel(string channelId)
		{
			var channel = _channels.FirstOrDefault(x => x.Model.ID == channelId);
			if (channel == null)
				throw new HttpError(404, "No such channel");
			return channel;
		}

		BitRecord Bit(string channelId, string bitId)
		{
			var bit = _bits.FirstOrDefault(x => x.ChannelId == channelId && x.Model.ID == bitId);
			if (bit == null)
				throw new HttpError(404, "No such bit");
			return bit;
		}

		AvatarRecord Avatar(string avatarId, string userId)
		{
			var avatar = _avatars.FirstOrDefault(x => x.Model.ID == avatarId && x.UserId == userId);
			if (avatar == null)
				throw new HttpError(404, "No such avatar");
			return avatar;
		}

		Avatar AvatarOf(UserRecord user)
		{
			return _avatars.Where(x => x.Model.ID == user.CurrentAvatarId).Select(x => x.Model).FirstOrDefault();
		}

		IEnumerable<string> Participants(ChannelRecord channel)
		{
			return _devices.Values.Where(x => x.ChannelId == channel.Model.ID && x.UserId != null).Select(x => x.UserId).Distinct();
		}

		User UserModel(UserRecord user)
		{
			var model = JsonConvert.DeserializeObject<User>(JsonConvert.SerializeObject(user.Model));
			model.Avatar = AvatarOf(user);
			model.BitsCount = _bits.Count(x => x.AuthorId == user.Model.ID);
			model.OnlineStatus = _devices.Values.Any(x => x.UserId == user.Model.ID && _hub.IsConnected(x.Model.DeviceID)) ? "ONLINE" : "OFFLINE";
			return model;
		}

		Channel ChannelModel(ChannelRecord channel, UserRecord me)
		{
			var last = _bits.LastOrDefault(x => x.ChannelId == channel.Model.ID);
			return new Channel
			{
				ID = channel.Model.ID,
				Name = channel.Model.Name,
				Type = channel.Model.Type,
				GeoData = channel.Model.GeoData,
				UsersCount = _devices.Values.Count(x => x.ChannelId == channel.Model.ID),
				LastBitDate = last == null ? 0 : last.Model.RecordTime,
				IsViewed = me != null && channel.Visitors.Contains(me.Model.ID)
			};
		}

		Bit BitModel(BitRecord bit)
		{
			var model = JsonConvert.DeserializeObject<Bit>(JsonConvert.SerializeObject(bit.Model));
			var author = User(bit.AuthorId);
			model.User = UserModel(author);
			model.Avatar = bit.AvatarId == null ? AvatarOf(author) : _avatars.Where(x => x.Model.ID == bit.AvatarId).Select(x => x.Model).FirstOrDefault();
			return model;
		}
	}
}
