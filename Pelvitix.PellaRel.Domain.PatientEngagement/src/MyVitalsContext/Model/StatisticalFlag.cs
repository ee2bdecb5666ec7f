namespace Pelvitix.PellaRel.Domain.PatientEngagement.MyVitalsContext.Model
{
    /// <summary>
    /// How a vitals value (e.g. a weight change) stands against the patient's usual values and
    /// targets.
    /// </summary>
    public enum StatisticalFlag
    {
        None,
        IdealOrNormal,
        SignificantlyHigh,
        OutsideTargetAlert,
        OutOfRangeAlert,
    }
}
