/*
 * Backing out of this pop-up first closes it, then runs the base class's usual GoBack.
 */
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.PopUp
{
    public class EducationContentNotAvailableViewModel : ViewModelBase
    {
        public override void GoBack()
        {
            v_PopUpService.ClosePopUp();
            base.GoBack();
        }
    }
}
