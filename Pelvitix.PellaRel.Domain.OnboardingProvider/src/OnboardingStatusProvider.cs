/*
 * Persists one onboarding status row per workflow through a repository obtained from a factory,
 * creating the table at construction so later reads and writes have somewhere to go. Writes pass
 * through SetOnboardingStatus, which upserts a row keyed by workflow, and reads pass through
 * GetOnboardingStatus, which falls back to NotStarted. DisableOnboardingTour and
 * LogOnboardingStatus walk every OnboardingWorkflow value and reuse those two methods, while
 * SetPdsOnboardingStatus applies one status to the four Pds_ workflows. Set and get failures are
 * logged and swallowed, whereas construction and clearing failures reach the caller.
 */
using System;
using System.Linq;
using Pelvitix.PellaRel.Infrastructure.Repository;
using Serilog;
using SQLite;

namespace Pelvitix.PellaRel.Domain.OnboardingProvider.OnboardingProvider
{
    /// <summary>Provides onboarding status and data storage.</summary>
    ///
    /// <seealso cref="IOnboardingStatusProvider"/>
    public class OnboardingStatusProvider : IOnboardingStatusProvider
    {
        /// <summary>Logger instance for the onboarding provider. </summary>
        private ILogger Logger => Log.ForContext(Constants.LoggingContext, Constants.OnboardingProviderLoggingContext);

        /// <summary>Repository instance for the onboarding provider.</summary>
        private readonly IRepository _repository;

        /// <summary>Initializes a new instance of the <see cref="OnboardingStatusProvider"/> class.</summary>
        ///
        /// <param name="factory">The factory.</param>
        public OnboardingStatusProvider(IRepositoryFactory factory)
        {
            // A null factory fails construction with ArgumentException, logged through the static
            // Log because the contextual Logger is not needed yet.
            if (factory == null)
            {
                Log.Warning("Unable to get repository.");
                throw new ArgumentException("Unable to get repository.");
            }

            // Initialize the instance of IRepository
            _repository = factory.GetRepository(RepositoryContext.OnboardingProvider);

            // Create database table if it does not exist.
            try
            {
                // The table must exist before any upsert or read; a failure is logged and
                // rethrown, so no provider is built without its table.
                _repository.CreateDatabaseTable<OnboardingWorkflowStatus>();
            }
            catch (Exception ex)
            {
                this.Logger.Error(ex, "[CreateDatabaseTable] Unable to create table for OnboardingWorkflowStatus.");
                throw;
            }
        }

        /// <inheritdoc/>
        public void SetOnboardingStatus(OnboardingWorkflow workflow, OnboardingStatus state)
        {
            try
            {
                // The workflow becomes the primary key of the row, so each workflow maps to a
                // single stored status.
                _repository.InsertOrUpdateEntry(OnboardingWorkflowStatus.Create(workflow, state));
            }
            catch (Exception ex)
            {
                // Errors are only logged, so callers get no signal that the status was not stored.
                this.Logger.Error(ex, "Unable to set onboarding status.");
            }
        }

        /// <inheritdoc/>
        public OnboardingStatus GetOnboardingStatus(OnboardingWorkflow workflow)
        {
            try
            {
                // The workflow enum value itself is the lookup key, matching the primary key
                // column.
                var status = _repository.GetEntry<OnboardingWorkflowStatus>(workflow);

                if (status != null)
                {
                    return status.OnboardingStatus;
                }
            }
            catch (Exception ex)
            {
                this.Logger.Error(ex, "Unable to get entry, defaulting to OnboardingStatus.NotStarted.");
            }

            // Reached on a missing row or a caught exception, so a workflow with no stored row
            // reads as NotStarted.
            return OnboardingStatus.NotStarted;
        }

        /// <inheritdoc/>
        public bool ClearOnboardingStatus()
        {
            Logger.Information("Clearing PellaRel onboarding status.");
            // Not wrapped in try/catch, so repository exceptions reach the caller, and the bool
            // comes straight from the repository.
            return _repository.ClearAllEntries<OnboardingWorkflowStatus>();
        }

        /// <inheritdoc/>
        public void DisableOnboardingTour()
        {
            Logger.Information("Disabling onboarding tour.");

            // Set all the OnboardingWorkflow status' to complete so that the corresponding tours do not display.
            foreach (var onboardingWorkflow in Enum.GetValues(typeof(OnboardingWorkflow)))
            {
                // Enum.GetValues yields boxed values that the pattern match unboxes; all eleven
                // workflows, HomeScreen through UploadGuide, are set to Completed.
                if (onboardingWorkflow is OnboardingWorkflow workflow)
                {
                    SetOnboardingStatus(workflow, OnboardingStatus.Completed);
                    // Logged even if the write failed, since SetOnboardingStatus swallows its
                    // errors.
                    Logger.Information("Setting onboarding status to complete for {workflow}", workflow);
                }
            }
        }

        /// <inheritdoc/>
        public void LogOnboardingStatus()
        {
            Logger.Information("PellaRel onboarding status:");

            // Loop through each Onboarding Workflow from the enum OnboardingWorkflow and log the onboarding status.
            foreach (var onboardingWorkflow in Enum.GetValues(typeof(OnboardingWorkflow)))
            {
                if (onboardingWorkflow is OnboardingWorkflow workflow)
                {
                    // Each read is independent, so a failing workflow logs NotStarted without
                    // stopping the loop.
                    var onboardingStatus = GetOnboardingStatus(workflow);
                    Logger.Information("{workflow}: {onboardingStatus}", workflow, onboardingStatus);
                }
            }
        }

        /// <inheritdoc/>
        public void SetPdsOnboardingStatus(OnboardingStatus state)
        {
            // Only these four workflows change and the others keep their stored status; a failed
            // write on one does not stop the rest.
            SetOnboardingStatus(OnboardingWorkflow.Pds_DataSummary, state);
            SetOnboardingStatus(OnboardingWorkflow.Pds_ActiveMovement, state);
            SetOnboardingStatus(OnboardingWorkflow.Pds_HeartRate, state);
            SetOnboardingStatus(OnboardingWorkflow.Pds_TransmissionLog, state);
        }
    }
}
