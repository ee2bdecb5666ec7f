/*
 * Base for the links of a chain of connection-status evaluators. Each link resolves its shared
 * services from ViewModelLocator when built, keeps a Successor set by SetSuccessor and leaves
 * EvaluateConnectionStatus to the subclass.
 */
using Pelvitix.PellaRel.Application.Core.Services.ApplicationService;
using Pelvitix.PellaRel.Application.Core.Services.Loading.Interfaces;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Domain.Configuration.FeatureConfiguration;
using Pelvitix.PellaRel.Domain.UserManagement;
using Pelvitix.PellaRel.Infrastructure.Common;
using Pelvitix.PellaRel.Infrastructure.Common.Enums;
using Pelvitix.PellaRel.Infrastructure.Utilities.CrossPlatformService;

namespace Pelvitix.PellaRel.Application.Core.Services.ConnectionStatusService
{
    public abstract class ConnectionStatusEvaluator : IConnectionStatusEvaluator
    {
        protected ConnectionStatusEvaluator()
        {
            // Services are resolved once per instance, so a chain built for every evaluation
            // resolves them again for each link.
            v_PellaRelUser = ViewModelLocator.Resolve<IPellaRelUser>();
            v_CrossPlatformService = ViewModelLocator.Resolve<ICrossPlatformService>();
            v_FeatureConfigurationService = ViewModelLocator.Resolve<IFeatureConfigurationService>();
            v_ApplicationService = ViewModelLocator.Resolve<IApplicationService>();
        }

        /// <summary>
        /// Null until SetSuccessor runs; the last link of a chain, such as ConnectedConfig in
        /// ConnectionStatusService, keeps it null.
        /// </summary>
        protected IConnectionStatusEvaluator Successor;
        protected readonly ICrossPlatformService v_CrossPlatformService;
        protected readonly IPellaRelUser v_PellaRelUser;
        protected readonly IFeatureConfigurationService v_FeatureConfigurationService;
        protected readonly IApplicationService v_ApplicationService;

        /// <summary>
        /// Callers read status.ConnectionStatusConfiguration after this returns, not the returned
        /// value, so the outcome has to be left on the status object.
        /// </summary>
        public abstract ConnectionStatusConfiguration EvaluateConnectionStatus(ConnectionStatus.Status status);

        public void SetSuccessor(IConnectionStatusEvaluator successor)
        {
            Successor = successor;
        }
    }
}
