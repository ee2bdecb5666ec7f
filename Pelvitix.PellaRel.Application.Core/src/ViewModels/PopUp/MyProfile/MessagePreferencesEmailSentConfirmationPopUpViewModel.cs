/*
 * View model for a confirmation popup. Its only command closes the popup on the main thread and
 * then reports the first button to whoever set PopupButtonHandler, so the caller can continue from
 * there.
 */
using System.Reactive;
using System.Windows.Input;
using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Microsoft.Maui.Controls;
using Serilog;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.PopUp.MyProfile
{
    /// <summary>
    /// MessagePreferencesEmailSentConfirmationPopUpViewModel
    /// </summary>
    public class MessagePreferencesEmailSentConfirmationPopUpViewModel : ViewModelBase
    {

        public ICommand NavigateToMessagePreferenceViewCommand => new Command(
        () =>
        {
            v_CrossPlatformService.InvokeOnMainThread(() =>
            {
                v_PopUpService.ClosePopUp();

                // The null-conditional call skips the report when no handler was set, but the
                // popup has already been closed.
                PopupButtonHandler?.Invoke(PopupButtonId.PopupButton1);
            });
        });
    }
}
