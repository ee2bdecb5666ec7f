/*
 * Holds a clinic's address, the source of its direction icon and whether its direction button is
 * enabled, with each setter passing its backing field by reference to the inherited SetProperty.
 */
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.MyPaceMaker
{
    public class ClinicData : ViewModelBase
    {
        private bool isDirectionButtonEnabled;
        private string clinicAddress;
        private string directionIconSource;

        public bool IsDirectionButtonEnabled
        {
            get => isDirectionButtonEnabled;
            // Writes should go through this setter rather than the field, so SetProperty sees each
            // change.
            set => SetProperty(ref isDirectionButtonEnabled, value);
        }
        public string ClinicAddress
        {
            get => clinicAddress;
            set => SetProperty(ref clinicAddress, value);
        }
        public string DirectionIconSource
        {
            get => directionIconSource;
            set => SetProperty(ref directionIconSource, value);
        }
    }
}
