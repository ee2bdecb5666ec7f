using PerformanceDataTracker.Model;
using System;
using System.Collections.Generic;

namespace PerformanceDataTracker
{
    public interface IPerformanceTransactionRepository
    {
        /// <summary>
        /// Adds the transaction.
        /// </summary>
        /// <param name="transactionInfo">Transaction info.</param>
        void AddTransaction(TransactionInfo transactionInfo);

        /// <summary>
        /// Updates the transaction.
        /// </summary>
        /// <param name="transactionInfo">Transaction info.</param>
        void UpdateTransaction(TransactionInfo transactionInfo);

        /// <summary>
        /// Adds the step to transaction.
        /// </summary>
        /// <param name="stepInformation">Event information step.</param>
        void AddOrUpdateStepsToTransaction(StepInformation stepInformation);

        /// <summary>
        /// Stores many steps in one call.
        /// </summary>
        void AddBulkStepsToTransaction(List<StepInformation> listOfStepInformations);

        /// <summary>
        /// Removes steps by EventId, the StepInformation primary key.
        /// </summary>
        void RemoveStepsFromTransaction(List<string> stepEventIds);

        /// <summary>
        /// Completes the transaction.
        /// </summary>
        /// <param name="guid">Transaction id.</param>
        void CompleteTransaction(Guid guid);

        /// <summary>
        /// Gets the transaction information.
        /// </summary>
        /// <returns>The transaction information.</returns>
        /// <param name="id">Transaction id.</param>
        TransactionInfo GetTransactionInfo(Guid id);

        List<TransactionInfo> GetAllTransactionInfo();

        List<TransactionInfo> GetAllPendingTransactions();

        /// <summary>
        /// Returns the steps of all the given transaction IDs together, as listed by
        /// TransactionInfo.GetFlowTransactionIds.
        /// </summary>
        List<StepInformation> GetFlowStepInformation(List<Guid> listFlowTransactionIds);

        /// <summary>
        /// Marks transactions as failed when they have been in progress longer than
        /// Constants.TransactionExpiryHours.
        /// </summary>
        void CheckForTransactionExpiryAndUpdateStatus();

        string GetLogStatementForAllCompletedAndFailedTransactions();

        bool IsCompletedOrFailedTransactionAvailable();

        /// <summary>
        /// Tells whether any transaction can be reached through id.
        /// </summary>
        bool IsAnyTransactionAvailable(Guid id);

        /// <summary>
        /// Returns the IDs of the transactions it deletes, so their steps can be found.
        /// </summary>
        List<Guid> DeleteCompletedAndFailedTransactions();

        TransactionInfo GetPendingTransactionFlow(FlowType flowType);

        /// <summary>
        /// Finds a pending flow of this type whose ID named by targetId has not been set yet.
        /// </summary>
        TransactionInfo GetPendingTransactionYetToBeMapped(FlowType flowType, TargetId targetId);
    }
}
