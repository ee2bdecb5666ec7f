using System.Threading.Tasks;
using System.Windows.Input;
using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Application.Core.ViewModels.PageSheet.Help;
using Pelvitix.PellaRel.Domain.DeviceMonitoring.Galaxy.Interfaces;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.PageSheet.Transmission
{
    /// <summary>
    /// StayCloseToTransmissionPageSheetViewModel has the logic for handling transmission related messages and waiting for response
    /// </summary>
    public class StayCloseToTransmissionPageSheetViewModel : PageSheetViewModelBase
    {
        
        /// <summary>
        /// Instance of IDisposable to remove OrionDeviceMonitor event subscription
        /// </summary>
        private IDisposable orionDeviceMonitorSubscription;

        /// <summary>
        /// Command to close the pagesheet
        /// </summary>
        public ICommand StayCloseToTransmissionGotItCommand => new Command(OnStayCloseToTransmissionGotItCommandExecute);

        /// <summary>
        /// Help Command.
        /// </summary>
        public ICommand HelpCommand => new Command(async () => await HelpCommandExecute());

        
        /// <summary>
        /// Backing field for <see cref="GifImageSource"/>
        /// </summary>
        private string gifImageSource;
        /// <summary>
        /// Property to bind <see cref="gifImageSource"/>
        /// </summary>
        public string GifImageSource
        {
            get => gifImageSource;
            set => SetProperty(ref gifImageSource, value);
        }

        /// <summary>
        /// constructor
        /// </summary>
        public StayCloseToTransmissionPageSheetViewModel()
        {
            GifImageSource = AppContent.StayCloseToTransmissionGifImageKey;

            if (v_ApplicationService.GetDeviceMotitorByDeviceCommunicationId(DeviceCommunicationId) is IOrionDeviceMonitor orionDeviceMonitor)
            {
                orionDeviceMonitorSubscription = orionDeviceMonitor.TransmissionUplinkResponseReceived.Subscribe(OnTransmissionUplinkResponseReceivedHandler);
            }
        }

        /// <summary>
        /// Override OnPageAppearing to refresh content image
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void OnPageAppearing(object sender, EventArgs e)
        {
            base.OnPageAppearing(sender, e);
            GifImageSource = AppContent.StayCloseToTransmissionGifImageKey;
        }

        /// <summary>
        /// Override OnPageDisappearing to clear content image
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void OnPageDisappearing(object sender, EventArgs e)
        {
            base.OnPageDisappearing(sender, e);
            GifImageSource = string.Empty;
        }
        
        
        /// <summary>
        /// On pagesheet close
        /// </summary>
        private void OnStayCloseToTransmissionGotItCommandExecute()
        {
            orionDeviceMonitorSubscription?.Dispose();
            orionDeviceMonitorSubscription = null;
            DismissPopup();
        }

        private void DismissPopup()
        {
            v_CrossPlatformService.InvokeOnMainThread(() =>
            {
                v_NavigationService.CloseAllModalAsync();
                PopupButtonHandler?.Invoke(PopupButtonId.Yes);
            });
        }

        /// <summary>
        /// Help command method.
        /// </summary>
        /// <returns>Task</returns>
        private async Task HelpCommandExecute()
        {
            await v_NavigationService.NavigateToModalAsync<HelpPageSheetViewModel>(AppRoutes.HelpPageSheet);
        }
        
        /// <summary>
        /// Handling of OrionDevice transmission response event
        /// </summary>
        /// <param name="isAnyMessageReceived"></param>
        private void OnTransmissionUplinkResponseReceivedHandler(bool isAnyMessageReceived)
        {
            orionDeviceMonitorSubscription?.Dispose();
            orionDeviceMonitorSubscription = null;
            v_ApplicationService.TapStopTimerAndCalculate(TouchEventWorkflow.ManualTransmissionStart, isAnyMessageReceived);
            OnStayCloseToTransmissionGotItCommandExecute();
        }
    }
}
