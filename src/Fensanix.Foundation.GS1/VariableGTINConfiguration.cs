/*
 * Serializable settings holder with five auto-properties and no logic; it validates none of its
 * values.
 */
using System;

namespace Fensanix.Foundation.GS1
{
    [Serializable]
    public class VariableGTINConfiguration
    {
        #region Public Properties

        public string Prefix { get; set; }
        public int StartIndexVariablePart { get; set; }
        public int LengthVariablePart { get; set; }
        public int NumberOfDecimals { get; set; }
        public string ValuePurpose { get; set; }

        #endregion
    }
}
