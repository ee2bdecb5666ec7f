/*
 * Gives the device info pop-up one command that closes it through the inherited pop-up service;
 * the constructor does nothing.
 */
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using System.Windows.Input;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.PopUp
{
    public class DeviceInfoPopUpViewModel : ViewModelBase
    {
        public ICommand ClosePopUpCommand => new Command(() => v_PopUpService.ClosePopUp());

        public DeviceInfoPopUpViewModel()
        {
        }
    }
}
