using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Enums;

namespace Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Models
{
    /// <summary>
    /// How the patient's monitor is communicating with the clinic.
    /// </summary>
    public class DeviceCommunicationStatus
    {
        /// <summary>
        /// A scheduled transmission did not arrive.
        /// </summary>
        public bool MissedTransmission { get; set; }

        public DeviceSetupStatus SetupStatus { get; set; }

        public bool InitialInterrogationComplete { get; set; }

        /// <summary>
        /// The patient confirmed the account's email address.
        /// </summary>
        public bool IsUserAccountNameConfirmed { get; set; }

        /// <summary>
        /// Where the patient's symptom marking stands for the phone that asks.
        /// </summary>
        public SymptomMarkingStatus SymptomMarking { get; set; }
    }

    /// <summary>
    /// The app version and phone OS versions the clinic service accepts on a platform.
    /// </summary>
    public class AppVersionRequirements
    {
        public string MinimumAppVersion { get; set; }

        public string MaximumOSVersion { get; set; }
    }
}
