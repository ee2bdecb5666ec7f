/*
 * Shows a local HTML help file whose path is the asset folder plus a configured help subfolder
 * plus a file name. The constructor sets a default file; passing a file name as navigation data
 * replaces it and marks the page as modal. The modal flag changes what happens when the app
 * returns to the foreground: the base handling is skipped, the previous page's view state is
 * updated, any auto-close pop-up is closed, and this page is removed from the stack.
 */
using System.IO;
using System.Threading.Tasks;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Domain.Configuration.AppConfiguration;
using Pelvitix.PellaRel.Infrastructure.Platform.PlatformServices;
using Serilog;
using static Pelvitix.PellaRel.Domain.Configuration.AppConfiguration.AppConfiguration;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.Help

{
    public class HelpViewModel : ViewModelBase
    {
        private string helpUrl;
        private bool isDisplayedAsModal;
        /// <summary>
        /// This is a property, so ForContext runs on every use rather than once.
        /// </summary>
        private static ILogger logger => Log.Logger.ForContext("SourceContext", "HelpViewModel");


        public string HelpUrl
        {
            get => helpUrl;
            set => SetProperty(ref helpUrl, value);
        }

        public bool IsDisplayedAsModal
        {
            get => isDisplayedAsModal;
            set => SetProperty(ref isDisplayedAsModal, value);
        }

        public HelpViewModel()
        {
            HelpUrl = Path.Combine(GetHelpFilePath(), UnitedStatesHtmlName);
        }

        public override Task InitializeAsync(object navigationData)
        {
            // Null or empty data keeps the default file and non-modal mode; non-empty data must be
            // a string or the cast throws.
            if (!string.IsNullOrEmpty(navigationData?.ToString()))
            {
                var modalHelpFileName = (string)navigationData;

                IsDisplayedAsModal = true;

                HelpUrl = Path.Combine(GetHelpFilePath(), modalHelpFileName);
            }

            return base.InitializeAsync(navigationData);
        }

        public override void HandleAppPlatformEvent(PlatformEvents platformEvent)
        {
            // Only a foreground event while modal skips the base handling.
            if (platformEvent != PlatformEvents.AppForeGround || !IsDisplayedAsModal)
            {
                base.HandleAppPlatformEvent(platformEvent);
                return;
            }

            logger.Information("Help page is modal, so we have added a already existing page to the top of the navstack");

            v_NavigationService.PreviousPageViewModel.UpdateViewStateOnSheetClose();

            if (v_PopUpService.IsCurrentPopUpIsAutoClosePopUp())
            {
                v_PopUpService.ClosePopUpFromPreviousPage();
            }
            
            logger.Information("Entered");

            // The removal task is started but not awaited, so this method returns before the page
            // leaves the stack.
            v_NavigationService.RemoveFromStackAsync().ConfigureAwait(true);
        }

        private string GetHelpFilePath()
        {
            var localHtmlAssetPath = GetAssetFilePath();
            var accessClaimHelpLocation = GetFilePathFromAppCOnfiguration(PellaRelPathType.Help, AccessClaimHelpLocation);

            return Path.Combine(localHtmlAssetPath, accessClaimHelpLocation);
        }

        /// <summary>
        /// Ignores option and forwards to the single-argument base overload, so both overloads
        /// behave the same.
        /// </summary>
        public override Task InitializeAsync(object navigationData, int option)
        {
            if (!string.IsNullOrEmpty(navigationData?.ToString()))
            {
                var modalHelpFileName = (string)navigationData;

                IsDisplayedAsModal = true;

                HelpUrl = Path.Combine(GetHelpFilePath(), modalHelpFileName);
            }

            return base.InitializeAsync(navigationData);
        }
    }
}
