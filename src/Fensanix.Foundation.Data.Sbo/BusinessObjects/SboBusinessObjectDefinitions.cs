using System;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Core;
using Fensanix.Foundation.Data.Common;
using Fensanix.Foundation.Data.Common.DataContainers.Dtos;
using Fensanix.Foundation.Data.Common.Entities;
using Fensanix.Foundation.Data.Common.Entities.Wrappers;
using Fensanix.Foundation.Data.DbClient.DbQueryBuilder;
using Fensanix.Foundation.Data.SBO.Dto;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Dtos;
using EntityBase = Fensanix.Foundation.Data.Common.Entities.EntityBase;
using EntityField = Fensanix.Foundation.Data.Common.EntityField;
using NumberFormat = Fensanix.Foundation.Core.NumberFormat;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
    /// <summary>
    /// Status of a production order
    /// </summary>
    public enum SboProductionOrderStatus { Planned = 0, Released, Closed, Cancelled }

    /// <summary>
    /// Type of a production order
    /// </summary>
    public enum SboProductionOrderType { Standard = 0, Special, Disassembly }
    
    /// <summary>
    /// Issue method of a production order component
    /// </summary>
    public enum SboIssueMethod { Backflush = 0, Manual = 1 }
    
}
