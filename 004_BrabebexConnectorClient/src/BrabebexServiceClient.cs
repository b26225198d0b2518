/*
 * Builds a device descriptor, one REST API instance and the listener endpoint, then opens sessions
 * or registers new users. Every session returned by Connect shares that API instance and device.
 */
using System;
using Brabebex.Connector.Client.Model;

namespace Brabebex.Connector.Client
{
	public class BrabebexServiceClient : BrabebexService
	{
		const string ClientVersion = "1.0";

		private readonly IRestApi _api;
		private readonly Model.Device _device;
		private readonly string _listenerHost;
		private readonly int _listenerPort;

		public BrabebexServiceClient(IRestApiFactory apiFactory, string listenerHost, string deviceId, string pushToken = null)
		{
			_device = new Model.Device {DeviceID = deviceId, ClientVersion = ClientVersion, PushToken = pushToken, Platform = "ANDROID"};
			_api = apiFactory.CreateRestApi();
			var uri = new Uri(listenerHost);
			_listenerHost = uri.Host;
			_listenerPort = uri.Port;
		}

		public override Session Connect(Credentials credentials)
		{
			return new SessionClient(_api, _listenerHost, _listenerPort, _device, credentials);
		}

		public override Credentials Register(Profile profile, string password)
		{
			var user = new Model.User
			{
				AboutMe = profile.AboutMe,
				Domain = profile.Domain.Serialize(),
				EMail = profile.EMail,
				Login = profile.Login,
				Name = profile.Name,
				Password = password,
				Phone = profile.Phone,
				Orientation = profile.Orientation.Serialize(),
				Gender = profile.Gender.Serialize(),
				RelationshipStatus = profile.RelationshipStatus.Serialize(),
				BirthDate = profile.BirthDate == null ? (long?) null : profile.BirthDate.Value.Ticks
			};
			// The device is registered before the user, and the user returned by RegisterUser
			// supplies the credentials.
			_api.Register(_device);
			var newUser = _api.RegisterUser(_device, user);
			// The server's origin string becomes the domain and its login fills the email field;
			// an origin with no mapping throws InvalidOperationException.
			return new Credentials {userDomain = newUser.Domain.DeserializeDomain(), userEMail = newUser.Login, userPassword = password};
		}
	}
}
