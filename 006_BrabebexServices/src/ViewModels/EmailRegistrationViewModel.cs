using System;
using System.Threading;
using System.Threading.Tasks;
using Brabebex.Connector;

namespace Brabebex.Services.ViewModels
{
	/// <summary>
	/// Signs a user up and connects the session as that user. Success and error are raised on the
	/// context that submitted; an error is the task's exception, whose inner exception is the cause.
	/// </summary>
	public class EmailRegistrationViewModel
	{
		readonly BrabebexService service;
		readonly Session session;
		readonly EMailRegistrationSettings settings;

		public EmailRegistrationViewModel (BrabebexService service, Session session, EMailRegistrationSettings settings)
		{
			this.service = service;
			this.session = session;
			this.settings = settings;
		}

		public event Action<Credentials> OnRegistrationSuccess;

		public event Action<Exception> OnRegistrationError;

		public string Login { get; set; }

		public string Name { get; set; }

		public string Password { get; set; }

		public bool HasErrors {
			get { return string.IsNullOrEmpty (Login) || string.IsNullOrEmpty (Name) || string.IsNullOrEmpty (Password); }
		}

		public void SubmitRegistration ()
		{
			SubmitRegistration (new Profile { Domain = Domain.Brabebex, Login = Login, EMail = Login, Name = Name });
		}

		public void SubmitRegistration (Profile profile)
		{
			var password = Password;
			var context = SynchronizationContext.Current;
			service.RegisterAsync (profile, password).ContinueWith (task => {
				session.ConnectAs (task.Result);
				settings.Login = task.Result.userEMail;
				settings.Password = password;
				settings.Commit ();
				return task.Result;
			}).ContinueWith (task => Raise (context, () => {
				if (task.IsFaulted) {
					if (OnRegistrationError != null)
						OnRegistrationError (task.Exception.Flatten ());
				} else if (OnRegistrationSuccess != null) {
					OnRegistrationSuccess (task.Result);
				}
			}));
		}

		internal static void Raise (SynchronizationContext context, Action action)
		{
			if (context == null)
				action ();
			else
				context.Post (_ => action (), null);
		}
	}
}
