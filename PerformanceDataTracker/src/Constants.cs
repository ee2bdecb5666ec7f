/*
 * Holds shared compile-time values: one hour count and a set of string names grouped into regions,
 * most regions named after a broker. Each string's value is identical to its own identifier, so
 * text written under one of these names reads the same as the code symbol.
 */
namespace PerformanceDataTracker
{
    public static class Constants
    {
        /// <summary>
        /// Set to 24. A const value is copied into calling assemblies when they compile, so
        /// changing it needs those callers to be rebuilt.
        /// </summary>
        public const int TransactionExpiryHours = 24;

        #region Common Processes
        /// <summary>
        /// Grouped under common processes rather than under a single broker region.
        /// </summary>
        public const string ProcessSilentPushNotification = "ProcessSilentPushNotification";
        #endregion

        #region ManualUploadProcessBroker
        public const string ManualTransmissionInitiated = "ManualTransmissionInitiated";
        #endregion

        #region DownlinkProcessingBroker
        public const string HandleMimicPush = "HandleMimicPush";
        public const string GetPushCommand = "GetPushCommand";
        /// <summary>
        /// Like every name here, this is compared as plain text, so an edit to the value no longer
        /// matches text produced with the old value.
        /// </summary>
        public const string DeletePushIdAfterGetPushCommandCallSuccessful = "DeletePushIdAfterGetPushCommandCallSuccessful";
        #endregion

        #region DeviceCommunicationProcessingBroker
        public const string HandleDownlinkCommandAvailable = "HandleDownlinkCommandAvailable";
        public const string HandleDeviceDiscovered = "HandleDeviceDiscovered";
        public const string DiscoveredAlertUUID = "DiscoveredAlertUUID";
        public const string InitiateConnectionToDevice = "InitiateConnectionToDevice";
        public const string HandleDeviceConnected = "HandleDeviceConnected";
        public const string DeviceProtocolVerified = "DeviceProtocolVerified";
        public const string AlertTransmissionCommandAvailable = "AlertTransmissionCommandAvailable";
        public const string ManualTransmissionCommandAvailable = "ManualTransmissionCommandAvailable";
        #endregion

        #region UplinkProcessingBroker
        public const string HandleUplinkDataReceived = "HandleUplinkDataReceived";
        public const string PostUplinkCommand = "PostUplinkCommand";
        public const string ProcessUplinkCommandResponse = "ProcessUplinkCommandResponse";
        #endregion
    }
}
