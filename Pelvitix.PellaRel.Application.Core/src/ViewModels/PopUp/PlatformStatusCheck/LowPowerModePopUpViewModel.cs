/*
 * Backs the low power mode pop-up and chooses its header, description and help page by the stored
 * platform value. Android and iOS each get their own localization keys. The texts are localized
 * again on every read rather than computed once. OK dismisses the pop-up and then reports
 * PopupButton1 through the optional PopupButtonHandler.
 */
using System.Windows.Input;
using Pelvitix.PellaRel.Application.Core.Localization;
using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Application.Core.ViewModels.PageSheet.Help;
using Pelvitix.PellaRel.Infrastructure.Common.Enums;
using Pelvitix.PellaRel.Infrastructure.Utilities.DomainConfiguration;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using Microsoft.Maui.Controls;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.PopUp.PlatformStatusCheck
{
    public class LowPowerModePopUpViewModel : ViewModelBase
    {
        /// <summary>
        /// These backing fields only hold the last localized text, and they are overwritten on each
        /// read of the matching property.
        /// </summary>
        private string _HeaderText;
        private string _DescriptionText;

        /// <summary>
        /// This value drives every platform branch in the getters and in the help command. It is
        /// readonly, so it cannot change after construction.
        /// </summary>
        private readonly MobilePlatform _CurrentPlatform;

        public string HeaderText
        {
            get
            {
                if (_CurrentPlatform == MobilePlatform.Android)
                {
                    _HeaderText = v_LocalizationKeys.AndroidLowPowerModePopUpTitle.Localize();
                }
                else if (_CurrentPlatform == MobilePlatform.iOS)
                {
                    _HeaderText = v_LocalizationKeys.LowPowerModePopUpTitle.Localize();
                }

                // For a platform other than Android or iOS neither branch runs, so the previous
                // value is returned, which is null at first.
                return _HeaderText;
            }
        }

        public string DescriptionText
        {
            get
            {
                if (_CurrentPlatform == MobilePlatform.Android)
                {
                    _DescriptionText = v_LocalizationKeys.AndroidLowPowerModePopUpDescription.Localize();
                }
                else if (_CurrentPlatform == MobilePlatform.iOS)
                {
                    _DescriptionText = v_LocalizationKeys.LowPowerModePopUpDescription.Localize();
                }

                return _DescriptionText;
            }
        }

        public ICommand HelpCommand => new Command(HelpCommandExecute);

        public ICommand LowPowerModePopUpOKCommand => new Command(PopUpOKCommandExecute);

        private void PopUpOKCommandExecute()
        {
            v_PopUpService.ClosePopUp();
            PopupButtonHandler?.Invoke(PopupButtonId.PopupButton1);
        }

        private void HelpCommandExecute()
        {
            // If the platform is neither iOS nor Android, no help page opens.
            if (_CurrentPlatform == MobilePlatform.iOS)
            {
                v_NavigationService.NavigateToModalAsync<HelpPageSheetViewModel>(nameof(v_LocalizationKeys.LowPowerModePopUpHelpPageTitle)).ConfigureAwait(true);
            }
            else if (_CurrentPlatform == MobilePlatform.Android)
            {
                v_NavigationService.NavigateToModalAsync<HelpPageSheetViewModel>(nameof(v_LocalizationKeys.AndroidLowPowerModePopUpHelpPageTitle)).ConfigureAwait(true);
            }
        }
    }
}
