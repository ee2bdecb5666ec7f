using Serilog;

namespace Pelvitix.PellaRel.Infrastructure.Utilities.Logging
{
    /// <summary>
    /// Log statements marked for verification: the entry carries the property VT = true, so the
    /// statements that verification relies on can be picked out of the log.
    /// </summary>
    public static class LoggerExtensions
    {
        public static void LogVTInfo(this ILogger logger, string messageTemplate, params object[] propertyValues)
        {
            logger.ForContext("VT", true).Information(messageTemplate, propertyValues);
        }

        public static void LogVTDebug(this ILogger logger, string messageTemplate, params object[] propertyValues)
        {
            logger.ForContext("VT", true).Debug(messageTemplate, propertyValues);
        }
    }
}
