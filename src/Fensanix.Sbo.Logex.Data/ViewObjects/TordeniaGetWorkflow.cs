/*
 * Declares a recordset wrapper for workflows that defines no typed columns, so rows are read only
 * through the base class.
 */
using System;
using System.Globalization;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;

namespace Fensanix.Sbo.Logex.Data.ViewObjects
{
    /// <summary>
    /// Workflows.
    /// </summary>
    public class TordeniaGetWorkflow : SboRecordsetWrapper
    {
        public TordeniaGetWorkflow() : base()
        {
        }
    }
}
