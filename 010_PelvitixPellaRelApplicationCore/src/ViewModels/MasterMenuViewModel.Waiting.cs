using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Pelvitix.PellaRel.Application.Core.Localization;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
using Pelvitix.PellaRel.Domain.Configuration.FeatureConfiguration;
using Pelvitix.PellaRel.Domain.Configuration.FeatureConfiguration.Enums;
using Pelvitix.PellaRel.Domain.Configuration.FeatureConfiguration.Models;
using Pelvitix.PellaRel.Infrastructure.Common.Enums;
using Pelvitix.PellaRel.Infrastructure.Common.Configuration;
using Microsoft.Maui.Controls;
using MenuItem = Pelvitix.PellaRel.Domain.Configuration.FeatureConfiguration.Models.MenuItem;
# nullable disable

namespace Pelvitix.PellaRel.Application.Core.ViewModels
{
    /// <summary>
    /// Menu entries whose screens are not in the build yet. This piece is left out of the build;
    /// each case moves back into selMenuItem in MasterMenuViewModel.cs when its screen builds.
    /// </summary>
    public partial class MasterMenuViewModel
    {
        private async Task selMenuItem(object id)
        {
            var navigationItem = (NavigationDrawerItem)id;
            switch (navigationItem.MenuViewId)
            {
                case FeatureIdentifier.MyProfile:
                    await v_NavigationService.NavigateToAsync<ViewModels.MyProfile.MyProfileViewModel>();
                    break;

                case FeatureIdentifier.SettingsView:
                    await v_NavigationService.NavigateToAsync<ViewModels.Settings.SettingsViewModel>(navigationItem.MenuViewId);
                    break;

                case FeatureIdentifier.AboutView:
                    await v_NavigationService.NavigateToAsync<ViewModels.About.AboutViewModel>();                     
                    break;

                case FeatureIdentifier.HelpView:
                    await v_NavigationService.NavigateToAsync<ViewModels.Help.HelpViewModel>();
                    break;
            }
        }
    }
}
