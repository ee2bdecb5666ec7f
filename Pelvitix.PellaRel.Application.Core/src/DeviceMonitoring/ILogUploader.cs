using System;
using System.Threading;
using System.Threading.Tasks;

namespace Pelvitix.PellaRel.Domain.DeviceMonitoring.Galaxy.Interfaces
{
    /// <summary>
    /// Sends the app's log to the log sink of the cloud.
    /// </summary>
    public interface ILogUploader
    {
        /// <summary>
        /// When the log was last sent; default(DateTime) when it never was.
        /// </summary>
        DateTime GetLastUploadedLogTime();

        /// <summary>
        /// Sends what the log gained since the last upload; false when the sink did not take it.
        /// </summary>
        Task<bool> UploadLogsAsync(CancellationToken cancellationToken);
    }
}
