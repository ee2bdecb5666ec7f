/*
 * Holds shared Bluetooth analytics constants, a log count cap and wrapper version strings, plus a
 * status enum for posting analytics data.
 */
namespace Pelvitix.PellaRel.Infrastructure.Platform.AnalyticsService.Constants
{
    public static class BluetoothAnalyticsConstants
    {
        public const int BluetoothLogMaxCount = 10000;
        public const string WrapperSdkVersion = "2.0.0";
        public const string WrapperRuntimeVersion = "9.0.0.20";
    }

    public enum PostAnalyticsDataStatus { NotStarted, Started, Success, Failed }
}
