namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
	///<summary>
	///Line definition of the SAP product tree table.
	///</summary> 
	public class SboProductTreeLineTable
	{
		///<summary>
		///Table name
		///</summary>        
        public const string NAME = "ITT1";

        /// <summary>
        /// The class holds only constants and nested types, so an instance carries no state. Column
        /// names are read as SboProductTreeLineTable.Columns.X.NAME without creating an instance.
        /// NAME is a const, so its value is copied into every caller at compile time. Changing it
        /// means rebuilding every assembly that uses it, or those assemblies keep the old table
        /// name.
        /// </summary>
        public SboProductTreeLineTable() { }

        ///<summary>
		///Column definitions.
		///</summary>     
        public class Columns
		{
			/// <summary>
			/// This Columns class has no base, so it offers only the nested column classes declared
			/// below. Several of them (ItemCode, ParentItemCode, ItemType) map to short physical
			/// names such as Code, Father and Type. Query code should use these constants rather
			/// than the property-style names, because the property-style names are not the real
			/// column names.
			/// </summary>
			public Columns() { }

			///<summary>
			///The line number contained in the product tree, referring to T0.ToParent
			///</summary>
			public static class ChildNum
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "ChildNum";
			}

			///<summary>
			///Describes a specific item in a product tree
			///</summary>
			public static class Comment
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "Comment";
			}

			///<summary>
			///Contains the currency used for capturing the price in T0.ToParent.
			///</summary>
			public static class Currency
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "Currency";
			}

			///<summary>
			///Contains the method through which the item will be issued.
			///</summary>
			public static class IssueMethod
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "IssueMthd";
			}

			///<summary>
			///Contains the item code T0.ToParent.
			///</summary>
			public static class ItemCode
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "Code";
			}

			///<summary>
			///Contains the item type T0.ToParent.
			///</summary>
			public static class ItemType
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "Type";
			}

			///<summary>
			///Contains the number of times the record has been changed T0.ToParent.
			///</summary>
			public static class LogInstance
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "LogInstanc";
			}

			///<summary>
			///Contains the object code for the line type T0.ToParent
			///</summary>
			public static class Object
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "Object";
			}

			///<summary>
			///Contains the original currency used for capturing the price in T0.ToParent.
			///</summary>
			public static class OriginalCurrency
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "OrigCurr";
			}

			///<summary>
			///Contains the original price in series currency T0.ToParent.
			///</summary>
			public static class OriginalPrice
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "OrigPrice";
			}

			///<summary>
			///Contains the parent item code within the product tree T0.ToParent.
			///</summary>
			public static class ParentItemCode
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "Father";
			}

			///<summary>
			///Contains the price T0.ToParent.
			///</summary>
			public static class Price
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "Price";
			}

			///<summary>
			///Contains the price list number T0.ToParent.
			///</summary>
			public static class PriceList
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "PriceList";
			}

			///<summary>
			///Contains the planned quantity required to produce the product tree T0.ToParent.
			///</summary>
			public static class Quantity
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "Quantity";
			}

			///<summary>
			///Contains the unit of measurement T0.ToParent.
			///</summary>
			public static class UnitOfMeasure
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "Uom";
			}

			///<summary>
			///Contains the line number T0.ToParent.
			///</summary>
			public static class VisOrder
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "VisOrder";
			}

			///<summary>
			///Contains the warehouse T0.ToParent.
			///</summary>
			public static class Warehouse
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "Warehouse";
			}
		} 
	}
}
