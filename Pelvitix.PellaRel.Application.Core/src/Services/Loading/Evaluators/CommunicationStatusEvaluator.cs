using Pelvitix.PellaRel.Domain.ClinicProvider.ApiResult;
using System.Threading.Tasks;

namespace Pelvitix.PellaRel.Application.Core.Services.Loading.Evaluators;

/// <summary>
///     Class used to encapsulate logic to determine communication status of device
///     Inherits Evaluator
/// </summary>
public class CommunicationStatusEvaluator : Evaluator
{
    #region OVERRIDE_METHODS

    /// <summary>
    ///     Assigns value of Logger Property
    /// </summary>
    protected override Serilog.ILogger Logger => Serilog.Log.Logger.ForContext(nameof(CommunicationStatusEvaluator), string.Empty, false);

    /// <summary>
    ///     Performs the device communication status check and updates the communication status
    ///     in the evaluation result and the user account state
    /// </summary>
    /// <param name="evaluationResult">Persists Info form last evaluation</param>
    /// <param name="isLaunchNotResume">
    ///     If true indicates the evaluation is performed during app launch. Else during resume
    /// </param>
    /// <returns>Loading Evaluation Status</returns>
    public override async Task<LoadingEvaluationResult> EvaluateStatus(LoadingEvaluationResult evaluationResult, bool isLaunchNotResume)
    {
        var communicationStatusResult = await v_PellaRelUser.PerformDeviceCommunicationStatusCheck(isLaunchNotResume);
        if (communicationStatusResult.ApiCallResult.Status == ApiCallStatus.Success)
        {
            evaluationResult.DeviceCommunicationStatus = communicationStatusResult.DeviceCommunicationStatus;
            evaluationResult.NavigationAction = communicationStatusResult.NavigationAction;
            v_PellaRelUser.UserAccountState.UpdateDeviceCommunicationStatus(communicationStatusResult.DeviceCommunicationStatus);
            if (evaluationResult.LoadingEvaluationStatus == LoadingEvaluationStatus.NotDecided)
            {
                evaluationResult.LoadingEvaluationStatus = LoadingEvaluationStatus.CompletedAndPassed;
            }
            evaluationResult.DeviceChangeOutOccured = communicationStatusResult.ApiCallResult.DeviceChangeOutOccured;
        }
        else
        {
            evaluationResult.LoadingEvaluationStatus = LoadingEvaluationStatus.PassedSoFarWithError;
        }
        evaluationResult.ApiCallResult = communicationStatusResult.ApiCallResult;
        if (successor != null)
        {
            return await successor.EvaluateStatus(evaluationResult, isLaunchNotResume);
        }

        return evaluationResult;
    }
    #endregion OVERRIDE_METHODS
}
