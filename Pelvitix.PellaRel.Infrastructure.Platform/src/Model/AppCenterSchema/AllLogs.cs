/*
 * Wraps App Center log records in the single "logs" array that forms the upload body, holding
 * either one record given to the constructor or an array set later.
 */
using Pelvitix.PellaRel.Infrastructure.Platform.AnalyticsService.Constants;
using Newtonsoft.Json;

namespace Pelvitix.PellaRel.Infrastructure.Platform.AnalyticsService.Model.AppCenterSchema
{
    public class AllLogs
    {
        [JsonProperty("logs")]
        internal AppCenterLog[] Logs { get; set; }

        public AllLogs()
        {

        }

        public AllLogs(AppCenterLog newLog)
        {
            Logs = new AppCenterLog[] { newLog };
        }

        public void SetLogs(AppCenterLog[] logs)
        {
            Logs = logs;
        }
    }
}
