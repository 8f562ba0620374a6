/*
 * Relations between conditions: None, And and Or, held as the fixed numbers 0, 98 and 99.
 */
using SAPbouiCOM;

namespace Fensanix.Foundation.SboGui
{
    public enum SboConditionReleationship
    {
        None = 0,
        And = 98,
        Or = 99
    }
}
