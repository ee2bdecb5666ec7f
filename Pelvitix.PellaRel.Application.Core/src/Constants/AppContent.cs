namespace Pelvitix.PellaRel.Application.Core
{
    /// <summary>
    /// Content file names the screens show; each value is the member's name.
    /// </summary>
    public static class AppContent
    {
        public const string StayCloseToTransmissionGifImageKey = "StayCloseToTransmissionGifImageKey";
    }
}
