/*
 * Code-behind for a Xamarin.Forms candidate list that passes taps, row appearances and menu
 * actions to its bound CandidateListViewModel. It keeps a reference to the bound view model so it
 * can stop the list's refresh spinner once the refresh command can run again. On phones it also
 * lays popups sent through MessagingCenter over its root layout.
 */
using System;
using Eltetec.Common.Presentation.Components;
using Eltetec.Recruiter.Presentation.Components;
using Eltetec.Recruiter.Presentation.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Eltetec.Recruiter.Presentation.Content {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CandidateListContentView : ContentView {
        public CandidateListContentView() {
            InitializeComponent();

            // Clearing the selection at once leaves no row highlighted, so the same row can raise
            // ItemSelected again.
            this.CandidateList.ItemSelected += (sender, e) => { ((ListView)sender).SelectedItem = null; };

            if (Device.Idiom == TargetIdiom.Phone) {
                // Proportional bounds (0,0,1,1) with AbsoluteLayoutFlags.All make the popup cover
                // the whole root layout, which must be an AbsoluteLayout.
                MessagingCenter.Instance.Subscribe<Application, ContentView>(this, "ShowPopup", (obj, popup) => {
                    ((AbsoluteLayout) base.Content).Children.Add(popup,new Rectangle(0,0,1,1), AbsoluteLayoutFlags.All);
                });
            }
        }

        /// <summary>
        /// The view model whose refresh command this view listens to.
        /// </summary>
        CandidateListViewModel _viewModel;

        protected override void OnBindingContextChanged() {
            base.OnBindingContextChanged();

            // The handler moves from the previous view model to the new one, so only the current
            // one reaches this view.
            if (_viewModel != null) {
                _viewModel.RefreshCandidatesCommand.CanExecuteChanged -= RefreshCandidatesCommand_CanExecuteChanged;
            }
            _viewModel = BindingContext as CandidateListViewModel;
            if (BindingContext != null) {
                (BindingContext as CandidateListViewModel).RefreshCandidatesCommand.CanExecuteChanged += RefreshCandidatesCommand_CanExecuteChanged;
            }
        }

        void CandidateItemTapped(object sender, ItemTappedEventArgs e) {
            (e.Item as CandidateItemListViewModel).CandidateSelectionCommand.Execute(e.Item);
        }

        void RefreshCandidatesCommand_CanExecuteChanged(object sender, EventArgs e) {
            // CanExecute turning true is read as the end of a refresh, so the spinner stops only
            // then. A change to false leaves it running.
            if ((BindingContext as CandidateListViewModel).RefreshCandidatesCommand.CanExecute(null)) {
                CandidateList.EndRefresh();
            }
        }

        /// <summary>
        /// Three Parent steps up is where this view expects the MasterDetailPage, and setting
        /// IsPresented shows its menu.
        /// </summary>
        void MenuButtonTapped(object sender, EventArgs e) {
            (base.Parent.Parent.Parent as MasterDetailPage).IsPresented = true;
        }

        /// <summary>
        /// Each row's view model is passed to the list view model as that row comes into view.
        /// </summary>
        void ItemAppearing(object sender, ItemVisibilityEventArgs e) {
            (this.BindingContext as CandidateListViewModel).ItemListAppearing(e.Item as CandidateItemListViewModel);
        }

        void NetworkReachabilityChange(bool isReachable) { }

        private void OptionsButtonTapped(object sender, EventArgs e) {
            var vm = BindingContext as CandidateListViewModel;

            vm.IsOptionsMenuVisible = !vm.IsOptionsMenuVisible;
            this.GetParent<FullScreenNavigationPage>();        
        }

        private void HideOptionPanel(object sender, EventArgs e) {
            this.GetParent<FullScreenNavigationPage>();                        
            (this.BindingContext as CandidateListViewModel).IsOptionsMenuVisible = false;
        }
    }
}
