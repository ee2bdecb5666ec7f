/*
 * Lists the states a scanner can be in: not ready, initialized, or scanning.
 */
namespace Pelvitix.PellaRel.Infrastructure.Platform.Bluetooth.Droid
{
    public enum AndroidScannerStatus
    {
        NotReady,
        Initialized,
        Scanning
    }
}
