using System.Collections.Generic;

namespace Pelvitix.PellaRel.Domain.UserManagement.Models
{
    /// <summary>
    /// A country a mobile phone number can belong to: its name (a localization key) and its
    /// calling code.
    /// </summary>
    public class CountryCodeItem
    {
        public string name { get; set; }

        public string code { get; set; }
    }

    /// <summary>
    /// The countries of the clinic regions the app serves (North America, Europe, New Zealand),
    /// the first one the default.
    /// </summary>
    public static class CountryCodeListManager
    {
        public static List<CountryCodeItem> GetCountryList()
        {
            return new List<CountryCodeItem>
            {
                new CountryCodeItem { name = "United States", code = "+1" },
                new CountryCodeItem { name = "Canada", code = "+1" },
                new CountryCodeItem { name = "United Kingdom", code = "+44" },
                new CountryCodeItem { name = "New Zealand", code = "+64" },
            };
        }
    }
}
