/*
 * Times flows that run through several stages, using the repository wrapper for storage. InitFlow
 * opens an in-progress transaction. AddOrUpdateEvent stamps named steps on it. The
 * UpdateGuidMappings overloads attach a push or correlation id, so that later stages can reach the
 * same flow, and CompleteFlow or the expiry check closes it. Every lookup by id goes through
 * FindFlow, which matches any of the three ids. SendLogStatementToCareLink writes one log entry
 * for all finished flows and then deletes them and their steps, so each finished flow is logged
 * once. Most public methods hold the static lock for their whole read-modify-write against the
 * repository.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pelvitix.PellaRel.Infrastructure.Repository;
using PerformanceDataTracker.Model;
using Serilog;

namespace PerformanceDataTracker
{
    /// <summary>
    /// Tracks the flows that carry a transmission from its trigger to the upload: each flow is a
    /// transaction, reached through its transaction, push or correlation id, with a step per stage.
    /// Completed and failed flows are written to the log that goes to CareLink.
    /// </summary>
    public class PerformanceTransaction : IPerformanceTransaction
    {
        /// <summary>
        /// Static, so calls made through different instances also exclude one another, not just
        /// calls on one instance.
        /// </summary>
        private static readonly object s_Lock = new object();
        private readonly IPerformanceTransactionRepository _repository;
        /// <summary>
        /// Evaluated on each access, so it uses whatever Log.Logger is at that moment rather than
        /// the logger present when the class loaded.
        /// </summary>
        private static ILogger Logger => Log.Logger.ForContext("SourceContext", nameof(PerformanceTransaction));

        public PerformanceTransaction(IRepository repository)
        {
            // The wrapper creates both tables in its constructor, so the tracker can be used as
            // soon as it is built.
            _repository = new PerformanceTransactionRepository(repository);
        }

        public Guid InitFlow(Guid id, FlowType flowType, TargetId targetId)
        {
            lock (s_Lock)
            {
                // The caller's id becomes the transaction id only when no target is named and the
                // id is non-empty; otherwise a new Guid is made and SetTarget stores the caller's
                // id in the push or correlation slot. For example, InitFlow(x, type,
                // TargetId.PushId) returns a new y with PushId = x, and FindFlow later finds the
                // flow by either x or y.
                var transaction = new TransactionInfo
                {
                    TransactionId = targetId == TargetId.None && id != Guid.Empty ? id : Guid.NewGuid(),
                    FlowType = flowType,
                    FlowStatus = FlowStatus.InProgress,
                    StartTime = DateTime.UtcNow,
                };
                SetTarget(transaction, id, targetId);
                _repository.AddTransaction(transaction);
                // FindFlow always resolves the returned id, so callers may keep it as the flow's
                // handle.
                return transaction.TransactionId;
            }
        }

        public void AddOrUpdateEvent(Guid id, string stepName)
        {
            lock (s_Lock)
            {
                var transaction = FindFlow(id);
                if (transaction == null)
                {
                    // An unknown or empty id is only logged at debug level and does not throw, so
                    // steps can be reported for flows that were never started or are already
                    // deleted.
                    Logger.Debug("No flow for {Id} to add {Step}", id, stepName);
                    return;
                }

                // One row per step name per transaction: this key makes a repeated step update its
                // row instead of adding a second one.
                var eventId = $"{transaction.TransactionId}_{stepName}";
                var now = DateTime.UtcNow;
                var step = _repository.GetFlowStepInformation(transaction.GetFlowTransactionIds()).FirstOrDefault(s => s.EventId == eventId)
                           ?? new StepInformation { EventId = eventId, EventName = stepName, EventStartTime = now, TransactionId = transaction.TransactionId };
                // The start time stays from the first call and only the end time moves. The log
                // measures end time minus the transaction start, so a repeated step reports its
                // last occurrence.
                step.EventEndTime = now;
                _repository.AddOrUpdateStepsToTransaction(step);
            }
        }

        public void UpdateGuidMappings(FlowType flowType, Guid toGuid, TargetId targetId)
        {
            lock (s_Lock)
            {
                // Picks the newest pending flow of this type whose target slot is still empty. The
                // repository treats any target other than PushId as the correlation slot. If no
                // such flow exists, the mapping is dropped without notice.
                var transaction = _repository.GetPendingTransactionYetToBeMapped(flowType, targetId);
                if (transaction != null)
                {
                    SetTarget(transaction, toGuid, targetId);
                    _repository.UpdateTransaction(transaction);
                }
            }
        }

        public void UpdateGuidMappings(Guid fromGuid, Guid toGuid, TargetId targetId)
        {
            lock (s_Lock)
            {
                // Unlike the other overload, this one finds the flow by any id it already carries,
                // whatever its status.
                var transaction = FindFlow(fromGuid);
                if (transaction != null)
                {
                    SetTarget(transaction, toGuid, targetId);
                    _repository.UpdateTransaction(transaction);
                }
            }
        }

        public void AddEventToAllPendingFlows(string stepName)
        {
            // Takes no lock of its own: the pending list is read unlocked, and each
            // AddOrUpdateEvent call then locks separately.
            foreach (var transaction in _repository.GetAllPendingTransactions())
            {
                AddOrUpdateEvent(transaction.TransactionId, stepName);
            }
        }

        public void CompleteFlow(Guid id)
        {
            lock (s_Lock)
            {
                var transaction = FindFlow(id);
                if (transaction != null)
                {
                    // Completes by TransactionId even when the flow was found through its push or
                    // correlation id, because the repository looks transactions up by that key.
                    _repository.CompleteTransaction(transaction.TransactionId);
                }
            }
        }

        public void CompleteAnyPendingAlertFlow()
        {
            // No lock is taken. Every in-progress AlertUuid flow is closed at once, whatever its
            // age.
            foreach (var transaction in _repository.GetAllPendingTransactions().Where(t => t.FlowType == FlowType.AlertUuid))
            {
                _repository.CompleteTransaction(transaction.TransactionId);
            }
        }

        public void CheckForLongRunningTransactions()
        {
            // Pending flows that have passed the expiry are marked FailedInBetween. The next
            // SendLogStatementToCareLink call then logs and deletes them.
            _repository.CheckForTransactionExpiryAndUpdateStatus();
        }

        public void SendLogStatementToCareLink()
        {
            lock (s_Lock)
            {
                // Returns without logging when nothing is finished, so no empty statement is
                // written.
                if (!_repository.IsCompletedOrFailedTransactionAvailable())
                {
                    return;
                }

                Logger.Information("Performance transactions: {Statement}", _repository.GetLogStatementForAllCompletedAndFailedTransactions());
                var deletedIds = _repository.DeleteCompletedAndFailedTransactions();
                // Steps are found through the ids of the transactions just deleted, because step
                // rows are selected by TransactionId and not through the transaction table.
                _repository.RemoveStepsFromTransaction(_repository.GetFlowStepInformation(deletedIds).Select(step => step.EventId).ToList());
            }
        }

        public void HandleDeviceProtocolVerifiedStep(List<Guid> correlationIds)
        {
            // A null list does nothing. Each id goes through FindFlow, so correlation ids reach
            // their flow.
            correlationIds?.ForEach(id => AddOrUpdateEvent(id, Constants.DeviceProtocolVerified));
        }

        public void TrackPostUplinkCommand(Guid[] correlationIdsToBeProcessed)
        {
            // A null array is treated as empty.
            foreach (var id in correlationIdsToBeProcessed ?? Array.Empty<Guid>())
            {
                AddOrUpdateEvent(id, Constants.PostUplinkCommand);
            }
        }

        private TransactionInfo FindFlow(Guid id)
        {
            // An empty id returns null at once. This matters because unmapped flows keep
            // Guid.Empty as their push or correlation id, and an empty id would otherwise match
            // them. Otherwise the whole table is loaded and scanned.
            return id == Guid.Empty ? null : _repository.GetAllTransactionInfo().FirstOrDefault(t => t.TransactionId == id || t.PushId == id || t.CorrelationId == id);
        }

        private static void SetTarget(TransactionInfo transaction, Guid id, TargetId targetId)
        {
            // TargetId.None leaves the transaction unchanged. A second call for the same slot
            // overwrites the earlier id.
            if (targetId == TargetId.PushId)
            {
                transaction.PushId = id;
            }
            else if (targetId == TargetId.CorrelationId)
            {
                transaction.CorrelationId = id;
            }
        }
    }
}
