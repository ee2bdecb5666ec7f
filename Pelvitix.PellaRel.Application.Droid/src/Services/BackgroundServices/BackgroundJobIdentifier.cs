namespace Pelvitix.PellaRel.Application.Droid.Services.BackgroundServices
{
    /// <summary>
    /// Background job identifier.
    /// </summary>
    public enum BackgroundJobIdentifier
    {
        /// <summary>
        /// Identifier for background fetch job
        /// </summary>
        BackgroundFetchJob = 990,

        /// <summary>
        /// Identifier for background FF Download fetch job
        /// </summary>
        FeatureFlexDownloadJob = 991,

        /// <summary>
        /// Identifier for background Log Upload
        /// </summary>
        LogUploadJob = 992,

        /// <summary>
        /// Identifier for background Patient Messaging Download
        /// </summary>
        PatientMessagingDownloadJob = 993
    }
}
