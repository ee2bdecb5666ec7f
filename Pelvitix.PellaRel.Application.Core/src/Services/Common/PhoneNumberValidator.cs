using System.Linq;

namespace Pelvitix.PellaRel.Application.Core.Services.Common;

/// <summary>
/// The rule for a mobile phone number: none at all, or ten digits.
/// </summary>
public static class PhoneNumberValidator
{
    public const int Length = 10;

    public static bool Validate(string phoneNumber)
    {
        return string.IsNullOrEmpty(phoneNumber) || (phoneNumber.Length == Length && phoneNumber.All(char.IsDigit));
    }
}
