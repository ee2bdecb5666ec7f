using System;

namespace Pelvitix.PellaRel.Application.Core.Services.BackgroundTask
{
    public interface IBackgroundTaskSchedulerService
    {
        /// <summary>
        /// Schedules the messages download task.
        /// </summary>
        /// <param name="earliestDate">The earliest date.</param>
        /// <param name="shouldReplaceExisting">if set to <c>true</c> [should replace existing].</param>
        ///  <param name="completion">The completion callback.</param>
        void ScheduleMessagesDownloadTask(DateTime earliestDate, bool shouldReplaceExisting, Action<bool> completion);

        /// <summary>
        /// Schedules the log upload task.
        /// </summary>
        /// <param name="earliestDate">The earliest date.</param>
        /// <param name="shouldReplaceExisting">if set to <c>true</c> [should replace existing].</param>
        ///  <param name="completion">The completion callback.</param>
        void ScheduleLogUploadTask(DateTime earliestDate, bool shouldReplaceExisting, Action<bool> completion);

        /// <summary>
        /// Schedules the flex download task.
        /// </summary>
        void ScheduleFlexDownloadTask(DateTime earliestDate, bool shouldReplaceExisting, Action<bool> completion);

        /// <summary>
        /// Schedules the background fetch task.
        /// </summary>
        void ScheduleBackgroundFetchTask(DateTime earliestDate, bool shouldReplaceExisting, Action<bool> completion);

        /// <summary>
        /// Cancel Background Notification Download Task
        /// </summary>
        void CancelNotificationDownloadTask();

        /// <summary>
        /// Cancels the log upload task.
        /// </summary>
        void CancelLogUploadTask();

        /// <summary>
        /// Cancels the flex download task.
        /// </summary>
        void CancelFlexDownloadTask();

        /// <summary>
        /// Cancels the background fetch task.
        /// </summary>
        void CancelBackgroundFetchTask();

        /// <summary>
        /// Cancels all scheduled task.
        /// </summary>
        void CancelAllScheduledTask();
    }
}
