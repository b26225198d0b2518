using System;
using Android.Content;
using Brabebex.Connector;
using Brabebex.Connector.Client;
using Brabebex.Connector.Client.ServiceStack;
using Brabebex.Services.ViewModels;
using TinyIoC;

namespace Brabebex.Services.Droid
{
	/// <summary>
	/// The composition root: registers in TinyIoCContainer.Current the settings, the location provider,
	/// the service and a session connected with the saved credentials (or as a guest), and the view
	/// models. Start and Stop run and halt what works in the background.
	/// </summary>
	public static class BrabebexApplicationService
	{
		const string PreferencesName = "brabebex_settings";

		static readonly object monitor = new object ();
		static bool started;

		/// <summary>
		/// The API and the uploads are at apiBaseAddress; the notice channel is on the same host, at the
		/// next port.
		/// </summary>
		public static TinyIoCContainer GetTinyIoCContainer (Context context, string apiBaseAddress, string pushToken)
		{
			var container = TinyIoCContainer.Current;
			var preferences = context.GetSharedPreferences (PreferencesName, FileCreationMode.Private);
			var registration = new EMailRegistrationSettings (preferences);
			container.Register (new TutorialSettings (preferences));
			container.Register (new ApplicationSettings (preferences));
			container.Register (new PushNotificationsSettings (preferences));
			container.Register (new AddressBookSettings (preferences));
			container.Register (registration);
			container.Register<ILocationProvider> (new EarthLocationService (context));

			var api = new Uri (apiBaseAddress);
			var deviceId = Android.Provider.Settings.Secure.GetString (context.ContentResolver, Android.Provider.Settings.Secure.AndroidId);
			BrabebexService service = new BrabebexServiceClient (new RestSharpClientFactory (apiBaseAddress, apiBaseAddress),
				"tcp://" + api.Host + ":" + (api.Port + 1), deviceId, pushToken);
			container.Register (service);

			Session session;
			if (string.IsNullOrEmpty (registration.Login) || string.IsNullOrEmpty (registration.Password)) {
				session = service.Connect (Credentials.None);
			} else {
				session = service.Connect (new Credentials {
					userDomain = Domain.Brabebex,
					userEMail = registration.Login,
					userPassword = registration.Password
				});
			}
			container.Register (session);
			container.Register (new EmailRegistrationViewModel (service, session, registration));
			container.Register (new EmailLoginViewModel (session, registration));
			return container;
		}

		public static void Start (Context context)
		{
			lock (monitor) {
				if (started)
					return;
				started = true;
				((EarthLocationService)TinyIoCContainer.Current.Resolve<ILocationProvider> ()).Start ();
				TinyIoCContainer.Current.Resolve<Session> ().ForceOnlineAsync ();
			}
		}

		public static void Stop (Context context)
		{
			lock (monitor) {
				if (!started)
					return;
				started = false;
				((EarthLocationService)TinyIoCContainer.Current.Resolve<ILocationProvider> ()).Stop ();
				TinyIoCContainer.Current.Resolve<Session> ().ForceOfflineAsync ();
			}
		}
	}
}
