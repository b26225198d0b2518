/*
 * Wraps one avatar model for a given user and serves its image bytes. It also forwards default
 * selection and deletion to the REST API. Body requests are cached as a weakly held task under a
 * lock, so concurrent callers share one lookup or download.
 */
using System;
using System.Threading.Tasks;
using Brabebex.Connector.Client.Model;

namespace Brabebex.Connector.Client
{
	public class AvatarClient : Avatar
	{
		/// <summary>
		/// Held weakly so a finished task and its bytes can be collected once no caller keeps them;
		/// a later query then repeats the local lookup or download.
		/// </summary>
		private WeakReference _bodyRequest;
		private readonly object _monitor = new object();
		private readonly IRestApi _api;
		private Model.Avatar _avatar;
		private readonly Model.User _user;
		private bool _isDefault;

		public AvatarClient(IRestApi restApi, Model.Avatar model, Model.User user)
		{
			_api = restApi;
			_avatar = model;
			_user = user;
		}

		public override bool IsDefault
		{
			get { return _isDefault;  }
		}

		internal void UpdateModel(Model.Avatar model)
		{
			_avatar = model;
		}

		internal AvatarClient AsDefault(bool value)
		{
			_isDefault = value;
			return this;
		}

		public override string ID
		{
			get { return _avatar.ID; }
		}

		public override Task<byte[]> QueryAvatarBodyAsync()
		{
			Task<byte[]> queryTask;
			lock (_monitor)
			{
				if (_bodyRequest != null)
				{
					// A cached task is reused only while it is still alive and not faulted or
					// canceled, so a failed request is retried on the next call.
					queryTask = (Task<byte[]>)_bodyRequest.Target;
					if (queryTask != null && !queryTask.IsFaulted && !queryTask.IsCanceled)
					{
						return queryTask;
					}
				}

				byte[] result;
				if (_api.TryGetLocalAvatar(_avatar, out result))
				{
					var taskCompletionSource = new TaskCompletionSource<byte[]>();
					taskCompletionSource.SetResult(result);
					queryTask = taskCompletionSource.Task;
				}
				else
				{
					queryTask = Task<byte[]>.Factory.StartNew(() => _api.DownloadAvatar(_avatar));
				}
				_bodyRequest = new WeakReference(queryTask);
				return queryTask;
			}
		}

		public override byte[] QueryAvatarBody()
		{
			// Blocks the caller, and a failure surfaces wrapped in an AggregateException.
			return QueryAvatarBodyAsync().Result;
		}

		public override void SetDefault()
		{
			_api.SetUserCurrentAvatar(_user, _avatar);
			// Runs after the server call, so if that call throws, the local user model keeps its
			// old avatar; IsDefault changes only through AsDefault.
			_user.Avatar = _avatar;
		}

		public override void Delete()
		{
			_api.DeleteAvatar(_user.ID, _avatar.ID);
		}
	}
}
