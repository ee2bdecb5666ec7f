namespace Pelvitix.PellaRel.Infrastructure.Common.Enums
{
    /// <summary>
    /// The implanted or paired device the patient uses.
    /// </summary>
    public enum DeviceType
    {
        Vitatron_PACEMAKER,
        Vitatron_ICD,
        Boston_Scientific_PACEMAKER,
        Boston_Scientific_ICD,
        Boston_Scientific_LINQII,
        BOSTON_SCIENTIFIC_CRT,
        LinkUp,
        Liberty,
        TandemServer,
        Orion,
        MMT,
    }
}
