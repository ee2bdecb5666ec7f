using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Infrastructure.Utilities.Logging;
using Serilog;
using System.Windows.Input;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.PopUp.SymptomMarking
{
    /// <summary>
    /// The class contains the properties and methods for a SymptomRecordingConfirmPrimaryDevicePopUpViewModel.
    /// </summary>
    public class SymptomRecordingConfirmPrimaryDevicePopUpViewModel : ViewModelBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SymptomRecordingConfirmPrimaryDevicePopUpViewModel"/> class.
        /// </summary>
        public SymptomRecordingConfirmPrimaryDevicePopUpViewModel()
        {
        }

        /// <summary>
        /// Gets popup ok button command.
        /// </summary>
        /// <value>The popup ok button command.</value>
        public ICommand PopUpOkCommand => new Command(PopUpOkCommandExecute);

        /// <summary>
        /// Popups the ok command execute.
        /// </summary>
        private void PopUpOkCommandExecute()
        {
            v_PopUpService.ClosePopUp();
            PopupButtonHandler?.Invoke(PopupButtonId.Ok);
        }
    }
}
