/*
 * Holds one day's active-movement duration for display, turning a nullable TimeSpan into localized
 * hour and minute text plus a flag saying whether data exists. Setting ActivityTimeSpan is the
 * only step that fills HourValue, HourUnit, MinuteValue and IsDataExists, whose setters are
 * private. Date feeds both the localized DateString and a set of automation ids that join
 * AutomationIdGroup with an invariant-culture date.
 */
using System.Globalization;
using Pelvitix.PellaRel.Application.Core.Localization;
using Pelvitix.PellaRel.Application.Core.Services.Common;

namespace Pelvitix.PellaRel.Application.Core.Services.PatientDataSharing.Model
{
    /// <summary>
    /// View model class which has properties which can be represented in UI directly.
    /// </summary>
    public class ActiveMovementModel
    {
        private TimeSpan? activityTimeSpan;
        private DateTime dates;

        private string? hourValue;
        private string? hourUnit;
        private string? minuteValue;
        private bool isDataExists;

        private string? automationIdGroup;

        public DateTime Date
        {
            get
            {
                return dates;
            }

            set
            {
                dates = value;
            }
        }

        public string DateString
        {
            get
            {
                // Recomputed on every read from the localized "DateFormatNoYear" pattern and the
                // culture from ApplyCultureInfo, so it follows the current language without
                // resetting Date.
                return Date.ToString(TranslateExtensionForViewModel.Localize("DateFormatNoYear"), DateTimeExtension.ApplyCultureInfo());
            }
        }

        public TimeSpan? ActivityTimeSpan
        {
            get
            {
                return activityTimeSpan;
            }

            set
            {
                // The field must be assigned before the update runs, because
                // UpdateHourMinuteDetails reads the field rather than the setter's value.
                activityTimeSpan = value;
                UpdateHourMinuteDetails();
            }
        }

        public string? HourValue
        {
            get
            {
                return hourValue;
            }

            private set
            {
                hourValue = value;
            }
        }

        public string? HourUnit
        {
            get
            {
                return hourUnit;
            }

            private set
            {
                hourUnit = value;
            }
        }

        public string? MinuteValue
        {
            get
            {
                return minuteValue;
            }

            private set
            {
                minuteValue = value;
            }
        }

        public bool IsDataExists
        {
            get
            {
                return isDataExists;
            }

            private set
            {
                isDataExists = value;
            }
        }

        public string? AutomationIdGroup
        {
            get
            {
                return automationIdGroup;
            }

            set
            {
                automationIdGroup = value;
            }
        }

        /// <summary>
        /// Invariant culture keeps these ids the same under every UI language; a null
        /// AutomationIdGroup interpolates as empty, giving an id that starts with "_Hour_".
        /// </summary>
        public string HourValueAutomationId => $"{AutomationIdGroup}_Hour_{Date.ToString("dd-MM-yyyy", CultureInfo.InvariantCulture)}";

        public string HourUnitAutomationId => $"{AutomationIdGroup}_HourUnit_{Date.ToString("dd-MM-yyyy", CultureInfo.InvariantCulture)}";

        public string MinuteValueAutomationId => $"{AutomationIdGroup}_Minute_{Date.ToString("dd-MM-yyyy", CultureInfo.InvariantCulture)}";

        public string MinuteUnitAutomationId => $"{AutomationIdGroup}_MinuteUnit_{Date.ToString("dd-MM-yyyy", CultureInfo.InvariantCulture)}";

        public string DataUnavailableAutomationId => $"{AutomationIdGroup}_DataUnavailable_{Date.ToString("dd-MM-yyyy", CultureInfo.InvariantCulture)}";

        public string DateAutomationId => $"{AutomationIdGroup}_Date_{Date.ToString("dd-MM-yyyy", CultureInfo.InvariantCulture)}";

        /// <summary>
        /// Updates the hour minute details based on the time span.
        /// </summary>
        private void UpdateHourMinuteDetails()
        {
            // With no data, only HourUnit and IsDataExists change: HourUnit carries the "NoData"
            // text, while HourValue and MinuteValue keep whatever they held before.
            if (this.activityTimeSpan == null)
            {
                this.IsDataExists = false;
                this.HourUnit = TranslateExtensionForViewModel.Localize("NoData");
            }
            else
            {
                // Whole days are folded into the hour count so durations over a day are not
                // truncated; 1 day, 3 hours, 20 minutes gives HourValue "27" and MinuteValue "20".
                // Seconds are dropped.
                int hourvalue = (this.activityTimeSpan.Value.Days * 24) + this.activityTimeSpan.Value.Hours;
                this.HourValue = hourvalue.ToString();
                // The unit text is chosen from the full hour count, so it matches the number shown
                // in HourValue.
                this.HourUnit = hourvalue.GetHourUnitStringFromResx();
                this.MinuteValue = this.activityTimeSpan.Value.Minutes.ToString();
                this.IsDataExists = true;
            }
        }
    }
}
