using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Infrastructure.Common.Enums;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.PatientDataSharing
{
    /// <summary>
    /// The information sheet of a sharing screen (heart rate, active movement or the transmissions
    /// log), opened modally with the screen's feature: HealthDataInfoView shows that feature's chart.
    /// Back closes it.
    /// </summary>
    public class HealthDataInfoViewModel : ViewModelBase
    {
        private PdsFeatureId featureId;

        public PdsFeatureId FeatureId
        {
            get => featureId;
            set
            {
                SetProperty(ref featureId, value);
                RaisePropertyChanged(nameof(IsActiveMovementInfo));
                RaisePropertyChanged(nameof(IsHeartRateInfo));
                RaisePropertyChanged(nameof(IsTransmissionsLogInfo));
            }
        }

        public bool IsActiveMovementInfo => FeatureId == PdsFeatureId.ActiveMovement;

        public bool IsHeartRateInfo => FeatureId == PdsFeatureId.Heartrate;

        public bool IsTransmissionsLogInfo => FeatureId == PdsFeatureId.TransmissionsLog;

        public override Task InitializeAsync(object navigationData)
        {
            if (navigationData is PdsFeatureId id)
            {
                FeatureId = id;
            }

            return base.InitializeAsync(navigationData);
        }

        public override void GoBack()
        {
            v_NavigationService.CloseModal();
        }
    }
}
