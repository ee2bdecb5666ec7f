using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Application.Core.ViewModels.SymptomMarking;
using Pelvitix.PellaRel.Application.Core.ViewModels.Tabs;
using Pelvitix.PellaRel.Infrastructure.Utilities.Logging;
using Serilog;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.PopUp.SymptomMarking
{
    /// <summary>
    /// The class contains the properties and methods for a SymptomRecordingCancelPopUpViewModel.
    /// </summary>
    public class SymptomRecordingCancelPopUpViewModel : ViewModelBase
    {
        readonly CareLinkIdentity careLinkIdentity;
        /// <summary>
        /// Initializes a new instance of the <see cref="SymptomRecordingCancelPopUpViewModel"/> class.
        /// </summary>
        public SymptomRecordingCancelPopUpViewModel()
        {
            careLinkIdentity = (CareLinkIdentity)v_ApplicationService.GetProviderIdentity(DeviceCommunicationId);
        }

        private static ILogger Log => Serilog.Log.Logger.ForContext<SymptomRecordingCancelPopUpViewModel>();

        /// <summary>
        /// Gets popup yes cancel button command.
        /// </summary>
        /// <value>The popup yes cancel button command.</value>
        public ICommand PopUpYesCancelCommand => new Command(async () => await PopUpYesCancelCommandExecute());

        /// <summary>
        /// Popups the yes cancel command execute.
        /// </summary>
        /// <returns>The yes cancel command execute.</returns>
        private async Task PopUpYesCancelCommandExecute()
        {
            var symptomMarkingBaseView = ViewModelLocator.Resolve<SymptomMarkingBaseViewModel>();
            Log.LogVTDebug("PopUpYesCancelCommand is clicked");
            v_PellaRelUser.StartDeviceCommunicationStatusCheckTimer(careLinkIdentity);
            symptomMarkingBaseView.LogSymptomMarkingEventsWithTimeElapsedToAnalytics(AnalyticsConstant.CancelSymptomEvent, true);
            symptomMarkingBaseView.CancelSymptomMarking();
            Log.LogVTDebug("PopUpYesCancelCommand is logged in Analytics");
            v_PopUpService.ClosePopUp();
            await v_NavigationService.RemoveUpToAsync<MainTabbedPageViewModel>();
        }

        /// <summary>
        /// Gets the no button command.
        /// </summary>
        /// <value>The no button command.</value>
        public ICommand PopUpNoCommand => new Command(PopUpNoCommandExecute);

        /// <summary>
        /// PopUpNoCommand click event.
        /// </summary>
        private void PopUpNoCommandExecute()
        {
            v_PopUpService.ClosePopUp();
        }
    }
}
