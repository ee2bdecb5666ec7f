/*
 * Dismisses a pop-up through a single close command. The command closes the pop-up, reports Ok to
 * the handler the opener set, and then returns navigation to the main tabbed page.
 */
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Application.Core.ViewModels.Tabs;
using Pelvitix.PellaRel.Application.Core.Services.PopUpService;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.PopUp.SymptomMarking
{
    public class RecordingFailedPopUpViewModel : ViewModelBase
    {
        #region Public Properties
        #endregion
        #region Constructor
        #endregion
        #region I Command
        /// <summary>
        /// pop up close Command
        /// </summary>
        public ICommand PopUpCloseCommand => new Command(async () => await PopUpCloseCommandExecute());
        #endregion
        #region Private Methods
        /// <summary>
        /// popup close button execute
        /// </summary>
        private async Task PopUpCloseCommandExecute()
        {
            // The pop-up is closed before the handler is invoked, so the handler runs with it
            // already dismissed.
            v_PopUpService.ClosePopUp();
            PopupButtonHandler?.Invoke(PopupButtonId.Ok);
            // This removes every page above the main tabbed page, whatever was pushed on top of
            // it.
            await v_NavigationService.RemoveUpToAsync<MainTabbedPageViewModel>();
        }
        #endregion
    }


}
