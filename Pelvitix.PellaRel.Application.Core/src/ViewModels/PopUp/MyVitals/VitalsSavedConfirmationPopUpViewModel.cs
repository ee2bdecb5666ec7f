/*
 * View model for a vitals saved confirmation popup. Its command closes the popup and then asks the
 * navigation service to remove an entry from the navigation stack; it makes no handler call.
 */
using System.Reactive;
using System.Windows.Input;
using Pelvitix.PellaRel.Application.Core.Services.Navigation;
using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Infrastructure.Utilities.CrossPlatformService;
using Pelvitix.PellaRel.Infrastructure.Utilities.DependencyService;
using Microsoft.Maui.Controls;
using Serilog;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.PopUp.MyVitals
{
    /// <summary>
    /// VitalsSavedConfirmationPopUpViewModel
    /// </summary>
    public class VitalsSavedConfirmationPopUpViewModel : ViewModelBase
    {
        public ICommand NavigateToMyVitalsMainPageCommand => new Command(
             () =>
             {
                 v_PopUpService.ClosePopUp();

                 // RemoveFromStackAsync is called without await, so the command body finishes
                 // while the removal may still be in progress.
                 v_NavigationService.RemoveFromStackAsync();

             });
    }
}
