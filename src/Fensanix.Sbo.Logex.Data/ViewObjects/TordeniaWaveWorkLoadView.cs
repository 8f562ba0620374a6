/*
 * Declares a recordset wrapper for wave work load that defines no typed columns, leaving all reads
 * to the base class.
 */
using System;
using System.Globalization;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;

namespace Fensanix.Sbo.Logex.Data.ViewObjects
{
    /// <summary>
    /// Work load per wave.
    /// </summary>
    public class TordeniaWaveWorkLoadView : SboRecordsetWrapper
    {
        public TordeniaWaveWorkLoadView() : base()
        {
        }
    }
}
