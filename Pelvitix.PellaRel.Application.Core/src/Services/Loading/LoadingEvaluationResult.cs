/*
 * Carries the outcome of evaluating app loading: a status, the navigation action to take, device
 * and cartridge data, an API result, and flags such as launch versus resume. Other types build on
 * it: an extended form adds messages, and a persisted form keeps only two of its properties.
 */
using Pelvitix.PellaRel.Application.Core.Services.Loading.Strategy;
using Pelvitix.PellaRel.Application.Core.Services.Navigation;
using Pelvitix.PellaRel.Domain.ClinicProvider.ApiResult;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Models;
using Pelvitix.PellaRel.Domain.NotificationProvider.Messenger.Model;
using Pelvitix.PellaRel.Domain.UserManagement.Model;

namespace Pelvitix.PellaRel.Application.Core.Services.Loading
{
    public class LoadingEvaluationResult
    {
        public LoadingEvaluationStatus LoadingEvaluationStatus { get; set; }

        public AppNotification? AppNotification { get; set; }

        public BasicApiResult? ApiCallResult { get; set; }

        public bool DeviceChangeOutOccured { get; set; }

        public NavigationAction NavigationAction { get; set; }

        public CareLinkCartridge? CareLinkCartridge { get; set; }

        public DeviceCommunicationStatus? DeviceCommunicationStatus { get; set; }

        public bool AreNavigationActionSame { get; set; }

        public bool IsLaunchNotResume { get; set; }

        /// <summary>
        /// Stays null until a stack is set, so readers must check for null before use.
        /// </summary>
        public List<PageData>? LastNavigationStack { get; set; } = null;

        public bool IsPDSUnenrolled { get; set; }

        public LoadingStrategyType LoadingStrategyType { get; set; }
    }
}
