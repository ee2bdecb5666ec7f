/*
 * String keys for popup images. Most keys are paired with a key of the same stem ending in
 * Accessibility. Being const, each value is built into the code of its callers, so a renamed value
 * changes what they look up.
 */
namespace Pelvitix.PellaRel.Infrastructure.Repository.FileName
{
    /// <summary>
    /// Popup image keys; each value is the member's name.
    /// </summary>
    public static class ImageFileNames
    {
        public const string FailAutoSanImage = "FailAutoSanImage";

        public const string FailedSANEmailClinic = "FailedSANEmailClinic";

        public const string FailedSANEmailClinicAccessibility = "FailedSANEmailClinicAccessibility";

        public const string FailedSANEnterNow = "FailedSANEnterNow";

        public const string FailedSANEnterNowAccessibility = "FailedSANEnterNowAccessibility";

        public const string SysMntIcon = "SysMntIcon";

        public const string SysMntIconAccessibility = "SysMntIconAccessibility";
    }
}
