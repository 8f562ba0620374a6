// Stand-in for the ERP host's DI API: the metadata objects on the company database. A user table is the
// table "@NAME" with the host's columns for its type, listed in OUTB; a user field is the column "U_Name"
// of its table, listed in CUFD with its valid values in UFD1; a user-defined object is listed in OUDO.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Npgsql;

namespace SAPbobsCOM
{
    internal partial class UserTablesMDObject
    {
        internal override bool InDatabase => Company != null && Company.HasDatabase;

        private string Name => TableName.TrimStart('@');

        private static string Columns(BoUTBTableType type)
        {
            const string common = "\"Object\" VARCHAR(20), \"LogInst\" INTEGER";
            const string data = ", \"Canceled\" VARCHAR(1), " + common + ", \"UserSign\" INTEGER, \"Transfered\" VARCHAR(1), " +
                "\"CreateDate\" TIMESTAMP, \"CreateTime\" INTEGER, \"UpdateDate\" TIMESTAMP, \"UpdateTime\" INTEGER, \"DataSource\" VARCHAR(1)";
            switch (type)
            {
                case BoUTBTableType.bott_MasterData:
                    return "\"Code\" VARCHAR(50) NOT NULL PRIMARY KEY, \"Name\" VARCHAR(100), \"DocEntry\" INTEGER" + data;
                case BoUTBTableType.bott_MasterDataLines:
                    return "\"Code\" VARCHAR(50) NOT NULL, \"LineId\" INTEGER NOT NULL, " + common + ", PRIMARY KEY (\"Code\", \"LineId\")";
                case BoUTBTableType.bott_Document:
                    return "\"DocEntry\" INTEGER NOT NULL PRIMARY KEY, \"DocNum\" INTEGER, \"Period\" INTEGER, \"Instance\" INTEGER, \"Series\" INTEGER, " +
                        "\"Handwrtten\" VARCHAR(1), \"Status\" VARCHAR(1), \"RequestStatus\" VARCHAR(1), \"Creator\" VARCHAR(8), \"Remark\" TEXT" + data;
                case BoUTBTableType.bott_DocumentLines:
                    return "\"DocEntry\" INTEGER NOT NULL, \"LineId\" INTEGER NOT NULL, \"VisOrder\" INTEGER, " + common + ", PRIMARY KEY (\"DocEntry\", \"LineId\")";
                default:
                    return "\"Code\" VARCHAR(50) NOT NULL PRIMARY KEY, \"Name\" VARCHAR(100)";
            }
        }

        internal override int DbAdd()
        {
            var name = Name;
            var result = Company.DatabaseCall(db =>
            {
                if (name.Length == 0)
                {
                    throw new DiException(-5002, "The user table has no name.");
                }
                if (Company.Scalar(db, "SELECT 1 FROM \"OUTB\" WHERE \"TableName\" = @p0", name) != null)
                {
                    throw new DiException(-2035, "The user table '" + name + "' already exists.");
                }
                Company.Execute(db, "CREATE TABLE \"@" + name.Replace("\"", "\"\"") + "\" (" + Columns(TableType) + ")");
                Company.Execute(db, "INSERT INTO \"OUTB\" (\"TableName\", \"Descr\", \"ObjectType\") VALUES (@p0, @p1, @p2)",
                    name, TableDescription, ((int)TableType).ToString(CultureInfo.InvariantCulture));
                return 0;
            });
            if (result == 0)
            {
                Company.SetNewObject(ObjectType, name);
            }
            return result;
        }

        internal override int DbUpdate()
        {
            return Company.DatabaseCall(db =>
            {
                if (Company.Execute(db, "UPDATE \"OUTB\" SET \"Descr\" = @p1 WHERE \"TableName\" = @p0", Name, TableDescription) == 0)
                {
                    throw new DiException(-2028, "No matching records found.");
                }
                return 0;
            });
        }

        internal override int DbRemove()
        {
            var name = Name;
            return Company.DatabaseCall(db =>
            {
                if (Company.Execute(db, "DELETE FROM \"OUTB\" WHERE \"TableName\" = @p0", name) == 0)
                {
                    throw new DiException(-2028, "No matching records found.");
                }
                Company.Execute(db, "DELETE FROM \"CUFD\" WHERE \"TableID\" = @p0", "@" + name);
                Company.Execute(db, "DELETE FROM \"UFD1\" WHERE \"TableID\" = @p0", "@" + name);
                Company.Execute(db, "DROP TABLE IF EXISTS \"@" + name.Replace("\"", "\"\"") + "\"");
                Company.ForgetColumns("@" + name);
                return 0;
            });
        }

        internal override bool DbExists()
        {
            return Company.InDatabase(db => Company.Scalar(db, "SELECT 1 FROM \"OUTB\" WHERE \"TableName\" = @p0", Name) != null, false);
        }

        internal override bool DbLoad(object[] key)
        {
            var name = Convert.ToString(key[0], CultureInfo.InvariantCulture).TrimStart('@');
            var rows = Company.InDatabase(db => Company.Rows(db, "SELECT * FROM \"OUTB\" WHERE \"TableName\" = @p0", name), false);
            if (rows.Count == 0)
            {
                Company.SetError(-2028, "No matching records found.");
                return false;
            }
            Values.Clear();
            object value;
            TableName = name;
            TableDescription = rows[0].TryGetValue("Descr", out value) ? (string)value : string.Empty;
            TableType = rows[0].TryGetValue("ObjectType", out value) ? (BoUTBTableType)int.Parse((string)value, CultureInfo.InvariantCulture) : BoUTBTableType.bott_NoObject;
            Company.SetError(0, string.Empty);
            return true;
        }
    }

    internal partial class UserFieldsMDObject
    {
        internal override bool InDatabase => Company != null && Company.HasDatabase;

        private static readonly string[] s_typeIds = { "A", "M", "N", "D", "B" };

        private string ColumnName => Name.StartsWith("U_", StringComparison.Ordinal) ? Name : "U_" + Name;

        private string AliasId => Name.StartsWith("U_", StringComparison.Ordinal) ? Name.Substring(2) : Name;

        /// <summary>The column's type: alphanumeric as its size, numeric as integer, float and date as such, memo as text.</summary>
        private string ColumnType()
        {
            switch (Type)
            {
                case BoFieldTypes.db_Numeric:
                    return "INTEGER";
                case BoFieldTypes.db_Float:
                    return "NUMERIC(19,6)";
                case BoFieldTypes.db_Date:
                    return "TIMESTAMP";
                case BoFieldTypes.db_Memo:
                    return "TEXT";
                default:
                    var size = EditSize > 0 ? EditSize : Size;
                    return "VARCHAR(" + (size > 0 ? size : 254).ToString(CultureInfo.InvariantCulture) + ")";
            }
        }

        private string Quoted(string name) => "\"" + name.Replace("\"", "\"\"") + "\"";

        internal override int DbAdd()
        {
            int fieldId = 0;
            var result = Company.DatabaseCall(db =>
            {
                if (string.IsNullOrEmpty(TableName) || string.IsNullOrEmpty(Name))
                {
                    throw new DiException(-5002, "The user field needs a table and a name.");
                }
                if (Company.Scalar(db, "SELECT 1 FROM information_schema.tables WHERE table_schema = current_schema() AND table_name = @p0", TableName) == null)
                {
                    throw new DiException(-1, "The table '" + TableName + "' does not exist.");
                }
                if (Company.Scalar(db, "SELECT 1 FROM \"CUFD\" WHERE \"TableID\" = @p0 AND \"AliasID\" = @p1", TableName, AliasId) != null)
                {
                    throw new DiException(-2035, "The field '" + ColumnName + "' of table '" + TableName + "' already exists.");
                }
                fieldId = AddTo(db, TableName);
                Values["FieldID"] = fieldId;
                // The host keeps the marketing documents' user fields alike: one added to a document's header
                // (or lines) table stands on every sales, purchase and draft document's, and on the inventory
                // transfer request's (the product's pick-list proposals read the order's fields there), the goods
                // receipt's and issue's (traceability reads a return reason's text on goods receipt lines).
                foreach (var group in s_marketingDocuments.Where(g => g.Contains(TableName)))
                {
                    foreach (var table in group.Where(t => t != TableName && Company.Scalar(db, "SELECT 1 FROM \"CUFD\" WHERE \"TableID\" = @p0 AND \"AliasID\" = @p1", t, AliasId) == null))
                    {
                        AddTo(db, table);
                    }
                }
                return 0;
            });
            if (result == 0)
            {
                Company.SetNewObject(ObjectType, TableName + "\t" + fieldId.ToString(CultureInfo.InvariantCulture));
            }
            return result;
        }

        private static readonly string[][] s_marketingDocuments =
        {
            new[] { "OQUT", "ORDR", "ODLN", "ORDN", "OINV", "ORIN", "OPOR", "OPDN", "ORPD", "OPCH", "ORPC", "ODRF", "OWTQ", "OIGN", "OIGE" },
            new[] { "QUT1", "RDR1", "DLN1", "RDN1", "INV1", "RIN1", "POR1", "PDN1", "RPD1", "PCH1", "RPC1", "DRF1", "WTQ1", "IGN1", "IGE1" },
        };

        /// <summary>Adds the field's column and its rows in CUFD and UFD1 to a table; its field number there.</summary>
        private int AddTo(NpgsqlConnection db, string table)
        {
            int fieldId = Convert.ToInt32(Company.Scalar(db, "SELECT COALESCE(MAX(\"FieldID\") + 1, 0) FROM \"CUFD\" WHERE \"TableID\" = @p0", table), CultureInfo.InvariantCulture);
            Company.Execute(db, "ALTER TABLE " + Quoted(table) + " ADD COLUMN IF NOT EXISTS " + Quoted(ColumnName) + " " + ColumnType()
                + (string.IsNullOrEmpty(DefaultValue) ? string.Empty : " DEFAULT " + Literal(DefaultValue)));
            Write(db, fieldId, table);
            Company.ForgetColumns(table);
            return fieldId;
        }

        private string Literal(string value)
        {
            switch (Type)
            {
                case BoFieldTypes.db_Numeric:
                case BoFieldTypes.db_Float:
                    return decimal.Parse(value, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
                default:
                    return "'" + value.Replace("'", "''") + "'";
            }
        }

        /// <summary>Writes the field's row in CUFD and its valid values in UFD1.</summary>
        private void Write(NpgsqlConnection db, int fieldId, string table = null)
        {
            table = table ?? TableName;
            Company.Execute(db, "DELETE FROM \"CUFD\" WHERE \"TableID\" = @p0 AND \"FieldID\" = @p1", table, fieldId);
            Company.Execute(db, "DELETE FROM \"UFD1\" WHERE \"TableID\" = @p0 AND \"FieldID\" = @p1", table, fieldId);
            Company.Insert(db, "CUFD", new Dictionary<string, object>
            {
                { "TableID", table }, { "FieldID", fieldId }, { "AliasID", AliasId }, { "Descr", Description },
                { "TypeID", s_typeIds[(int)Type] }, { "EditType", SubType == BoFldSubTypes.st_None ? null : ((char)(int)SubType).ToString() },
                { "EditSize", EditSize > 0 ? EditSize : Size }, { "Dflt", DefaultValue }, { "NotNull", Mandatory == BoYesNoEnum.tYES ? "Y" : "N" },
                { "RTable", LinkedTable },
            });
            var values = (ValidValuesMDObject)ValidValues;
            var current = values.CurrentIndex;
            for (int i = 0; i < values.Count; i++)
            {
                values.SetCurrentLine(i);
                if (!string.IsNullOrEmpty(values.Value))
                {
                    Company.Execute(db, "INSERT INTO \"UFD1\" (\"TableID\", \"FieldID\", \"IndexID\", \"FldValue\", \"Descr\") VALUES (@p0, @p1, @p2, @p3, @p4)",
                        table, fieldId, i, values.Value, values.Description);
                }
            }
            values.SetCurrentLine(current);
        }

        internal override int DbUpdate()
        {
            return Company.DatabaseCall(db =>
            {
                var old = Company.Rows(db, "SELECT * FROM \"CUFD\" WHERE \"TableID\" = @p0 AND \"FieldID\" = @p1", TableName, FieldID);
                if (old.Count == 0)
                {
                    throw new DiException(-2028, "No matching records found.");
                }
                // PostgreSQL refuses to retype a column a view reads, also to the type it has: retyped only when that changes
                var was = new UserFieldsMDObject { Type = (BoFieldTypes)Math.Max(0, Array.IndexOf(s_typeIds, (string)old[0]["TypeID"])), EditSize = old[0]["EditSize"] as int? ?? 0 };
                if (was.ColumnType() != ColumnType())
                {
                    Company.Execute(db, "ALTER TABLE " + Quoted(TableName) + " ALTER COLUMN " + Quoted(ColumnName) + " TYPE " + ColumnType());
                }
                Write(db, FieldID);
                Company.ForgetColumns(TableName);
                return 0;
            });
        }

        internal override int DbRemove()
        {
            return Company.DatabaseCall(db =>
            {
                if (Company.Execute(db, "DELETE FROM \"CUFD\" WHERE \"TableID\" = @p0 AND \"FieldID\" = @p1", TableName, FieldID) == 0)
                {
                    throw new DiException(-2028, "No matching records found.");
                }
                Company.Execute(db, "DELETE FROM \"UFD1\" WHERE \"TableID\" = @p0 AND \"FieldID\" = @p1", TableName, FieldID);
                Company.Execute(db, "ALTER TABLE " + Quoted(TableName) + " DROP COLUMN IF EXISTS " + Quoted(ColumnName));
                Company.ForgetColumns(TableName);
                return 0;
            });
        }

        internal override bool DbExists()
        {
            return Company.InDatabase(db => Company.Scalar(db, "SELECT 1 FROM \"CUFD\" WHERE \"TableID\" = @p0 AND \"FieldID\" = @p1", TableName, FieldID) != null, false);
        }

        internal override bool DbLoad(object[] key)
        {
            var table = Convert.ToString(key[0], CultureInfo.InvariantCulture);
            var fieldId = Convert.ToInt32(key[1], CultureInfo.InvariantCulture);
            List<Dictionary<string, object>> rows = null;
            List<Dictionary<string, object>> values = null;
            Company.InDatabase(db =>
            {
                rows = Company.Rows(db, "SELECT * FROM \"CUFD\" WHERE \"TableID\" = @p0 AND \"FieldID\" = @p1", table, fieldId);
                values = Company.Rows(db, "SELECT * FROM \"UFD1\" WHERE \"TableID\" = @p0 AND \"FieldID\" = @p1 ORDER BY \"IndexID\"", table, fieldId);
                return 0;
            }, false);
            if (rows.Count == 0)
            {
                Company.SetError(-2028, "No matching records found.");
                return false;
            }
            var fresh = new UserFieldsMDObject { Company = Company, ObjectType = ObjectType };
            var row = rows[0];
            object value;
            fresh.TableName = table;
            fresh.Values["FieldID"] = fieldId;
            fresh.Name = row.TryGetValue("AliasID", out value) ? (string)value : string.Empty;
            fresh.Description = row.TryGetValue("Descr", out value) ? (string)value : string.Empty;
            fresh.Type = (BoFieldTypes)Math.Max(0, Array.IndexOf(s_typeIds, row.TryGetValue("TypeID", out value) ? (string)value : "A"));
            fresh.SubType = row.TryGetValue("EditType", out value) ? (BoFldSubTypes)((string)value)[0] : BoFldSubTypes.st_None;
            fresh.EditSize = row.TryGetValue("EditSize", out value) ? (int)value : 0;
            fresh.Size = fresh.EditSize;
            fresh.DefaultValue = row.TryGetValue("Dflt", out value) ? (string)value : string.Empty;
            fresh.Mandatory = row.TryGetValue("NotNull", out value) && (string)value == "Y" ? BoYesNoEnum.tYES : BoYesNoEnum.tNO;
            fresh.LinkedTable = row.TryGetValue("RTable", out value) ? (string)value : string.Empty;
            var valid = fresh.ValidValues;
            for (int i = 0; i < values.Count; i++)
            {
                if (i > 0)
                {
                    valid.Add();
                }
                valid.Value = values[i].TryGetValue("FldValue", out value) ? (string)value : string.Empty;
                valid.Description = values[i].TryGetValue("Descr", out value) ? (string)value : string.Empty;
            }
            CopyFrom(fresh);
            Company.SetError(0, string.Empty);
            return true;
        }
    }

    internal partial class UserObjectsMDObject
    {
        internal override bool InDatabase => Company != null && Company.HasDatabase;

        private static string Flag(BoYesNoEnum value) => value == BoYesNoEnum.tYES ? "Y" : "N";

        /// <summary>
        /// This stub stores no default-form or enhanced-form flags: CanCreateDefaultForm,
        /// EnableEnhancedForm and RebuildEnhancedForm are left out here, and GetByKey leaves them
        /// at their defaults, whereas the DI API keeps these settings with the user-defined object.
        /// </summary>
        private Dictionary<string, object> Row()
        {
            return new Dictionary<string, object>
            {
                { "Code", Code }, { "Name", Name }, { "TableName", TableName }, { "LogTable", LogTableName },
                { "TYPE", ObjectType == BoUDOObjType.boud_Document ? "3" : "1" }, { "CanCancel", Flag(CanCancel) }, { "CanClose", Flag(CanClose) },
                { "CanDelete", Flag(CanDelete) }, { "CanFind", Flag(CanFind) }, { "CanLog", Flag(CanLog) }, { "CanYrTrnsf", Flag(CanYearTransfer) },
                { "MngSeries", Flag(ManageSeries) },
            };
        }

        internal override int DbAdd()
        {
            var result = Company.DatabaseCall(db =>
            {
                if (string.IsNullOrEmpty(Code))
                {
                    throw new DiException(-5002, "The user-defined object has no code.");
                }
                if (Company.Scalar(db, "SELECT 1 FROM \"OUDO\" WHERE \"Code\" = @p0", Code) != null)
                {
                    throw new DiException(-2035, "The user-defined object '" + Code + "' already exists.");
                }
                if (Company.Scalar(db, "SELECT 1 FROM \"OUTB\" WHERE \"TableName\" = @p0", TableName.TrimStart('@')) == null)
                {
                    throw new DiException(-1, "The table '" + TableName + "' of the user-defined object is no user table.");
                }
                Company.Insert(db, "OUDO", Row());
                return 0;
            });
            if (result == 0)
            {
                Company.SetNewObject(BoObjectTypes.oUserObjectsMD, Code);
            }
            return result;
        }

        internal override int DbUpdate()
        {
            return Company.DatabaseCall(db =>
            {
                if (Company.Update(db, "OUDO", Row(), "Code") == 0)
                {
                    throw new DiException(-2028, "No matching records found.");
                }
                return 0;
            });
        }

        internal override int DbRemove()
        {
            return Company.DatabaseCall(db =>
            {
                if (Company.Execute(db, "DELETE FROM \"OUDO\" WHERE \"Code\" = @p0", Code) == 0)
                {
                    throw new DiException(-2028, "No matching records found.");
                }
                return 0;
            });
        }

        internal override bool DbExists()
        {
            return Company.InDatabase(db => Company.Scalar(db, "SELECT 1 FROM \"OUDO\" WHERE \"Code\" = @p0", Code) != null, false);
        }

        internal override bool DbLoad(object[] key)
        {
            var rows = Company.InDatabase(db => Company.Rows(db, "SELECT * FROM \"OUDO\" WHERE \"Code\" = @p0", key[0]), false);
            if (rows.Count == 0)
            {
                Company.SetError(-2028, "No matching records found.");
                return false;
            }
            var row = rows[0];
            Func<string, string> text = column => row.ContainsKey(column) ? (string)row[column] : string.Empty;
            Func<string, BoYesNoEnum> flag = column => text(column) == "Y" ? BoYesNoEnum.tYES : BoYesNoEnum.tNO;
            var fresh = new UserObjectsMDObject { Company = Company };
            fresh.Code = text("Code");
            fresh.Name = text("Name");
            fresh.TableName = text("TableName");
            fresh.LogTableName = text("LogTable");
            fresh.ObjectType = text("TYPE") == "3" ? BoUDOObjType.boud_Document : BoUDOObjType.boud_MasterData;
            fresh.CanCancel = flag("CanCancel");
            fresh.CanClose = flag("CanClose");
            fresh.CanDelete = flag("CanDelete");
            fresh.CanFind = flag("CanFind");
            fresh.CanLog = flag("CanLog");
            fresh.CanYearTransfer = flag("CanYrTrnsf");
            fresh.ManageSeries = flag("MngSeries");
            CopyFrom(fresh);
            Company.SetError(0, string.Empty);
            return true;
        }
    }
}
