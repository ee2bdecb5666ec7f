/*
 * Runs as one link in a chain of loading evaluators and always forwards the result to its
 * successor. On resume it only marks the result as passed so far. On launch it migrates the
 * database after an app update and reinitializes the database repository if any migration ran. It
 * then records the migration status on the freshly initialized user account state and compares the
 * stored app version with the installed one. When a previously stored version differs, it also
 * migrates the remote monitoring context. For stored versions below a fixed cutoff, it
 * additionally marks an onboarding step complete and rewrites the saved CareLink cartridge's base
 * URL.
 */
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink;
using Pelvitix.PellaRel.Domain.OnboardingProvider.OnboardingProvider;
using Pelvitix.PellaRel.Domain.UserManagement;
using Pelvitix.PellaRel.Domain.UserManagement.DatabaseMigration;
using Pelvitix.PellaRel.Infrastructure.Common.Enums;
using Pelvitix.PellaRel.Infrastructure.Repository;
using Pelvitix.PellaRel.Infrastructure.Utilities.CrossPlatformService;
using Serilog;
using System;

namespace Pelvitix.PellaRel.Application.Core.Services.Loading.Evaluators;

/// <summary>
///     Class used to encapsulate logic to determine if App update DB is at right version
///     If update is perform then migration code will be ran
/// </summary>
public class AppUpdateDatabaseMigrationEvaluator : Evaluator
{
    #region OVERRIDE_METHODS

    /// <summary>
    ///     Assigns value of Logger Property
    /// </summary>
    protected override ILogger Logger => Log.Logger.ForContext(nameof(AppUpdateDatabaseMigrationEvaluator), string.Empty, false);

    /// <summary>
    ///     Performs migration after app update and perform database related migration.
    /// </summary>
    /// <param name="evaluationResult">Persists Info form last evaluation</param>
    /// <param name="isLaunchNotResume">If true the migration is performed during app launch. Else it is skipped on resume</param>
    /// <returns>Loading Evaluation Status</returns>
    [ExcludeFromCodeCoverage]
    public override Task<LoadingEvaluationResult> EvaluateStatus(LoadingEvaluationResult evaluationResult, bool isLaunchNotResume)
    {
        Logger.Information("Evaluating Database Migration required for AppUpdate");
        // Set before any migration work, so the successor receives PassedSoFar on both the launch
        // and resume paths.
        evaluationResult.LoadingEvaluationStatus = LoadingEvaluationStatus.PassedSoFar;

        if (isLaunchNotResume)
        {
            var appUpdateMigStatus = AppUpdateDatabaseMigration.MigrateDatabaseAfterAppUpdate();
            AppUpdateDatabaseMigration.FlushLogBuffer(appUpdateMigStatus);
            // A NoMigration result leaves the existing database repository untouched; any other
            // status reinitializes it so it sees the migrated database.
            if (appUpdateMigStatus != DatabaseMigrationStatus.NoMigration)
            {
                ViewModelLocator.Resolve<IRepositoryFactory>().GetRepository(RepositoryContext.DatabaseContext).Reinitialize();
            }

            var userInstance = ViewModelLocator.Resolve<IPellaRelUser>();
            // Account state is initialized here, before the migration status is stored on it and
            // before UpdateAppInstalledOrAppUpdated reads its AppVersion.
            userInstance.UserAccountState.InitializeUserAccountState();
            userInstance.UserAccountState.AppUpdateMigrationStatus = appUpdateMigStatus;
            UpdateAppInstalledOrAppUpdated();
        }

        Logger.Information("Done with Database Migration required for AppUpdate");
        return successor.EvaluateStatus(evaluationResult, isLaunchNotResume);
    }
    /// <summary>
    /// A null or empty stored version skips the migration steps, so a fresh install only records
    /// the version and sets the after-update flag.
    /// </summary>
    public void UpdateAppInstalledOrAppUpdated()
    {
        var crossPlatformService = ViewModelLocator.Resolve<ICrossPlatformService>();
        var pellaRelUser = ViewModelLocator.Resolve<IPellaRelUser>();
        if (crossPlatformService != null)
        {
            var appVersion = crossPlatformService.GetAppVersionInfo();
            // For example, stored "1.0" with installed "1.1" enters the block; matching versions
            // write nothing and leave the after-update flag as it was.
            if (pellaRelUser.UserAccountState.AppVersion == string.Empty || appVersion != pellaRelUser.UserAccountState.AppVersion)
            {
                if (!string.IsNullOrEmpty(pellaRelUser.UserAccountState.AppVersion))
                {
                    AppUpdateDatabaseMigration.MigrateRemoteMonitoringContextAfterAppUpdate();

                    // Version parsing throws on a stored string that is not a two-to-four-part
                    // numeric version, and the exception propagates out of EvaluateStatus.
                    var appCurrentVersion = new Version(pellaRelUser.UserAccountState.AppVersion);
                    var onboardingStatusProvider = ViewModelLocator.Resolve<IOnboardingStatusProvider>();
                    // Version compares part by part, so "2025.11.3000" is below the cutoff because
                    // 11 < 12, while "2025.12.2021" itself is not below it.
                    if (appCurrentVersion < new Version("2025.12.2021"))
                    {
                        onboardingStatusProvider.SetOnboardingStatus(OnboardingWorkflow.UploadGuide, OnboardingStatus.Completed);
                        UpdateMlifeBaseUrl(pellaRelUser);
                    }
                }

                // Written only after the migration steps, so if one of them throws, the old stored
                // version remains.
                pellaRelUser.UserAccountState.UpdateAppVersion(appVersion);
                pellaRelUser.UserAccountState.UpdateIsAppLaunchedAfterAppUpdate(true);
            }
        }
    }
    /// <summary>
    /// Does nothing without a saved cartridge; otherwise it replaces MLifeBaseUrl with the value
    /// for the user's clinic location and saves the cartridge back.
    /// </summary>
    private void UpdateMlifeBaseUrl(IPellaRelUser pellaRelUser)
    {
        var carelinkCartridge = pellaRelUser.CheckAndNotifyIfUserHasAnySavedCartridge();
        if (carelinkCartridge != null)
        {
            var mlifeBaseUrl = pellaRelUser.GetMlifeBaseUrlForCurrentRegion(pellaRelUser.ClinicLocation);
            Logger.Debug("reinintiallizing mlifebaseurl from {MlifeBaseUrl} to {TargetMlifeBaseUrl}", carelinkCartridge?.CareLinkIdentity?.MLifeBaseUrl ?? string.Empty, mlifeBaseUrl);
            carelinkCartridge.CareLinkIdentity.MLifeBaseUrl = mlifeBaseUrl;
            CartridgeRepository.SaveCarelinkCartridgeToRepository(carelinkCartridge);
        }
    }
    #endregion OVERRIDE_METHODS
}
