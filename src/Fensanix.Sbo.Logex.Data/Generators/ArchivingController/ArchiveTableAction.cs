/*
 * Bundle of public fields for one archiving step on a table. The Action delegate takes an
 * ArchiveTableAction, so it can be given the instance holding its database name, DbTool, and
 * table, column and index definitions.
 */
using Fensanix.Foundation.Data.DatabaseModeling;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo.Utilities;
using System;

namespace Fensanix.Sbo.Logex.Data.Generators.ArchivingController
{
	public class ArchiveTableAction
	{
		public Action<ArchiveTableAction> Action;
		public DbmUtil.ColumnDef ColumnDef;
		public string Database;
		public DbTool DbTool;
		public IndexDefXml IndexDef;
		public DbmUtil.TableDef TableDef;
	}
}
