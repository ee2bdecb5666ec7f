namespace Pelvitix.PellaRel.Domain.PatientEngagement.MyVitalsContext.Model.Const
{
    /// <summary>
    /// My Vitals keys (read through using static); each value is the member's name.
    /// </summary>
    public static class MyVitalsConstants
    {
        public const string BP_SYSTOLIC = "BP_SYSTOLIC";

        public const string BP_DIASTOLIC = "BP_DIASTOLIC";

        /// <summary>The weight unit kilograms: the settings store this key, the screens show its translation.</summary>
        public const string KgsLabel = "KgsLabel";

        /// <summary>The weight unit pounds: the settings store this key, the screens show its translation.</summary>
        public const string LbsLabel = "LbsLabel";
    }
}
