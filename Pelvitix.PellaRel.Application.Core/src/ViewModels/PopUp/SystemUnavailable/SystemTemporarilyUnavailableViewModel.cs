/*
 * Backs a system-temporarily-unavailable popup with Close and Help actions. Close shuts the app
 * down through a platform dependency when two conditions hold: the device is Android, and the
 * running app version differs from the allowed-list checked version stored in the user's account
 * state. Otherwise Close dismisses the popup, reports PopupButton1 to any registered handler and,
 * if no user is logged in, restarts navigation at the sign-up/sign-in screen. Help opens the help
 * sheet modally.
 */
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Application.Core.ViewModels.PageSheet.Help;
using Pelvitix.PellaRel.Application.Core.ViewModels.SignUpSignIn;
using Pelvitix.PellaRel.Infrastructure.Utilities.DependencyService;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.PopUp.SystemUnavailable
{

    public class SystemTemporarilyUnavailableViewModel : ViewModelBase
    {
        #region ICommand
        public ICommand SystemTemporarilyUnavailablePopUpCloseCommand => new Command(PopUpCloseCommandExecute);

        public ICommand SystemTemporarilyUnavailablePopUpHelpCommand => new Command(PopUpHelpCommandExecute);
        #endregion

        #region Constructor
        #endregion

        #region Methods
        private void PopUpCloseCommandExecute()
        {
            string version = v_CrossPlatformService.GetAppVersionInfo();
            // For example, Android with a running version that differs from the recorded one
            // closes the app. Any other platform, or equal versions, takes the popup path.
            if (v_CrossPlatformService.GetDevicePlatformInfo() == Infrastructure.Utilities.CrossPlatformService.DevicePlatformInfo.Android
                && v_PellaRelUser.UserAccountState.AllowedlistCheckedVersion != version)
            {
                ViewModelLocator.Resolve<IDependencyService>().Get<ICloseApplication>().closeApplication();
            }
            else
            {
                v_PopUpService.ClosePopUp();
                PopupButtonHandler?.Invoke(Services.PopUpService.PopupButtonId.PopupButton1);
                if (!v_PellaRelUser.HasUserLoggedIn())
                {
                    v_NavigationService.ReInitializeAsync<SignUpSignInViewModel>(null);
                }
            }

        }

        protected void PopUpHelpCommandExecute()
        {
            v_NavigationService.NavigateToModalAsync<HelpPageSheetViewModel>(typeof(HelpPageSheetViewModel).Name, null).ConfigureAwait(true);
        }

        #endregion
    }

}
