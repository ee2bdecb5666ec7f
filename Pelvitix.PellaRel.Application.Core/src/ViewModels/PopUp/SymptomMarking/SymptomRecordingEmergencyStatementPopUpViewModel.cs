using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using System.Windows.Input;
using static Pelvitix.PellaRel.Application.Core.Services.PopUpService.PopUpService;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.PopUp.SymptomMarking
{
    /// <summary>
    /// This is a ViewModel for the popup that is shown when emergency symptom and metronome button is pressed
    /// </summary>
    public class SymptomRecordingEmergencyStatementPopUpViewModel : ViewModelBase
    {
        /// <summary>
        /// Gets the popup ok button command.
        /// </summary>
        /// <value>The popup ok button command.</value>
        public ICommand PopUpOkCommand => new Command(PopupOkCommandExecute);

        /// <summary>
        /// Popups the ok command execute.
        /// </summary>
        private void PopupOkCommandExecute()
        {
            v_ApplicationService.TapStartTimer(TouchEventWorkflow.SymptomMarkingStart);
            v_PopUpService.ClosePopUp();
            PopupButtonHandler?.Invoke(PopupButtonId.Ok);
        }
    }
}
