using System;
using Pelvitix.PellaRel.Infrastructure.Common.Enums;

namespace Pelvitix.PellaRel.Infrastructure.Platform.PlatformServices.ConnectionStatusConfigs
{
    /// <summary>
    /// What the home screen's connection status shows for a state of the phone or the monitor: its
    /// title and description (translation keys), its status, and its two actions, each a label key
    /// with the handler that the action's button runs.
    /// </summary>
    public abstract class PlatformStatusConfig
    {
        protected PlatformStatusConfig(DashboardConnectionStatus dashboardStatus, string title, string description, Tuple<string, PlatformStatus.CallbackHandler<bool>> actionLabelOne)
        {
            DashboardStatus = dashboardStatus;
            Title = title;
            Description = description;
            ActionLabelOne = actionLabelOne;
        }

        public DashboardConnectionStatus DashboardStatus { get; }

        public string Title { get; }

        public string Description { get; }

        public Tuple<string, PlatformStatus.CallbackHandler<bool>> ActionLabelOne { get; }

        /// <summary>
        /// The help action; without a handler its button asks the app for the help file.
        /// </summary>
        public Tuple<string, PlatformStatus.CallbackHandler<string>> ActionLabelTwo { get; protected set; } = Tuple.Create<string, PlatformStatus.CallbackHandler<string>>(string.Empty, null);

        public string HelpFileName { get; } = string.Empty;

        public string HelpAutomationId { get; protected set; } = string.Empty;

        public string ImageAutomationId { get; protected set; } = string.Empty;
    }
}
