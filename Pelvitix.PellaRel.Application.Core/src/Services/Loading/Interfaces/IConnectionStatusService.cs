/*
 * Asynchronously turns a connection Status into a ConnectionStatusConfiguration for the app to
 * apply.
 */
using System.Threading.Tasks;

namespace Pelvitix.PellaRel.Application.Core.Services.Loading.Interfaces;

public interface IConnectionStatusService
{
    Task<ConnectionStatusService.ConnectionStatusConfiguration> EvaluateAppConnectionStatus(
        ConnectionStatusService.ConnectionStatus.Status status);
}
