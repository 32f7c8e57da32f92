/*
 * Lists the candidate application's filled requisites as row view models. It tracks whether a
 * document is downloading by listening to every row's loading events. DocumentLoading and
 * IsVisible are bindable, two-way and false by default; HideCommand only sets IsVisible back to
 * false.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Eltetec.Common.Presentation.ViewModels;
using Xamarin.Forms;

namespace Eltetec.Recruiter.Presentation.ViewModels
{
    public class RequisiteListViewModel : ViewModel
    {
        public CandidateViewModel Application { get; private set; }
        public List<RequisiteItemListViewModel> Requisites { get;  private set; }

        /// <summary>
        /// The arguments after TwoWay are null, so there are no validation, change or coercion
        /// callbacks.
        /// </summary>
        public static readonly BindableProperty IsVisibleProperty = BindableProperty.Create("IsVisible", typeof(bool), typeof(RequisiteListViewModel), false, BindingMode.TwoWay, null, null, null, null, null);
        public bool IsVisible
        {
            get { return (bool)GetValue(IsVisibleProperty); }
            set { SetValue(IsVisibleProperty, value); }
        }

        public static readonly BindableProperty DocumentLoadingProperty = BindableProperty.Create("DocumentLoading", typeof(bool), typeof(RequisiteListViewModel), false, BindingMode.TwoWay, null, null, null, null, null);
        public bool DocumentLoading
        {
            get { return (bool)GetValue(DocumentLoadingProperty); }
            set { SetValue(DocumentLoadingProperty, value); }
        }

        public ICommand HideCommand { get; set; }
        public RequisiteListViewModel(CandidateViewModel applicationViewModel, INavigation navigation) : base(navigation)
        {
            Application = applicationViewModel;

            // The lambda captures index and increments it per row, so rows get 0, 1, 2 and so on,
            // in order. ToList runs the query once, so the numbering happens only once.
            int index = 0;
            Requisites = Application.Application.FilledRequisites.Select(r =>
            {
                var item = new RequisiteItemListViewModel(r, index++, navigation);
                // Both handlers ignore which row fired: a start sets DocumentLoading true and any
                // finish sets it false.
                item.LoadingStarted += this.LoadingStarted;
                item.LoadingFinished += this.LoadingFinished;
                return item;
            }).ToList();


            HideCommand = new Command(() =>
            {
                IsVisible = false;
            });
        }

        public void LoadingStarted(RequisiteItemListViewModel item)
        {
            DocumentLoading = true;
        }

        public void LoadingFinished(RequisiteItemListViewModel item)
        {
            DocumentLoading = false;
        }
    }
}
