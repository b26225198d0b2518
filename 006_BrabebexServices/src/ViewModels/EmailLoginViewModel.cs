using System;
using System.Threading;
using Brabebex.Connector;

namespace Brabebex.Services.ViewModels
{
	/// <summary>
	/// Logs the session in with an e-mail and password and keeps them for the next start. Success and
	/// error are raised on the context that submitted; an error is the task's exception, whose inner
	/// exception is the cause.
	/// </summary>
	public class EmailLoginViewModel
	{
		readonly Session session;
		readonly EMailRegistrationSettings settings;

		public EmailLoginViewModel (Session session, EMailRegistrationSettings settings)
		{
			this.session = session;
			this.settings = settings;
		}

		public event Action<Credentials> OnLoginSuccess;

		public event Action<Exception> OnLoginError;

		public Domain Domain { get; set; }

		public string Login { get; set; }

		public string Password { get; set; }

		public bool HasErrors {
			get { return string.IsNullOrEmpty (Login) || string.IsNullOrEmpty (Password); }
		}

		public void SubmitLogin ()
		{
			var credentials = new Credentials { userDomain = Domain, userEMail = Login, userPassword = Password };
			var context = SynchronizationContext.Current;
			session.ConnectAsAsync (credentials).ContinueWith (task => {
				if (!task.IsFaulted) {
					settings.Login = credentials.userEMail;
					settings.Password = credentials.userPassword;
					settings.Commit ();
				}
				EmailRegistrationViewModel.Raise (context, () => {
					if (task.IsFaulted) {
						if (OnLoginError != null)
							OnLoginError (task.Exception.Flatten ());
					} else if (OnLoginSuccess != null) {
						OnLoginSuccess (credentials);
					}
				});
			});
		}
	}
}
