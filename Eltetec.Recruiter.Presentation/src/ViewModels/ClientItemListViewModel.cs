/*
 * Represents one client in an account switcher. The item is marked as selected when the current
 * recruiter belongs to that client. Selecting an unselected item needs a network connection; it
 * switches the current user to the recruiter tied to this client.
 */
using System.Linq;
using Eltetec.Common.Helpers;
using Eltetec.Common.Helpers.Abstractions;
using Eltetec.Recruiter.Business.Service;
using Eltetec.Recruiter.Entities;
using Eltetec.Recruiter.Helpers;

using Xamarin.Forms;

namespace Eltetec.Recruiter.Presentation.ViewModels
{
	public class ClientItemListViewModel
	{
		private ClientEntity _model;

		public string Name {
			get { return _model.Name; }
		}

		public bool IsSelected { get; private set; }

		public Command SelectCommand { get; private set; }

		public ClientItemListViewModel(ClientEntity model)
		{
			_model = model;

			var currentRecruiter = CurrentUserService.Instance.CurrentUser.CurrentRecruiter;
			// Computed once here, so the flag reflects the recruiter that was current when the
			// item was built.
			IsSelected = currentRecruiter.Client.Id == _model.Id;

			SelectCommand = new Command(Select);
		}

		public void Select()
		{
			if (!DependencyService.Get<INetworkReachability>().IsReachable) {
				App.Current.DisplayLocalizedAlert("menu.switchaccount_networkerror.title", "menu.switchaccount_networkerror.content", "menu.switchaccount_networkerror.button");
				return;
			}

			if (IsSelected == false) {
				// First requires the user to have a recruiter for this client. Failures of the
				// asynchronous switch are only logged.
				CurrentUserService.Instance.CurrentUser.SwitchRecruiter (CurrentUserService.Instance.CurrentUser.Recruiters.First(arg => arg.Client.Id == _model.Id)).ContinueWith(arg => {
					if (arg.IsFaulted)
					{
						Logger.Debug(arg.Exception.ToString());
					}
				});
			}
		}
	}
}
