/*
 * Defines two character-coded enums for a notification queue. One records the action taken on an
 * entry: add, update, delete, cancel or close. The other records whether the entry came from a
 * stored procedure or a business-object provider.
 */
using System;
using NumberFormat = Fensanix.Foundation.Core.NumberFormat;
using EntityField = Fensanix.Foundation.Data.Common.EntityField;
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

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions
{
    /// <summary>
    /// notification queue action
    /// </summary>
    [EnumType(typeof(Char))]
    public enum TordeniaNotificationQueueAction
    {
        /// <summary>
        /// Members take char literals, so each integer value is the character code; for example,
        /// Add is 65. Close uses 'L' because 'C' already stands for Cancel.
        /// </summary>
        Add = 'A', Update = 'U', Delete = 'D', Cancel = 'C', Close = 'L'
    }

    /// <summary>
    /// notification queue source of the data
    /// </summary>
    [EnumType(typeof(Char))]
    public enum TordeniaNotificationQueueSource
    {
        /// <summary>
        /// The same char coding applies here: StoredProc is 83 ('S') and BusinessObjectProvider is
        /// 80 ('P').
        /// </summary>
        StoredProc = 'S'
        ,BusinessObjectProvider = 'P'
    }

}
