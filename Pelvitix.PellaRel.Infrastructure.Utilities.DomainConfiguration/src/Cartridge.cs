using System;
using SQLite;

namespace Pelvitix.PellaRel.Infrastructure.Utilities.DomainConfiguration.Cartridges
{
    /// <summary>
    /// Cartridge to store data exchanged between Mobile App, Device, and Service.
    /// </summary>
    public class Cartridge
    {
        /// <summary>
        /// Gets or sets provider name.
        /// </summary>
        public ProviderName ProviderName { get; set; }

        /// <summary>
        /// Gets or sets device communication ID to identify response messages.
        /// </summary>
        [PrimaryKey]
        public Guid DeviceCommunicationId { get; set; }

        /// <summary>
        /// Gets or sets the status of the cartridge.
        /// </summary>
        public CartridgeStatus Status { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="Cartridge"/> class.
        /// </summary>
        public Cartridge()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Cartridge"/> class.
        /// </summary>
        /// <param name="providerName">Provider name.</param>
        /// <param name="deviceCommunicationId">DeviceCommunicationId.</param>
        /// <param name="status">CartridgeStatus.</param>
        public Cartridge(ProviderName providerName, Guid deviceCommunicationId, CartridgeStatus status)
        {
            ProviderName = providerName;
            // This value is the SQLite primary key, so two cartridges built with the same ID refer
            // to the same stored row.
            DeviceCommunicationId = deviceCommunicationId;
            // SQLite-net stores the enum as its integer value, with New as 0. A cartridge from the
            // parameterless constructor therefore reads as New, and reordering the enum members
            // would change what stored rows mean.
            Status = status;
        }

        /// <summary>
        /// UpdateStatus method updates status.
        /// </summary>
        /// <param name="newStatus">newStatus.</param>
        public void UpdateStatus(CartridgeStatus newStatus)
        {
            // Any status may replace any other, including Deleted going back to New, so callers
            // decide the order of sync states.
            Status = newStatus;
        }
    }
}
