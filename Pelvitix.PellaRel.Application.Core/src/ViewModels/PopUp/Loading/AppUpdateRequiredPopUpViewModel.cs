/*
 * Backs a popup telling the user an app update is required, with one command that opens the
 * platform's store page and another that opens the help sheet modally. The update path picks a
 * store URL by mobile platform, logs it, closes the popup and then awaits the cross-platform
 * service to open the store. That service is resolved once in the constructor and shared by both
 * steps.
 */
using Pelvitix.PellaRel.Application.Core.Localization;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Application.Core.ViewModels.PageSheet.Help;
using Pelvitix.PellaRel.Domain.Configuration.AppConfiguration;
using Pelvitix.PellaRel.Infrastructure.Common.Enums;
using Pelvitix.PellaRel.Infrastructure.Utilities.CrossPlatformService;
using Serilog;
using System.Windows.Input;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.PopUp.Loading
{
    public class AppUpdateRequiredPopUpViewModel : ViewModelBase
    {
        private readonly ICrossPlatformService _crossPlatformService;

        private static ILogger log => Log.Logger.ForContext(ViewModelConstants.VariableComponentView, nameof(AppUpdateRequiredPopUpViewModel));

        #region Commands
        public ICommand UpdatePopUpCommand => new Command(async () => await UpdatePopUpCommandExecute());
        public ICommand TapCommand => new Command(async (obj) =>
        {
            await TapCommandExecute();
        });
        #endregion

        #region methods
        async Task TapCommandExecute()
        {
            await v_NavigationService.NavigateToModalAsync<HelpPageSheetViewModel>(ViewModelConstants.HelpPageSheetViewModel);
        }
        #endregion

        public async Task UpdatePopUpCommandExecute()
        {
            // The package name comes from the overridable GetPackageName so a subclass can supply
            // a different id, and only the Google Play URL uses it.
            var packageName = GetPackageName();

            // The Google entry is a format string whose placeholder receives the package name,
            // while the Apple URL is used exactly as configured.
            var storeURL = _crossPlatformService.GetMobilePlatform() == MobilePlatform.iOS
                           ? PellaRelPathConfig.Instance.GetStoreURL(PellaRelPathType.AppleAppStore)
                           : string.Format(PellaRelPathConfig.Instance.GetStoreURL(PellaRelPathType.GoogleAppStore), packageName);


            log.Information("Opening App Store {Store}",storeURL);
            // The popup closes before the awaited store launch, so it is already gone even if
            // opening the store fails.
            v_PopUpService.ClosePopUp();
            await _crossPlatformService.OpenAppStoreOrGoogleStore(storeURL);
        }

        protected virtual string GetPackageName() => AppInfo.PackageName;

        public AppUpdateRequiredPopUpViewModel()
        {
            _crossPlatformService = ViewModelLocator.Resolve<ICrossPlatformService>();
        }
    }
}
