namespace Pelvitix.PellaRel.Application.Core.Extensions
{
    /// <summary>
    /// Pieces of the texts that the screens put together.
    /// </summary>
    public static class AppNotificationUtils
    {
        /// <summary>
        /// Breaks a text that is shown on several lines.
        /// </summary>
        public const string NewLineString = "\n";
    }
}
