using System;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    #region Business Object

    /// <summary>
    /// SAP business object class for sales return document.
    /// Derived class from <see cref="SboSalesReturn"/> class.
    /// </summary>
    [SboBusinessObject(typeof(TordeniaSalesReturnProvider), false)]
    public class TordeniaSalesReturn : SboSalesReturn<TordeniaSalesReturnLine>
    {
        #region Constructor

        /// <summary>
        /// Creates an empty <see cref="TordeniaSalesReturn"/> instance and initializes column values to default.
        /// </summary>
        public TordeniaSalesReturn()
            : base()
        {
        }
        #endregion
    }

    #endregion
    
}
