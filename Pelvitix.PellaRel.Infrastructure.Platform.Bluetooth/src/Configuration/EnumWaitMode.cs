namespace Pelvitix.PellaRel.Infrastructure.Platform.Bluetooth.Droid.Configuration
{
    /// <summary>
    /// Wait loop mode enumeration. IdleLoopMode that waits for Bluetooth adapter response using Thread.Sleep, 
    /// or Alarm Manager mode, that waits using an Android Alarm manager interrupt service.
    /// Defaults to IdleLoopMode
    /// </summary>
    public enum EnumWaitMode
    {
        /// <summary>
        /// IdleLoop mode waits for Bluetooth adapter response
        /// </summary>
        WaitUsingIdleLoopTimer = 0, 

        /// <summary>
        /// AlarmManager mode, that waits using an Android Alarm manager
        /// </summary>
        WaitUsingAlarmManager = 1
    }
}
