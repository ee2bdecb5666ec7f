using System;
using System.Threading.Tasks;
using Pelvitix.PellaRel.Application.Core.Resources;
using Pelvitix.PellaRel.Application.Core.Services.DeepLinkProvider;
using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
using Pelvitix.PellaRel.Application.Core.Services.Services.NavigationService;
using Pelvitix.PellaRel.Application.Core.Services.Services.NavigationService.Wrapper;
using Pelvitix.PellaRel.Application.Core.Services.ShellService;
using Pelvitix.PellaRel.Application.Core.Services.TooltipService;
using Pelvitix.PellaRel.Domain.DataProvider.ConfigurationDataProvider;
using Pelvitix.PellaRel.Domain.Education;
using Pelvitix.PellaRel.Domain.MLifeInbox;
using Pelvitix.PellaRel.Domain.PatientDeviceInteraction.Context.SymptomMarking;
using Pelvitix.PellaRel.Domain.TransmissionHistory;
using Pelvitix.PellaRel.Domain.TransmissionHistory.Services;
using Pelvitix.PellaRel.Domain.UserManagement;
using Pelvitix.PellaRel.Infrastructure.CrossPlatformService;
using Pelvitix.PellaRel.Infrastructure.Platform.DeviceService;
using Pelvitix.PellaRel.Infrastructure.Platform.PlatformServices;
using Pelvitix.PellaRel.Infrastructure.Platform.UIPreferenceSetting;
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
    /// Asks a signed-in patient with push notifications on, and not linked to the clinic portal, to
    /// set notification preferences, and waits for their answer; otherwise it returns true at once.
    /// </summary>
    private async Task<bool> DisplayAlertToFillUserPrefereceIfNotFilled()
    {
        var userObj = ViewModelLocator.Resolve<IPellaRelUser>();
        PlatformStatus platformStatus = await ViewModelLocator.Resolve<IPlatformStateService>().PerformPlatformStateCheck();
        var completionSource = new TaskCompletionSource<bool>();

        // All three conditions must hold for the prompt to show; any other combination falls
        // through to an immediate true result.
        if (userObj.HasUserLoggedIn() && platformStatus.IsPushNotificationEnabled == PlatfomStatuses.Enabled
            && !IsLoginToPelvitixCarelink)
        {
            Action<PopupButtonId> executeSuccess = (popUpButtonId) =>
            {
                // Only the secondary button hands the completion source on; other button ids leave
                // it untouched.
                if (popUpButtonId == PopupButtonId.SecondaryButton)
                {
                    PerformSuccessAction(completionSource);
                }
            };

            var popUpService = ViewModelLocator.Resolve<IPopUpService>();
            if (popUpService != null)
            {
                // The popup is UI work, so it is marshalled to the main thread, and that call is
                // not awaited because the answer arrives through the completion source.
                _ = v_CrossPlatformService.InvokeOnMainThread(() => popUpService.DisplayAlertToFillNotificationPreferencesPopUp(executeSuccess));
            }
        }
        else
        {
            completionSource.SetResult(true);
        }

        // Awaits the patient's answer rather than the popup call itself.
        return await completionSource.Task;
    }

    /// <summary>
    /// Runs the action after the delay; the action runs on whatever context resumes after the
    /// await.
    /// </summary>
    public async Task RunWithTimer(TimeSpan timeSpan, Action actionToExecute)
    {
        await Task.Delay(timeSpan);
        actionToExecute();
    }
}
