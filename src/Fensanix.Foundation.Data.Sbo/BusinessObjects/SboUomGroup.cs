/*
 * Binds the generic unit-of-measure group to its line type SboUomGroupLine and to
 * SboUomGroupProvider. The only member is a constructor passing the COM group and the new-document
 * flag to the base.
 */
using System;
using SAPbobsCOM;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.Providers;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
    [SboBusinessObject(typeof(SboUomGroupProvider), false)]
    public class SboUomGroup : SboUomGroup<SboUomGroupLine>
    {
        [CLSCompliant(false)]
        protected internal SboUomGroup(UnitOfMeasurementGroup uomGroup, bool isNewDocument)
            : base(uomGroup, isNewDocument)
        {

        }
    }
}
