/*
 * Reads the lines of a step list from the current recordset row: internal key, item code, sequence
 * and a disassembly flag.
 */
using System;
using System.Globalization;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;

namespace Fensanix.Sbo.Logex.Data.ViewObjects
{
    /// <summary>
    /// Lines of a production order step list.
    /// </summary>
    public class TordeniaGetAllStepListLinesView : SboRecordsetWrapper
    {
        public TordeniaGetAllStepListLinesView() : base()
        {
        }

        public int InternalKey
        {
            // Convert.ToInt32 throws on DBNull, so every row must hold a value here, as with
            // Sequence.
            get { return Convert.ToInt32(this["InternalKey"], CultureInfo.InvariantCulture); }
        }

        public string ItemCode
        {
            get { return Convert.ToString(this["ItemCode"], CultureInfo.InvariantCulture); }
        }

        public int Sequence
        {
            get { return Convert.ToInt32(this["Sequence"], CultureInfo.InvariantCulture); }
        }

        public bool IsDisassembly
        {
            // Only the exact string "Y" counts as true; "y", "N", an empty value or null all read
            // as false.
            get { return Convert.ToString(this["IsDisassembly"], CultureInfo.InvariantCulture) == "Y"; }
        }
    }
}
