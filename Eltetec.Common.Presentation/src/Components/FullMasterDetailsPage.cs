/*
 * Hosts a master view and a details view, either side by side in one AbsoluteLayout (split mode)
 * or with details pushed as a separate navigation page. The constructor fixes the mode.
 * InitDetails creates Details, and PushDetails shows it with a binding context; since
 * PoppedDetails sets Details to null, InitDetails must run again before the next push. PushDetails
 * hooks the parent's Popped event, and PoppedDetails unhooks it, tells Details it is disappearing
 * and, in split mode, puts DefaultDetails back in the pane.
 */
using System;
using System.Threading.Tasks;

using Xamarin.Forms;

namespace Eltetec.Common.Presentation.Components
{
	public class FullMasterDetailsPage<DetailsPageType> : ContentPage where DetailsPageType : DetailsContentView, new ()
	{
		View _defaultDetails;
		/// <summary>
		/// Only used in non-split mode: set when the details page is pushed, so a second push is
		/// skipped until PoppedDetails clears it.
		/// </summary>
		bool _detailsIsVisible = false;
		View _master;

		ContentView _masterWrapper;
		ContentView _detailsWrapper;

		public bool IsSplitted { get; private set; }

		public View Master
		{
			get { return _master; }
			set
			{
				_masterWrapper.Content = value;
				_master = value;
			}
		}

		public DetailsPageType Details { get; protected set; }

		public View DefaultDetails
		{
			get { return _defaultDetails; }
			set
			{
				_defaultDetails = value;

				if (IsSplitted)
				{
					_detailsWrapper.Content = _defaultDetails;
				}
			}
		}


		public FullMasterDetailsPage
		(bool splittedScreen)
		{
			_masterWrapper = new ContentView();

			IsSplitted = splittedScreen;
			if (IsSplitted)
			{
				_detailsWrapper = new ContentView();

				// Must follow the creation of _detailsWrapper, because ShowMaster sets layout
				// bounds on both wrappers.
				ShowMaster();

				AbsoluteLayout layout = new AbsoluteLayout();
				layout.Children.Add(_masterWrapper);
				layout.Children.Add(_detailsWrapper);
				Content = layout;
			}
			else
			{
				Content = _masterWrapper;
			}

			// The handler runs ShowPopup, which does nothing unless the page is split.
			MessagingCenter.Subscribe<Application, ContentView>(this, "ShowPopup", (obj, args) => { ShowPopup(args); });
		}

		public void InitDetails()
		{
			Details = new DetailsPageType();
			Details.MasterDetails = this;
		}

		public async Task PushDetails(Object context)
		{
			FullScreenNavigationPage parent = this.GetParent<FullScreenNavigationPage>();
			if (parent != null)
			{
				// The handler is removed only in PoppedDetails, so that method runs again when the
				// navigation stack pops.
				parent.Popped += Navigation_Popped;
			}

			if (IsSplitted)
			{
				Details.BindingContext = context;
				_detailsWrapper.Content = Details;
			}
			else if (!_detailsIsVisible)
			{
				_detailsIsVisible = true;
				var detailsPage = new ContentPage { Content = Details, BindingContext = context };
				NavigationPage.SetHasNavigationBar(detailsPage, false);
				await Navigation.PushAsync(detailsPage);

			}
			Details.OnAppearing();
		}

		public void PopDetails()
		{
			this.GetParent<FullScreenNavigationPage>();
			// In non-split mode the pop raises Popped, whose handler runs PoppedDetails; other
			// cases clean up directly.
			if (Parent is Page && !IsSplitted)
			{
				if (_detailsIsVisible)
				{
					Navigation.PopAsync();
				}
			}
			else
			{
				PoppedDetails();
			}
		}

		void Navigation_Popped(object sender, NavigationEventArgs e)
		{
			PoppedDetails();
		}

		public virtual void PoppedDetails()
		{
			FullScreenNavigationPage parent = this.GetParent<FullScreenNavigationPage>();
			if (parent != null)
			{
				parent.Popped -= Navigation_Popped;
			}

			Details?.OnDisappearing();
			Details = null;
			_detailsIsVisible = false;

			// In split mode the closed details leave the pane to DefaultDetails.
			if (IsSplitted)
			{
				_detailsWrapper.Content = _defaultDetails;
			}
		}

		protected override bool OnBackButtonPressed()
		{
			return base.OnBackButtonPressed();
		}


		public void HideMaster()
		{
			if (IsSplitted)
			{
				AbsoluteLayout.SetLayoutFlags(_masterWrapper, AbsoluteLayoutFlags.All);
				// With proportional flags, a width of 0 hides the master, and the details pane at
				// x 1 with width 1 fills the full width.
				AbsoluteLayout.SetLayoutBounds(_masterWrapper, new Rectangle(0, 0, 0, 1));
				AbsoluteLayout.SetLayoutFlags(_detailsWrapper, AbsoluteLayoutFlags.All);
				AbsoluteLayout.SetLayoutBounds(_detailsWrapper, new Rectangle(1, 0, 1, 1));
			}
		}

		public void ShowMaster()
		{
			if (IsSplitted)
			{
				AbsoluteLayout.SetLayoutFlags(_masterWrapper, AbsoluteLayoutFlags.All);
				AbsoluteLayout.SetLayoutBounds(_masterWrapper, new Rectangle(0, 0, 0.35f, 1));
				AbsoluteLayout.SetLayoutFlags(_detailsWrapper, AbsoluteLayoutFlags.All);
				// A proportional x of 1 right-aligns the pane: with width 0.65 it starts at 0.35
				// of the page, just where the 0.35-wide master ends.
				AbsoluteLayout.SetLayoutBounds(_detailsWrapper, new Rectangle(1, 0, 0.65f, 1));
			}
		}

		public void ShowPopup(ContentView popup)
		{
            // The popup is added last, so it covers the whole layout above both panes.
            if (IsSplitted) {
                (Content as AbsoluteLayout).Children.Add(popup, new Rectangle(0, 0, 1, 1), AbsoluteLayoutFlags.All);
			}
		}
	}
}
