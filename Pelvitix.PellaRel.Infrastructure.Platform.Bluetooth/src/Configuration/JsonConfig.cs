using System.Linq;

namespace Pelvitix.PellaRel.Infrastructure.Platform.Bluetooth.Droid.Configuration
{
    /// <summary>
    /// This section is to assign the values to be initialized to variables specified to android
    /// </summary>
    public class JsonConfig
    {
        /// <summary>
        /// Backing stores for the public properties below; values are kept as raw strings with no
        /// parsing or checking, so any text, including an unknown scanner type, passes through
        /// unchanged.
        /// </summary>
        private string _ScannerType { get; set; }
        private string _ScanMode { get; set; }
        /// <summary>
        /// A setting never assigned stays null, so readers must allow for a missing entry.
        /// </summary>
        private string _wakeUpAlarm { get; set; }
        private string _connectWaitMechanism { get; set; }

        /// <summary>
        /// Specify type of Android Scanner
        /// </summary>
        public string ScannerType { get { return _ScannerType; } set { _ScannerType = value; } }

        /// <summary>
        /// Specify value of Scan Mode
        /// </summary>
        public string ScanMode { get { return _ScanMode; } set { _ScanMode = value; } }

        /// <summary>
        /// Specify Value to wake up from Alarm
        /// </summary>
        public string WakeUpAlarm { get { return _wakeUpAlarm; } set { _wakeUpAlarm = value; } }

        /// <summary>
        /// Specify the wait mechanism for Connection
        /// </summary>
        public string ConnectWaitMechanism { get { return _connectWaitMechanism; } set { _connectWaitMechanism = value; } }
    }
}
