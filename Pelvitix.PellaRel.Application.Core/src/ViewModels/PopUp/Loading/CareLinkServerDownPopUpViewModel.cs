/*
 * Backs a popup shown when the CareLink server is unavailable, displaying how many hours remain
 * until it is expected back. InitializeAsync turns the navigation data into an hour count and
 * stores the localized plural text in AvailableHours for binding. The OK command closes the popup
 * and, when no user is logged in, reinitializes navigation with the sign-up/sign-in view model. A
 * tap command opens the help sheet modally.
 */
using Pelvitix.PellaRel.Application.Core.Localization;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Application.Core.ViewModels.PageSheet.Help;
using Pelvitix.PellaRel.Application.Core.ViewModels.PopUp.Loading;
using Pelvitix.PellaRel.Application.Core.ViewModels.SignUpSignIn;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink;
using Serilog;
using System.Windows.Input;
namespace Pelvitix.PellaRel.Application.Core.ViewModels.PopUp.Loading
{
    public class CareLinkServerDownPopUpViewModel : ViewModelBase
    {
        private static ILogger log => Log.Logger.ForContext(ViewModelConstants.VariableComponentView, nameof(CareLinkServerDownPopUpViewModel));
        private string _availableHours;

        #region Command

        public ICommand PopupOkCommand => new Command(OkButtonExecute);
        public ICommand TapCommand => new Command(async (obj) =>
        {
            await TapCommandExecute();
        });
        public string AvailableHours
        {
            get => _availableHours;
            set => SetProperty(ref _availableHours, value);
        }
        #endregion

        #region Method
        private async Task TapCommandExecute()
        {
            await v_NavigationService.NavigateToModalAsync<HelpPageSheetViewModel>(ViewModelConstants.HelpPageSheetViewModel);
        }

        private void OkButtonExecute(object obj)
        {
            v_PopUpService.ClosePopUp();
            if (!v_PellaRelUser.HasUserLoggedIn()) { v_NavigationService.ReInitializeAsync<SignUpSignInViewModel>(); }
        }

        /// <summary>
        /// Navigation data is accepted either as a TimeSpan or as a string that TimeSpan.TryParse
        /// can read. Anything else, including null, logs a warning and keeps the default timeout.
        /// In every case the hour count is never below the default timeout.
        /// </summary>
        public override Task InitializeAsync(object navigationData)
        {
            double availableHours = CarelinkMaintenance.DefaultCarelinkTimeout.TotalHours;
            if (navigationData is TimeSpan time)
            {
                availableHours = Math.Max(time.TotalHours, CarelinkMaintenance.DefaultCarelinkTimeout.TotalHours);
            }
            else if (navigationData is string strSeconds && TimeSpan.TryParse(navigationData.ToString(), out TimeSpan timeFromSeconds))
            {
                availableHours = Math.Max(timeFromSeconds.TotalHours, CarelinkMaintenance.DefaultCarelinkTimeout.TotalHours);
            }
            else
            {
                // The logged type is null when no navigation data was passed.
                log.Warning("Source Pelvitix.PellaRel.Application.Core - CareLinkServerDownPopUpViewModel - Navigation data is not valid - Data is {type}", navigationData?.GetType());
            }

            // Partial hours are rounded up to a whole hour, so a value of 1.5 hours displays as 2
            // and exactly 2.0 stays 2.
            int availableHoursRounded = (int)Math.Ceiling(availableHours);
            // The rounded count selects the plural form of the localized message.
            AvailableHours = string.Format(TranslateExtensionForViewModel.GetPluralStringForKey(ResourceKeyConstants.CareLinkUnavailableTime, availableHoursRounded));


            return Task.FromResult(false);
        }
        #endregion
    }
}
