using static Pelvitix.PellaRel.Domain.PatientEngagement.MyVitalsContext.Model.Const.MyVitalsConstants;

namespace Pelvitix.PellaRel.Domain.PatientEngagement.MyVitalsContext.Model
{
    /// <summary>
    /// The patient's vitals settings: the weight unit (KgsLabel or LbsLabel) and the weight gains per
    /// day and per week, in that unit, above which a weight counts as significantly high.
    /// </summary>
    public class MyVitalsSettings
    {
        public MyVitalsSettings()
        {
            VitalsWeightUnit = KgsLabel;
            WeightThresholdPerDay = 1.5f;
            WeightThresholdPerWeek = 3f;
        }

        public MyVitalsSettings(MyVitalsSettings settings)
        {
            VitalsWeightUnit = settings.VitalsWeightUnit;
            WeightThresholdPerDay = settings.WeightThresholdPerDay;
            WeightThresholdPerWeek = settings.WeightThresholdPerWeek;
        }

        public string VitalsWeightUnit { get; set; }

        public float WeightThresholdPerDay { get; set; }

        public float WeightThresholdPerWeek { get; set; }

        public bool IsInKgs => VitalsWeightUnit == KgsLabel;
    }
}
