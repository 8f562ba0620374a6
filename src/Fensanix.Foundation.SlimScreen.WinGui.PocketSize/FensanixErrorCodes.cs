/*
 * Declares a static class holding a private error-code base constant of 32000.
 */
using System;
namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize
{
    public static class FensanixErrorCodes
    {
        private const Int32 ERROR_CODE_BASE = 32000;
    }
}
