/*
 * Defines the @SHIPMENT table name and constants for its column names, one nested class per column
 * with a single NAME string. The first twenty columns, DocEntry through Remark, have no U_ prefix,
 * and the remaining seven are U_ fields. Each string is used verbatim as a column name, so its
 * spelling, including Handwrtten, must match the database exactly. Because the values are const,
 * callers in other assemblies keep the old text until they are rebuilt.
 */
using System;


namespace Fensanix.Sbo.Logex.Garritix.Data.BusinessObjects.Definitions.Tables
{
    public static class TordeniaGarritixShipmentTable
    {
        public const string NAME = "@SHIPMENT";
        #region Columns
        public class Columns
        {
            public class DocEntry
            {
                public const string NAME = "DocEntry";
            }

            public class DocNum
            {
                public const string NAME = "DocNum";
            }

            public class Period
            {
                public const string NAME = "Period";
            }

            public class Instance
            {
                public const string NAME = "Instance";
            }

            public class Series
            {
                public const string NAME = "Series";
            }

            public class Handwrtten
            {
                public const string NAME = "Handwrtten";
            }

            public class Canceled
            {
                public const string NAME = "Canceled";
            }

            /// <summary>
            /// As in the shipment lines table, this class hides System.Object for the simple name
            /// Object anywhere inside Columns.
            /// </summary>
            public class Object
            {
                public const string NAME = "Object";
            }

            public class LogInst
            {
                public const string NAME = "LogInst";
            }

            public class UserSign
            {
                public const string NAME = "UserSign";
            }

            public class Transfered
            {
                public const string NAME = "Transfered";
            }

            public class Status
            {
                public const string NAME = "Status";
            }

            /// <summary>
            /// Creation and update moments are split into separate date and time columns, so a full
            /// timestamp needs both CreateDate and CreateTime, or both UpdateDate and UpdateTime.
            /// </summary>
            public class CreateDate
            {
                public const string NAME = "CreateDate";
            }

            public class CreateTime
            {
                public const string NAME = "CreateTime";
            }

            public class UpdateDate
            {
                public const string NAME = "UpdateDate";
            }

            public class UpdateTime
            {
                public const string NAME = "UpdateTime";
            }

            public class DataSource
            {
                public const string NAME = "DataSource";
            }

            public class RequestStatus
            {
                public const string NAME = "RequestStatus";
            }

            public class Creator
            {
                public const string NAME = "Creator";
            }

            public class Remark
            {
                public const string NAME = "Remark";
            }

            public class U_ShipNo
            {
                public const string NAME = "U_ShipNo";
            }

            public class U_SalesOrg
            {
                public const string NAME = "U_SalesOrg";
            }

            public class U_ETD
            {
                public const string NAME = "U_ETD";
            }

            public class U_ETA
            {
                public const string NAME = "U_ETA";
            }

            public class U_ETAOrg
            {
                public const string NAME = "U_ETAOrg";
            }

            /// <summary>
            /// U_ContList is a header column, distinct from the U_ContNo column of the shipment
            /// lines table.
            /// </summary>
            public class U_ContList
            {
                public const string NAME = "U_ContList";
            }

            public class U_Comments
            {
                public const string NAME = "U_Comments";
            }
        }
        #endregion
    }
}
