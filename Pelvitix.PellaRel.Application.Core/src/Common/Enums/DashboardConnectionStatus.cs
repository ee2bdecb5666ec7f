namespace Pelvitix.PellaRel.Infrastructure.Common.Enums
{
    /// <summary>
    /// The states of the home screen's connection status, from the phone's settings and the
    /// monitor's communication.
    /// </summary>
    public enum DashboardConnectionStatus
    {
        ConnectedToInternetWithDataPermissions,
        InactiveVerifyingData,
        BluetoothOff,
        AppNotOpen,
        DisableTherapy,
        SyncTimeout,
        NoNetwork,
    }
}
