namespace Pelvitix.PellaRel.Application.Core.ViewModels.MyVitals
{
    public partial class VitalsSettingsViewModel
    {
        /// <summary>
        /// Rounds the limits as the unit shows them (kilograms to one decimal, pounds to whole
        /// numbers) before they are compared with the stored settings and saved.
        /// </summary>
        private void FormatWeightValues()
        {
            var decimals = LbsOrKgsLabel.Equals(_kgs) ? 1 : 0;
            _weightPerDayValue = Math.Round(_weightPerDayValue, decimals);
            _weightPerWeekValue = Math.Round(_weightPerWeekValue, decimals);
        }
    }
}
