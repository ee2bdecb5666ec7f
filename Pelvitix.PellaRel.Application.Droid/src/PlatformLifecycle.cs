/*
 * Starts platform services in a fixed order: the foreground service first, then registration of
 * the Android Bluetooth scanner and manager.
 */
using Pelvitix.PellaRel.Infrastructure.Platform.PlatformServices;

namespace Pelvitix.PellaRel.Application.Droid
{
    public class PlatformLifecycle : IPlatformLifecycle
    {
        public void InitializePlatformServices()
        {
            PelvitixApplicationAndroid.StartApplicationForegroundService();
            PelvitixApplicationAndroid.RegisterBluetoothServices();
        }
    }
}
