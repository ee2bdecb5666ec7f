/*
 * Keeps symptom questionnaire answers whose upload failed in a local table, resends them to the
 * patient gateway later, and prunes them once no marking is pending or active.
 * SaveQuestionnaireAnswers adds a row. PushFailedQuestionnaireToCareLink sends every row and
 * deletes the ones the gateway accepted. ClearSymptomMarkingAndMoniterDeviceData drops rows of
 * other app IDs. Every read of the Repository property first makes sure the table exists, so these
 * methods can run in any order, even against a fresh database.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Enums;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Pelvitix.PellaRel.Domain.ClinicProvider.ApiResult;
using Pelvitix.PellaRel.Domain.Configuration.AppConfiguration;
using Pelvitix.PellaRel.Domain.DeviceMonitoring.Galaxy.GalaxyDeviceBase;
using Pelvitix.PellaRel.Domain.DeviceMonitoring.Galaxy.LinqIIDevice;
using Pelvitix.PellaRel.Domain.PatientDeviceInteraction.SymptomMarkingContext.Model;
using Pelvitix.PellaRel.Domain.PatientDeviceInteraction.SymptomMarkingContext.Services;
using Pelvitix.PellaRel.Infrastructure.Network;
using Pelvitix.PellaRel.Infrastructure.Repository;
using Pelvitix.PellaRel.Infrastructure.Utilities.ApplicationContainer;
using Serilog;
using SQLite;

namespace Pelvitix.PellaRel.Domain.PatientDeviceInteraction.SymptomMarkingContext.Common
{
    /// <summary>
    /// Symptom marking with the patient's monitor, as the start of the app needs it.
    /// </summary>
    public interface ISymptomMarkingCommon
    {
        /// <summary>
        /// Clears what a symptom marking left behind on the phone once no marking is pending.
        /// </summary>
        void ClearSymptomMarkingAndMoniterDeviceData(DeviceType deviceType, SymptomMarkingStatus symptomMarkingStatus, CareLinkIdentity careLinkIdentity, string locale, Guid appId);

        /// <summary>
        /// Sends again the symptom questionnaires whose upload failed.
        /// </summary>
        void PushFailedQuestionnaireToCareLink(CareLinkIdentity careLinkIdentity);

        /// <summary>
        /// Keeps the answers of a marked symptom until PushFailedQuestionnaireToCareLink sends them.
        /// </summary>
        void SaveQuestionnaireAnswers(Guid appId, string answersJson);

        /// <summary>
        /// Downloads the symptom questionnaire of the language and keeps it for the symptom-marking
        /// screens.
        /// </summary>
        Task DownloadQuestionnaireFromCareLink(string language, CareLinkIdentity careLinkIdentity);

        /// <summary>
        /// The monitor of the patient's device.
        /// </summary>
        LinqIIDeviceMonitor GetDeviceMotitorByDeviceCommunicationId(Guid deviceCommunicationId);
    }

    /// <summary>
    /// A symptom questionnaire whose upload to CareLink failed, kept until it is sent.
    /// </summary>
    public class FailedSymptomQuestionnaire
    {
        /// <summary>
        /// Each save gets a new Guid here, so two saves never merge into one row.
        /// </summary>
        [PrimaryKey]
        public Guid Id { get; set; }

        /// <summary>
        /// Clearing keeps only the rows of the current app ID, and sending puts this value into
        /// each request's access info.
        /// </summary>
        public Guid AppId { get; set; }

        /// <summary>
        /// The answers as sent to CareLink.
        /// </summary>
        public string AnswersJson { get; set; }
    }

    public class SymptomMarkingCommon : ISymptomMarkingCommon
    {
        private static ILogger Logger => Log.Logger.ForContext("SourceContext", "SymptomLogger");

        private static IRepository Repository
        {
            get
            {
                var repository = ApplicationContainer.Resolve<IRepositoryFactory>().GetRepository(RepositoryContext.DomainContext);
                // The table is created on every access, so no read or delete meets a missing
                // table; methods read the property once into a local, so this runs once per call.
                repository.CreateDatabaseTable<FailedSymptomQuestionnaire>();
                return repository;
            }
        }

        public void ClearSymptomMarkingAndMoniterDeviceData(DeviceType deviceType, SymptomMarkingStatus symptomMarkingStatus, CareLinkIdentity careLinkIdentity, string locale, Guid appId)
        {
            // Pending and Active both return before any delete, so the rows of a marking in
            // progress survive; every other status prunes.
            if (symptomMarkingStatus == SymptomMarkingStatus.Pending || symptomMarkingStatus == SymptomMarkingStatus.Active)
            {
                Logger.Information("A symptom marking is {Status}, its data is kept", symptomMarkingStatus);
                return;
            }

            var repository = Repository;
            // Rows saved under the given appId stay and all others go: with rows under IDs A and B
            // and appId A, only A's rows remain.
            foreach (var questionnaire in repository.GetAllEntries<FailedSymptomQuestionnaire>().Where(q => q.AppId != appId))
            {
                repository.DeleteEntry<FailedSymptomQuestionnaire>(questionnaire.Id);
            }
        }

        public void SaveQuestionnaireAnswers(Guid appId, string answersJson)
        {
            // The fresh Id makes InsertOrUpdateEntry always insert, so saving the same answers
            // twice stores two rows, and both are sent.
            Repository.InsertOrUpdateEntry(new FailedSymptomQuestionnaire { Id = Guid.NewGuid(), AppId = appId, AnswersJson = answersJson });
        }

        public async Task DownloadQuestionnaireFromCareLink(string language, CareLinkIdentity careLinkIdentity)
        {
            var result = await ApplicationContainer.Resolve<ICareLinkGateways>().GetSymptomQuestionnaire(careLinkIdentity, language);
            // Only a successful result is kept, as the JSON of its result data under the given
            // language; a failure stores nothing and only logs a warning.
            if (result.Status == ApiCallStatus.Success)
            {
                ApplicationContainer.Resolve<ISymptomQuestionnaireDataService>().InsertEntry(new PatientSymptomsQuestionnaireStore { Language = language, PatientSymptomsQuestions = JsonConvert.SerializeObject(result.ResultData) });
            }
            else
            {
                Logger.Warning("The symptom questionnaire of {Language} could not be downloaded: {Status}", language, result.Status);
            }
        }

        public LinqIIDeviceMonitor GetDeviceMotitorByDeviceCommunicationId(Guid deviceCommunicationId)
        {
            // The as cast yields null when the manager returns no monitor or a monitor of another
            // type.
            return ApplicationContainer.Resolve<IDevicesManager>().GetDeviceMonitor(deviceCommunicationId) as LinqIIDeviceMonitor;
        }

        /// <summary>
        /// Callers cannot await this method; rows are sent one at a time, and each request is
        /// awaited before the next starts.
        /// </summary>
        public async void PushFailedQuestionnaireToCareLink(CareLinkIdentity careLinkIdentity)
        {
            var repository = Repository;
            foreach (var questionnaire in repository.GetAllEntries<FailedSymptomQuestionnaire>())
            {
                // Each request carries the row's own AppId together with the patient's access
                // token and the system access type.
                var info = new ProviderAccessInfo(Guid.NewGuid(), questionnaire.AppId, careLinkIdentity.AccessToken, (int)ProviderAccessType.System, null, true);
                // EscapeDataString keeps a patient ID with reserved characters inside one path
                // segment: a/b becomes a%2Fb.
                var response = await ApplicationContainer.Resolve<INetworkService>().ExecuteRequest(info, HttpMethod.Post, PellaRelEnvironmentConfig.Current.PatientGatewayBaseUrl, $"patients/{Uri.EscapeDataString(careLinkIdentity.PatientId)}/symptoms", questionnaire.AnswersJson);
                // Only 200 and 201 count as accepted; any other status leaves the row in place for
                // the next push.
                if (response.StatusCode == HttpStatusCode.OK || response.StatusCode == HttpStatusCode.Created)
                {
                    repository.DeleteEntry<FailedSymptomQuestionnaire>(questionnaire.Id);
                }
                else
                {
                    Logger.Warning("Symptom questionnaire {Id} could not be sent: {StatusCode}", questionnaire.Id, response.StatusCode);
                }
            }
        }
    }
}
