using Fensanix.Sbo.Logex.Data.BusinessObjects.Externalntegration;
using System.Runtime.Serialization;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.BeasIntegration
{
   /// <summary>
   /// Message serialized through its data contract; only members marked as data members travel with
   /// the request.
   /// </summary>
   [DataContract]
   public class CreatePicklistProposalRequest : ExternalMessageBase
   {
      /// <summary>
      /// Pick list proposal work order
      /// </summary>
      [DataMember]
      public int WorkOrder;
      /// <summary>
      /// Warehouse code
      /// </summary>
      [DataMember]
      public string WarehouseCode;
      /// <summary>
      /// Production line
      /// </summary>
      [DataMember]
      public string ProductionLine;
   }
}
