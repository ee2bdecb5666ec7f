using System;
using Newtonsoft.Json;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink;
using Pelvitix.PellaRel.Infrastructure.Utilities.DomainConfiguration.Cartridges;
using SQLite;

namespace Pelvitix.PellaRel.Domain.UserManagement.Model
{
    /// <summary>
    /// The saved sign-in of the patient with CareLink: the cartridge of the patient's device, the
    /// identity the gateway issued, and the phone's registration with the app.
    /// </summary>
    public class CareLinkCartridge : Cartridge
    {
        public DeviceType DeviceType { get; set; }

        public Guid MobileAppRegistrationId { get; set; }

        public string DeviceSerialNumber { get; set; }

        public string UserName { get; set; }

        [Ignore]
        public CareLinkIdentity CareLinkIdentity { get; set; }

        /// <summary>
        /// The identity as stored in the table.
        /// </summary>
        public string CareLinkIdentityJson
        {
            get => JsonConvert.SerializeObject(CareLinkIdentity);
            set => CareLinkIdentity = JsonConvert.DeserializeObject<CareLinkIdentity>(value ?? "null");
        }
    }
}
