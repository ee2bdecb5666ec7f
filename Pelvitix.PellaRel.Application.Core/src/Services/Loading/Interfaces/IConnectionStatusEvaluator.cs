/*
 * Chain link: an evaluator gets a settable successor and maps a connection Status to a
 * configuration.
 */
namespace Pelvitix.PellaRel.Application.Core.Services.Loading.Interfaces;

public interface IConnectionStatusEvaluator
{
    void SetSuccessor(IConnectionStatusEvaluator successor);
    ConnectionStatusService.ConnectionStatusConfiguration EvaluateConnectionStatus(ConnectionStatusService.ConnectionStatus.Status status);
}
