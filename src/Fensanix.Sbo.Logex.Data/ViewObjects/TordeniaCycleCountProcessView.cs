using System;
using System.Globalization;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;

namespace Fensanix.Sbo.Logex.Data.ViewObjects
{
    /// <summary>
    /// Differences found by a cycle count.
    /// </summary>
    public class TordeniaCycleCountProcessView : SboRecordsetWrapper
    {
        public TordeniaCycleCountProcessView() : base()
        {
        }
    }
}
