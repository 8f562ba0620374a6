/*
 * Names the condition comparison operators, each member holding the matching BoConditionOperation
 * value, so a cast between the two enums keeps the operator. GreaterThan and GreaterEqual are
 * bound to the library's own co_GRATER spellings.
 */
using SAPbouiCOM;

namespace Fensanix.Foundation.SboGui
{
    public enum SboConditionOperation
    {
        None = BoConditionOperation.co_NONE,
        Equal = BoConditionOperation.co_EQUAL,
        GreaterThan = BoConditionOperation.co_GRATER_THAN,
        LessThan = BoConditionOperation.co_LESS_THAN,
        GreaterEqual = BoConditionOperation.co_GRATER_EQUAL,
        LessEqual = BoConditionOperation.co_LESS_EQUAL,
        NotEqual = BoConditionOperation.co_NOT_EQUAL,
        Contain = BoConditionOperation.co_CONTAIN,
        NotContain = BoConditionOperation.co_NOT_CONTAIN,
        Start = BoConditionOperation.co_START,
        End = BoConditionOperation.co_END,
        Between = BoConditionOperation.co_BETWEEN,
        NotBetween = BoConditionOperation.co_NOT_BETWEEN,
        IsNull = BoConditionOperation.co_IS_NULL,
        NotNull = BoConditionOperation.co_NOT_NULL
    }
}
