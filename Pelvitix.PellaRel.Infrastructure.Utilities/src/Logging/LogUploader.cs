/*
 * Uploads the log files by offset. UploadLogsAsync reads each file from the offset recorded for
 * its name and sends its complete new lines through PostAsync in batches of LogBatchCount. It
 * records the new offset in the key-value storage after each file. The upload time is stored only
 * when every file went through, so GetLastUploadedLogTime reports the last complete upload. A
 * failed batch stops the run, and the next call starts that file again from its last recorded
 * offset.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Maui.Storage;
using Pelvitix.PellaRel.Domain.Configuration.AppConfiguration;
using Pelvitix.PellaRel.Domain.DeviceMonitoring.Galaxy.Interfaces;
using Pelvitix.PellaRel.Infrastructure.Network;
using Pelvitix.PellaRel.Infrastructure.Platform.AnalyticsService.Model.AppCenterSchema;
using Pelvitix.PellaRel.Infrastructure.Platform.AnalyticsService.Services;
using Pelvitix.PellaRel.Infrastructure.Repository;
using Pelvitix.PellaRel.Infrastructure.Utilities.ApplicationContainer;
using Serilog;

namespace Pelvitix.Infrastructure.Utilities.Logging.DeviceGatewaySink.DatabaseSink
{
    /// <summary>
    /// Sends the app's log, the *.log files that the platform writes in the app's data folder, to
    /// the log sink of the device gateway: each upload sends the lines that the files gained since
    /// the last one, in batches, and keeps how far each file was sent and when.
    /// </summary>
    public class LogUploader : ILogUploader
    {
        private const string LastUploadedLogTimeKey = "LastUploadedLogTime";
        private const string UploadedLogLengthsKey = "UploadedLogLengths";
        /// <summary>
        /// Lines per request: 1200 new lines go out as 500, 500 and 200.
        /// </summary>
        private const int LogBatchCount = 500;

        private static ILogger Logger => Log.Logger.ForContext("SourceContext", nameof(LogUploader));

        private static IKeyValueStorage Storage => ApplicationContainer.Resolve<IKeyValueStorage>();

        public DateTime GetLastUploadedLogTime()
        {
            return Storage.GetSecureValue<DateTime>(LastUploadedLogTimeKey);
        }

        public async Task<bool> UploadLogsAsync(CancellationToken cancellationToken)
        {
            var uploaded = Storage.GetSecureValue<Dictionary<string, long>>(UploadedLogLengthsKey) ?? new Dictionary<string, long>();
            foreach (var file in Directory.GetFiles(FileSystem.AppDataDirectory, "*.log"))
            {
                var name = Path.GetFileName(file);
                long from;
                byte[] added;
                // FileShare.ReadWrite lets the logger keep writing while the file is read.
                using (var stream = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    // A file shorter than what was sent of it is a new file.
                    from = uploaded.TryGetValue(name, out var sent) && sent <= stream.Length ? sent : 0;
                    // For example, a recorded offset of 5000 on a file now 3000 bytes long makes
                    // the read start at 0.
                    stream.Position = from;
                    // The whole unsent tail is read into memory at once.
                    added = new byte[stream.Length - from];
                    await stream.ReadExactlyAsync(added, cancellationToken);
                }

                // Only whole lines are sent; a line being written goes with the next upload.
                var length = Array.LastIndexOf(added, (byte)'\n') + 1;
                // Empty lines are dropped, so blank lines are never sent but still count toward
                // the offset.
                foreach (var batch in Encoding.UTF8.GetString(added, 0, length).Split('\n', StringSplitOptions.RemoveEmptyEntries).Chunk(LogBatchCount))
                {
                    if (!await PostAsync(name, batch))
                    {
                        // Returns before this file's offset is saved, so its batches already
                        // posted in this run are posted again next time. The offsets of earlier
                        // files stay saved.
                        return false;
                    }
                }

                uploaded[name] = from + length;
                // Saved after each file, so progress on finished files survives a later failure.
                Storage.PutSecureValue(uploaded, UploadedLogLengthsKey);
            }

            Storage.PutSecureValue(DateTime.UtcNow, LastUploadedLogTimeKey);
            Logger.Information("The app's log is uploaded");
            return true;
        }

        private async Task<bool> PostAsync(string file, string[] lines)
        {
            // One timestamp for the whole batch: the time of sending, not the time of each line.
            var timestamp = DateTime.UtcNow.ToString("o");
            var logs = new AllLogs();
            // Each line becomes one event named after the file, with a new id and the line as its
            // only property. A trailing '\r' is removed, because splitting was done on '\n' only.
            logs.SetLogs(lines.Select(line => new AppCenterLog(null)
            {
                Type = "event",
                Timestamp = timestamp,
                Name = file,
                Id = Guid.NewGuid().ToString(),
                TypedProperties = new[] { new Property("string", "Line", line.TrimEnd('\r')) },
            }).ToArray());
            var apiInfo = new ApiInfo
            {
                Method = HttpMethod.Post,
                ApiBaseUrl = PellaRelEnvironmentConfig.Current.DeviceGatewayBaseUrl,
                ApiUrl = "logs",
                Headers = new Dictionary<string, string> { { "Install-ID", ApplicationContainer.Resolve<IAppCenterDeviceInfo>().GetInstallId() } },
            };
            // Set by the callback. If the callback never runs, it stays null and the batch counts
            // as failed.
            FireAndWaitCallResult answer = null;
            await ApplicationContainer.Resolve<INetworkService>().ExecuteAnonymousRequestFireAndWaitForCallBackAsync(apiInfo,
                new ProviderAccessInfo(Guid.NewGuid(), Guid.Empty), new FireAndWaitCallInfo(Guid.Empty, ApiIdentifier.None, true), result => answer = result, logs);
            // Any status other than OK, or no answer at all, fails the batch.
            if (answer?.RawResult.StatusCode != HttpStatusCode.OK)
            {
                Logger.Warning("The log sink did not take the log: {Reason}", answer?.RawResult.HttpStatusReason);
                return false;
            }

            return true;
        }
    }
}
