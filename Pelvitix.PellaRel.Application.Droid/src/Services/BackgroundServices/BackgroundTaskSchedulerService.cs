/*
 * Schedules and cancels the app's Android background jobs through the system JobScheduler. Each
 * Schedule method builds a JobInfo keyed by a BackgroundJobIdentifier value and pointing at one
 * JobService class, then hands it to ScheduleBackgroundExecutionJob. That method either replaces
 * any pending job with the same id or keeps it, and reports the outcome through the caller's
 * completion callback. The fetch, feature download and message download jobs are periodic, while
 * the log upload job is one-shot and is scheduled again by LogUploadJobService after each run.
 * Every job built here needs any network, is persisted across reboots and retries with linear
 * backoff.
 */
using System;
using Android.App;
using Android.App.Job;
using Android.Content;
using Java.Lang;
using Pelvitix.PellaRel.Application.Core.Services.BackgroundTask;
using Serilog;

namespace Pelvitix.PellaRel.Application.Droid.Services.BackgroundServices
{
    public class BackgroundTaskSchedulerService : IBackgroundTaskSchedulerService
    {
        public BackgroundTaskSchedulerService()
        {

        }

        /// <summary>
        /// A new contextual logger is created on each access.
        /// </summary>
        private ILogger Logger => Log.Logger.ForContext("SourceContext", nameof(BackgroundTaskSchedulerService));

        /// <summary>
        /// The service is looked up from the application context on each access, and the cast
        /// expects the object registered under "jobscheduler".
        /// </summary>
        private static JobScheduler JobScheduler => (JobScheduler)Android.App.Application.Context.GetSystemService("jobscheduler");

        public void ScheduleBackgroundFetchTask(DateTime earliestDate, bool shouldReplaceExisting, Action<bool> completion)
        {
            // The job runs at most once per 60-minute period, and after failures the requested
            // retry delays grow linearly: 15, 30, 45 minutes.
            var period = TimeSpan.FromMinutes(60);
            var backoffCriteria = TimeSpan.FromMinutes(15);

            // The ?. chain yields null if any builder call returns null, and ScheduleJob then
            // reports false.
            var job = new JobInfo.Builder((int)BackgroundJobIdentifier.BackgroundFetchJob,
                                          GetJobServiceClass(typeof(BackgroundFetchJobService)))
                                          ?.SetPeriodic((long)period.TotalMilliseconds)
                                          ?.SetRequiredNetworkType(NetworkType.Any)
                                          ?.SetPersisted(true)
                                          ?.SetBackoffCriteria((long)backoffCriteria.TotalMilliseconds, BackoffPolicy.Linear)
                                          ?.Build();

            ScheduleBackgroundExecutionJob(shouldReplaceExisting, BackgroundJobIdentifier.BackgroundFetchJob, job, completion);
        }

        public void ScheduleFlexDownloadTask(DateTime earliestDate, bool shouldReplaceExisting, Action<bool> completion)
        {
            // This is a daily period with a 6-hour linear backoff, so successive failures request
            // delays of 6, 12 and 18 hours.
            var period = TimeSpan.FromHours(24);
            var backoffCriteria = TimeSpan.FromHours(6);

            var job = new JobInfo.Builder((int)BackgroundJobIdentifier.FeatureFlexDownloadJob,
                                          GetJobServiceClass(typeof(FeatureFlexDownloadJobService)))
                                          ?.SetPeriodic((long)period.TotalMilliseconds)
                                          ?.SetRequiredNetworkType(NetworkType.Any)
                                          ?.SetPersisted(true)
                                          ?.SetBackoffCriteria((long)backoffCriteria.TotalMilliseconds, BackoffPolicy.Linear)
                                          ?.Build();

            ScheduleBackgroundExecutionJob(shouldReplaceExisting, BackgroundJobIdentifier.FeatureFlexDownloadJob, job, completion);
        }

        public void ScheduleLogUploadTask(DateTime earliestDate, bool shouldReplaceExisting, Action<bool> completion)
        {
            // The value is earliestDate minus DateTime.UtcNow, so a UTC earliestDate gives the
            // true delay. An earliestDate 24 hours ahead gives 86,400,000 ms, and a date already
            // past gives a negative latency.
            var earliestAllowableStartTime = earliestDate - DateTime.UtcNow;
            var backoffCriteria = TimeSpan.FromHours(6);

            var job = new JobInfo.Builder((int)BackgroundJobIdentifier.LogUploadJob,
                                          GetJobServiceClass(typeof(LogUploadJobService)))
                                          ?.SetMinimumLatency((long)earliestAllowableStartTime.TotalMilliseconds)
                                          ?.SetRequiredNetworkType(NetworkType.Any)
                                          ?.SetPersisted(true)
                                          ?.SetBackoffCriteria((long)backoffCriteria.TotalMilliseconds, BackoffPolicy.Linear)
                                          ?.Build();

            ScheduleBackgroundExecutionJob(shouldReplaceExisting, BackgroundJobIdentifier.LogUploadJob, job, completion);
        }

        public void ScheduleMessagesDownloadTask(DateTime earliestDate, bool shouldReplaceExisting, Action<bool> completion)
        {

            // Same daily period and 6-hour backoff as the feature download job.
            var period = TimeSpan.FromHours(24);
            var backoffCriteria = TimeSpan.FromHours(6);

            var job = new JobInfo.Builder((int)BackgroundJobIdentifier.PatientMessagingDownloadJob,
                                          GetJobServiceClass(typeof(PatientMessagingDownloadJobService)))
                                          ?.SetPeriodic((long)period.TotalMilliseconds)
                                          ?.SetRequiredNetworkType(NetworkType.Any)
                                          ?.SetPersisted(true)
                                          ?.SetBackoffCriteria((long)backoffCriteria.TotalMilliseconds, BackoffPolicy.Linear)
                                          ?.Build();

            ScheduleBackgroundExecutionJob(shouldReplaceExisting, BackgroundJobIdentifier.PatientMessagingDownloadJob, job, completion);
        }

        /// <summary>
        /// Cancels every job scheduled by this app's package, not only the ones built in this
        /// class.
        /// </summary>
        public void CancelAllScheduledTask()
        {
            JobScheduler?.CancelAll();
        }

        public void CancelBackgroundFetchTask()
        {
            CancelBackgroundExecutionJob(BackgroundJobIdentifier.BackgroundFetchJob);
        }

        public void CancelFlexDownloadTask()
        {
            CancelBackgroundExecutionJob(BackgroundJobIdentifier.FeatureFlexDownloadJob);
        }

        public void CancelLogUploadTask()
        {
            CancelBackgroundExecutionJob(BackgroundJobIdentifier.LogUploadJob);
        }

        public void CancelNotificationDownloadTask()
        {
            CancelBackgroundExecutionJob(BackgroundJobIdentifier.PatientMessagingDownloadJob);
        }

        /// <summary>
        /// With shouldReplaceExisting set, the job is scheduled at once, and scheduling a JobInfo
        /// whose id matches a pending job replaces that job. Otherwise a pending job with the same
        /// id is kept and reported as success, and a new job is scheduled only when none is
        /// pending. Exceptions are logged and reported to the callback as false instead of reaching
        /// the caller.
        /// </summary>
        private void ScheduleBackgroundExecutionJob(bool shouldReplaceExisting, BackgroundJobIdentifier jobIdentifier, JobInfo jobInfo, Action<bool> schedulingCompletion)
        {
            try
            {
                if (shouldReplaceExisting)
                {
                    var scheduleJobResult = ScheduleJob(jobInfo);
                    schedulingCompletion(scheduleJobResult);
                    return;
                }

                // A null result, which also comes from a null JobScheduler, counts as nothing
                // pending under this id, so a new job is scheduled.
                var jobInfoObject = JobScheduler?.GetPendingJob((int)jobIdentifier);
                if (jobInfoObject != null)
                {
                    schedulingCompletion(true);
                }
                else
                {
                    var scheduleJobResult = ScheduleJob(jobInfo);
                    schedulingCompletion(scheduleJobResult);
                }
            }
            catch (System.Exception exception)
            {
                Logger.Error(exception, "Error occurred while scheduling job: {Identifier}", jobIdentifier);
                schedulingCompletion(false);
            }
        }

        /// <summary>
        /// Maps the scheduler's int result to a bool: ResultSuccess gives true and ResultFailure
        /// gives false. A null JobInfo returns false straight away, while a null scheduler
        /// (scheduleResult null) or any other code returns false after a warning.
        /// </summary>
        bool ScheduleJob(JobInfo jobInfo)
        {
            if (jobInfo == null)
            {
                return false;
            }

            var scheduleResult = JobScheduler?.Schedule(jobInfo);
            if (scheduleResult is int result)
            {
                switch (result)
                {
                    case (int)JobScheduler.ResultSuccess:
                        return true;
                    case (int)JobScheduler.ResultFailure:
                        return false;
                }
            }

            Logger.Warning("Unknown response from JobScheduler.Schedule API: {Response}", scheduleResult);

            return false;
        }

        /// <summary>
        /// Cancelling an id with no pending job has no effect, and exceptions are logged without
        /// being rethrown, so cancel calls do not fail for the caller.
        /// </summary>
        private void CancelBackgroundExecutionJob(BackgroundJobIdentifier jobIdentifier)
        {
            try
            {
                JobScheduler?.Cancel((int)jobIdentifier);
            }
            catch (System.Exception exception)
            {
                Logger.Error(exception, "Failed to cancel background execution job: {Identifier} with ex: ", jobIdentifier);
            }
        }

        /// <summary>
        /// Builds the ComponentName the scheduler uses to start the given JobService, with
        /// Class.FromType mapping the .NET type to its Java class, whose name comes from the
        /// Service attribute.
        /// </summary>
        private ComponentName GetJobServiceClass(System.Type jobServiceType)
        {
            return new ComponentName(Android.App.Application.Context, Class.FromType(jobServiceType));
        }
    }
}
