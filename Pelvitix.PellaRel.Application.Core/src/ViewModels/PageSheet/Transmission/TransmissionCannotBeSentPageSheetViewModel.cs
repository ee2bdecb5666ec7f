/*
 * Sets up the sheet's OK and help buttons once in the constructor, then copies the error code from
 * the navigation data into the sheet when it opens.
 */
using System.Windows.Input;
using Pelvitix.PellaRel.Application.Core.Localization;
using Pelvitix.PellaRel.Application.Core.Services.Common;
using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Application.Core.ViewModels.PageSheet.Help;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.PageSheet.Transmission
{
    /// <summary>
    /// The page sheet that tells the patient a transmission cannot be sent now, with the error code
    /// that its caller gives; it closes with OK and opens the help.
    /// </summary>
    public class TransmissionCannotBeSentPageSheetViewModel : PageSheetViewModelBase
    {
        public TransmissionCannotBeSentPageSheetViewModel()
        {
            PageSheetViewData = new PageSheetViewData
            {
                PositiveText = "Modal_Ok".Localize(),
                PositiveCommand = new Command(async () =>
                {
                    // The modal is closed before PopupButtonHandler hears of Ok, so the handler
                    // runs after the sheet is gone; a null handler is skipped.
                    await v_NavigationService.CloseModalAsync();
                    PopupButtonHandler?.Invoke(PopupButtonId.Ok);
                }),
                HelpCommand = new Command(async () => await v_NavigationService.NavigateToModalAsync<HelpPageSheetViewModel>(AppRoutes.HelpPageSheet)),
                AutomationId = "TransmissionCannotBeSentPageSheet",
            };
        }

        public PageSheetViewData PageSheetViewData { get; }

        public override Task InitializeAsync(object navigationData)
        {
            // Only an ErrorCodeContainer sets the code, written as the integer value of its
            // ErrorCode; any other navigation data leaves ErrorCode as it was.
            if (navigationData is ErrorCodeContainer errorCode)
            {
                PageSheetViewData.ErrorCode = ((int)errorCode.ErrorCode).ToString();
            }

            return base.InitializeAsync(navigationData);
        }
    }
}
