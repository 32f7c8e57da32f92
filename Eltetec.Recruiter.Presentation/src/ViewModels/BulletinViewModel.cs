/*
 * Pages through a bulletin entity. The Next and Previous commands move CurrentPageIndex between 0
 * and Model.PageCount - 1, and every index change raises HasPrevious and HasNext so that bound
 * controls refresh. The page list is built once in the constructor, with one view model per string
 * in Model.PageContent.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Eltetec.Recruiter.Entities;
using Xamarin.Forms;

namespace Eltetec.Recruiter.Presentation.ViewModels
{
    public class BulletinViewModel : Common.Presentation.ViewModels.ViewModel
    {
        #region Properties

        public ICommand PreviousCommand { get; private set; }
        public ICommand NextCommand { get; private set; }

        public static readonly BindableProperty CurrentPageIndexProperty = BindableProperty.Create(nameof(CurrentPageIndex), typeof(int), typeof(BulletinViewModel), defaultValue: 0, defaultBindingMode: BindingMode.TwoWay, defaultValueCreator: default, propertyChanged: default, validateValue: default);

        public int CurrentPageIndex
        {
            get { return (int)GetValue(CurrentPageIndexProperty); }
            set
            {
                SetValue(CurrentPageIndexProperty, value);
                // HasPrevious and HasNext are computed from the index, so they have no setter of
                // their own to raise a notification and are announced here.
                OnPropertyChanged(nameof(HasPrevious));
                OnPropertyChanged(nameof(HasNext));
            }
        }

        public List<BulletinPageViewModel> BulletinPages { get; private set; }

        public bool HasPrevious => CurrentPageIndex > 0;
        /// <summary>
        /// With a PageCount of 3, this is true at indexes 0 and 1 and false at 2; with a PageCount
        /// of 0 it is false because 0 &lt; -1 fails.
        /// </summary>
        public bool HasNext => CurrentPageIndex < Model.PageCount - 1;

        #region Models
        public BulletinEntity Model { get; private set; }
        #endregion

        #endregion

        #region Constructors

        public BulletinViewModel(BulletinEntity bulletin, INavigation navigation) : base(navigation)
        {
            Model = bulletin;
            NextCommand = new Command(NextPage);
            PreviousCommand = new Command(PreviousPage);

            CurrentPageIndex = 0;
            
            BulletinPages = Model.PageContent.Select(str => new BulletinPageViewModel(str)).ToList();
        }

        #endregion

        public void NextPage()
        {
            // The HasNext guard keeps repeated taps on the last page from moving the index past
            // the end.
            if (HasNext)
                CurrentPageIndex += 1;
        }

        public void PreviousPage()
        {
            // The HasPrevious guard stops the index at 0.
            if (HasPrevious)
                CurrentPageIndex -= 1;
        }

        /// <summary>
        /// Wraps a single page string so that the page list can bind to Content.
        /// </summary>
        public class BulletinPageViewModel
        {
            public string Content { get; private set; }
            public BulletinPageViewModel(string content)
            {
                Content = content;
            }
        }

    }
}
