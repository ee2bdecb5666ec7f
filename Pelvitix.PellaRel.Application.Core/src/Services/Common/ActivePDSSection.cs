/*
 * Two sections, WEEK and MONTH; WEEK is 0 and so the default value.
 */
namespace Pelvitix.PellaRel.Application.Core.Services.Common
{
    /// <summary>
    /// ActivePdsSection
    /// </summary>
    public enum ActivePdsSection
    {
        WEEK,
        MONTH
    }
}
