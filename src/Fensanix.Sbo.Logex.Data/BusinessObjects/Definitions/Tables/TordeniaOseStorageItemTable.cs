/*
 * Describes TORDENIA_SLIT, the lines that list items assigned to a storage location. TableDefXml
 * builds it on the master-data line base rather than the V1 master-data base and ties each line to
 * a storage location through ParentCode. It then adds an item code, minimum, maximum and replenish
 * quantities, and an ASRS input location name. The nested Columns classes repeat the database
 * names, descriptions and lengths, and they must be kept in step with the XML by hand.
 */
using System;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// This attribute, InheritedType and the inherits element all name the line base table, and the
    /// three must agree.
    /// </summary>
    [SboCertificationDocGenColumnDescr(typeof(TordeniaUserTableMasterDataLineTable.Columns))]
    public class TordeniaOseStorageItemTable
    {
        public const string NAME   = "TORDENIA_SLIT";
        public const string DESCR  = "OSE - List of items assigned to a storage location";

        /// <summary>
        /// Each row is a line under a storage location: ParentCode is widened to 50 and must exist
        /// in TORDENIA_OSSL. ItemCode may be null. The three quantities are required DECIMAL(19,6), so
        /// they hold up to 13 digits before the point and 6 after, for example
        /// 1234567890123.123456.
        /// </summary>
        public const string TableDefXml = "<TableDefXml name=\"TORDENIA_SLIT\" objectName=\"TordeniaOseStorageItem\" descr=\"OSE - List of items assigned to a storage location\"><inherits>TordeniaUserTableMasterDataLine</inherits><columnRedef name=\"ParentCode\" length=\"50\" descr=\"Reference to TORDENIA_OSSL.Code\" /><columnDef name=\"ItemCode\" type=\"NVARCHAR\" length=\"50\" nullable=\"true\" propertyName=\"ItemCode\" descr=\"Reference to OITM.ItemCode\" /><columnDef name=\"MinNumberOfItems\" type=\"DECIMAL\" precision=\"19\" scale=\"6\" propertyName=\"MinimumNumberOfItems\" descr=\"The minimum items\" /><columnDef name=\"MaxNumberOfItems\" type=\"DECIMAL\" precision=\"19\" scale=\"6\" propertyName=\"MaximumNumberOfItems\" descr=\"The maximum items\" /><columnDef name=\"NumberOfItemsToReplenish\" type=\"DECIMAL\" precision=\"19\" scale=\"6\" propertyName=\"NumberOfItemsToReplenish\" descr=\"The qty to replenish\" /><columnDef name=\"InputLocation\" type=\"NVARCHAR\" length=\"50\" nullable=\"true\" propertyName=\"InputLocation\" descr=\"Name of input location for ASRS\" /><foreignKey referencedTable=\"TORDENIA_OSSL\" flags=\"Default\"><column from=\"ParentCode\" to=\"Code\" /></foreignKey></TableDefXml>";

        public static Type InheritedType = typeof(TordeniaUserTableMasterDataLineTable);
        
        public class Columns : TordeniaUserTableMasterDataLineTable.Columns
        {
            public class ParentCode : TordeniaUserTableMasterDataLineTable.Columns.ParentCode
            {
                public new const string DESCR = "Reference to TORDENIA_OSSL.Code";
                /// <summary>
                /// The new modifier hides the inherited DESCR and LENGTH, so ParentCode constants
                /// read through this class match the columnRedef. Reads through the base ParentCode
                /// class still give the base values.
                /// </summary>
                public new const int LENGTH = 50;
            }

            public class ItemCode
            {
                public const string NAME   = "ItemCode";
                /// <summary>
                /// The XML declares no foreign key on ItemCode, so the OITM reference in the
                /// description is not checked by this definition.
                /// </summary>
                public const string DESCR  = "Reference to OITM.ItemCode";
                public const int    LENGTH = 50;
            }
            public class MinimumNumberOfItems
            {
                /// <summary>
                /// The class names MinimumNumberOfItems and MaximumNumberOfItems follow
                /// propertyName, while NAME holds the shorter column names. None of the three
                /// quantity classes carries a LENGTH, since they are DECIMAL columns.
                /// </summary>
                public const string NAME   = "MinNumberOfItems";
                public const string DESCR  = "The minimum items";
            }
            public class MaximumNumberOfItems
            {
                public const string NAME   = "MaxNumberOfItems";
                public const string DESCR  = "The maximum items";
            }
            public class NumberOfItemsToReplenish
            {
                public const string NAME   = "NumberOfItemsToReplenish";
                public const string DESCR  = "The qty to replenish";
            }
            public class InputLocation
            {
                /// <summary>
                /// InputLocation is free text, nullable and has no foreign key, unlike ParentCode.
                /// </summary>
                public const string NAME = "InputLocation";
                public const string DESCR = "Name of input location for ASRS";
                public const int    LENGTH = 50;
            }
        }
    }
}
