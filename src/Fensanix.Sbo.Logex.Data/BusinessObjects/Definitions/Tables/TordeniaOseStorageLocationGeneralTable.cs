/*
 * Defines the TORDENIA_OSSL storage location table in two forms: TableDefXml holds the full
 * definition of columns, defaults, foreign keys and indexes, and the nested Columns classes repeat
 * each column's database name, description, length and default as constants. The table builds on
 * TordeniaUserTableMasterDataV1 in three ways: the inherits element in the XML, the InheritedType
 * field, and the base class of Columns. Nothing here ties the XML to the constants, so a change to
 * a column's name, length or default has to be made in both the string and the matching Columns
 * class.
 */
using System;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
   /// <summary>
   /// The attribute is given the base table's Columns type, not this table's own Columns class.
   /// </summary>
   [SboCertificationDocGenColumnDescr(typeof(TordeniaUserTableMasterDataV1Table.Columns))]
   public class TordeniaOseStorageLocationGeneralTable
   {
      public const string NAME = "TORDENIA_OSSL";
      public const string DESCR = "OSE - List of storage locations";
      /// <summary>
      /// Flag columns are CHAR(1) holding Y or N with a default, and Code is widened to 50 by
      /// columnRedef. Sequence is an INTEGER declared neither nullable nor with a default, so each
      /// row needs a value for it. QualityStatusCode and LockedBy each get an index that includes
      /// Code, so a lookup of location codes by either column can be served from the index alone.
      /// </summary>
      public const string TableDefXml = "<TableDefXml name=\"TORDENIA_OSSL\" objectName=\"TordeniaOseStorageLocationGeneral\" descr=\"OSE - List of storage locations\"><inherits>TordeniaUserTableMasterDataV1</inherits><columnRedef name=\"Code\" length=\"50\" /><columnDef name=\"IsActive\" type=\"CHAR\" length=\"1\" default=\"Y\" propertyName=\"IsActive\" descr=\"Is location available. Y - Location is available, N - Location is not available\" /><columnDef name=\"IsPickLoc\" type=\"CHAR\" length=\"1\" default=\"N\" propertyName=\"IsPickLoc\" descr=\"Is the location a pick location. Y - Location is a pick location, N - Location is not a pick location\" /><columnDef name=\"Sequence\" type=\"INTEGER\" propertyName=\"Sequence\" descr=\"The sequence number. This is used for knowing how to walk through the warehouse. First this location, then that location, ...\" /><columnDef name=\"CanBeLinedUp\" type=\"CHAR\" length=\"1\" default=\"N\" propertyName=\"CanBeLinedUp\" descr=\"Can be lined up to a production line. Y - Location can be lined up to a production line, N - Location can not be lined up to a production line\" /><columnDef name=\"MaximumQuantity\" type=\"DECIMAL\" precision=\"19\" scale=\"6\" nullable=\"true\" propertyName=\"MaximumQuantity\" descr=\"The maximum quantity that can be stored on the location\" /><columnDef name=\"MaxLogUnits\" type=\"INTEGER\" nullable=\"true\" propertyName=\"MaximumLogisticUnits\" descr=\"The maximum nr. of log. units that can be stored on the location\" /><columnDef name=\"AllowCountDuringOtherOperation\" type=\"CHAR\" length=\"1\" default=\"N\" propertyName=\"AllowCountDuringOtherOperation\" descr=\"Can be counted during another operation.\" /><columnDef name=\"AllowCountDuringCycleCount\" type=\"CHAR\" length=\"1\" default=\"N\" propertyName=\"AllowCountDuringCycleCount\" descr=\"Can be counted during cycle counting.\" /><columnDef name=\"CountAfterNumberOfDays\" type=\"SMALLINT\" default=\"0\" propertyName=\"CountAfterNumberOfDays\" descr=\"Needs to be counted after number of days.\" /><columnDef name=\"CountAfterNumberOfOperations\" type=\"SMALLINT\" default=\"0\" propertyName=\"CountAfterNumberOfOperations\" descr=\"Needs to be counted after number of operations.\" /><columnDef name=\"NeedsToBeCounted\" type=\"CHAR\" length=\"1\" default=\"N\" propertyName=\"NeedsToBeCounted\" descr=\"Needs to be counted.\" /><columnDef name=\"LockedBy\" type=\"INTEGER\" nullable=\"true\" propertyName=\"LockedBy\" descr=\"Locked by user.\" /><columnDef name=\"BlockMoveWhenNotEmpty\" type=\"CHAR\" length=\"1\" default=\"N\" propertyName=\"BlockMoveWhenNotEmpty\" descr=\"Needs to be empty for move.\" /><columnDef name=\"WarnOnAddingDifferentItemOrLot\" type=\"CHAR\" length=\"1\" default=\"N\" propertyName=\"WarnOnAddingDifferentItemOrLot\" descr=\"Show warning on adding a different item or lot than present.\" /><columnDef name=\"LocationType\" type=\"NVARCHAR\" length=\"50\" nullable=\"true\" propertyName=\"LocationType\" descr=\"Type of the location\" /><columnDef name=\"DirectConsumptionOnProductionManager\" type=\"CHAR\" length=\"1\" default=\"N\" propertyName=\"DirectConsumptionOnProductionManager\" descr=\"Consumption needs to be booked directly (ProductionManager)\" /><columnDef name=\"QualityStatusCode\" type=\"NVARCHAR\" length=\"8\" nullable=\"true\" propertyName=\"QualityStatusCode\" descr=\"Quality status code stock on this location should have.\" /><columnDef name=\"BlockStockFromBeingUsedOnProposal\" type=\"CHAR\" length=\"1\" default=\"N\" propertyName=\"BlockStockFromBeingUsedOnProposal\" descr=\"Block stock on these locations from being used for pick list proposals. Y - Stock can not be taken in account, N - Stock can be taken in account\" /><columnDef name=\"ItemStorageLocationType\" type=\"NVARCHAR\" length=\"50\" nullable=\"true\" propertyName=\"ItemStorageLocationType\" descr=\"The item storage location. Refers to @TORDENIA_ISLT.Code\" /><columnDef name=\"PriorityPicking\" type=\"CHAR\" length=\"1\" default=\"N\" propertyName=\"PriorityPicking\" descr=\"Priority picking. Y - priority, N - No priority\" /><columnDef name=\"VerificationCode\" type=\"NVARCHAR\" length=\"50\" nullable=\"true\" propertyName=\"VerificationCode\" descr=\"Verification code. Can be used to scan/identify a location on the scanner/touchscreen.\" /><foreignKey referencedTable=\"TORDENIA_OSEL\" flags=\"Default\"><column from=\"Code\" to=\"Code\" /></foreignKey><foreignKey referencedTable=\"TORDENIA_QYST\" flags=\"Default\"><column from=\"QualityStatusCode\" to=\"Code\" /></foreignKey><index><column name=\"QualityStatusCode\" /><includeColumn name=\"Code\" /></index><index><column name=\"LockedBy\" /><includeColumn name=\"Code\" /></index></TableDefXml>";
      /// <summary>
      /// Names the same base table as the inherits element in TableDefXml; if one changes, the
      /// other must change with it.
      /// </summary>
      public static Type InheritedType = typeof(TordeniaUserTableMasterDataV1Table);

      /// <summary>
      /// Deriving from the base Columns lets the inherited column classes, such as Code, be reached
      /// through this Columns type as well.
      /// </summary>
      public class Columns:TordeniaUserTableMasterDataV1Table.Columns
      {
         /// <summary>
         /// Code is widened to 50 here and in the XML; the foreign key to TORDENIA_OSEL joins on Code,
         /// so both sides need a length that fits.
         /// </summary>
         public class Code:TordeniaUserTableMasterDataV1Table.Columns.Code
         {
            public const int LENGTH = 50;
         }

         /// <summary>
         /// IsActive is the only flag in this table that defaults to Y; every other CHAR(1) flag
         /// here defaults to N. A new location therefore starts out available and with all other
         /// options switched off.
         /// </summary>
         public class IsActive
         {
            public const string NAME = "IsActive";
            public const string DESCR = "Is location available. Y - Location is available, N - Location is not available";
            public const int LENGTH = 1;
            public const string DEFAULT_VALUE = "Y";
         }

         public class IsPickLoc
         {
            public const string NAME = "IsPickLoc";
            public const string DESCR = "Is the location a pick location. Y - Location is a pick location, N - Location is not a pick location";
            public const int LENGTH = 1;
            public const string DEFAULT_VALUE = "N";
         }

         /// <summary>
         /// Has no LENGTH or DEFAULT_VALUE constant because the XML declares it as an INTEGER with
         /// no default.
         /// </summary>
         public class Sequence
         {
            public const string NAME = "Sequence";
            public const string DESCR = "The sequence number. This is used for knowing how to walk through the warehouse. First this location, then that location, ...";
         }

         public class CanBeLinedUp
         {
            public const string NAME = "CanBeLinedUp";
            public const string DESCR = "Can be lined up to a production line. Y - Location can be lined up to a production line, N - Location can not be lined up to a production line";
            public const int LENGTH = 1;
            public const string DEFAULT_VALUE = "N";
         }

         /// <summary>
         /// DECIMAL with precision 19 and scale 6 keeps six digits after the point and at most 13
         /// before it. For example, 1234567890123.123456 fits, but 12345678901234 does not. The
         /// column is nullable, so a location may have no maximum set.
         /// </summary>
         public class MaximumQuantity
         {
            public const string NAME = "MaximumQuantity";
            public const string DESCR = "The maximum quantity that can be stored on the location";
         }

         public class MaximumLogisticUnits
         {
            /// <summary>
            /// The database column is MaxLogUnits, while the class name and the propertyName in the
            /// XML are MaximumLogisticUnits. Queries must use this NAME constant, not the class
            /// name.
            /// </summary>
            public const string NAME = "MaxLogUnits";
            public const string DESCR = "The maximum nr. of log. units that can be stored on the location";
         }

         public class AllowCountDuringOtherOperation
         {
            public const string NAME = "AllowCountDuringOtherOperation";
            public const string DESCR = "Can be counted during another operation.";
            public const int LENGTH = 1;
            public const string DEFAULT_VALUE = "N";
         }

         public class AllowCountDuringCycleCount
         {
            public const string NAME = "AllowCountDuringCycleCount";
            public const string DESCR = "Can be counted during cycle counting.";
            public const int LENGTH = 1;
            public const string DEFAULT_VALUE = "N";
         }

         /// <summary>
         /// DEFAULT_VALUE is the string "0" even though the column is a SMALLINT, because it copies
         /// the default attribute text from the XML. A SMALLINT holds -32768 to 32767, so a larger
         /// day count does not fit.
         /// </summary>
         public class CountAfterNumberOfDays
         {
            public const string NAME = "CountAfterNumberOfDays";
            public const string DESCR = "Needs to be counted after number of days.";
            public const string DEFAULT_VALUE = "0";
         }

         /// <summary>
         /// Also a SMALLINT defaulting to "0", with the same range limit of 32767.
         /// </summary>
         public class CountAfterNumberOfOperations
         {
            public const string NAME = "CountAfterNumberOfOperations";
            public const string DESCR = "Needs to be counted after number of operations.";
            public const string DEFAULT_VALUE = "0";
         }

         public class NeedsToBeCounted
         {
            public const string NAME = "NeedsToBeCounted";
            public const string DESCR = "Needs to be counted.";
            public const int LENGTH = 1;
            public const string DEFAULT_VALUE = "N";
         }

         /// <summary>
         /// Nullable INTEGER. Its index includes Code, so finding the locations that carry a given
         /// LockedBy value needs no lookup back into the table.
         /// </summary>
         public class LockedBy
         {
            public const string NAME = "LockedBy";
            public const string DESCR = "Locked by user.";
         }

         public class BlockMoveWhenNotEmpty
         {
            public const string NAME = "BlockMoveWhenNotEmpty";
            public const string DESCR = "Needs to be empty for move.";
            public const int LENGTH = 1;
            public const string DEFAULT_VALUE = "N";
         }

         public class WarnOnAddingDifferentItemOrLot
         {
            public const string NAME = "WarnOnAddingDifferentItemOrLot";
            public const string DESCR = "Show warning on adding a different item or lot than present.";
            public const int LENGTH = 1;
            public const string DEFAULT_VALUE = "N";
         }

         /// <summary>
         /// Nullable NVARCHAR(50), so both null and any type text of up to 50 characters are
         /// accepted.
         /// </summary>
         public class LocationType
         {
            public const string NAME = "LocationType";
            public const string DESCR = "Type of the location";
            public const int LENGTH = 50;
         }

         public class DirectConsumptionOnProductionManager
         {
            public const string NAME = "DirectConsumptionOnProductionManager";
            public const string DESCR = "Consumption needs to be booked directly (ProductionManager)";
            public const int LENGTH = 1;
            public const string DEFAULT_VALUE = "N";
         }

         /// <summary>
         /// The length 8 has to fit the TORDENIA_QYST Code that the foreign key references. The column
         /// is nullable and indexed with Code included.
         /// </summary>
         public class QualityStatusCode
         {
            public const string NAME = "QualityStatusCode";
            public const string DESCR = "Quality status code stock on this location should have.";
            public const int LENGTH = 8;
         }

         public class BlockStockFromBeingUsedOnProposal
         {
            public const string NAME = "BlockStockFromBeingUsedOnProposal";
            public const string DESCR = "Block stock on these locations from being used for pick list proposals. Y - Stock can not be taken in account, N - Stock can be taken in account";
            public const int LENGTH = 1;
            public const string DEFAULT_VALUE = "N";
         }

         /// <summary>
         /// Nullable NVARCHAR(50). Values longer than 50 characters do not fit.
         /// </summary>
         public class ItemStorageLocationType
         {
            public const string NAME = "ItemStorageLocationType";
            public const string DESCR = "The item storage location. Refers to @TORDENIA_ISLT.Code";
            public const int LENGTH = 50;
         }

         public class PriorityPicking
         {
            public const string NAME = "PriorityPicking";
            public const string DESCR = "Priority picking. Y - priority, N - No priority";
            public const int LENGTH = 1;
            public const string DEFAULT_VALUE = "N";
         }

         /// <summary>
         /// Nullable NVARCHAR(50). A location may have no verification code, and any code must be
         /// at most 50 characters long.
         /// </summary>
         public class VerificationCode
         {
            public const string NAME = "VerificationCode";
            public const string DESCR = "Verification code. Can be used to scan/identify a location on the scanner/touchscreen.";
            public const int LENGTH = 50;
         }
      }
   }
}
