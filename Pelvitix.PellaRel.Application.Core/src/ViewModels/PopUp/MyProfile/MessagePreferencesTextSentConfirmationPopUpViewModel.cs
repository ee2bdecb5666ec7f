/*
 * Backs a confirmation popup whose only command dismisses it and reports an OK press to whoever
 * assigned PopupButtonHandler.
 */
using CommunityToolkit.Mvvm.Messaging;
using Pelvitix.PellaRel.Application.Core.Localization;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Application.Core.ViewModels.PageSheet.Help;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink;
using System.Windows.Input;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.PopUp.MyProfile
{
    public class MessagePreferencesTextSentConfirmationPopUpViewModel : ViewModelBase
    {
        public ICommand NavigateToMessagePreferenceViewCommand
        {
            get
            {
                return new Command(() =>
                {
                    // Both steps run on the main thread, and the popup closes before the handler
                    // is notified. The handler call is skipped when none is assigned.
                    v_CrossPlatformService.InvokeOnMainThread(() =>
                    {                        
                        v_PopUpService.ClosePopUp();
                        PopupButtonHandler?.Invoke(Services.PopUpService.PopupButtonId.Ok);
                    });
                });
            }
        }

        public MessagePreferencesTextSentConfirmationPopUpViewModel() { }       
    }
}
