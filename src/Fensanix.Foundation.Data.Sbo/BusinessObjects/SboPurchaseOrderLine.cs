namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
   using Fensanix.Foundation.Data.Sbo.Attributes;
   using Fensanix.Foundation.Data.Sbo.Utilities;

   using SAPbobsCOM;

   #region Purchase Order Line

   /// <summary>
   /// Purchase Order Line business object.
   /// </summary>
   [SboTableDefinition("POR1")]
   public class SboPurchaseOrderLine : SboDocumentLine
   {
   }
   #endregion
}
