/*
 * Backs the screen shown after a symptom is recorded: its OK command returns to the main tabbed
 * page, and both platform-event handlers drop a symptom-save result event while passing other
 * events to the base view model.
 */
using System.Windows.Input;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Application.Core.ViewModels.Tabs;
using Pelvitix.PellaRel.Infrastructure.Platform.PlatformServices;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.SymptomMarking
{
    public class SymptomRecordingConfirmationViewModel : ViewModelBase
    {
        public ICommand OkCommand
        {
            get
            {
                // Each read builds a new Command bound to OnOkClick.
                return new Microsoft.Maui.Controls.Command(OnOkClick);
            }
        }

        private void OnOkClick()
        {
            v_NavigationService.RemoveUpToAsync<MainTabbedPageViewModel>();
        }

        public override void HandlePlatformEvent(PlatformEvents events)
        {
            if (events != PlatformEvents.OnSymptomSaveSuccessfully)
            {
                base.HandlePlatformEvent(events);
            }
        }

        public SymptomRecordingConfirmationViewModel()
        {
        }

        public override void HandlePlatformEvent(PlatformEvents events, int argument)
        {
            if (events != PlatformEvents.OnSymptomSaveFailed)
            {
                // Forwards to the base overload without the argument, so the argument is not
                // passed on.
                base.HandlePlatformEvent(events);
            }
        }
    }
}
