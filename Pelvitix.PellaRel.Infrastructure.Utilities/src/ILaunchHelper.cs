namespace Pelvitix.PellaRel.Infrastructure.Utilities.DependencyService
{
    /// <summary>
    /// Opens system settings screens; each platform chooses the matching screen.
    /// </summary>
    public interface ILaunchHelper
    {
        /// <summary>
        /// This method will launch device setting screen
        /// </summary>
        void LaunchSettings();

        /// <summary>
        /// This method will launch application settings or info screen of specific device
        /// </summary>
        void LaunchApplicationDetailSettings();

        /// <summary>
        /// This method will launch location settings screen
        /// </summary>
        void LaunchLocationSettings();
    }
}
