using System;
using System.Collections.Generic;

namespace Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Models
{
    /// <summary>
    /// The patient's transmission history: the dates of the successful transmissions, when the
    /// missed-transmission warning expires and when the next transmission is due.
    /// </summary>
    public class Transmissions
    {
        public List<DateTime> SuccessfulTransmissionDates { get; set; }

        public DateTime TransmissionWarningExpiration { get; set; }

        public DateTime? UpcomingTransmissionDate { get; set; }
    }
}
