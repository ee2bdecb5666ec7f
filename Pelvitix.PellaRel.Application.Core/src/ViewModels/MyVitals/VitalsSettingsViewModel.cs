/*
 * Backs the weight-threshold settings screen, where the user picks kilograms or pounds and edits a
 * per-day and a per-week weight limit. Each limit is held twice: as the text shown in the entry
 * and as a double used by the stepper buttons, range validation and saving. The property setters
 * normalize the decimal separator and re-derive the double from the text. The text-changed
 * commands then restore the previous text when the new input breaks the unit's format rules. Save
 * and back both copy the current values into the working settings object and compare them with
 * what the settings service has stored.
 */
using Pelvitix.PellaRel.Application.Core.Localization;
using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Domain.PatientEngagement.MyVitalsContext.Model;
using Pelvitix.PellaRel.Domain.PatientEngagement.MyVitalsContext.Services;
using Pelvitix.PellaRel.Infrastructure.Utilities.CSharp;
using System.Windows.Input;
using static Pelvitix.PellaRel.Domain.PatientEngagement.MyVitalsContext.Model.Const.MyVitalsConstants;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.MyVitals
{
    /// <summary>
    /// view model class for vitals settings screen
    /// </summary>
    public partial class VitalsSettingsViewModel : ViewModelBase
    {
        private bool _isLbsCheckImageVisible;
        private bool _isKgsCheckImageVisible;
        /// <summary>
        /// Entry text as displayed; its numeric counterpart lives in _weightPerWeekValue and is
        /// kept in step by the WeightPerWeek setter.
        /// </summary>
        private string _weightPerWeek;
        /// <summary>
        /// Text held before the most recent setter call; the text-changed handlers restore it when
        /// input is rejected. It starts empty, so the parse fallback in the update methods is
        /// skipped until the first edit.
        /// </summary>
        private string _oldWeightPerWeek = string.Empty;
        private string _weightPerDay;
        private string _oldWeightPerDay = string.Empty;
        private string _mLbsOrKgs;
        private readonly MyVitalsSettings _myVitalsSettings;
        /// <summary>
        /// Numeric thresholds in whichever unit is currently selected; steppers, validation and
        /// saving read these rather than the entry text.
        /// </summary>
        private double _weightPerWeekValue;
        private double _weightPerDayValue;
        private bool _isWeightPerDayTextChanged;
        private bool _isWeightPerWeekTextChanged;
        /// <summary>
        /// Localized unit captions compared against LbsOrKgsLabel, whereas the settings object
        /// stores the unlocalized KgsLabel or LbsLabel key, so comparisons must localize the key
        /// first.
        /// </summary>
        private readonly string _kgs;
        private readonly string _lbs;
        private const string DotCharacter = ".";
        private const string CommaCharacter = ",";

        /// <summary>
        /// Handles the TapCommandForKgs event.
        /// </summary>
        public ICommand TapCommandForKgs => new Command(ExecuteTapCommandForKgs);

        /// <summary>
        /// Handles the TapCommandForLbs event.
        /// </summary>
        public ICommand TapCommandForLbs => new Command(ExecuteTapCommandForLbs);

        /// <summary>
        /// Handles the SaveVitalSettings event.
        /// </summary>
        public ICommand SaveVitalSettings => new Command(ExecuteSaveVitalSettings);

        /// <summary>
        /// Handles the ReduceWeightPerWeek event.
        /// </summary>
        public ICommand ReduceWeightPerWeekCommand => new Command(ExecuteReduceWeightPerWeekCommand);

        /// <summary>
        /// Handles the AddWeightPerWeek event.
        /// </summary>
        public ICommand AddWeightPerWeekCommand => new Command(ExecuteAddWeightPerWeekCommand);

        /// <summary>
        /// Handles the ReduceWeightPerDay event.
        /// </summary>
        public ICommand ReduceWeightPerDayCommand => new Command(ExecuteReduceWeightPerDayCommand);

        /// <summary>
        /// Handles the AddWeightPerDay event.
        /// </summary>
        public ICommand AddWeightPerDayCommand => new Command(ExecuteAddWeightPerDayCommand);
        /// <summary>
        /// Handles WeightPerDayTextChanged
        /// </summary>
        public ICommand WeightPerDayTextChangedCommand => new Command(ExecuteWeightPerDayTextChangedCommand);

        /// <summary>
        /// Handles WeightPerWeekTextChanged
        /// </summary>
        public ICommand WeightPerWeekTextChangedCommand => new Command(ExecuteWeightPerWeekTextChangedCommand);

        /// <summary>
        /// Property for Is LBS Check Image Visible
        /// </summary>
        public bool IsLbsCheckImageVisible
        {
            get => _isLbsCheckImageVisible;
            set => SetProperty(ref _isLbsCheckImageVisible, value);
        }

        /// <summary>
        /// Property for Is Kgs Check Image Visible
        /// </summary>
        public bool IsKgsCheckImageVisible
        {
            get => _isKgsCheckImageVisible;
            set => SetProperty(ref _isKgsCheckImageVisible, value);
        }
        /// <summary>
        /// Property for WeightPerDay
        /// </summary>
        public string WeightPerDay
        {
            get => _weightPerDay;
            set
            {
                // A leading dot is dropped and the method returns early, so neither the old text
                // nor the numeric value is updated; ".5" becomes "5" and a lone "." becomes an
                // empty string.
                if (value.StartsWith(".", StringComparison.InvariantCulture))
                {
                    SetProperty(ref _weightPerDay, value[1..]);
                    return;
                }

                // The previous text is saved before the new one is stored, so the text-changed
                // handler has something to restore on rejection.
                _oldWeightPerDay = _weightPerDay;
                SetProperty(ref _weightPerDay, GetValidatedCommaorDotValue(value));
                UpdateWeightPerDayValue();
            }
        }

        private void UpdateWeightPerDayValue()
        {
            // Empty text keeps the stored threshold when the selected unit matches the stored
            // unit; otherwise it falls back to a converted or built-in default.
            if (_weightPerDay == string.Empty)
            {
                if (LbsOrKgsLabel.Equals(TranslateExtensionForViewModel.Localize(_myVitalsSettings.VitalsWeightUnit)))
                {
                    _weightPerDayValue = _myVitalsSettings.WeightThresholdPerDay;
                    return;
                }

                UpdateDefaultWeightPerDayValue();
                return;
            }

            // Parsing uses the current culture, which matches the separator normalized in the
            // setter. Negative input is made positive. If neither the new nor the old text parses,
            // the value is left unchanged.
            if (double.TryParse(_weightPerDay, out double itemCountWeekInKgs))
            {
                _weightPerDayValue = Math.Abs(itemCountWeekInKgs);
            }
            else if (_oldWeightPerDay != string.Empty && double.TryParse(_oldWeightPerDay, out double oldWeightPerWeek))
            {
                _weightPerDayValue = oldWeightPerWeek;
            }
        }

        private void UpdateDefaultWeightPerDayValue()
        {
            // When settings are stored, the stored threshold is converted from the other unit;
            // otherwise the built-in default of 1.5 kg or 2 lbs is used.
            if (LbsOrKgsLabel.Equals(_kgs))
            {
                _weightPerDayValue = MyVitalsSettingsService.IsSettingsStored() ?
                    WeightConverter.ConvertLbstoKgs(_myVitalsSettings.WeightThresholdPerDay) : 1.5;
                return;
            }

            _weightPerDayValue = MyVitalsSettingsService.IsSettingsStored() ?
                WeightConverter.ConvertKgstoLbs(_myVitalsSettings.WeightThresholdPerDay) : 2;
        }

        /// <summary>
        /// Property for WeightPerWeek
        /// </summary>
        public string WeightPerWeek
        {
            get => _weightPerWeek;
            set
            {
                // Same leading-dot handling as WeightPerDay.
                if (value.StartsWith(".", StringComparison.InvariantCulture))
                {
                    SetProperty(ref _weightPerWeek, value[1..]);
                    return;
                }

                _oldWeightPerWeek = _weightPerWeek;
                SetProperty(ref _weightPerWeek, GetValidatedCommaorDotValue(value));
                UpdateWeightPerWeekValue();
            }
        }

        private void UpdateWeightPerWeekValue()
        {
            // Mirrors UpdateWeightPerDayValue for the weekly threshold.
            if (_weightPerWeek == string.Empty)
            {
                if (LbsOrKgsLabel.Equals(TranslateExtensionForViewModel.Localize(_myVitalsSettings.VitalsWeightUnit)))
                {
                    _weightPerWeekValue = _myVitalsSettings.WeightThresholdPerWeek;
                    return;
                }

                UpdateDefaultWeightPerWeekValue();
                return;
            }
            if (double.TryParse(_weightPerWeek, out double itemCountWeekInKgs))
            {
                _weightPerWeekValue = Math.Abs(itemCountWeekInKgs);
            }
            else if (_oldWeightPerWeek!= string.Empty && double.TryParse(_oldWeightPerWeek, out double oldWeightPerWeek))
            {
                _weightPerWeekValue = oldWeightPerWeek;
            }
        }

        private void UpdateDefaultWeightPerWeekValue()
        {
            // Built-in weekly defaults are 3 kg and 5 lbs, used when no settings are stored.
            if (LbsOrKgsLabel.Equals(_kgs))
            {
                _weightPerWeekValue = MyVitalsSettingsService.IsSettingsStored() ?
                    WeightConverter.ConvertLbstoKgs(_myVitalsSettings.WeightThresholdPerWeek) : 3;
                return;
            }

            _weightPerWeekValue = MyVitalsSettingsService.IsSettingsStored() ?
                WeightConverter.ConvertKgstoLbs(_myVitalsSettings.WeightThresholdPerWeek) : 5;
        }

        private static string GetValidatedCommaorDotValue(string num)
        {
            // Rewrites any typed dot or comma to the culture's decimal separator so that
            // double.TryParse reads it.
            string userCultrreValue = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;

            // With a "," culture, "1.5" becomes "1,5". If the text contains a dot, only dots are
            // handled, so with a "," culture "1.5,2" becomes "1,5,2".
            if (num.Contains(".") && ("." != userCultrreValue))
                num = num.Replace(".", userCultrreValue);
            else if (num.Contains(","))
            {
                if ("," != userCultrreValue)
                    num = num.Replace(",", userCultrreValue);
            }
            return num;
        }
        /// <summary>
        /// Property for Lbs or Kgs label
        /// </summary>
        public string LbsOrKgsLabel
        {
            get => _mLbsOrKgs;
            set => SetProperty(ref _mLbsOrKgs, value);
        }

        /// <summary>
        /// This method is used to validate the settings set by the user
        /// </summary>
        /// <returns>returns bool if values are valid or not</returns>
        private bool ValidateVitalSettings()
        {
            // Compared as float to match the float thresholds stored in the settings object.
            var weightPerDay = (float)_weightPerDayValue;
            var weightPerWeek = (float)_weightPerWeekValue;

            // Pounds must lie in 0–99 and kilograms in 0–45, both inclusive. On failure a popup
            // specific to the unit is shown and the caller skips saving.
            if (LbsOrKgsLabel.Equals(_lbs) &&
                (weightPerDay > 99 ||
                 weightPerDay < 0 ||
                 weightPerWeek > 99 ||
                 weightPerWeek < 0))
            {
                PopUpService.GeneratePopUp(PopUpNames.InvalidVitalsSettingsLBSPopUp);
                return false;
            }

            if (LbsOrKgsLabel.Equals(_kgs) &&
                (weightPerDay > 45 ||
                 weightPerDay < 0 ||
                 weightPerWeek > 45 ||
                 weightPerWeek < 0))
            {
                PopUpService.GeneratePopUp(PopUpNames.InvalidVitalsSettingsKGSPopUp);
                return false;
            }

            // Also reached when the label matches neither localized unit, so no range check
            // applies in that case.
            return true;
        }

        /// <summary>
        /// This method is used to check whether the settings were changed by the user
        /// </summary>
        /// <returns>returns IsSettingChanged based on state of change in settings</returns>
        private bool IsAnyChangesInSettings()
        {
            // The working settings object is overwritten here even when only checking for changes,
            // so GoBack leaves it holding the edited values as well.
            _myVitalsSettings.WeightThresholdPerDay = (float)_weightPerDayValue;
            _myVitalsSettings.WeightThresholdPerWeek = (float)_weightPerWeekValue;

            if (LbsOrKgsLabel.Equals(_lbs))
            {
                _myVitalsSettings.VitalsWeightUnit = LbsLabel;
            }
            else
            {
                _myVitalsSettings.VitalsWeightUnit = KgsLabel;
            }
            // The comparison uses exact float equality on both thresholds plus equality of the
            // unit keys; any difference counts as a change.
            var storedSettings = MyVitalsSettingsService.GetMyVitalsSettings();
            if (storedSettings.VitalsWeightUnit == _myVitalsSettings.VitalsWeightUnit &&
                storedSettings.WeightThresholdPerDay.Equals(_myVitalsSettings.WeightThresholdPerDay) &&
                storedSettings.WeightThresholdPerWeek.Equals(_myVitalsSettings.WeightThresholdPerWeek))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Method which gets tiggered on save button tap
        /// </summary>
        private void ExecuteSaveVitalSettings()
        {
            // The change check runs before validation, so an unchanged screen just closes, even if
            // the stored values would fail the range check.
            FormatWeightValues();
            if (!IsAnyChangesInSettings())
            {
                // The navigation task is discarded rather than awaited, so the method returns
                // before the page is removed.
                _ = NavigationService.RemoveFromStackAsync();
                return;
            }

            // When validation fails, the popup has already been shown by ValidateVitalSettings,
            // nothing is saved and the screen stays open.
            if (ValidateVitalSettings())
            {
                // VitalsWeightUnit already holds a key set by IsAnyChangesInSettings; it is
                // localized and compared with the pound caption to pick the key again before
                // saving.
                if (TranslateExtensionForViewModel.Localize(_myVitalsSettings.VitalsWeightUnit).Equals(_lbs))
                {
                    _myVitalsSettings.VitalsWeightUnit = LbsLabel;
                }
                else
                {
                    _myVitalsSettings.VitalsWeightUnit = KgsLabel;
                }

                // The confirmation popup is shown only after the service call returns.
                MyVitalsSettingsService.SaveMyVitalsSettings(_myVitalsSettings);
                PopUpService.GeneratePopUp(PopUpNames.VitalSettingsSavedConfirmationPopUp);
            }
        }

        /// <inheritdoc/>
        public override void GoBack()
        {
            // The same change detection as saving decides between asking to discard and leaving
            // directly.
            FormatWeightValues();
            if(IsAnyChangesInSettings())
            {
                PopUpService.GeneratePopUp(PopUpNames.DiscardConfirmationPopUp);
            }
            else
            {
                base.GoBack();
            }
        }

        /// <summary>
        /// Method which gets tiggered when reduce button Weightperweek is triggered
        /// </summary>
        private void ExecuteReduceWeightPerWeekCommand()
        {
            // A step that would go below zero is ignored, so 0.5 stays 0.5 rather than becoming 0.
            // The text is still re-rendered either way.
            var reducedWeightPerWeek = _weightPerWeekValue - 1;
            if (reducedWeightPerWeek >= 0)
            {
                _weightPerWeekValue = reducedWeightPerWeek;
            }

            if (LbsOrKgsLabel.Equals(_kgs))
            {
                // Assigning through the property runs the setter, which re-parses the rendered
                // text and overwrites _weightPerWeekValue with the parsed result.
                WeightPerWeek = WeightConverter.GetConvertedValueForKgsAndLbs(_weightPerWeekValue, true, 45);
            }
            else
            {
                WeightPerWeek = WeightConverter.GetConvertedValueForKgsAndLbs(_weightPerWeekValue, false, 99);
            }
        }


        /// <summary>
        /// Method which gets tiggered when the add button WeightPerWeek
        /// </summary>
        private void ExecuteAddWeightPerWeekCommand()
        {
            // A step past the unit maximum (45 kg, 99 lbs) re-renders the current value unchanged;
            // for example, 44.5 kg plus 1 gives 45.5, so the value stays 44.5.
            var addedWeightPerWeek = _weightPerWeekValue + 1;
            if (LbsOrKgsLabel.Equals(_kgs) && addedWeightPerWeek > 45)
            {
                WeightPerWeek = WeightConverter.GetConvertedValueForKgsAndLbs(_weightPerWeekValue, true, 45);
                return;
            }

            if (LbsOrKgsLabel.Equals(_lbs) && addedWeightPerWeek > 99)
            {
                WeightPerWeek = WeightConverter.GetConvertedValueForKgsAndLbs(_weightPerWeekValue, false, 99);
                return;
            }

            _weightPerWeekValue = addedWeightPerWeek;
            if (LbsOrKgsLabel.Equals(_kgs))
            {
                WeightPerWeek = WeightConverter.GetConvertedValueForKgsAndLbs(_weightPerWeekValue, true, 45);
            }
            else
            {
                WeightPerWeek = WeightConverter.GetConvertedValueForKgsAndLbs(_weightPerWeekValue, false, 99);
            }
        }

        /// <summary>
        /// Method which gets tiggered when reduce button for WeightPerday
        /// </summary>
        private void ExecuteReduceWeightPerDayCommand()
        {
            // Same floor-at-zero rule as the weekly reduce step.
            var reducedWeightPerDay = _weightPerDayValue - 1;
            if (reducedWeightPerDay >= 0)
            {
                _weightPerDayValue = reducedWeightPerDay;
            }

            if (LbsOrKgsLabel.Equals(_kgs))
            {
                WeightPerDay = WeightConverter.GetConvertedValueForKgsAndLbs(_weightPerDayValue, true, 45);
            }
            else
            {
                WeightPerDay = WeightConverter.GetConvertedValueForKgsAndLbs(_weightPerDayValue, false, 99);
            }
        }

        /// <summary>
        /// Method which gets tiggered when add button for WeightPerDay
        /// </summary>
        private void ExecuteAddWeightPerDayCommand()
        {
            // Same per-unit ceiling as the weekly add step.
            var addedWeightPerDay = _weightPerDayValue + 1;
            if (LbsOrKgsLabel.Equals(_kgs) && addedWeightPerDay > 45)
            {
                WeightPerDay = WeightConverter.GetConvertedValueForKgsAndLbs(_weightPerDayValue, true, 45);
                return;
            }

            if (LbsOrKgsLabel.Equals(_lbs) && addedWeightPerDay > 99)
            {
                WeightPerDay = WeightConverter.GetConvertedValueForKgsAndLbs(_weightPerDayValue, false, 99);
                return;
            }

            _weightPerDayValue = addedWeightPerDay;
            if (LbsOrKgsLabel.Equals(_kgs))
            {
                WeightPerDay = WeightConverter.GetConvertedValueForKgsAndLbs(_weightPerDayValue, true, 45);
            }
            else
            {
                WeightPerDay = WeightConverter.GetConvertedValueForKgsAndLbs(_weightPerDayValue, false, 99);
            }
        }

        /// <summary>
        /// Method executed when tap command for kGs is called
        /// </summary>
        private void ExecuteTapCommandForKgs()
        {
            // Tapping the unit that is already selected does nothing, which avoids converting the
            // values twice.
            if (IsKgsCheckImageVisible)
            {
                return;
            }
            _isWeightPerWeekTextChanged = true;
            _isWeightPerDayTextChanged = true;
            LbsOrKgsLabel = _kgs;
            IsLbsCheckImageVisible = false;
            IsKgsCheckImageVisible = true;
            // With stored settings, the current values are treated as pounds and converted to
            // kilograms.
            if (MyVitalsSettingsService.IsSettingsStored())
            {
                _weightPerWeekValue = WeightConverter.ConvertLbstoKgs(_weightPerWeekValue);
                _weightPerDayValue = WeightConverter.ConvertLbstoKgs(_weightPerDayValue);
            }
            else
            {
                // Without stored settings, the values come from the service's settings if its unit
                // is kilograms; otherwise they are reset to the 3 kg and 1.5 kg defaults.
                var myVitalsSettings = MyVitalsSettingsService.GetMyVitalsSettings();
                if (myVitalsSettings.VitalsWeightUnit == KgsLabel)
                {
                    _weightPerWeekValue = myVitalsSettings.WeightThresholdPerWeek;
                    _weightPerDayValue = myVitalsSettings.WeightThresholdPerDay;
                }
                else
                {
                    _weightPerWeekValue = 3;
                    _weightPerDayValue = 1.5;
                }
            }
            // Setting the text after the unit label has changed lets the setter's empty-text
            // branch and the later checks see the new unit.
            WeightPerWeek = WeightConverter.GetConvertedValueForKgsAndLbs(_weightPerWeekValue, true, 45);
            WeightPerDay = WeightConverter.GetConvertedValueForKgsAndLbs(_weightPerDayValue, true, 45);
        }

        /// <summary>
        /// Method executed when taplbscommand is called
        /// </summary>
        private void ExecuteTapCommandForLbs()
        {
            // Mirror of ExecuteTapCommandForKgs, converting to pounds with a ceiling of 99.
            if (IsLbsCheckImageVisible)
            {
                return;
            }
            _isWeightPerWeekTextChanged = true;
            _isWeightPerDayTextChanged = true;
            LbsOrKgsLabel = _lbs;
            IsLbsCheckImageVisible = true;
            IsKgsCheckImageVisible = false;
            if (MyVitalsSettingsService.IsSettingsStored())
            {
                _weightPerWeekValue = WeightConverter.ConvertKgstoLbs(_weightPerWeekValue);
                _weightPerDayValue = WeightConverter.ConvertKgstoLbs(_weightPerDayValue);
            }
            else
            {
                var myVitalsSettings = MyVitalsSettingsService.GetMyVitalsSettings();
                if (myVitalsSettings.VitalsWeightUnit == LbsLabel)
                {
                    _weightPerWeekValue = myVitalsSettings.WeightThresholdPerWeek;
                    _weightPerDayValue = myVitalsSettings.WeightThresholdPerDay;
                }
                else
                {
                    // Pound defaults of 5 per week and 2 per day match those in
                    // UpdateDefaultWeightPerWeekValue and UpdateDefaultWeightPerDayValue.
                    _weightPerWeekValue = 5;
                    _weightPerDayValue = 2;
                }
            }
            WeightPerWeek = WeightConverter.GetConvertedValueForKgsAndLbs(_weightPerWeekValue, false, 99);
            WeightPerDay = WeightConverter.GetConvertedValueForKgsAndLbs(_weightPerDayValue, false, 99);
        }


        /// <summary>
        /// Method which gets tiggered when WeightPerday text is changed
        /// </summary>
        private void ExecuteWeightPerDayTextChangedCommand()
        {
            if (_isWeightPerDayTextChanged)
            {
                _isWeightPerDayTextChanged = false;
            }

            // All returns true for an empty string, so an empty entry passes the pound digit
            // check.
            bool isAllCharactersDigits = WeightPerDay.ToCharArray().All(x => char.IsDigit(x));
            
            // More than one separator, counting dots and commas together, restores the previous
            // text.
            if (_weightPerDay!= string.Empty && _weightPerDay.Count(x => x == '.' || x == ',') > 1)
            {
                _weightPerDay = _oldWeightPerDay;
            }
            else if (LbsOrKgsLabel == _lbs && (!isAllCharactersDigits || _weightPerDay.Length > 2))
            {
                // Pounds accept only whole numbers of at most two digits, so "123" or "1.5" is
                // rejected.
                _weightPerDay = _oldWeightPerDay;
            }
            else if (LbsOrKgsLabel == _kgs && _weightPerDay != string.Empty)
            {
                // In kilograms, non-empty text goes on to the parse, decimal-place and maximum
                // checks.
                FormatWeightPerDay();
            }
            // The rejected text is restored on the backing field directly, bypassing the setter,
            // so this notification is what makes the entry display the restored value.
            RaisePropertyChanged(nameof(WeightPerDay));
        }

        private void FormatWeightPerDay()
        {
            // Uses the first separator of either kind; a second one has already been rejected by
            // the caller.
            int dotCharIndex = _weightPerDay.IndexOfAny(new char[] { '.', ',' });
            if (!double.TryParse(_weightPerDay, out double enteredWeight))
            {
                _weightPerDay = _oldWeightPerDay;
            }
            else if (dotCharIndex != -1 && dotCharIndex != _weightPerDay.Length - 1 && dotCharIndex != _weightPerDay.Length - 2)
            {
                // Allows at most one digit after the separator: "12.3" passes, "12.34" is
                // reverted, and a trailing "12." passes.
                _weightPerDay = _oldWeightPerDay;
            }
            else if (enteredWeight > 99)
            {
                // This upper check is 99 even in kilograms; the 45 kg limit is enforced only by
                // ValidateVitalSettings on save.
                _weightPerDay = _oldWeightPerDay;
            }
        }

        /// <summary>
        /// Method which gets tiggered when WeightPerWeek text is changed
        /// </summary>
        private void ExecuteWeightPerWeekTextChangedCommand()
        {
            if (_isWeightPerWeekTextChanged)
            {
                _isWeightPerWeekTextChanged = false;
            }

            bool isAllCharactersDigits = WeightPerWeek.ToCharArray().All(x => char.IsDigit(x));
            
            // Same rules as the per-day handler, except that a lone separator is left as typed so
            // the user can keep typing digits after it.
            if (_weightPerWeek != string.Empty && _weightPerWeek.Count(x => x == '.' || x == ',') > 1)
            {
                _weightPerWeek = _oldWeightPerWeek;
            }
            else if (LbsOrKgsLabel == _lbs && (!isAllCharactersDigits || _weightPerWeek.Length > 2))
            {
                _weightPerWeek = _oldWeightPerWeek;
            }
            else if (LbsOrKgsLabel == _kgs && _weightPerWeek != string.Empty &&
                     _weightPerWeek != DotCharacter && _weightPerWeek != CommaCharacter)
            {
                FormatWeightPerWeek();
            }

            RaisePropertyChanged(nameof(WeightPerWeek));
        }

        private void FormatWeightPerWeek()
        {
            // Same decimal-place and upper-bound checks as FormatWeightPerDay.
            int dotCharIndex = _weightPerWeek.IndexOfAny(new char[] { '.', ',' });
            if (!double.TryParse(_weightPerWeek, out double enteredWeight))
            {
                _weightPerWeek = _oldWeightPerWeek;
            }
            else if (dotCharIndex != -1 && dotCharIndex != _weightPerWeek.Length - 1 && dotCharIndex != _weightPerWeek.Length - 2)
            {
                _weightPerWeek = _oldWeightPerWeek;
            }
            else if (enteredWeight > 99)
            {
                _weightPerWeek = _oldWeightPerWeek;
            }
        }

        /// <summary>
        /// Initializes the view model with the stored vitals settings
        /// </summary>
        public VitalsSettingsViewModel()
        {
            // Edits go to a new settings object built from the stored one, and the stored settings
            // are fetched again for comparison on save or back.
            _myVitalsSettings = new MyVitalsSettings(MyVitalsSettingsService.GetMyVitalsSettings());
            _weightPerDayValue = _myVitalsSettings.WeightThresholdPerDay;
            _weightPerWeekValue = _myVitalsSettings.WeightThresholdPerWeek;
            // Both captions are localized once here; the unit comparisons elsewhere compare
            // against these strings.
            _kgs = TranslateExtensionForViewModel.Localize(KgsLabel);
            _lbs = TranslateExtensionForViewModel.Localize(LbsLabel);
            LbsOrKgsLabel = TranslateExtensionForViewModel.Localize(_myVitalsSettings.VitalsWeightUnit);
            // The stored unit key selects which caption gets the check image and which maximum (45
            // or 99) is passed to the converter.
            if (_myVitalsSettings.VitalsWeightUnit == KgsLabel)
            {
                // Backing fields are written directly, so the setters' re-parsing and old-text
                // tracking do not run and the old texts stay empty.
                _weightPerWeek = WeightConverter.GetConvertedValueForKgsAndLbs(_weightPerWeekValue, true, 45);
                _weightPerDay = WeightConverter.GetConvertedValueForKgsAndLbs(_weightPerDayValue, true, 45);
                IsLbsCheckImageVisible = false;
                IsKgsCheckImageVisible = true;
            }
            else
            {
                _weightPerWeek = WeightConverter.GetConvertedValueForKgsAndLbs(_weightPerWeekValue, false, 99);
                _weightPerDay = WeightConverter.GetConvertedValueForKgsAndLbs(_weightPerDayValue, false, 99);
                IsLbsCheckImageVisible = true;
                IsKgsCheckImageVisible = false;
            }
            _isWeightPerWeekTextChanged = false;
            _isWeightPerDayTextChanged = false;
        }
    }
}
