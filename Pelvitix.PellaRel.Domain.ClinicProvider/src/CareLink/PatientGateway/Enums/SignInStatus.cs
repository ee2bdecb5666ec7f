namespace Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Enums
{
    /// <summary>
    /// Why the patient gateway refused a sign-in; it names the reason in the error message.
    /// </summary>
    public enum SignInStatus
    {
        PatientDiscontinued,
        SignUpNotComplete,
        InvalidMonitor,
        InvalidRequest,
        ReAttemptSignIn,
        AccountLockedOut,
        RCLink,
        DeviceBlacklisted,
        DeviceNotFound,
    }

    /// <summary>
    /// How far the set-up of the patient's monitor has come.
    /// </summary>
    public enum DeviceSetupStatus
    {
        Incomplete,
        Complete,
    }
}
