namespace Pelvitix.PellaRel.Application.Droid.Services
{
    /// <summary>
    /// Killed also covers doze mode, so it does not prove the process has ended.
    /// </summary>
    public enum CurrentAppState
    {
        /// <summary>
        /// Application is in foreground.
        /// </summary>
        Foreground,

        /// <summary>
        /// Application is in background.
        /// </summary>
        Background,

        /// <summary>
        /// Application is killed or in doze mode.
        /// </summary>
        Killed
    }
}
