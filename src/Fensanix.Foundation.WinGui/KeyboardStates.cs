/*
 * Keyboard modifier states as flags, combined bitwise.
 */
namespace Fensanix.Foundation.WinGui
{
    [System.Flags]
    public enum KeyboardStates
    {
        None = 0,
        Shift = 1,
        Control = 2,
        CapsLock = 4,
        Alt = 8,
        SpecialCharacters = 16,
    }
}
