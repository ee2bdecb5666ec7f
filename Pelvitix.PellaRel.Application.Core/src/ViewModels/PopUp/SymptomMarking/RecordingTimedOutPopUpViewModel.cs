using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Application.Core.Services.PopUpService;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.PopUp.SymptomMarking
{
    public class RecordingTimedOutPopUpViewModel : ViewModelBase
    {
        #region Public Properties

        #endregion

        #region ICommand

        /// <summary>
        /// Recording timed out command Yes Retry
        /// </summary>
        public ICommand PopUpYesRetryCommand => new Command(async () => await PopUpYesRetryCommandExecute());

        /// <summary>
        /// Recording timed out command No Cancel
        /// </summary>
        public ICommand PopUpNoCancelCommand => new Command(() => PopUpNoCancelCommandExecute());

        #endregion

        

        #region Private Methods
      /// <summary>
      /// Method to detect a no pop up button click
      /// </summary>
        private void PopUpNoCancelCommandExecute()
        {
            v_PopUpService.ClosePopUp();
            PopupButtonHandler?.Invoke(PopupButtonId.No);
        }

        /// <summary>
        /// Method to detect a yes pop up button click
        /// </summary>
        private async Task PopUpYesRetryCommandExecute()
        {
             v_PopUpService.ClosePopUp();
             PopupButtonHandler?.Invoke(PopupButtonId.Ok);
            
        }

        #endregion

        #region Constructor
        public RecordingTimedOutPopUpViewModel() { }
        #endregion
    }
}
