/*
 * Turns a ConnectionStatus.Status into a ConnectionStatusConfiguration by running it through a
 * fresh chain of evaluators on a thread-pool thread. Both overloads link the same order:
 * HigherPriorityPlatformConfig, KeepAppOpenConfig, LowerPriorityPlatformConfig,
 * FirstTransmissionConfig, then ConnectedConfig as the last link with no successor. The returned
 * task completes with whatever the chain has left in status.ConnectionStatusConfiguration. Nothing
 * is kept between calls.
 */
using ConnectionStatus = Pelvitix.PellaRel.Application.Core.Services.ConnectionStatusService.ConnectionStatus;
using System.Threading.Tasks;

namespace Pelvitix.PellaRel.Application.Core.Services.ConnectionStatusService
{
    public class ConnectionStatusService : Loading.Interfaces.IConnectionStatusService
    {
        public Task<ConnectionStatusConfiguration> EvaluateAppConnectionStatus(ConnectionStatus.Status status)
        {
            // A new chain for each call means no evaluator is shared between concurrent
            // evaluations.
            Loading.Interfaces.IConnectionStatusEvaluator
            higherPriorityConfig = new ConnectionStatus.HigherPriorityPlatformConfig(),
            lowerPriorityConfig = new ConnectionStatus.LowerPriorityPlatformConfig(),
            firstTransmissionConfig = new ConnectionStatus.FirstTransmissionConfig(),
            keepAppOpenConfig = new ConnectionStatus.KeepAppOpenConfig(),
            connectedConfig = new ConnectionStatus.ConnectedConfig();

            // The SetSuccessor calls, not the declaration order, set the priority:
            // KeepAppOpenConfig is linked right after the first link and ahead of
            // LowerPriorityPlatformConfig.
            higherPriorityConfig.SetSuccessor(keepAppOpenConfig);
            keepAppOpenConfig.SetSuccessor(lowerPriorityConfig);
            lowerPriorityConfig.SetSuccessor(firstTransmissionConfig);
            firstTransmissionConfig.SetSuccessor(connectedConfig);

            var connectionStatusConfigurationCompletionSource = new TaskCompletionSource<ConnectionStatusConfiguration>();

            // The TaskCompletionSource gives the caller a task at once while the chain runs in the
            // background; the task completes only after the whole call into the first link
            // returns.
            Task.Run(() =>
            {
                higherPriorityConfig.EvaluateConnectionStatus(status);
                // The result is read from the status object, so the chain's effect on status
                // decides the outcome, not what EvaluateConnectionStatus returns.
                connectionStatusConfigurationCompletionSource.SetResult(status.ConnectionStatusConfiguration);
            });

            return connectionStatusConfigurationCompletionSource.Task;
        }

        public Task<ConnectionStatusConfiguration> EvaluateAppConnectionStatus(ConnectionStatus.Status status, int index)
        {
            Loading.Interfaces.IConnectionStatusEvaluator
            higherPriorityConfig = new ConnectionStatus.HigherPriorityPlatformConfig(),
            interimPriorityConfig = new ConnectionStatus.LowerPriorityPlatformConfig(),
            secondaryPriorityConfig = new ConnectionStatus.FirstTransmissionConfig(),
            tertiaryPriorityConfig = new ConnectionStatus.KeepAppOpenConfig();

            // The variable names differ from the first overload, but the links and their order are
            // the same.
            higherPriorityConfig.SetSuccessor(tertiaryPriorityConfig);
            tertiaryPriorityConfig.SetSuccessor(interimPriorityConfig);
            interimPriorityConfig.SetSuccessor(secondaryPriorityConfig);
            secondaryPriorityConfig.SetSuccessor(new ConnectionStatus.ConnectedConfig());

            var connectionStatusConfigurationCompletionSource = new TaskCompletionSource<ConnectionStatusConfiguration>();

            Task.Run(() =>
            {
                higherPriorityConfig.EvaluateConnectionStatus(status);
                connectionStatusConfigurationCompletionSource.SetResult(status.ConnectionStatusConfiguration);
            });

            return connectionStatusConfigurationCompletionSource.Task;
        }
    }
}
