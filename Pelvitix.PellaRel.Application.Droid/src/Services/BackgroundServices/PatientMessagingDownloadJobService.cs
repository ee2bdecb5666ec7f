/*
 * Android job service for the daily message download job. On a worker thread it resolves the
 * application service, awaits GetMessages with BackgroundTask as the trigger source, and then
 * tells the scheduler the job is done. A thrown error finishes the job with a retry request, so
 * the scheduler repeats it using the 6-hour linear backoff the job was built with.
 */
using System;
using Android.App;
using Android.App.Job;
using Pelvitix.PellaRel.Application.Core.Services.ApplicationService;
using Pelvitix.PellaRel.Domain.PatientMessageProvider.PatientMessaging.Enums;
using Pelvitix.PellaRel.Infrastructure.Utilities.ApplicationContainer;
using Serilog;
using System.Threading.Tasks;

namespace Pelvitix.PellaRel.Application.Droid.Services.BackgroundServices
{
    [Service(Permission = "android.permission.BIND_JOB_SERVICE", Name = "com.pelvitix.crhf.mclh.PatientMessagingDownloadJobService")]
    public class PatientMessagingDownloadJobService : JobService
    {
        private readonly ILogger _logger = Log.ForContext("SourceContext", nameof(PatientMessagingDownloadJobService));

        public override bool OnStartJob(JobParameters parameters)
        {
            _logger.Information("PatientMessaging Background Job Started");
            Task.Run(async () =>
            {
                try
                {
                    // The as-cast to the concrete ApplicationService yields null when the
                    // registered IApplicationService is some other type, and that case only logs a
                    // warning before the job ends without retry.
                    var applicationService = ApplicationContainer.Resolve<IApplicationService>() as ApplicationService;

                    if (applicationService != null)
                    {
                        await applicationService.GetMessages(TriggerEventSource.BackgroundTask);
                    }
                    else
                    {
                        _logger.Warning("Couldn't get a reference to ApplicationService. Unable to run job right now");
                    }

                    // Reached after the download or after the warning, and false asks for no
                    // retry.
                    JobFinished(parameters, false);
                }
                catch (Exception e)
                {
                    _logger.Error(e, "Error occurred while downloading the messages.");
                    JobFinished(parameters, true);
                }
            });

            // Return true because of the asynchronous work
            return true;
        }

        public override bool OnStopJob(JobParameters parameters)
        {
            _logger.Warning("PatientMessaging Background Job Stopped");
            // Returning false asks for no retry, and the periodic schedule continues.
            return false;
        }
    }
}
