/*
 * Holds one transmission's date and whether the patient read it.
 */
using System;

namespace TransmissionHistory.Models
{
    public class Transmission
    {
        public DateTime TransmissionDate { get; set; }

        public bool IsRead { get; set; }
    }
}
