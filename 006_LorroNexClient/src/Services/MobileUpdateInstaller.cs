/*
 * Holds one process-wide installer: Register overwrites any earlier one, and Current stays null
 * until something is registered.
 */
namespace LorroNex.Client.Services;

public static class MobileUpdateInstaller
{
    private static IMobileUpdateInstaller? _current;
    public static IMobileUpdateInstaller? Current => _current;

    public static void Register(IMobileUpdateInstaller installer)
    {
        _current = installer;
    }
}
