/*
 * Backs the screen shown when this phone already is the primary device for symptom marking. It
 * only listens to account state changes and removes itself from the navigation stack when symptom
 * marking turns off. Both GoBack overloads dispose the subscription before navigating, so no
 * events arrive after the page is left.
 */
using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Domain.UserManagement;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.SymptomMarking
{
    public class SymptomMarkingPrimaryDeviceViewModel : ViewModelBase
    {
        private readonly IDisposable accountStateChangeUpdateSubscription;

        public SymptomMarkingPrimaryDeviceViewModel() : base()
        {
            accountStateChangeUpdateSubscription = v_PellaRelUser.UserAccountStateChangeUpdates.Subscribe(OnUserAccountStateChanged);
        }

        /// <summary>
        /// Go back to Symptom Marking Not Primary with disposing of subscription
        /// </summary>
        public override void GoBack()
        {
            accountStateChangeUpdateSubscription?.Dispose();
            base.GoBack();
        }

        internal void OnUserAccountStateChanged(UserAccountStateChangeEvent userAccountStateChangeEvent)
        {
            // Any status other than No is ignored.
            if (userAccountStateChangeEvent.SymptomMarking == Domain.ClinicProvider.CareLink.PatientGateway.Enums.SymptomMarkingStatus.No)
            {
                accountStateChangeUpdateSubscription?.Dispose();
                // The stack removal runs on the main thread because the event can arrive on
                // another thread.
                v_CrossPlatformService.InvokeOnMainThread(RemoveFromStack);
            }
        }

        private void RemoveFromStack()
        {
            v_NavigationService.RemoveFromStackAsync();
        }

        /// <summary>
        /// Also covers going back to a chosen stack position, so that route cannot leave the
        /// subscription active.
        /// </summary>
        public override void GoBack(int stackPosition)
        {
            accountStateChangeUpdateSubscription?.Dispose();
            base.GoBack(stackPosition);
        }
    }
}
