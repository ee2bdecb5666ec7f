/*
 * Adds to the shared view-model base a helper that waits a given time without blocking and then
 * runs an action.
 */
using System;
using System.Threading.Tasks;
using Pelvitix.PellaRel.Application.Core.Resources;
using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
using Pelvitix.PellaRel.Domain.DataProvider.ConfigurationDataProvider;
using Pelvitix.PellaRel.Domain.UserManagement;
using Pelvitix.PellaRel.Infrastructure.Platform.PlatformServices;
using Pelvitix.PellaRel.Infrastructure.Repository;
using Pelvitix.PellaRel.Infrastructure.Utilities.ApplicationContainer;
using Pelvitix.PellaRel.Infrastructure.Utilities.DependencyService;
using Microsoft.Extensions.Logging;
using Serilog;
using IApplicationService = Pelvitix.PellaRel.Application.Core.Services.ApplicationService.IApplicationService;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.Common;

public partial class ViewModelBase : NotifyPropertyChangedBase, IDisposable
{
    /// <summary>
    /// Runs the action after the delay; the action runs on whatever context resumes after the
    /// await.
    /// </summary>
    public async Task RunWithTimer(TimeSpan timeSpan, Action actionToExecute)
    {
        // A zero span finishes at once. Task.Delay throws for a negative span other than the
        // infinite one.
        await Task.Delay(timeSpan);
        // An exception thrown by the action surfaces through the returned task.
        actionToExecute();
    }
}
