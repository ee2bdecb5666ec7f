using System.Threading.Tasks;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.MyVitals
{
    public partial class MyVitalsMainPageViewModel : ViewModelBase
    {
        /// <summary>
        /// Refresh Vitals
        /// </summary>
        public async void RefreshVitals()
        {
            // Callers get control back at the first await and cannot await this refresh, since the
            // method returns void.
            await RefreshVitalsAsync();
        }

        /// <summary>
        /// WeightOnClick
        /// </summary>
        public async Task OnTappedWeightCommand()
        {
            // Passes this screen's navigation data on to the weight entry screen.
            await v_NavigationService.NavigateToAsync<WeightManualEntryViewModel>(CurrentVMNavigationData, false, true);
        }

        /// <summary>
        /// BPOnClick
        /// </summary>
        public async Task OnTappedBpCommand()
        {
            // Passes the same navigation data and flags as the weight entry navigation.
            await v_NavigationService.NavigateToAsync<BloodPressureManualEntryViewModel>(CurrentVMNavigationData, false, true);
        }
    }
}
