using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Input;
using Pelvitix.PellaRel.Application.Core.Localization;
using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Domain.PatientEngagement.MyVitalsContext.Model;
using Pelvitix.PellaRel.Domain.PatientEngagement.MyVitalsContext.Services;
using Pelvitix.PellaRel.Infrastructure.Utilities.ApplicationContainer;
using Pelvitix.PellaRel.Infrastructure.Utilities.CSharp;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.MyVitals
{
    /// <summary>
    /// Entry of a weight by hand, in the unit of the vitals settings: its whole number and its
    /// decimal are chosen on two pickers. A weight outside the range of its unit is refused with the
    /// range popup of that unit; an allowed one is saved, and its confirmation goes back to the
    /// charts.
    /// </summary>
    public class WeightManualEntryViewModel : ViewModelBase
    {
        public const float MinimumWeightKgs = 10f;
        public const float MaximumWeightKgs = 300f;
        public const float MinimumWeightLbs = 22f;
        public const float MaximumWeightLbs = 661f;

        private readonly IWeightMeasurementDataService _weightMeasurementDataService;
        private readonly MyVitalsSettings _myVitalsSettings;
        private string _selectedWeightWholeNumber;
        private string _selectedWeightDecimal;

        public WeightManualEntryViewModel(IWeightMeasurementDataService weightMeasurementDataService = null)
        {
            _weightMeasurementDataService = weightMeasurementDataService ?? ApplicationContainer.Resolve<IWeightMeasurementDataService>();
            _myVitalsSettings = MyVitalsSettingsService.GetMyVitalsSettings();
            _weightMeasurementDataService.UpdateMyVitalsSettings(_myVitalsSettings);
            WeightUnit = TranslateExtensionForViewModel.Localize(_myVitalsSettings.VitalsWeightUnit);
            WeightWholeNumbers = Enumerable.Range(0, 1000).Select(number => number.ToString(CultureInfo.InvariantCulture)).ToList();
            WeightDecimals = Enumerable.Range(0, 10).Select(number => number.ToString(CultureInfo.InvariantCulture)).ToList();

            // The pickers start at the last weight, if there is one.
            var lastWeight = LastWeight(_weightMeasurementDataService)?.WeightAsPerSettings;
            var weight = Math.Round(lastWeight ?? 0f, 1);
            _selectedWeightWholeNumber = ((int)Math.Truncate(weight)).ToString(CultureInfo.InvariantCulture);
            _selectedWeightDecimal = ((int)Math.Round((weight - Math.Truncate(weight)) * 10)).ToString(CultureInfo.InvariantCulture);
        }

        public List<string> WeightWholeNumbers { get; }

        public List<string> WeightDecimals { get; }

        public string SelectedWeightWholeNumber
        {
            get => _selectedWeightWholeNumber;
            set => SetProperty(ref _selectedWeightWholeNumber, value);
        }

        public string SelectedWeightDecimal
        {
            get => _selectedWeightDecimal;
            set => SetProperty(ref _selectedWeightDecimal, value);
        }

        /// <summary>
        /// The unit of the settings, as shown.
        /// </summary>
        public string WeightUnit { get; }

        public ICommand SaveCommand => new Command(ExecuteSaveCommand);

        public ICommand CancelCommand => new Command(GoBack);

        /// <summary>
        /// The chosen weight, in the unit of the settings.
        /// </summary>
        private float SelectedWeight => int.Parse(SelectedWeightWholeNumber, CultureInfo.InvariantCulture) + (int.Parse(SelectedWeightDecimal, CultureInfo.InvariantCulture) / 10f);

        /// <summary>
        /// Whether the weight is in the allowed range of the unit.
        /// </summary>
        public static bool IsWeightInRange(float weight, bool isKgs)
        {
            return isKgs ? weight >= MinimumWeightKgs && weight <= MaximumWeightKgs : weight >= MinimumWeightLbs && weight <= MaximumWeightLbs;
        }

        /// <summary>
        /// The last weight, with its variances, or null when there is none.
        /// </summary>
        internal static WeightMeasurementDataWithVariance LastWeight(IWeightMeasurementDataService weightMeasurementDataService)
        {
            var firstEntryDate = weightMeasurementDataService.FetchFirstEntryDate();
            return firstEntryDate.HasValue ? weightMeasurementDataService.FetchEntryWithVariance(firstEntryDate.Value, DateTime.Now.Date).LastOrDefault() : null;
        }

        private void ExecuteSaveCommand()
        {
            var weight = SelectedWeight;
            if (!IsWeightInRange(weight, _myVitalsSettings.IsInKgs))
            {
                v_PopUpService.GeneratePopUp(_myVitalsSettings.IsInKgs ? PopUpNames.WeightRangeKgsPopUp : PopUpNames.WeightRangeLbsPopUp);
                return;
            }

            _weightMeasurementDataService.InsertEntry(new WeightMeasurementData
            {
                MeasurementTime = DateTime.Now,
                Weight = _myVitalsSettings.IsInKgs ? weight : (float)WeightConverter.ConvertLbstoKgs(weight),
            });
            v_PopUpService.GeneratePopUp(PopUpNames.VitalsSavedConfirmationPopUp);
        }
    }
}
