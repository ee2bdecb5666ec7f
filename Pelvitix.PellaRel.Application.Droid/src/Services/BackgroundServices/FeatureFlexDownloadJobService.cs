/*
 * Android job service for the daily feature configuration download. OnStartJob creates a
 * cancellation token source and then, on a worker thread, resolves IFeatureConfigurationService
 * and awaits its synchronization, logging the result its callback receives. The finally block
 * disposes the token source and finishes the job, whether the work succeeded, threw or was
 * skipped. OnStopJob cancels the same token source, so a running synchronization can be
 * interrupted when the system stops the job.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.App.Job;
using Pelvitix.PellaRel.Domain.Configuration.FeatureConfiguration;
using Pelvitix.PellaRel.Infrastructure.Utilities.ApplicationContainer;
using Serilog;

namespace Pelvitix.PellaRel.Application.Droid.Services.BackgroundServices
{
    [Service(Permission = "android.permission.BIND_JOB_SERVICE", Name = "com.pelvitix.crhf.mclh.FeatureFlexDownloadJobService")]
    public class FeatureFlexDownloadJobService : JobService
    {
        private readonly ILogger _logger = Log.Logger.ForContext("SourceContext", nameof(FeatureFlexDownloadJobService));

        /// <summary>
        /// Set in OnStartJob before the worker starts and read by OnStopJob; both paths dispose it
        /// and set it back to null.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;

        public override bool OnStartJob(JobParameters parameters)
        {
            _logger.Information("FeatureFlexDownloadJobService Started");

            // Initializing the cancellation token
            _cancellationTokenSource = new CancellationTokenSource();

            // Task.Run with an async lambda keeps the awaited synchronization inside the returned
            // task while OnStartJob returns at once.
            Task.Run(async () =>
            {
                try
                {
                    var featureConfigurationService = ApplicationContainer.Resolve<IFeatureConfigurationService>();

                    if (featureConfigurationService != null)
                    {
                        // The returned task is awaited, so the finally block disposes the
                        // token source and finishes the job only after the synchronization ends.
                        await featureConfigurationService.SynchronizeFeatureConfigurationAsync(_cancellationTokenSource.Token, (result) => {
                            _logger.Debug("FlexDownload BackgroundTask callback is called with result: {Result}", result);
                        });
                    }
                    else
                    {
                        _logger.Warning("Couldn't get a reference to IFeatureConfigurationService. Unable to run job right now.");
                    }
                }
                catch (Exception exception)
                {
                    _logger.Error(exception, "Error occurred when downloading the FlexDownload JSON.");
                }
                finally
                {
                    try
                    {
                        _cancellationTokenSource?.Dispose();
                        _cancellationTokenSource = null;
                    }
                    catch (ObjectDisposedException) { }

                    // The job is finished with false on each path here, so failures are not
                    // retried through backoff, and the next daily period runs it again.
                    JobFinished(parameters, false);
                }
            });

            // Return true because of the asynchronous work
            return true;
        }

        public override bool OnStopJob(JobParameters parameters)
        {
            _logger.Warning("FeatureFlexDownloadJobService Stopped");

            try
            {
                _cancellationTokenSource?.Cancel();
                _cancellationTokenSource?.Dispose();
                _cancellationTokenSource = null;
            }
            catch (ObjectDisposedException) { }

            // Returning false asks for no retry of the stopped run, and the periodic schedule
            // remains in place.
            return false;
        }
    }
}
