using System.Linq;

namespace Pelvitix.PellaRel.Application.Core.Services.Common;

/// <summary>
/// The rule for a new account's password: at least eight characters, with an upper-case letter,
/// a lower-case letter and a digit.
/// </summary>
public static class PasswordValidator
{
    public static bool Validate(string password)
    {
        return !string.IsNullOrEmpty(password) && password.Length >= 8
            && password.Any(char.IsUpper) && password.Any(char.IsLower) && password.Any(char.IsDigit);
    }
}
