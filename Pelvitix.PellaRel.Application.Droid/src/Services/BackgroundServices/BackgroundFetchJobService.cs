/*
 * Android job service for the background fetch job that BackgroundTaskSchedulerService schedules
 * every 60 minutes. When the system starts the job, a worker thread publishes BackgroundFetchBegan
 * on the shared platform events stream and then reports the job finished.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.App.Job;
using Pelvitix.PellaRel.Infrastructure.Platform.PlatformServices;
using Pelvitix.PellaRel.Infrastructure.Utilities.ApplicationContainer;
using Serilog;

namespace Pelvitix.PellaRel.Application.Droid.Services.BackgroundServices
{
    /// <summary>
    /// The BIND_JOB_SERVICE permission lets only the system job scheduler bind this service, and
    /// Name fixes the Java class name that the scheduler's ComponentName points to.
    /// </summary>
    [Service(Permission = "android.permission.BIND_JOB_SERVICE", Name = "com.pelvitix.crhf.mclh.BackgroundFetchJobService")]
    public class BackgroundFetchJobService : JobService
    {
        private readonly ILogger _logger = Log.Logger.ForContext("SourceContext", nameof(BackgroundFetchJobService));

        public override bool OnStartJob(JobParameters parameters)
        {
            // OnStartJob is called on the main thread, so the work moves to a pool thread and the
            // method can return at once.
            Task.Run(() =>
            {
                try
                {
                    _logger.Information("BackgroundFetchJob Started");
                    var platformStateEvents = ApplicationContainer.Resolve<IPlatformStateEvents>();

                    if (platformStateEvents != null)
                    {
                        platformStateEvents.PlatformEvents.OnNext(PlatformEvents.BackgroundFetchBegan);
                    }
                    else
                    {
                        _logger.Warning("IPlatformStateEvents is null");
                    }

                    // Passing false tells the scheduler that no retry is needed. The catch passes
                    // true, so a failed run is retried using the 15-minute linear backoff the job
                    // was built with.
                    JobFinished(parameters, false);
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "BackgroundFetchJob Stopped");
                    JobFinished(parameters, true);
                }
            });

            // Return true because of the asynchronous work
            return true;
        }

        public override bool OnStopJob(JobParameters parameters)
        {
            _logger.Warning("BackgroundFetchJob Stopped");
            // Returning false asks for no retry of a run the system stopped early, and the
            // periodic schedule still runs the job in its next period.
            return false;
        }
    }
}
