// Stand-in for the Android head's job scheduler (Pelvitix.PellaRel.Application.Droid/src/Services/BackgroundServices): the app's four
// background jobs, scheduled as the head schedules them (periodic, or once after a delay), each run
// on its period doing what the head's job service does for the shared code. `job NAME` runs a
// scheduled job now, as the phone's scheduler may.
using System.Collections.Concurrent;
using Pelvitix.PellaRel.Application.Core.Services.ApplicationService;
using Pelvitix.PellaRel.Application.Core.Services.BackgroundTask;
using Pelvitix.PellaRel.Domain.Configuration.FeatureConfiguration;
using Pelvitix.PellaRel.Domain.DeviceMonitoring.Galaxy.Interfaces;
using Pelvitix.PellaRel.Domain.PatientMessageProvider.PatientMessaging.Enums;
using Pelvitix.PellaRel.Infrastructure.Platform.PlatformServices;
using Pelvitix.PellaRel.Infrastructure.Utilities.ApplicationContainer;
using Serilog;

namespace Pelvitix.Stubs.Host;

public sealed class PhoneJobScheduler : IBackgroundTaskSchedulerService
{
    public static readonly string[] Names = { "fetch", "featureflex", "logupload", "messages" };

    private readonly ConcurrentDictionary<string, Timer> _jobs = new();

    private static ILogger Logger => Log.Logger.ForContext("SourceContext", nameof(PhoneJobScheduler));

    public void ScheduleBackgroundFetchTask(DateTime earliestDate, bool shouldReplaceExisting, Action<bool> completion) =>
        Schedule("fetch", TimeSpan.FromHours(1), TimeSpan.FromHours(1), shouldReplaceExisting, completion);

    public void ScheduleFlexDownloadTask(DateTime earliestDate, bool shouldReplaceExisting, Action<bool> completion) =>
        Schedule("featureflex", TimeSpan.FromHours(24), TimeSpan.FromHours(24), shouldReplaceExisting, completion);

    /// <summary>
    /// Once, when the date has come (at once for a date past).
    /// </summary>
    public void ScheduleLogUploadTask(DateTime earliestDate, bool shouldReplaceExisting, Action<bool> completion) =>
        Schedule("logupload", earliestDate - DateTime.UtcNow, Timeout.InfiniteTimeSpan, shouldReplaceExisting, completion);

    public void ScheduleMessagesDownloadTask(DateTime earliestDate, bool shouldReplaceExisting, Action<bool> completion) =>
        Schedule("messages", TimeSpan.FromHours(24), TimeSpan.FromHours(24), shouldReplaceExisting, completion);

    public void CancelBackgroundFetchTask() => Cancel("fetch");

    public void CancelFlexDownloadTask() => Cancel("featureflex");

    public void CancelLogUploadTask() => Cancel("logupload");

    public void CancelNotificationDownloadTask() => Cancel("messages");

    public void CancelAllScheduledTask()
    {
        foreach (var name in Names)
        {
            Cancel(name);
        }
    }

    /// <summary>
    /// Runs the scheduled job now and waits for it; false if no such job is scheduled.
    /// </summary>
    public bool RunNow(string name)
    {
        if (!_jobs.ContainsKey(name))
        {
            return false;
        }

        RunAsync(name).GetAwaiter().GetResult();
        return true;
    }

    /// <summary>
    /// Without replacing, a job that is scheduled already stays as it is.
    /// </summary>
    private void Schedule(string name, TimeSpan delay, TimeSpan period, bool shouldReplaceExisting, Action<bool> completion)
    {
        if (shouldReplaceExisting || !_jobs.ContainsKey(name))
        {
            Cancel(name);
            _jobs[name] = new Timer(_ => _ = RunAsync(name), null, delay < TimeSpan.Zero ? TimeSpan.Zero : delay, period);
        }

        completion(true);
    }

    private void Cancel(string name)
    {
        if (_jobs.TryRemove(name, out var timer))
        {
            timer.Dispose();
        }
    }

    /// <summary>
    /// What the job services of the Android head do.
    /// </summary>
    private async Task RunAsync(string name)
    {
        Logger.Information("Job {Name} started", name);
        try
        {
            switch (name)
            {
                case "fetch":
                    ApplicationContainer.Resolve<IPlatformStateEvents>().PlatformEvents.OnNext(PlatformEvents.BackgroundFetchBegan);
                    break;
                case "featureflex":
                    await ApplicationContainer.Resolve<IFeatureConfigurationService>().SynchronizeFeatureConfigurationAsync(CancellationToken.None, result => Logger.Debug("Feature configuration changed: {Result}", result));
                    break;
                case "logupload":
                    Logger.Information("Log upload done: {Result}", await ApplicationContainer.Resolve<IApplicationService>().TriggerLogUpload(CancellationToken.None));
                    // A one-shot job: the next upload is a day after the last one, or a day from now.
                    var lastUploadTime = ApplicationContainer.Resolve<ILogUploader>()?.GetLastUploadedLogTime() ?? default;
                    var nextUploadTime = lastUploadTime != default ? lastUploadTime.AddHours(24) : DateTime.UtcNow.AddHours(24);
                    ScheduleLogUploadTask(nextUploadTime, true, isScheduled => Logger.Debug("Log upload scheduled again: {IsScheduled} on {DateTime}", isScheduled, nextUploadTime));
                    break;
                case "messages":
                    // The head's TriggerEventSource.BackgroundTask is the enum's AppIsInBackground.
                    await ApplicationContainer.Resolve<IApplicationService>().GetMessages(TriggerEventSource.AppIsInBackground);
                    break;
            }
        }
        catch (Exception exception)
        {
            Logger.Error(exception, "Job {Name} failed", name);
        }
    }
}
