/*
 * On each launch or resume, deletes downlink commands from the domain repository whose
 * SerialNumber is null, empty or whitespace, using each one's CorrelationId. It then hands the
 * unchanged result to the successor, or returns it when this is the last evaluator in the chain.
 */
using Pelvitix.PellaRel.Domain.DeviceMonitoring.Galaxy.Base;
using Pelvitix.PellaRel.Infrastructure.Repository;
using Pelvitix.PellaRel.Infrastructure.Utilities.ApplicationContainer;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Pelvitix.PellaRel.Application.Core.Services.Loading.Evaluators;

public class CommandSerialNumberEvaluator : Evaluator
{
    /// <summary>
    ///     Assigns value of Logger Property
    /// </summary>
    protected override Serilog.ILogger Logger => Serilog.Log.Logger.ForContext(nameof(CommandSerialNumberEvaluator), string.Empty, false);

    public override async Task<LoadingEvaluationResult> EvaluateStatus(LoadingEvaluationResult evaluationResult, bool isLaunchNotResume)
    {
        var repository = ApplicationContainer.Resolve<IRepositoryFactory>()?.GetRepository(RepositoryContext.DomainContext);
        // Stays null when the repository cannot be resolved or holds no commands, which leads to
        // the "none found" log message.
        var stuckCommands = default(IEnumerable<DownlinkCommand>);
        if (repository != null)
        {
            var downlinkCommands = repository.GetAllEntries<DownlinkCommand>();
            if (downlinkCommands != null && downlinkCommands.Any())
            {
                // If commands exist but none match, this is an empty sequence rather than null, so
                // the loop runs zero times and no "none found" message is logged.
                stuckCommands = downlinkCommands.Where(x => string.IsNullOrWhiteSpace(x.SerialNumber));
            }
        }

        if (stuckCommands != null)
        {
            foreach (var correlationId in stuckCommands.Select(x => x.CorrelationId))
            {
                Logger.Information("Removing downlink command stuck with empty SerialNumber CorrelationId {CorrelationId}", correlationId);
                repository.DeleteEntry<DownlinkCommand>(correlationId);
            }
        }
        else
        {
            Logger.Information("No stuck downlink commands found with empty SerialNumber");
        }

        // A null successor means this evaluator ends the chain.
        if (successor != null)
        {
            return await successor.EvaluateStatus(evaluationResult, isLaunchNotResume);
        }

        return evaluationResult;
    }
}
