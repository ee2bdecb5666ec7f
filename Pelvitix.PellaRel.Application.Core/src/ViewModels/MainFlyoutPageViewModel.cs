/*
 * A view model that adds no state or behavior to ViewModelBase.
 */
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;

namespace Pelvitix.PellaRel.Application.Core.ViewModels
{
    public class MainFlyoutPageViewModel : ViewModelBase
    {
        public MainFlyoutPageViewModel()
        {

        }
    }
}
