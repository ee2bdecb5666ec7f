/*
 * Stores flows and their steps as rows through the generic IRepository and answers the tracker's
 * queries. Each query loads a whole table and filters it in memory with LINQ. Transactions are
 * fetched and deleted by TransactionId, and steps are deleted by EventId. Status moves from
 * InProgress to Completed or FailedInBetween. Every query for finished flows tests only for "not
 * InProgress", so both end states are logged and deleted alike.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Pelvitix.PellaRel.Infrastructure.Repository;
using PerformanceDataTracker.Model;

namespace PerformanceDataTracker
{
    /// <summary>
    /// Keeps the transactions and their steps in the repository's TransactionInfo and
    /// StepInformation tables.
    /// </summary>
    public class PerformanceTransactionRepository : IPerformanceTransactionRepository
    {
        private readonly IRepository _repository;

        public PerformanceTransactionRepository(IRepository repository)
        {
            // A null repository throws ArgumentNullException here rather than failing on first
            // use.
            _repository = repository ?? throw new ArgumentNullException(nameof(repository));
            // Both tables are created before any other method runs, so the other members can
            // assume they exist.
            _repository.CreateDatabaseTable<TransactionInfo>();
            _repository.CreateDatabaseTable<StepInformation>();
        }

        public void AddTransaction(TransactionInfo transactionInfo) => _repository.AddEntry(transactionInfo);

        public void UpdateTransaction(TransactionInfo transactionInfo) => _repository.InsertOrUpdateEntry(transactionInfo);

        public void AddOrUpdateStepsToTransaction(StepInformation stepInformation) => _repository.InsertOrUpdateEntry(stepInformation);

        /// <summary>
        /// Saves each step with its own insert-or-update; nothing is batched.
        /// </summary>
        public void AddBulkStepsToTransaction(List<StepInformation> listOfStepInformations) => listOfStepInformations.ForEach(AddOrUpdateStepsToTransaction);

        /// <summary>
        /// Expects EventIds, the key the tracker builds from transaction id and step name.
        /// </summary>
        public void RemoveStepsFromTransaction(List<string> stepEventIds) => stepEventIds.ForEach(id => _repository.DeleteEntry<StepInformation>(id));

        public void CompleteTransaction(Guid guid)
        {
            // An unknown id does nothing. The status is set without checking the current one, so a
            // flow already marked FailedInBetween becomes Completed.
            var transaction = GetTransactionInfo(guid);
            if (transaction != null)
            {
                transaction.FlowStatus = FlowStatus.Completed;
                UpdateTransaction(transaction);
            }
        }

        public TransactionInfo GetTransactionInfo(Guid id) => _repository.GetEntry<TransactionInfo>(id);

        public List<TransactionInfo> GetAllTransactionInfo() => _repository.GetAllEntries<TransactionInfo>();

        /// <summary>
        /// Pending means exactly FlowStatus.InProgress.
        /// </summary>
        public List<TransactionInfo> GetAllPendingTransactions() => GetAllTransactionInfo().Where(t => t.FlowStatus == FlowStatus.InProgress).ToList();

        public List<StepInformation> GetFlowStepInformation(List<Guid> listFlowTransactionIds)
        {
            // An empty id list returns an empty list. Contains is checked against the list for
            // every step row.
            return _repository.GetAllEntries<StepInformation>().Where(step => listFlowTransactionIds.Contains(step.TransactionId)).ToList();
        }

        public void CheckForTransactionExpiryAndUpdateStatus()
        {
            // A flow fails once its StartTime plus Constants.TransactionExpiryHours is earlier
            // than now. Both times are UTC, matching the DateTime.UtcNow that InitFlow stores.
            foreach (var transaction in GetAllPendingTransactions().Where(t => t.StartTime.AddHours(Constants.TransactionExpiryHours) < DateTime.UtcNow))
            {
                transaction.FlowStatus = FlowStatus.FailedInBetween;
                UpdateTransaction(transaction);
            }
        }

        /// <summary>
        /// One line per completed or failed transaction: its flow, final id, status, and each step
        /// with its duration in milliseconds from the start of the transaction.
        /// </summary>
        public string GetLogStatementForAllCompletedAndFailedTransactions()
        {
            var statement = new StringBuilder();
            foreach (var transaction in GetAllTransactionInfo().Where(t => t.FlowStatus != FlowStatus.InProgress))
            {
                // Each step's time runs from the transaction start to the step's last end, not its
                // own length. For a start at 10:00:00.000 and an end at 10:00:02.5007, the text is
                // "Name:2500ms", because the cast to long cuts off the fraction. Steps are ordered
                // by first occurrence.
                var steps = GetFlowStepInformation(transaction.GetFlowTransactionIds()).OrderBy(step => step.EventStartTime)
                    .Select(step => $"{step.EventName}:{(long)(step.EventEndTime - transaction.StartTime).TotalMilliseconds}ms");
                statement.AppendLine($"{transaction.FlowType} {transaction.GetFinalId()} {transaction.FlowStatus} [{string.Join(", ", steps)}]");
            }

            return statement.ToString();
        }

        public bool IsCompletedOrFailedTransactionAvailable() => GetAllTransactionInfo().Any(t => t.FlowStatus != FlowStatus.InProgress);

        /// <summary>
        /// Matches the same three ids as the tracker's FindFlow but does not special-case an empty
        /// id.
        /// </summary>
        public bool IsAnyTransactionAvailable(Guid id) => GetAllTransactionInfo().Any(t => t.TransactionId == id || t.PushId == id || t.CorrelationId == id);

        public List<Guid> DeleteCompletedAndFailedTransactions()
        {
            // The ids are collected before deleting and returned, so the caller can remove those
            // flows' steps afterwards.
            var ids = GetAllTransactionInfo().Where(t => t.FlowStatus != FlowStatus.InProgress).Select(t => t.TransactionId).ToList();
            ids.ForEach(id => _repository.DeleteEntry<TransactionInfo>(id));
            return ids;
        }

        public TransactionInfo GetPendingTransactionFlow(FlowType flowType)
        {
            // When several flows of the type are pending, the one started last wins.
            return GetAllPendingTransactions().Where(t => t.FlowType == flowType).OrderByDescending(t => t.StartTime).FirstOrDefault();
        }

        public TransactionInfo GetPendingTransactionYetToBeMapped(FlowType flowType, TargetId targetId)
        {
            // Any target other than PushId checks the correlation slot. If two unmapped flows
            // started at 10:00 and 10:05, the 10:05 flow is returned.
            return GetAllPendingTransactions().Where(t => t.FlowType == flowType && (targetId == TargetId.PushId ? t.PushId : t.CorrelationId) == Guid.Empty)
                .OrderByDescending(t => t.StartTime).FirstOrDefault();
        }
    }
}
