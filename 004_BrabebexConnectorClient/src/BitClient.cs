/*
 * Presents one recorded message from a chat, exposing its author, avatar, time, duration, location
 * and audio. Author and avatar objects come from the injected factories on each access. Audio is
 * fetched the same way as avatar bodies: a weakly cached task is reused unless it faulted or was
 * canceled, and otherwise bytes are served from local storage when present or downloaded on the
 * thread pool.
 */
using System;
using System.Threading.Tasks;
using Brabebex.Connector.Client.Model;

namespace Brabebex.Connector.Client
{
	public class BitClient : Bit
	{
		private readonly IRestApi _restApi;
		private Model.Bit _bit;
		private readonly ChatClient _chatClient;
		private readonly IAvatarsFactory _avatarsFactory;
		private readonly IUsersFactory _userFactory;
		private WeakReference _bodyRequest;
		private readonly object _monitor = new object();

		internal BitClient(IRestApi restApi, Model.Bit model, ChatClient chatClient, IAvatarsFactory avatarsFactory, IUsersFactory userFactory)
		{
			_restApi = restApi;
			_bit = model;
			_chatClient = chatClient;
			_avatarsFactory = avatarsFactory;
			_userFactory = userFactory;
		}

		internal void UpdateModel(Model.Bit model)
		{
			// Updates without an author are ignored and the previous model is kept, because User
			// and Avatar both read the author.
			if (model.User != null)
			{
				_bit = model;
			}
		}

		public override Location Location
		{
			get
			{
				if (_bit.GeoData != null)
				{
					// Builds a new Location on every read, and returns null when the bit carries
					// no geo data.
					return new Location
						{
							LatitudeDegrees = _bit.GeoData.LatitudeDegrees,
							LongitudeDegrees = _bit.GeoData.LongitudeDegrees
						};
				}
				return null;
			}
		}

		public override Chat Chat
		{
			get { return _chatClient; }
		}

		public override User User
		{
			get{ return _userFactory.CreateUser(_bit.User); }
		}

		public override Avatar Avatar
		{
			get
			{
				if (_bit.Avatar == null)
				{
					// Falls back to the author's current avatar when the bit names none of its
					// own.
					return User.Avatar;
				}
				return _avatarsFactory.CreateAvatar(_bit.Avatar, _bit.User);
			}
		}

		public override DateTime DateTime
		{
			// RecordTime counts milliseconds from the Unix epoch; for example, 86,400,000 gives
			// 1970-01-02 00:00 with an unspecified DateTimeKind.
			get{ return new DateTime(1970, 1, 1, 0, 0, 0).AddMilliseconds(_bit.RecordTime); }
		}

		public override string ID
		{
			get
			{
				// A missing or empty id throws InvalidOperationException instead of being
				// returned.
				if (string.IsNullOrEmpty(_bit.ID))
				{
					throw new InvalidOperationException("UserID cannot be null or empty, if this exception thrown, please contact me asap (SAM!)");
				}
				return _bit.ID;
			}
		}

		public override TimeSpan Duration
		{
			// The model stores seconds as a double, so 2.5 becomes two and a half seconds.
			get{ return TimeSpan.FromSeconds(_bit.Duration); }
		}

		public override Task<byte[]> QueryAudioAsync()
		{
			Task<byte[]> queryTask;
			lock (_monitor)
			{
				if (_bodyRequest != null)
				{
					queryTask = (Task<byte[]>) _bodyRequest.Target;
					if (queryTask != null && !queryTask.IsFaulted && !queryTask.IsCanceled)
					{
						return queryTask;
					}
				}

				byte[] result;
				if (_restApi.TryGetLocalAudio(_bit, out result))
				{
					var taskCompletionSource = new TaskCompletionSource<byte[]>();
					taskCompletionSource.SetResult(result);
					queryTask = taskCompletionSource.Task;
				}
				else
				{
					queryTask = Task<byte[]>.Factory.StartNew(() => _restApi.DownloadAudio(_bit));
				}
				_bodyRequest = new WeakReference(queryTask);
				return queryTask;
			}
		}

		public override byte[] QueryAudio()
		{
			return QueryAudioAsync().Result;
		}

		[Obsolete]
		public override User QuerySender()
		{
			return _userFactory.CreateUser(_bit.User);
		}

		[Obsolete]
		public override Avatar QueryAvatar()
		{
			// Unlike the Avatar property, this passes the bit's avatar model to the factory even
			// when it is null, with no fallback to the author.
			return _avatarsFactory.CreateAvatar(_bit.Avatar, _bit.User);
		}
	}
}
