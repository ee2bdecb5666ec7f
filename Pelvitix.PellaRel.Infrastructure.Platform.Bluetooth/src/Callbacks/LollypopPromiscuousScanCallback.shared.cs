/*
 * Relays Android BLE scan callbacks to an AndroidPromiscuousScanner. Each scan result is passed on
 * as its device and advertised service UUIDs, whether it arrives on its own or in a batch. Scan
 * failures are handed over with their error code.
 */
using System.Collections.Generic;

using Android.Bluetooth.LE;

namespace Pelvitix.PellaRel.Infrastructure.Platform.Bluetooth.Droid.Callbacks
{
    public class LollypopPromiscuousScanCallback : ScanCallback
    {
        private readonly AndroidPromiscuousScanner m_AndroidPromiscuousScanner;
        public LollypopPromiscuousScanCallback(AndroidPromiscuousScanner scanner)
        {

            m_AndroidPromiscuousScanner = scanner;
        }
		
        public override void OnBatchScanResults(System.Collections.Generic.IList<ScanResult> results)
        {
            foreach (ScanResult result in results)
			{
				// ScanRecord may be null, and then the UUID list passed on is null.
				m_AndroidPromiscuousScanner.ReportScanResult(result.Device, result.ScanRecord?.ServiceUuids);
			}

        }

        public override void OnScanFailed(ScanFailure errorCode)
        {
            m_AndroidPromiscuousScanner.OnScanFailed(errorCode);
        }

        public override void OnScanResult(ScanCallbackType callbackType, ScanResult result)
        {
            m_AndroidPromiscuousScanner.ReportScanResult(result.Device, result.ScanRecord?.ServiceUuids);
        }
    }
}
