/*
 * The last link of a loading chain: it logs whether the phone has network and Bluetooth, then
 * passes the result on unchanged.
 */
using System.Threading.Tasks;
using Pelvitix.PellaRel.Application.Core.Services.Loading.Evaluators;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Infrastructure.Platform.PlatformServices;
using Serilog;

namespace Pelvitix.PellaRel.Application.Core.Services.Loading.BackgroundEvaluators
{
    /// <summary>
    /// Last step of the chains: records the phone's communication state (network, Bluetooth) that
    /// the monitor's transmissions depend on.
    /// </summary>
    public class CommStateEvaluator : Evaluator
    {
        protected override ILogger Logger => Log.Logger.ForContext(nameof(CommStateEvaluator), string.Empty, false);

        public override async Task<LoadingEvaluationResult> EvaluateStatus(LoadingEvaluationResult evaluationResult, bool isLaunchNotResume)
        {
            // When the platform state service or its state is missing, both values log as null and
            // the chain still goes on.
            var platformState = ViewModelLocator.Resolve<IPlatformStateService>()?.PlatformState;
            Logger.Information("Comm state: network {Network}, Bluetooth {Bluetooth}", platformState?.IsNetworkAvailable, platformState?.IsBluetoothEnabled);
            // With no successor, the result is returned as received, which ends the chain.
            return successor != null ? await successor.EvaluateStatus(evaluationResult, isLaunchNotResume) : evaluationResult;
        }
    }
}
