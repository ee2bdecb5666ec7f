/*
 * Exercises PerformanceTransaction, which records a tracked flow and its named steps in a
 * repository. The tests read the results back through a PerformanceTransactionRepository over that
 * same repository. A flow is opened under one id and can be mapped to a later id with
 * UpdateGuidMappings, after which later steps and completion reach it under the new id. Completed
 * flows are summarised in a log statement and removed once sent. Flows older than the expiry are
 * marked as failed.
 */
using Pelvitix.PellaRel.Infrastructure.Repository;
using PerformanceDataTracker;
using PerformanceDataTracker.Model;

namespace Pelvitix.PellaRel.Tests;

public class PerformanceTransactionTests
{
    [Fact]
    public void AFlowIsRecordedStepByStepCompletedAndSentOnce()
    {
        var repository = TestApp.NewRepositoryFactory().GetRepository(RepositoryContext.PerformanceTransaction);
        var tracker = new PerformanceTransaction(repository);
        var stored = new PerformanceTransactionRepository(repository);
        var pushId = Guid.NewGuid();
        var correlationId = Guid.NewGuid();

        // InitFlow keys the flow by the push id and returns its own transaction id, which the
        // reads below use.
        var transactionId = tracker.InitFlow(pushId, FlowType.AlertUuid, TargetId.PushId);
        tracker.AddOrUpdateEvent(pushId, Constants.HandleDeviceDiscovered);
        // After this mapping the correlation id reaches the same flow, as the final id asserted
        // below shows.
        tracker.UpdateGuidMappings(FlowType.AlertUuid, correlationId, TargetId.CorrelationId);
        // Records the PostUplinkCommand step for the flow now known by the correlation id.
        tracker.TrackPostUplinkCommand(new[] { correlationId });
        tracker.CompleteFlow(correlationId);

        var transaction = stored.GetTransactionInfo(transactionId);
        Assert.Equal(FlowStatus.Completed, transaction.FlowStatus);
        Assert.Equal(correlationId, transaction.GetFinalId());
        // Steps are sorted by start time because the repository's order is not relied on.
        Assert.Equal(new[] { Constants.HandleDeviceDiscovered, Constants.PostUplinkCommand }, stored.GetFlowStepInformation(new List<Guid> { transactionId }).OrderBy(s => s.EventStartTime).Select(s => s.EventName));
        // The log line starts with the flow type, the final id and the status, followed by the
        // steps in brackets.
        Assert.StartsWith($"AlertUuid {correlationId} Completed [HandleDeviceDiscovered:", stored.GetLogStatementForAllCompletedAndFailedTransactions());

        // Sending removes the transaction and all its steps from the store.
        tracker.SendLogStatementToCareLink();

        Assert.False(stored.IsAnyTransactionAvailable(transactionId));
        Assert.Empty(stored.GetFlowStepInformation(new List<Guid> { transactionId }));
    }

    [Fact]
    public void FlowsRunningLongerThanTheExpiryFail()
    {
        var repository = TestApp.NewRepositoryFactory().GetRepository(RepositoryContext.PerformanceTransaction);
        var tracker = new PerformanceTransaction(repository);
        var stored = new PerformanceTransactionRepository(repository);
        // Guid.Empty with TargetId.None opens a flow that has no id to follow, started now.
        var recent = tracker.InitFlow(Guid.Empty, FlowType.ManualTransmission, TargetId.None);
        // Started one hour past the expiry, and inserted directly so that its start time can be
        // set.
        var old = new TransactionInfo { TransactionId = Guid.NewGuid(), FlowType = FlowType.SilentPush, StartTime = DateTime.UtcNow.AddHours(-Constants.TransactionExpiryHours - 1) };
        stored.AddTransaction(old);

        tracker.CheckForLongRunningTransactions();

        Assert.Equal(FlowStatus.FailedInBetween, stored.GetTransactionInfo(old.TransactionId).FlowStatus);
        // The flow started just now is left in progress.
        Assert.Equal(FlowStatus.InProgress, stored.GetTransactionInfo(recent).FlowStatus);
    }
}
