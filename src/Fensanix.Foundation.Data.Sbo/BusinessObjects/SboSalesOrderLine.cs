namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
   using Fensanix.Foundation.Data.Sbo.Attributes;
   using Fensanix.Foundation.Data.Sbo.Utilities;

   using SAPbobsCOM;

   #region Sales Order Line

   /// <summary>
   /// Sales Order Line business object.
   /// </summary>
   [SboTableDefinition("RDR1")]
   public class SboSalesOrderLine : SboDocumentLine
   {
   }
   #endregion
}
