/*
 * Wraps a campaign entity for one list row and takes the row's background from the application
 * resources, so that neighbouring rows alternate between two colours.
 */
using Eltetec.Recruiter.Entities;
using Xamarin.Forms;

namespace Eltetec.Recruiter.Presentation.ViewModels
{
    public class CampaignItemListViewModel : Common.Presentation.ViewModels.ViewModel
    {
        #region Model

        public CampaignEntity Model { get; private set; }

        #endregion Model

        #region Actions

        public Color BackgroundColor { get; private set; }

        #endregion


        public CampaignItemListViewModel(CampaignEntity campaign, int index, INavigation navigation) : base(navigation)
        {
            Model = campaign;
            // Indexes 0 and 2 get NeutralLightColor and index 1 gets LightColor; the casts require
            // both resource keys to hold Color values.
            BackgroundColor = index % 2 == 0 ? (Color)App.Current.Resources["NeutralLightColor"] : (Color)App.Current.Resources["LightColor"];
        }
    }
}
