/*
 * Android job service for the one-shot log upload job, which keeps itself recurring. On start it
 * resolves IApplicationService on a worker thread and calls TriggerLogUpload with a fresh
 * cancellation token. The completion callback logs the outcome, disposes the token source,
 * finishes the job and schedules the next upload. The path with no service and OnStopJob, which
 * also cancels the token, reschedule as well, with the next time set 24 hours after the last
 * uploaded log.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.App.Job;
using Pelvitix.PellaRel.Application.Core.Services.ApplicationService;
using Pelvitix.PellaRel.Application.Core.Services.BackgroundTask;
using Pelvitix.PellaRel.Domain.DeviceMonitoring.Galaxy.Interfaces;
using Pelvitix.PellaRel.Infrastructure.Utilities.ApplicationContainer;
using Serilog;

namespace Pelvitix.PellaRel.Application.Droid.Services.BackgroundServices
{
    [Service(Permission = "android.permission.BIND_JOB_SERVICE", Name = "com.pelvitix.crhf.mclh.LogUploadJobService")]
    public class LogUploadJobService : JobService
    {
        private readonly ILogger _logger = Log.Logger.ForContext("SourceContext", nameof(LogUploadJobService));

        /// <summary>
        /// Created on the worker thread just before the upload starts and read by OnStopJob; it is
        /// cleared after the callback or a stop.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;

        public override bool OnStartJob(JobParameters parameters)
        {
            _logger.Information("UploadLogTask Background Job Started");

            Task.Run(() =>
            {
                var logManager = ApplicationContainer.Resolve<IApplicationService>();
                if (logManager != null)
                {
                    _cancellationTokenSource = new CancellationTokenSource();
                    // JobFinished waits for this callback, so the job stays active until the
                    // upload reports back.
                    logManager.TriggerLogUpload(_cancellationTokenSource.Token, (uploadSuccessful) =>
                    {
                        if (uploadSuccessful)
                        {
                            _logger.Information("Successfully upload logs");
                        }
                        else
                        {
                            _logger.Warning("Failed to upload logs");
                        }

                        try
                        {
                            _cancellationTokenSource?.Dispose();
                            _cancellationTokenSource = null;
                        }
                        catch (ObjectDisposedException) { }

                        // Passing false asks for no backoff retry, because the explicit reschedule
                        // that follows sets up the next attempt.
                        JobFinished(parameters, false);
                        ReScheduleLogUploadTask();
                    });
                }
                else
                {
                    _logger.Warning("Couldn't get reference to LogUploader. Unable to run job right now");
                    JobFinished(parameters, false);
                    ReScheduleLogUploadTask();
                }
            });

            return true;
        }

        public override bool OnStopJob(JobParameters parameters)
        {
            _logger.Warning("UploadLogTask Background Job Stopped");

            try
            {
                _cancellationTokenSource?.Cancel();
                _cancellationTokenSource?.Dispose();
                _cancellationTokenSource = null;
            }
            catch (ObjectDisposedException) { }

            // A one-shot job stopped with a false return is not retried, so a new one is queued
            // here.
            ReScheduleLogUploadTask();

            return false;
        }

        private void ReScheduleLogUploadTask()
        {
            var backgroundTaskScheduler = ApplicationContainer.Resolve<IBackgroundTaskSchedulerService>();
            var logUploader = ApplicationContainer.Resolve<ILogUploader>();

            // An unset time (the DateTime default, or no ILogUploader) falls back to 24 hours from
            // now; otherwise the next upload is set 24 hours after the last one. A last upload at
            // 08:00 UTC yesterday gives 08:00 UTC today, which becomes a latency near or below
            // zero if that time has passed.
            var lastUploadTime = logUploader?.GetLastUploadedLogTime() ?? new DateTime();
            var logUploadTime = (lastUploadTime != new DateTime())
                                    ? lastUploadTime.AddHours(24)
                                    : DateTime.UtcNow.AddHours(24);

            // true replaces any pending log upload job, so only one job with this id stays queued.
            backgroundTaskScheduler.ScheduleLogUploadTask(logUploadTime, true, (isScheduled) => {
                _logger.Debug("Log upload scheduled again: {IsScheduled} on {DateTime}", isScheduled, logUploadTime);
            });
        }
    }
}
