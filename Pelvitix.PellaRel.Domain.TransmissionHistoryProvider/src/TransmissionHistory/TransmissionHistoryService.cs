using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink;
using Pelvitix.PellaRel.Domain.PatientMessageProvider.PatientMessaging.Enums;
using Pelvitix.PellaRel.Domain.TransmissionHistoryProvider.TransmissionHistory.Interfaces;
using Pelvitix.PellaRel.Infrastructure.Repository;
using Pelvitix.PellaRel.Infrastructure.Utilities.Logging;
using Serilog;
using TransmissionHistory.Models;

namespace Pelvitix.PellaRel.Domain.TransmissionHistoryProvider.TransmissionHistory
{
    public  class TransmissionHistoryService : ITransmissionHistoryService
    {
        private readonly ICareLinkGateways _careLinkGateways;
        private readonly ILogger _logger = Log.ForContext("SourceContext", nameof(TransmissionHistoryService));
        private readonly ITransmissionRepository _transmissionRepository;
        public BehaviorSubject<int> UnreadTransmissionCount { get; } = new BehaviorSubject<int>(0);
        public TransmissionHistoryService(ICareLinkGateways careLinkGateway, IRepository repository)
            : this(careLinkGateway, new TransmissionRepository(repository))
        {
        }

        public TransmissionHistoryService(ICareLinkGateways careLinkGateways, ITransmissionRepository transmissionRepository)
        {
            _careLinkGateways = careLinkGateways ?? throw new ArgumentNullException(nameof(careLinkGateways));
            _transmissionRepository = transmissionRepository ?? throw new ArgumentNullException(nameof(transmissionRepository));
        }

        public Task GetTransmissionHistoryFromCloud(CareLinkIdentity careLinkIdentity, TriggerEventSource triggerEventSource)
        {
            if (careLinkIdentity == null)
            {
                throw new ArgumentNullException(nameof(careLinkIdentity));
            }
            // Only Navigation is rate limited; AppLaunched and other sources always fetch. Inside
            // the window the count is still republished so subscribers get the stored value.
            if (triggerEventSource == TriggerEventSource.NavigateToMessageTile && !IsWaitingPeriodOver())
            {
                UpdateUnreadTransmissionCount();
                // Hours of the remaining TimeSpan, truncated: with 5 h 50 min left this logs 5.
                _logger.Debug("Already retrieved the transmission history within 24 hours, next fetch will happen after {Hour} Hours", (_transmissionRepository.LastDateTimeTransmissionHistoryUpdated.AddHours(24) - DateTime.UtcNow).Hours);
                return Task.CompletedTask;
            }
            // The null check above throws synchronously to the caller, not through the returned
            // task.
            return GetTransmissionHistoryInternal(careLinkIdentity);
        }

        public DateTime GetTransmissionWarningExpiration()
        {
            return _transmissionRepository.GetTransmissions()?.TransmissionWarningExpiration ?? DateTime.MinValue;
        }

        public Transmission GetTransmissionMessageDetails(DateTime id)
        {
            // Message ids are transmission dates, so the match needs exact DateTime equality,
            // ticks included.
            return GetTransmissions().FirstOrDefault(x => x.TransmissionDate.Equals(id));
        }

        public void UpdateTransmissionMessageStatusToRead(DateTime messageDateTime)
        {
            _transmissionRepository.UpdateTransmissionStatusToRead(messageDateTime);
            UpdateUnreadTransmissionCount();
        }


        public IEnumerable<Transmission> GetTransmissions()
        {
            var successfulTransmissions = _transmissionRepository.GetTransmissions()?.SuccessfulTransmissions;

            return successfulTransmissions ?? Enumerable.Empty<Transmission>();
        }

        public DateTime GetUpcomingTransmissionDate()
        {
            var upcomingTransmissionDate = _transmissionRepository.GetTransmissions()?.UpcomingTransmissionDate;
            return upcomingTransmissionDate ?? DateTime.MinValue;
        }

        private async Task GetTransmissionHistoryInternal(CareLinkIdentity careLinkIdentity)
        {
            var result = await _careLinkGateways.GetTransmissions(careLinkIdentity);

            // On a failed call the stored history and count are left as they are.
            if (result.Status == Pelvitix.PellaRel.Domain.ClinicProvider.ApiResult.ApiCallStatus.Success)
            {
                _logger.LogVTInfo("Fetch transmission history successful");
                _transmissionRepository.SaveTransmissionHistoryToLocalDB(result.ResultData);
                UpdateUnreadTransmissionCount();
            }
            else
            {
                _logger.Debug("Get Transmission History failed with status {StatusCode} and Message {Message}", result.Status, result.ErrorMessage);
            }
        }
        /// <summary>
        /// Strictly after 24 hours. With no stored record the timestamp is DateTime.MinValue, so
        /// the first fetch is never held back.
        /// </summary>
        private bool IsWaitingPeriodOver() => _transmissionRepository.LastDateTimeTransmissionHistoryUpdated.AddHours(24) < DateTime.UtcNow;

        private void UpdateUnreadTransmissionCount()
        {
            // Runs after every save or read update so the subject matches the stored flags.
            UnreadTransmissionCount.OnNext(GetTransmissions().Count(x => x.IsRead.Equals(false)));
        }
    }
}
