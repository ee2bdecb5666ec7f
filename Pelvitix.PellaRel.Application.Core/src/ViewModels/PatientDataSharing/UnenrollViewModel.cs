using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Application.Core.ViewModels.PageSheet;
using Pelvitix.PellaRel.Infrastructure.Platform.PlatformServices;
using Pelvitix.PellaRel.Infrastructure.Utilities.DependencyService;
using Microsoft.Maui.Controls;
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.PatientDataSharing
{
    /// <summary>
    /// UnenrollViewModel class provides the data for UnenrollPage.
    /// </summary>
    public class UnenrollViewModel : PageSheetViewModelBase
    {
        /// <summary>
        /// Constructor of UnenrollViewModel class
        /// </summary>
        public UnenrollViewModel()
        {
            // The sheet data is built once here, so later changes to these texts or commands are
            // not picked up unless this object is replaced.
            PageSheetViewData = new PageSheetViewData
            {
                Title = AppResources.UnenrollSheetTitleText,
                Description = AppResources.UnenrollSheetDescriptionText,
                NegativeText = AppResources.UnenrollSheetCancelText,
                PositiveText = AppResources.UnenrollSheetGotItText,
                PositiveCommand = GotItCommand
            };
        }

        /// <summary>
        /// GotItCommand Propert is a Command object for GotItCommand
        /// </summary>
        public PageSheetViewData PageSheetViewData { get; }

        public ICommand GotItCommand => new Command(async () => await GotItCommandExecuteAsync());

        /// <summary>
        /// GotItCommandExecuteAsync executes when got it button is tapped.
        /// </summary>
        private async Task GotItCommandExecuteAsync()
        {
            // The unenrolled flag is cleared before the acknowledgment flag; each update is
            // awaited, so if the first throws, the second is skipped and the sheet stays open.
            await v_PellaRelUser.UserAccountState.UpdatePatientDataUnenrolled(false);
            await v_PellaRelUser.UserAccountState.UpdatePatientDataAcknowledgment(false);
            // Closing comes only after both account-state updates finish, so the sheet does not
            // close on a failed update.
            v_NavigationService.CloseModal();
        }

        /// <summary>
        /// Handles the platform events for Unenroll Sheet.
        /// </summary>
        /// <param name="events">Platform events.</param>
        public override void HandlePlatformEvent(PlatformEvents events)
        {
            switch (events)
            {
                // Only a background tap closes the sheet; every other platform event is ignored.
                case PlatformEvents.Tapped:
                    // This closes through the background path rather than CloseModal, so it does
                    // not run the flag updates of the positive command.
                    v_NavigationService.CloseModalOnBackground();
                    break;
                default:
                    break;
            }
        }
    }
}
