/*
 * Three message durations, held as the fixed numbers 5, 20 and 50.
 */
using SAPbouiCOM;

namespace Fensanix.Foundation.SboGui
{
    public enum SboStatusBarMessageTime
    {
        Short = 5,
        Medium = 20,
        Long = 50,
    }
}
