using SQLite;

namespace Pelvitix.PellaRel.Domain.OnboardingProvider.OnboardingProvider
{
    /// <summary>Object tracking onboarding status for a given workflow.</summary>
    [Table("OnboardingWorkflowStatus")]
    public class OnboardingWorkflowStatus
    {
        /// <summary>Initializes a new instance of the <see cref="OnboardingWorkflowStatus"/> class.</summary>
        public OnboardingWorkflowStatus()
        {
        }

        /// <summary>Initializes a new instance of the <see cref="OnboardingWorkflowStatus"/> class.</summary>
        ///
        /// <param name="workflow">The workflow.</param>
        /// <param name="status">  The status.</param>
        internal OnboardingWorkflowStatus(OnboardingWorkflow workflow, OnboardingStatus status)
        {
            OnboardingWorkflowKey = workflow;
            OnboardingStatus = status;
        }

        /// <summary>
        /// Gets or sets the key.
        /// </summary>
        /// <value>
        /// The key.
        /// </value>
        [PrimaryKey, Column("Workflow")]
        public OnboardingWorkflow OnboardingWorkflowKey { get; set; }

        /// <summary>
        /// Gets or sets the status.
        /// </summary>
        /// <value>
        /// The status.
        /// </value>
        [Column("Status")]
        public OnboardingStatus OnboardingStatus { get; set; }

        /// <summary>Creates a new OnboardingWorkflowStatus object.</summary>
        ///
        /// <param name="workflow">           The workflow.</param>
        /// <param name="status"> (Optional) The status.</param>
        ///
        /// <returns>The new OnboardingWorkflowStatus.</returns>
        internal static OnboardingWorkflowStatus Create(OnboardingWorkflow workflow, OnboardingStatus status = OnboardingStatus.NotStarted)
        {
            return new OnboardingWorkflowStatus
            {
                OnboardingWorkflowKey = workflow,
                OnboardingStatus = status
            };
        }
    }
}
