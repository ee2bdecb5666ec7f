using SQLite;
using System;
using System.Collections.Generic;

namespace PerformanceDataTracker.Model
{
    /*
    * Transaction or worklfow for all supported workflows will have correlation ID.  Push Id will be present only for some workflow.
    * - For Mimic Push, if correlation ID is not available, we will consider push_Id as correlationID during parsing of push command.  Hence Push ID will be empty
    * - For Alerts, we will consider PushID as the correlation ID.  Hence Cor. Id will be empty.
    * - Push ID and correlation ID mapping does not change.  Hence no update of mapping logic is needed
    * - Silent Push will have both. 
    * - During logging for Care Link, We will need to check for Cor. ID first. If found, log cor. id.  if not, log push ID
    */
    public class TransactionInfo
    {
        /// <summary>
        /// Primary key in SQLite. Each flow gets its own row, so a second insert with the same ID
        /// clashes with the first.
        /// </summary>
        [PrimaryKey]
        public Guid TransactionId { get; set; }
        public FlowType FlowType { get; set; }
        public FlowStatus FlowStatus { get; set; }
        /// <summary>
        /// Guid.Empty means no push ID, and GetFinalId then falls through to the next ID.
        /// </summary>
        public Guid PushId { get; set; }
        public Guid CorrelationId { get; set; }
        public DateTime StartTime { get; set; }

        /// <summary>
        /// Picks the single ID used when logging this flow, in order: correlation ID, then push ID,
        /// then transaction ID. Guid.Empty counts as absent, and if all three are empty the result
        /// is Guid.Empty.
        /// </summary>
        public Guid GetFinalId()
        {
            Guid finalId = Guid.Empty;

            // 1. Correlation ID is available.  Mostly for MimicPush
            if (CorrelationId != Guid.Empty)
            {
                finalId = CorrelationId;
            }
            // 2. Push ID is available.  Mostly for silent push and alert uuid flow
            else if (PushId != Guid.Empty)
            {
                finalId = PushId;
            }
            // 3. Transaction ID is available.  Mostly for manual flow
            else if (TransactionId != Guid.Empty)
            {
                finalId = TransactionId;
            }
            else
            {
                // but still nothing matches, set as empty
                finalId = Guid.Empty;
            }

            return finalId;
        }

        /// <summary>
        /// Returns a list holding only the transaction ID, or an empty list when that ID is
        /// Guid.Empty. Push and correlation IDs are never added here.
        /// </summary>
        public List<Guid> GetFlowTransactionIds()
        {
            var listOfTransactionIds = new List<Guid>();

            // 1. Start with transaction id.  This will always available.  
            // Case 1: Manual flow - only transaction Id /Push Id
            // Case 2: Alert flow - only Push Id will be populated
            // Case 3: Mimic push/Silent push - both transaction and push ID are available
            if (TransactionId == Guid.Empty)
            {
                return listOfTransactionIds;
            }

            listOfTransactionIds.Add(TransactionId);
            return listOfTransactionIds;
        }
    }
}
