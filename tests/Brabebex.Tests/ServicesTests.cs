using System;
using System.IO;
using System.Threading;
using Android.App;
using Android.Host;
using Brabebex.Connector;
using Brabebex.Services;
using Brabebex.Services.Droid;
using Brabebex.Services.ViewModels;
using TinyIoC;
using Xunit;

namespace Brabebex.Tests
{
	/// <summary>
	/// The services through BrabebexApplicationService as BrabebexApplication calls it, on a device of the
	/// Android stand-in, against the backend stand-in.
	/// </summary>
	[Collection("Server")]
	public class ServicesTests : IDisposable
	{
		readonly ServerFixture _f;
		readonly string _folder = Path.Combine(Path.GetTempPath(), "brabebex-device-" + Guid.NewGuid().ToString("N"));

		public ServicesTests(ServerFixture fixture)
		{
			_f = fixture;
			Device.StartHeadless(_folder, null);
		}

		public void Dispose()
		{
			TinyIoCContainer.Current.Resolve<Session>().Dispose();
			Device.Current.Stop();
		}

		/// <summary>What BrabebexApplication.StartService does, on the device as it is now.</summary>
		TinyIoCContainer StartApp()
		{
			Session old;
			if (TinyIoCContainer.Current.TryResolve(out old))
				old.Dispose();
			return BrabebexApplicationService.GetTinyIoCContainer(new Application(), _f.Server.BaseAddress, null);
		}

		/// <summary>A new start of the app on the same device: preferences are read anew.</summary>
		TinyIoCContainer RestartApp()
		{
			Device.StartHeadless(_folder, null);
			return StartApp();
		}

		[Fact]
		public void AFreshDeviceConnectsAsAGuest()
		{
			var session = StartApp().Resolve<Session>();
			Assert.Null(session.User);
			Assert.NotEmpty(session.QueryAvailableChats(Chat.Type.Public));
		}

		[Fact]
		public void SigningUpKeepsTheCredentialsForTheNextStart()
		{
			var registration = StartApp().Resolve<EmailRegistrationViewModel>();
			var done = new ManualResetEvent(false);
			Credentials credentials = null;
			registration.OnRegistrationSuccess += x => { credentials = x; done.Set(); };
			registration.OnRegistrationError += x => done.Set();
			registration.Login = "Zoe" + Guid.NewGuid().ToString("N").Substring(0, 8) + "@example.org";
			registration.Name = "Zoe";
			registration.Password = "secret1";
			registration.SubmitRegistration();

			Assert.True(done.WaitOne(20000));
			Assert.Equal(registration.Login, credentials.userEMail);
			Assert.Equal("Zoe", TinyIoCContainer.Current.Resolve<Session>().User.Profile.Name);

			var session = RestartApp().Resolve<Session>();
			Assert.Equal(registration.Login, session.User.Profile.Login);
			Assert.Equal(registration.Login, TinyIoCContainer.Current.Resolve<EMailRegistrationSettings>().Login);
		}

		[Fact]
		public void AWrongPasswordGivesTheErrorTheLoginPanelReads()
		{
			var service = _f.NewService();
			var login = _f.SignUp(service, "Yan").userEMail;
			var viewModel = StartApp().Resolve<EmailLoginViewModel>();
			var done = new ManualResetEvent(false);
			Exception error = null;
			viewModel.OnLoginError += x => { error = x; done.Set(); };
			viewModel.Domain = Domain.Brabebex;
			viewModel.Login = login;
			viewModel.Password = "wrong-password";
			viewModel.SubmitLogin();

			Assert.True(done.WaitOne(20000));
			Assert.IsType<Brabebex.Connector.Client.Model.RestApiException>(error.InnerException);
			Assert.Contains("Invalid password", error.InnerException.InnerException.Message);
			Assert.Equal("", TinyIoCContainer.Current.Resolve<EMailRegistrationSettings>().Login);
			Assert.NotEmpty(TinyIoCContainer.Current.Resolve<Session>().QueryAvailableChats(Chat.Type.Public));
		}

		[Fact]
		public void CommittedSettingsAreReadBackAfterARestart()
		{
			var container = StartApp();
			var application = container.Resolve<ApplicationSettings>();
			application.WiFiOnly = true;
			application.WorkInBackground = WorkInBackgroundStatus.SilentMode;
			application.Notifications.Remove(NotificationsEnum.NewChannelUnlocked);
			application.Commit();
			var tutorial = container.Resolve<TutorialSettings>();
			tutorial.TutorialCompleted = true;
			tutorial.Commit();
			container.Resolve<PushNotificationsSettings>().SetNewMessages("c7", 2);

			container = RestartApp();
			application = container.Resolve<ApplicationSettings>();
			Assert.True(application.WiFiOnly);
			Assert.Equal(WorkInBackgroundStatus.SilentMode, application.WorkInBackground);
			Assert.Equal(new[] { NotificationsEnum.NewPrivateMessage, NotificationsEnum.FriendJoinedBrabebex }, application.Notifications.ToArray());
			Assert.True(container.Resolve<TutorialSettings>().TutorialCompleted);
			Assert.Equal(2, container.Resolve<PushNotificationsSettings>().MissedNewMessages);
		}
	}
}
