/*
 * Backs an informational popup with a single OK action, which dismisses it.
 */
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Application.Core.Services.PopUpService;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.PopUp.SymptomMarking
{
    public class SymptomMarkingNoConnectivityViewModel : ViewModelBase
    {
        #region ICommand
     
        public ICommand PopUpOkCommand => new Command(() => PopUpOkCommandExecute());

        #endregion      

        #region Constructor
        public SymptomMarkingNoConnectivityViewModel() { }
        #endregion
        #region Methods
        /// <summary>
        /// Method to detect ok button click
        /// </summary>
        private void PopUpOkCommandExecute()
        {
            // The close call is handed to the cross-platform service's main-thread dispatcher
            // rather than run directly. This keeps the popup dismissal on the main thread even
            // when the command fires elsewhere.
            v_CrossPlatformService.InvokeOnMainThread(v_PopUpService.ClosePopUp);
        }
        #endregion
    }
}
