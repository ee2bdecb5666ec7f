namespace Pelvitix.PellaRel.Domain.UserManagement
{
    /// <summary>
    /// Published when the user's account state changes.
    /// </summary>
    public class UserAccountStateChangeEvent
    {
        public ClinicProvider.CareLink.PatientGateway.Enums.SymptomMarkingStatus SymptomMarking { get; set; }
    }

    /// <summary>
    /// Published when the saved cartridge, and with it the device type, changes.
    /// </summary>
    public class CartridgeEvent
    {
    }
}
