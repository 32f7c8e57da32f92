using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Eltetec.Recruiter.Presentation.ViewModels;
using Eltetec.Common.Presentation.Components;

namespace Eltetec.Recruiter.Presentation.Content
{
    /// <summary>
    /// EvaluationPanelContentView content panel for evaluations of a talent
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EvaluationPanelContentView : ContentView
    {
        public double _recruiterEvaluatingSelectedLeft = 0;

        /// <summary>
        /// The view model whose recruiter selection this panel follows.
        /// </summary>
        private EvaluationPanelViewModel _viewModel;

        /// <summary>
        /// Gets or sets the recruiter evaluating selected. It's use to determine where location of the selected RecruiterEvaluating icon in the panel
        /// </summary>
        /// <value>The recruiter evaluating selected.</value>
        public View RecruiterEvaluatingSelected
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the recruiter evaluating selected left.
        /// </summary>
        /// <value>The recruiter evaluating selected left.</value>
        public double RecruiterEvaluatingSelectedLeft 
        { 
            get 
            {
                return this._recruiterEvaluatingSelectedLeft;
            } 
            private set 
            {
                this._recruiterEvaluatingSelectedLeft = value;
            } 
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="T:Eltetec.Recruiter.Presentation.Content.EvaluationPanelContentView"/> class.
        /// </summary>
        public EvaluationPanelContentView()
        {
            InitializeComponent();

            // Item positions shift whenever the recruiter list re-lays out, so the triangle offset
            // is recomputed each time.
            this.ListRecruiterEvaluating.LayoutChanged += (sender, e) => RecruiterEvaluatingChanged();

            this.EvaluationsScrollView.Content.SizeChanged += (sender, e) => 
            {
                // The indicator stays visible only while it is still visible and the content is
                // taller than the viewport. Once hidden, this handler never shows it again.
                if (this.EvaluationsScrollView.Content.Height > this.EvaluationsScrollView.Height && this.ScrollIndicator.IsVisible)
                {
                    this.ScrollIndicator.IsVisible = true;
                }
                else
                {
                    this.ScrollIndicator.IsVisible = false;
                }
            };
        }

        /// <summary>
        /// Recruiters evaluating changed.
        /// </summary>
        private void RecruiterEvaluatingChanged()
        {
            // GetView returns null when the selected evaluation has no view in the recruiter list;
            // the current recruiter's own icon then acts as the selected one.
            var recruiterEvaluatingSelected = this.ListRecruiterEvaluating.GetView((this.BindingContext as EvaluationPanelViewModel).SelectedRecruiterEvaluating);
            if (recruiterEvaluatingSelected != null)
            {
                this.RecruiterEvaluatingSelected = recruiterEvaluatingSelected;
            }
            else
            {
                this.RecruiterEvaluatingSelected = this.CurrentRecruiterEvaluatingView;
            }

            // The X offset is measured relative to this panel, not the list, so it stays valid
            // when the recruiter strip scrolls. The extra 10 shifts the triangle in from the
            // icon's left edge.
            this.RecruiterEvaluatingSelectedLeft = RecruiterEvaluatingSelected.GetRelativeBounds(this).X + 10;

            // The private setter raises no notification, so this call is what moves the triangle
            // bound to this value through TranslationX.
            this.OnPropertyChanged("RecruiterEvaluatingSelectedLeft");
        }

        /// <summary>
        /// Override View.OnBindingContextChanged method to handle RecruiterEvaluatingChanged event of the EvaluationPanelViewModel
        /// </summary>
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // The handler moves from the previous view model to the new one, so only the current
            // one reaches this panel.
            if (_viewModel != null)
            {
                _viewModel.RecruiterEvaluatingChangeHandler -= RecruiterEvaluatingChanged;
            }
            _viewModel = BindingContext as EvaluationPanelViewModel;

            //Handle RecruiterEvaluating change
            if (BindingContext != null)
            {
                (BindingContext as EvaluationPanelViewModel).RecruiterEvaluatingChangeHandler += RecruiterEvaluatingChanged;
            }
        }

        /// <summary>
        /// Evaluations the scrolled.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">E.</param>
        private void EvaluationsScrolled(object sender, ScrolledEventArgs e)
        {
            // Only a fully opaque indicator starts a fade, so scroll events arriving during the
            // fade do not restart it.
            if (this.ScrollIndicator.Opacity >= 1)
            {
                this.ScrollIndicator.FadeTo(0, 250).ContinueWith((fadeTask) => { 
                    // The continuation may run off the UI thread, so the visibility change is sent
                    // back to the main thread.
                    Device.BeginInvokeOnMainThread(() => { 
                        this.ScrollIndicator.IsVisible = false;
                    });
                });
            }
        }
    }
}
