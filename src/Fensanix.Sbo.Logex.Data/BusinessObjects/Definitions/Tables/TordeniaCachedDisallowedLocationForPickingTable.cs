namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
	/// <summary>
	/// Holds only a Code column, and that column is also a foreign key to TORDENIA_OSEL.Code, so every
	/// row must name an existing TORDENIA_OSEL record.
	/// </summary>
	public class TordeniaCachedDisallowedLocationForPickingTable
	{
        #region TableDef

        public const string NAME = "TORDENIA_CDLP";

        public const string DESCR = "List of disallowed locations for picking";

        public const string TableDefXml =
@"<TableDefXml name=""TORDENIA_CDLP"" objectName=""TordeniaCachedDisallowedLocationForPicking"" descr=""List of disallowed locations for picking"">" +
	@"<columnDef name=""Code"" type=""NVARCHAR"" length=""50"" primaryKey=""true"" propertyName=""Code"" descr=""Unique code identifying the record"" />" +
	@"<foreignKey referencedTable=""TORDENIA_OSEL"" flags=""Default"">" +
		@"<column from=""Code"" to=""Code"" />" +
	@"</foreignKey>" +
@"</TableDefXml>";

        public class Columns
        {

            /// <summary>
            /// LENGTH must stay equal to the length in TableDefXml, which is 50, or values that
            /// pass here get rejected by the column.
            /// </summary>
            public class Code
            {
                public const string NAME = "Code";

                public const string DESCR = "Unique code identifying the record";

                public const int LENGTH = 50;
            }
        }

        #endregion
	}
}
