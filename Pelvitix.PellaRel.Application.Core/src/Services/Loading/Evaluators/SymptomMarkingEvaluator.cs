/*
 * When the result carries a cartridge and a localizer is set, clears symptom-marking and device
 * data for that cartridge and pushes failed questionnaires to CareLink. It then forwards the
 * result to the next evaluator. Neither service call is awaited here.
 */
using Pelvitix.PellaRel.Application.Core.Localization;
using Pelvitix.PellaRel.Application.Core.Services.Loading.Interfaces;
using Pelvitix.PellaRel.Domain.PatientDeviceInteraction.SymptomMarkingContext.Common;
using Pelvitix.PellaRel.Domain.UserManagement.Model;
using Pelvitix.PellaRel.Infrastructure.Utilities.ApplicationContainer;
using Pelvitix.PellaRel.Infrastructure.Utilities.DomainConfiguration.Cartridges;
using Serilog;
using System;
using System.Threading.Tasks;

namespace Pelvitix.PellaRel.Application.Core.Services.Loading.Evaluators
{
    public class SymptomMarkingEvaluator : Evaluator
    {
        protected override ILogger Logger
        {
            get
            {
                return Log.Logger.ForContext("SourceContext", "SymptomLogger", false);
            }
        }

        public override Task<LoadingEvaluationResult> EvaluateStatus(LoadingEvaluationResult evaluationResult, bool isLaunchNotResume)
        {
            // The cartridge supplies the device type, identity and id, and the localizer supplies
            // the locale. If either one is null, the cleanup is skipped and the chain continues.
            if (evaluationResult.CareLinkCartridge != null && TranslateExtensionForViewModel.TranslateLocalize != null)
            {
                var questionExtendedInformationService = ApplicationContainer.Resolve<ISymptomMarkingCommon>();
                // The cast requires the cartridge to be a concrete Cartridge, whose
                // DeviceCommunicationId is passed as the app id.
                Guid appId = ((Cartridge)evaluationResult.CareLinkCartridge).DeviceCommunicationId;
                // Removes hyphens from the language-and-region name, so a value such as en-US
                // becomes enUS.
                string locate = TranslateExtensionForViewModel.TranslateLocalize.TwoLetterISOLanguageNameAlongWithRegion().Replace("-", "");
                questionExtendedInformationService.ClearSymptomMarkingAndMoniterDeviceData(evaluationResult.CareLinkCartridge.DeviceType, v_PellaRelUser.UserAccountState.SymptomMarking, evaluationResult.CareLinkCartridge.CareLinkIdentity, locate, appId);
                // Runs after the clearing call and uses the same CareLink identity.
                questionExtendedInformationService.PushFailedQuestionnaireToCareLink(evaluationResult.CareLinkCartridge.CareLinkIdentity);
            }

            return successor?.EvaluateStatus(evaluationResult, isLaunchNotResume);
        }
    }
}
