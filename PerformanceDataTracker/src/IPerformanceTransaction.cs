using PerformanceDataTracker.Model;
using System;
using System.Collections.Generic;

namespace PerformanceDataTracker
{
    public interface IPerformanceTransaction
    {
        /// <summary>
        /// Common method which can be called by receive command handlers to update mimic/ silent/ alert flows
        /// Manual transmission will be updated into transaction at user touched time
        /// Mimic Push - Google push
        /// Silent push - Telemetry Push Id & Correlation Id mapping
        /// Alert flow - Event UUID
        /// </summary>
        /// <param name="id"></param>
        /// <param name="flowType"></param>
        /// <returns></returns>
        Guid InitFlow(Guid id, FlowType flowType, TargetId targetId);

        /// <summary>
        /// Common method which can be called  by transaction initiators method to add each process (step) inside flow
        /// Manual transmission - will retreive event for of manual transmission id - Transaction Id - First Process
        /// Mimic flow - event for manual transmission, event for mimic with Push Id - common first 2 events
        /// Silent Push - event for mimic transmission push id and correlation id - common first 2 events
        /// Alert flow - event for alert uuid
        /// </summary>
        /// <param name="id"></param>
        /// <param name="stepName"></param>
        void AddOrUpdateEvent(Guid id, string stepName);

        /// <summary>
        /// Attaches toGuid to the pending flow of the given type as the ID named by targetId.
        /// </summary>
        void UpdateGuidMappings(FlowType flowType, Guid toGuid, TargetId targetId);

        /// <summary>
        /// Finds the flow by fromGuid and attaches toGuid to it as the ID named by targetId.
        /// </summary>
        void UpdateGuidMappings(Guid fromGuid, Guid toGuid, TargetId targetId);

        /// <summary>
        /// Adds the step to every flow that is still in progress.
        /// </summary>
        void AddEventToAllPendingFlows(string stepName);

        /// <summary>
        /// Marks the flow reached through id as Completed.
        /// </summary>
        void CompleteFlow(Guid id);

        void CompleteAnyPendingAlertFlow();

        /// <summary>
        /// Method called when long running transactions are to be checked e.g. Activity resume of healthCheck
        /// </summary>
        void CheckForLongRunningTransactions();

        /// <summary>
        /// Send log statement to care link
        /// </summary>
        void SendLogStatementToCareLink();
        /// <summary>
        /// Records the protocol-verified step for each flow named by these correlation IDs.
        /// </summary>
        void HandleDeviceProtocolVerifiedStep(List<Guid> correlationIds);
        /// <summary>
        /// Records the post-uplink step for each of these correlation IDs.
        /// </summary>
        void TrackPostUplinkCommand(Guid[] correlationIdsToBeProcessed);
    }
}
