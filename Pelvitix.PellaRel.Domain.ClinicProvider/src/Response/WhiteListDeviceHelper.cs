/*
 * Holds a MobileDevice list behind SupportedDevices, null until assigned; the getter returns the
 * stored list itself, so edits to it change this object.
 */
using System.Collections.Generic;

namespace Pelvitix.PellaRel.Domain.ClinicProvider.TormeVia.Response
{
    public class WhiteListDeviceHelper
    {
        List<MobileDevice> supporteddevices;
        public List<MobileDevice> SupportedDevices
        {
            get { return supporteddevices; }
            set { supporteddevices = value; }
        }
    }
}
