/*
 * Holds fixed schema data for the step list header table: its name and description, an XML
 * definition that adds two text columns to the inherited internal-key columns, and nested classes
 * with each added column's name, description and length. No logic runs here. The XML and the
 * nested classes state the same facts twice, so a rename or length change has to be made in both
 * or they disagree.
 */
using System;
using System.Collections.Generic;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// Schema constants for the step list header table TORDENIA_PSLH, the parent referenced by
    /// TORDENIA_PSLL.ParentKey.
    /// </summary>
    [SboCertificationDocGenColumnDescrAttribute(typeof(TordeniaDataInternalKeyColumnsV1Table.Columns))]
    public class TordeniaProductionOrderStepListTable
    {

        public TordeniaProductionOrderStepListTable()
        {
        }

        public const string NAME = @"TORDENIA_PSLH";
        public const string DESCR = @"List of production order step lists";



    
        /// <summary>
        /// Declares no foreign key of its own. Both added columns are nullable, so a header row can
        /// exist with no item and no description.
        /// </summary>
        public const string TableDefXml = @"<TableDefXml name=""TORDENIA_PSLH"" objectName=""TordeniaProductionOrderStepList"" descr=""List of production order step lists""><inherits>TordeniaDataInternalKeyColumnsV1</inherits><columnDef name=""ParentItemCode"" type=""NVARCHAR"" length=""50"" nullable=""true"" propertyName=""ParentItemCode"" descr=""The item that will be produced. Reference to OITM.ItemCode"" /><columnDef name=""Dscription"" type=""NVARCHAR"" length=""100"" nullable=""true"" propertyName=""Description"" descr=""The description that can be given to a production order step list."" /></TableDefXml>";
         

        /// <summary>
        /// Names the class of the same base table that the inherits element and the Columns base
        /// class point at; the three should change together.
        /// </summary>
        public static Type InheritedType = typeof(TordeniaDataInternalKeyColumnsV1Table);

        public class Columns : TordeniaDataInternalKeyColumnsV1Table.Columns
        {
            public Columns()
            {
            }

            public class ParentItemCode
            {
                public const string NAME = @"ParentItemCode";
                public const string DESCR = @"The item that will be produced. Reference to OITM.ItemCode";
                public const int LENGTH = 50;
            }
            public class Description
            {
                /// <summary>
                /// The database column is spelled Dscription while this class and the property are
                /// Description, so any SQL built from Description.NAME uses Dscription.
                /// </summary>
                public const string NAME = @"Dscription";
                public const string DESCR = @"The description that can be given to a production order step list.";
                public const int LENGTH = 100;
            }
        }
    }
}
