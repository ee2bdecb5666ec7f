namespace Pelvitix.PellaRel.Domain.UserManagement
{
    /// <summary>
    /// Published when the user's account state changes.
    /// </summary>
    public class UserAccountStateChangeEvent
    {
    }

    /// <summary>
    /// Published when the saved cartridge, and with it the device type, changes.
    /// </summary>
    public class CartridgeEvent
    {
    }
}
