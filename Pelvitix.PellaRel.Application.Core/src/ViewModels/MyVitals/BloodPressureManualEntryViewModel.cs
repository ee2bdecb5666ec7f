using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Input;
using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Domain.PatientEngagement.MyVitalsContext.Model;
using Pelvitix.PellaRel.Domain.PatientEngagement.MyVitalsContext.Services;
using Pelvitix.PellaRel.Infrastructure.Utilities.ApplicationContainer;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.MyVitals
{
    /// <summary>
    /// Entry of a blood pressure by hand: systolic, diastolic and pulse chosen on pickers. A
    /// diastolic pressure that is not below the systolic one is refused with its popup; an allowed
    /// reading is saved, and its confirmation goes back to the charts.
    /// </summary>
    public class BloodPressureManualEntryViewModel : ViewModelBase
    {
        private readonly IBloodPressureMeasurementDataService _bloodPressureMeasurementDataService;
        private string _selectedSystolic;
        private string _selectedDiastolic;
        private string _selectedPulse;

        public BloodPressureManualEntryViewModel(IBloodPressureMeasurementDataService bloodPressureMeasurementDataService = null)
        {
            _bloodPressureMeasurementDataService = bloodPressureMeasurementDataService ?? ApplicationContainer.Resolve<IBloodPressureMeasurementDataService>();
            SystolicValues = Values(40, 300);
            DiastolicValues = Values(20, 200);
            PulseValues = Values(20, 250);

            // The pickers start at the last reading, if there is one.
            var last = LastBloodPressure(_bloodPressureMeasurementDataService);

            _selectedSystolic = last?.Systolic?.ToString(CultureInfo.InvariantCulture) ?? SystolicValues[0];
            _selectedDiastolic = last?.Diastolic?.ToString(CultureInfo.InvariantCulture) ?? DiastolicValues[0];
            _selectedPulse = last?.Pulse?.ToString(CultureInfo.InvariantCulture) ?? PulseValues[0];
        }

        public List<string> SystolicValues { get; }

        public List<string> DiastolicValues { get; }

        public List<string> PulseValues { get; }

        public string SelectedSystolic
        {
            get => _selectedSystolic;
            set => SetProperty(ref _selectedSystolic, value);
        }

        public string SelectedDiastolic
        {
            get => _selectedDiastolic;
            set => SetProperty(ref _selectedDiastolic, value);
        }

        public string SelectedPulse
        {
            get => _selectedPulse;
            set => SetProperty(ref _selectedPulse, value);
        }

        public ICommand SaveCommand => new Command(ExecuteSaveCommand);

        public ICommand CancelCommand => new Command(GoBack);

        /// <summary>
        /// A reading is possible only with the diastolic pressure below the systolic one.
        /// </summary>
        public static bool IsDiastolicBelowSystolic(int systolic, int diastolic)
        {
            return diastolic < systolic;
        }

        /// <summary>
        /// The last reading with both pressures, walking back day by day from today, or null when
        /// there is none.
        /// </summary>
        internal static BloodPressureMeasurementData LastBloodPressure(IBloodPressureMeasurementDataService bloodPressureMeasurementDataService)
        {
            var firstEntryDate = bloodPressureMeasurementDataService.FetchFirstEntryDate();
            for (var day = DateTime.Now.Date; firstEntryDate.HasValue && day >= firstEntryDate.Value; day = day.AddDays(-1))
            {
                var bloodPressure = bloodPressureMeasurementDataService.FetchEntry(day, false);
                if (bloodPressure?.Systolic != null && bloodPressure.Diastolic != null)
                {
                    return bloodPressure;
                }
            }

            return null;
        }

        private static List<string> Values(int first, int last)
        {
            return Enumerable.Range(first, last - first + 1).Select(value => value.ToString(CultureInfo.InvariantCulture)).ToList();
        }

        private void ExecuteSaveCommand()
        {
            var systolic = int.Parse(SelectedSystolic, CultureInfo.InvariantCulture);
            var diastolic = int.Parse(SelectedDiastolic, CultureInfo.InvariantCulture);
            if (!IsDiastolicBelowSystolic(systolic, diastolic))
            {
                v_PopUpService.GeneratePopUp(PopUpNames.DiastolicAndSystolicRangePopUp);
                return;
            }

            _bloodPressureMeasurementDataService.InsertEntry(new BloodPressureMeasurementData
            {
                MeasurementTime = DateTime.Now,
                Systolic = systolic,
                Diastolic = diastolic,
                Pulse = int.Parse(SelectedPulse, CultureInfo.InvariantCulture),
            });
            v_PopUpService.GeneratePopUp(PopUpNames.VitalsSavedConfirmationPopUp);
        }
    }
}
