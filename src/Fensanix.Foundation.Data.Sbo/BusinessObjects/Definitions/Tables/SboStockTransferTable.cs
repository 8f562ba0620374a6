namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
	///<summary>
	///Table definition of the SAP stock transfer table.
	///</summary> 
	public class SboStockTransferTable
	{
		///<summary>
		///Table name
		///</summary>        
        public const string NAME = "OWTR";

        /// <summary>
        /// This holds only constants and has no state.
        /// </summary>
        public SboStockTransferTable() { }

        ///<summary>
		///Column definitions.
		///</summary>     
		public class Columns
		{
			/// <summary>
			/// This Columns has no base class. FromWareHouse maps to the physical column Filler,
			/// while the destination uses ToWhsCode. Series carries a DESCR text that is separate
			/// from its column name.
			/// </summary>
			public Columns() { }

			///<summary>
			///Billing address T0.ToParent.
			///</summary>
			public static class Address
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "Address";
			}

			///<summary>
			///Contains the cancel date T0.ToParent.
			///</summary>
			public static class CancelDate
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "CancelDate";
			}

			///<summary>
			///Contains the cancel status T0.ToParent.
			///</summary>
			public static class Canceled
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "CANCELED";
			}

			///<summary>
			///Contains the debtor or creditor code T0.ToParent.
			///</summary>
			public static class CardCode
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "CardCode";
			}

			///<summary>
			///Contains the customer or vendor name T0.ToParent.
			///</summary>
			public static class CardName
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "CardName";
			}

			///<summary>
			///Contains the contact person code T0.ToParent.
			///</summary>
			public static class CntctCode
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "CntctCode";
			}

			///<summary>
			///Contains the notes for a general reminder T0.ToParent.
			///</summary>
			public static class Comments
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "Comments";
			}

			///<summary>
			///Contains the posting date T0.ToParent.
			///</summary>
			public static class DocDate
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "DocDate";
			}

			///<summary>
			///Contains the date when the payment is due T0.ToParent.
			///</summary>
			public static class DocDueDate
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "DocDueDate";
			}

			///<summary>
			///Contains the document id T0.ToParent.
			///</summary>
			public static class DocEntry
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "DocEntry";
			}

			///<summary>
			///Contains the document number of the object for which the specified task is relevant T0.ToParent.
			///</summary>
			public static class DocNum
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "DocNum";
			}

			///<summary>
			///Contains document status T0.ToParent.
			///</summary>
			public static class DocStatus
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "DocStatus";
			}

			///<summary>
			///Contains warehouse from T0.ToParent.
			///</summary>
			public static class FromWareHouse
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "Filler";
			}
			
			///<summary>
			///Contains object code T0.ToParent.
			///</summary>
			public static class ObjType
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "ObjType";
			}

			///<summary>
			///Contains the partial supply T0.ToParent.
			///</summary>
			public static class PartSupply
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "PartSupply";
			}

			///<summary>
			///Contains the Pick and Pack remarks T0.ToParent.
			///</summary>
			public static class PickPackRemarks
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "PickRmrk";
			}

			/// <summary>
			/// Contains the series for user number
			/// </summary>
			public static class Series
			{
				/// <summary>
				/// Column name
				/// </summary>
				public const string NAME = "Series";

				/// <summary>
				/// Column definition
				/// </summary>
				public const string DESCR = "The document series";
			}

			///<summary>
			///Contains the shipment code T0.ToParent.
			///</summary>
			public static class ShipToCode
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "ShipToCode";
			}

			///<summary>
			///Contains the sales person code T0.ToParent.
			///</summary>
			public static class SlpCode
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "SlpCode";
			}

			///<summary>
			///Contains warehouse to T0.ToParent.
			///</summary>
			public static class ToWarehouse
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "ToWhsCode";
			}
		} 
	} 
}
