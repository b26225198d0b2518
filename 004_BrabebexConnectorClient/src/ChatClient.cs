/*
 * Wraps a Channel model as a Chat, answering property reads from the model and turning REST calls
 * into tasks. The participant, subscriber and history queries share one lock and keep a weak
 * reference to their last task. A caller arriving while that task is still running gets the same
 * task instead of a new request. UpdateModel swaps the model that later reads and later-running
 * tasks use, and SetDistance stores a distance supplied from outside. EnterChat invalidates users
 * and bits for the channel, enters it, then raises OnChatEnter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Brabebex.Connector.Client.Model;

namespace Brabebex.Connector.Client
{
	internal class ChatClient : Chat
	{
		private Channel _model;
		private readonly IRestApi _restApi;
		private readonly Func<UserClient> _userClient;
		private readonly IBitsFactory _bitsFactory;
		private readonly IUsersFactory _usersFactory;
		private readonly IAvatarsFactory _avatarsFactory;
		private readonly NotificationListener _notificationListener;

		internal ChatClient(
			IRestApi restApi,
			Channel model,
			Func<UserClient> userClient,
			IBitsFactory bitsFactory,
			IUsersFactory usersFactory,
			IAvatarsFactory avatarsFactory,
			NotificationListener notificationListener
			)
		{
			_model = model;
			_restApi = restApi;
			_userClient = userClient;
			_bitsFactory = bitsFactory;
			_usersFactory = usersFactory;
			_avatarsFactory = avatarsFactory;
			_notificationListener = notificationListener;
		}

		internal Channel Model
		{
			get
			{
				return _model;
			}
		}

		internal void SetDistance(double distance)
		{
			_distanceInMeters = distance;
		}

		private double? _distanceInMeters;

		public override double? DistanceInMeters
		{
			get
			{
				return _distanceInMeters;
			}
		}

		public override bool Visited
		{
			get
			{
				return _model.IsViewed;
			}
		}

		internal void UpdateModel(Channel newModel)
		{
			_model = newModel;
		}

		public override Type ChatType
		{
			get
			{
				return _model.Type.DeserializeChatType();
			}
		}

		public override string Name
		{
			get
			{
				return _model.Name;
			}
		}

		public override string ID
		{
			get
			{
				return _model.ID;
			}
		}

		public override int UsersCount
		{
			get
			{
				return _model.UsersCount;
			}
		}

		public override DateTime DateTime
		{
			get
			{
				// LastBitDate is read as milliseconds after 1970-01-01, so 86400000 gives
				// 1970-01-02; the resulting DateTime has Kind Unspecified.
				return new DateTime(1970, 1, 1).AddMilliseconds(_model.LastBitDate);
			}
		}

		public override Location Location
		{
			get
			{
				// A zero latitude or a zero longitude counts as no position, so latitude 0 with
				// longitude 30 returns null.
				if (_model.GeoData != null && _model.GeoData.LatitudeDegrees != 0 && _model.GeoData.LongitudeDegrees != 0)
				{
					return new Location
					{
						LatitudeDegrees = _model.GeoData.LatitudeDegrees,
						LongitudeDegrees = _model.GeoData.LongitudeDegrees,
					};
				}

				return null;
			}
		}

		private readonly object _monitor = new object();

		/// <summary>
		/// Being weak, the reference lets a finished or unreferenced task be collected; a null
		/// Target simply leads to a new request.
		/// </summary>
		private WeakReference _queryParticipantsTask;

		public override Task<IEnumerable<User>> QueryParticipantsAsync()
		{
			lock (_monitor)
			{
				if (_queryParticipantsTask != null)
				{
					var task = ((Task<IEnumerable<User>>)_queryParticipantsTask.Target);
					if (task != null && !task.IsCompleted)
					{
						return task;
					}
				}

				// The Select is deferred, so Count() runs CreateUser over every user here, and
				// each later enumeration of the returned sequence runs it again.
				var newTask = Task<IEnumerable<User>>.Factory.StartNew(() =>
				{
					var users = _restApi
						.GetChannelUsers(_model)
						.Select(user =>
						{
							return _usersFactory.CreateUser(user);
						});

					// The model's UsersCount is updated as a side effect of the query.
					_model.UsersCount = users.Count();

					return users;
				});

				_queryParticipantsTask = new WeakReference(newTask);

				return newTask;
			}
		}

		private WeakReference _querySubscribersTask;

		/// <summary>
		/// Uses the same task reuse as QueryParticipantsAsync but leaves UsersCount unchanged.
		/// </summary>
		public override Task<IEnumerable<User>> QuerySubscribersAsync()
		{
			lock (_monitor)
			{
				if (_querySubscribersTask != null)
				{
					var task = ((Task<IEnumerable<User>>)_querySubscribersTask.Target);
					if (task != null && !task.IsCompleted)
					{
						return task;
					}
				}

				var newTask = Task<IEnumerable<User>>.Factory.StartNew(() =>
				{
					return _restApi
						.GetChannelSubscribers(_model)
						.Select(user =>
						{
							return _usersFactory.CreateUser(user);
						});
				});
					
				_querySubscribersTask = new WeakReference(newTask);

				return newTask;
			}
		}

		private WeakReference _queryHistoryTask;
		/// <summary>
		/// Limit and start are stored with the task so only a call with matching paging reuses it.
		/// </summary>
		private int _queryHistoryLimit;
		private int _queryHistoryStart;

		/// <summary>
		/// A pending request is returned only to a call with the same limit and start values.
		/// </summary>
		public override Task<IEnumerable<Bit>> QueryHistoryAsync(int limit = 20, int start = 0)
		{
			lock (_monitor)
			{
				if (_queryHistoryTask != null)
				{
					var task = ((Task<IEnumerable<Bit>>)_queryHistoryTask.Target);
					if (task != null && !task.IsCompleted && limit == _queryHistoryLimit && start == _queryHistoryStart)
					{
						return task;
					}
				}

				var newTask = Task<IEnumerable<Bit>>.Factory.StartNew(() =>
				{
					return _restApi.GetChannelBits(_model, limit, start)
						.Select(bit =>
						{
							return _bitsFactory.CreateBit(bit, _model);
						});
				});

				// A new request replaces the stored one even when an older request with other
				// paging is still running; that task still completes for its own caller.
				_queryHistoryTask = new WeakReference(newTask);
				_queryHistoryLimit = limit;
				_queryHistoryStart = start;

				return newTask;
			}
		}

		// The server offers no invitation call, so inviting throws.
		public override void InviteNewParticipant(User newParticipant) { throw new UnauthorizedAccessException(); }

		/// <summary>
		/// Raised by EnterChat after the enter request returns, with this chat as argument.
		/// </summary>
		internal event Action<ChatClient> OnChatEnter;

		/// <summary>
		/// ForceHeartbit runs first. The Func is invoked on every send, so the user client in
		/// effect at send time creates the bit, and the bits factory wraps it for this channel.
		/// </summary>
		public override Bit SendBit(byte[] audio, TimeSpan duration)
		{
			_notificationListener.ForceHeartbit();

			return _bitsFactory.CreateBit(_userClient().CreateBit(_model, audio, duration), _model);
		}

		public override void EnterChat()
		{
			// Both invalidations run before the enter request, keyed by the channel ID.
			_restApi.InvalidateChannelUsers(_model.ID);
			_restApi.InvalidateChannelBits(_model.ID);

			_restApi.EnterChat(_model);

			if (OnChatEnter != null)
				OnChatEnter(this);
		}
	}
}
