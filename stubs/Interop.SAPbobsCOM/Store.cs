// Stand-in for the ERP host's DI API: how a business object of a kind with a table (Tables.cs) is added,
// updated, read, removed, closed and cancelled on the company database, with what the host does around
// it: document numbering, defaults, stock, base document lines, batches and serial numbers, and the
// transaction notification.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using Npgsql;

namespace SAPbobsCOM
{
    internal abstract partial class DiBusinessObject
    {
        /// <summary>True when the object's calls go to the company database.</summary>
        internal virtual bool InDatabase => Company != null && Company.HasDatabase && DiTables.For(ObjectType) != null;

        private DiTable DbTable => DiTables.For(ObjectType);

        private string ObjectCode => ((int)ObjectType).ToString(CultureInfo.InvariantCulture);

        private string[] KeyColumns => Array.ConvertAll(KeyProperties, p => DbTable.Column(p, false));

        /// <summary>A reserve invoice: it moves no stock, its open quantities are committed and its inventory status open until delivered.</summary>
        private bool Reserve => ObjectType == BoObjectTypes.oInvoices && Values.ContainsKey("ReserveInvoice")
            && Convert.ToString(DiTables.ToDb(Values["ReserveInvoice"], "character varying"), CultureInfo.InvariantCulture) == "Y";

        private string KeyWhere()
        {
            var columns = KeyColumns;
            var parts = new string[columns.Length];
            for (int i = 0; i < columns.Length; i++)
            {
                parts[i] = "\"" + columns[i] + "\" = @p" + i.ToString(CultureInfo.InvariantCulture);
            }
            return string.Join(" AND ", parts);
        }

        private DiLines LinesOf(DiObject target)
        {
            if (DbTable.Lines == null)
            {
                return null;
            }
            return (DiLines)target.GetType().GetProperty(DbTable.LinesProperty).GetValue(target, null);
        }

        internal virtual int DbAdd()
        {
            var table = DbTable;
            var keyProperties = KeyProperties;
            object[] key = null;
            var result = Company.DatabaseCall(db =>
            {
                if (AutoKey)
                {
                    Values[keyProperties[keyProperties.Length - 1]] = Company.NextKey(db, table.Header, table.Column(keyProperties[keyProperties.Length - 1], false));
                }
                key = CurrentKey();
                if (Array.Exists(key, v => v == null || (v as string) == string.Empty))
                {
                    throw new DiException(-5002, "The key (" + string.Join(", ", keyProperties) + ") of the " + ObjectType + " object is not set.");
                }
                if (Company.Scalar(db, "SELECT 1 FROM \"" + table.Header + "\" WHERE " + KeyWhere(), key) != null)
                {
                    throw new DiException(-2035, "This entry already exists in the " + table.Header + " table.");
                }
                OnAdding();
                var header = Row(this, table, false);
                Default(header, "ObjType", ObjectCode);
                Default(header, "DocStatus", "O");
                Default(header, "CANCELED", "N");
                Default(header, "DocDate", DateTime.Today);
                Default(header, "CreateDate", DateTime.Today);
                Default(header, "UserSign", Company.UserSignature);
                if (Reserve)
                {
                    Default(header, "InvntSttus", "O");
                }
                if (ObjectType == BoObjectTypes.oItems)
                {
                    foreach (var flag in new[] { "InvntItem", "SellItem", "PrchseItem", "validFor" })
                    {
                        Default(header, flag, "Y");
                    }
                    foreach (var flag in new[] { "frozenFor", "ManBtchNum", "ManSerNum" })
                    {
                        Default(header, flag, "N");
                    }
                }
                Company.Insert(db, table.Header, header);
                InsertLines(db, table, key[0]);
                AfterAdding(db, table, key[0]);
                Company.Notify(db, ObjectType, "A", KeyColumns, key);
                return 0;
            });
            if (result == 0)
            {
                Company.SetNewObject(ObjectType, key[key.Length - 1]);
            }
            return result;
        }

        private static void Default(Dictionary<string, object> row, string column, object value)
        {
            if (!row.ContainsKey(column))
            {
                row[column] = value;
            }
        }

        /// <summary>The values of an object (or of a collection's current line) by column, user fields included.</summary>
        private static Dictionary<string, object> Row(DiObject source, DiTable table, bool line)
        {
            var row = new Dictionary<string, object>();
            foreach (var pair in source.Values)
            {
                var userFields = pair.Value as UserFieldsObject;
                if (userFields != null)
                {
                    foreach (Field field in userFields.Fields)
                    {
                        row[field.Name] = field.Value;
                    }
                }
                else if (!(pair.Value is DiObject))
                {
                    row[table.Column(pair.Key, line)] = pair.Value;
                }
            }
            return row;
        }

        private void InsertLines(NpgsqlConnection db, DiTable table, object documentKey)
        {
            var lines = LinesOf(this);
            if (lines == null)
            {
                return;
            }
            var current = lines.CurrentIndex;
            if (ObjectType == BoObjectTypes.oItems || ObjectType == BoObjectTypes.oBusinessPartners)
            {
                // An item's lines are its prices, one per price list; a partner's are its addresses.
                for (int i = 0; i < lines.Count; i++)
                {
                    lines.SetCurrentLine(i);
                    if (lines.Values.Count > 0)
                    {
                        var price = Row(lines, table, true);
                        price[table.LineParent] = documentKey;
                        Company.Insert(db, table.Lines, price);
                    }
                }
                lines.SetCurrentLine(current);
                return;
            }
            var closed = Convert.ToString(DiTables.ToDb(Values.ContainsKey("DocumentStatus") ? Values["DocumentStatus"] : BoStatus.bost_Open, "character varying"), CultureInfo.InvariantCulture) == "C";
            for (int i = 0; i < lines.Count; i++)
            {
                lines.SetCurrentLine(i);
                var row = Row(lines, table, true);
                object itemCode;
                if (!row.TryGetValue(table.Column("ItemCode", true), out itemCode) || Convert.ToString(itemCode, CultureInfo.InvariantCulture).Length == 0)
                {
                    if (lines.Count == 1 && lines.Values.Count == 0)
                    {
                        break;
                    }
                    throw new DiException(-5002, "Line " + i.ToString(CultureInfo.InvariantCulture) + " of the " + ObjectType + " object has no item.");
                }
                var barCode = Company.Scalar(db, "SELECT \"CodeBars\" FROM \"OITM\" WHERE \"ItemCode\" = @p0", Convert.ToString(itemCode, CultureInfo.InvariantCulture));
                if (barCode == null)
                {
                    throw new DiException(-10, "Item '" + itemCode + "' does not exist (line " + i.ToString(CultureInfo.InvariantCulture) + ").");
                }
                row[table.LineParent] = documentKey;
                if (!table.Transfer && table.Header != "OWOR" && table.Header != "OITT" && !row.ContainsKey("WhsCode"))
                {
                    // a line given no warehouse is in the item's default one, else in the company's
                    row["WhsCode"] = Company.Scalar(db, "SELECT COALESCE(\"DfltWH\", (SELECT \"DfltWhs\" FROM \"OADM\" LIMIT 1)) FROM \"OITM\" WHERE \"ItemCode\" = @p0",
                        Convert.ToString(itemCode, CultureInfo.InvariantCulture));
                }
                Default(row, table.LineNumber, i);
                Default(row, "VisOrder", i);
                Default(row, "CodeBars", barCode);
                Default(row, "ObjType", ObjectCode);
                Default(row, "TreeType", "N"); // as the host marks a line of no product tree
                Default(row, "LineStatus", closed ? "C" : "O");
                if (Reserve)
                {
                    Default(row, "InvntSttus", "O");
                }
                Default(row, "ShipDate", Values.ContainsKey("DocDueDate") ? Values["DocDueDate"] : null);
                object quantity;
                row.TryGetValue("Quantity", out quantity);
                Default(row, "OpenQty", quantity ?? 0);
                Default(row, "OpenInvQty", quantity ?? 0);
                Default(row, "InvQty", quantity ?? 0);
                if (table.Transfer)
                {
                    Default(row, "FromWhsCod", Values.ContainsKey("FromWarehouse") ? Values["FromWarehouse"] : null);
                    Default(row, "WhsCode", Values.ContainsKey("ToWarehouse") ? Values["ToWarehouse"] : null);
                }
                Company.Insert(db, table.Lines, row);
            }
            lines.SetCurrentLine(current);
        }

        /// <summary>What the host does after storing a new object: stock rows, stock, base lines, batches.</summary>
        private void AfterAdding(NpgsqlConnection db, DiTable table, object key)
        {
            if (ObjectType == BoObjectTypes.oItems)
            {
                // Every new item gets a zero stock row in every warehouse. The host does this only
                // when its setting to add all warehouses to new items is on.
                Company.Execute(db, "INSERT INTO \"OITW\" (\"ItemCode\", \"WhsCode\", \"OnHand\", \"IsCommited\", \"OnOrder\") SELECT @p0, \"WhsCode\", 0, 0, 0 FROM \"OWHS\"", key);
                // A new item has a price in every price list; those it was not given are 0.
                Company.Execute(db, "INSERT INTO \"ITM1\" (\"ItemCode\", \"PriceList\", \"Price\") SELECT @p0, \"ListNum\", 0 FROM \"OPLN\" p " +
                    "WHERE NOT EXISTS (SELECT 1 FROM \"ITM1\" i WHERE i.\"ItemCode\" = @p0 AND i.\"PriceList\" = p.\"ListNum\")", key);
                return;
            }
            if (ObjectType == BoObjectTypes.oWarehouses)
            {
                Company.Execute(db, "INSERT INTO \"OITW\" (\"ItemCode\", \"WhsCode\", \"OnHand\", \"IsCommited\", \"OnOrder\") SELECT \"ItemCode\", @p0, 0, 0, 0 FROM \"OITM\"", key);
                return;
            }
            var lines = LinesOf(this);
            if (lines == null || table.Header == "OWOR" || table.Header == "OITT" || table.Header == "OCRD")
            {
                return;
            }
            var entry = Convert.ToInt32(key, CultureInfo.InvariantCulture);
            AddressesAndTotal(db, table, entry);
            var current = lines.CurrentIndex;
            var rows = Company.Rows(db, "SELECT * FROM \"" + table.Lines + "\" WHERE \"DocEntry\" = @p0 ORDER BY \"LineNum\"", entry);
            var stock = Reserve ? 0 : table.Stock;
            var committed = Reserve ? "IsCommited" : table.OpenQuantityColumn;
            for (int i = 0; i < rows.Count && i < lines.Count; i++)
            {
                lines.SetCurrentLine(i);
                var row = rows[i];
                var item = Convert.ToString(row["ItemCode"], CultureInfo.InvariantCulture);
                var quantity = Number(row, "Quantity") * (Number(row, "NumPerMsr") > 0 ? Number(row, "NumPerMsr") : 1);
                var warehouse = Text(row, "WhsCode");
                var line = Convert.ToInt32(row["LineNum"], CultureInfo.InvariantCulture);
                if (table.Transfer)
                {
                    var from = Text(row, "FromWhsCod");
                    Company.AddStock(db, item, from, "OnHand", -quantity);
                    Company.AddStock(db, item, warehouse, "OnHand", quantity);
                    MoveBatchesAndSerials(db, lines, item, from, -1, entry, line, 1);
                    MoveBatchesAndSerials(db, lines, item, warehouse, 1, entry, line, 1);
                }
                else if (stock != 0)
                {
                    Company.AddStock(db, item, warehouse, "OnHand", stock * quantity);
                    MoveBatchesAndSerials(db, lines, item, warehouse, stock, entry, line, 1);
                }
                else if (committed == "IsCommited" || ObjectType == BoObjectTypes.oInventoryTransferRequest)
                {
                    MoveBatchesAndSerials(db, lines, item, warehouse, 0, entry, line, 2);
                }
                if (committed != null && Text(row, "LineStatus") == "O")
                {
                    Company.AddStock(db, item, warehouse, committed, Number(row, "OpenQty"));
                }
                if (Number(row, "BaseEntry") > 0)
                {
                    Company.CloseBaseLine(db, (int)Number(row, "BaseType"), (int)Number(row, "BaseEntry"), (int)Number(row, "BaseLine"), quantity, ObjectCode, entry);
                }
            }
            lines.SetCurrentLine(current);
        }

        /// <summary>
        /// What the host fills in on a new sales or purchase document (those with an address table, the
        /// lines' table name and 2): the base document's partner where it names none, the partner's name, payment terms and default ship-to and bill-to
        /// addresses where the document names none, the lines' prices (a based line without one: its base line's), units (one per unit; an item without
        /// unit-of-measure group in its manual unit), totals, ship-to (with its address text) and
        /// shipping type (-1: the document's), the document total (the lines with
        /// their tax, less the document's discount) and the address row with both addresses.
        /// </summary>
        private void AddressesAndTotal(NpgsqlConnection db, DiTable table, int entry)
        {
            var addresses = table.Lines + "2";
            if (!(Company.Scalar(db, "SELECT to_regclass(@p0)::text", "\"" + addresses + "\"") is string))
            {
                return;
            }
            string header = "\"" + table.Header + "\"", lines = "\"" + table.Lines + "\"";
            // A document whose lines copy another document's takes that document's partner where it names none.
            var based = Company.Rows(db, "SELECT \"BaseType\", \"BaseEntry\" FROM " + lines + " WHERE \"DocEntry\" = @p0 AND \"BaseEntry\" > 0 ORDER BY \"LineNum\" LIMIT 1", entry);
            var baseTable = based.Count > 0 ? DiTables.ForObjectCode((int)Number(based[0], "BaseType")) : null;
            if (baseTable != null && baseTable.Lines != null)
            {
                Company.Execute(db, "UPDATE " + header + " SET \"CardCode\" = (SELECT b.\"CardCode\" FROM \"" + baseTable.Header + "\" b WHERE b.\"DocEntry\" = @p1) " +
                    "WHERE \"DocEntry\" = @p0 AND COALESCE(\"CardCode\", '') = ''", entry, (int)Number(based[0], "BaseEntry"));
                // A line based on a line of that document with no price of its own takes the base line's price.
                Company.Execute(db, "UPDATE " + lines + " l SET \"Price\" = b.\"Price\" FROM \"" + baseTable.Lines + "\" b WHERE l.\"DocEntry\" = @p0 AND l.\"BaseType\" = @p1 " +
                    "AND b.\"DocEntry\" = l.\"BaseEntry\" AND b.\"LineNum\" = l.\"BaseLine\" AND l.\"Price\" IS NULL AND l.\"PriceBefDi\" IS NULL", entry, (int)Number(based[0], "BaseType"));
            }
            Func<string, string> address = kind => "(SELECT CONCAT_WS(CHR(13), NULLIF(TRIM(CONCAT_WS(' ', a.\"Street\", a.\"StreetNo\")), ''), " +
                "NULLIF(TRIM(CONCAT_WS(' ', a.\"ZipCode\", a.\"City\")), ''), a.\"Country\") FROM \"CRD1\" a WHERE a.\"CardCode\" = d.\"CardCode\" " +
                "AND a.\"Address\" = d.\"" + (kind == "S" ? "ShipToCode" : "PayToCode") + "\" AND a.\"AdresType\" = '" + kind + "')";
            Company.Execute(db, "UPDATE " + header + " d SET \"CardName\" = COALESCE(d.\"CardName\", p.\"CardName\"), " +
                "\"ShipToCode\" = COALESCE(d.\"ShipToCode\", p.\"ShipToDef\"), \"PayToCode\" = COALESCE(d.\"PayToCode\", p.\"BillToDef\"), " +
                "\"GroupNum\" = COALESCE(d.\"GroupNum\", p.\"GroupNum\") " +
                "FROM \"OCRD\" p WHERE p.\"CardCode\" = d.\"CardCode\" AND d.\"DocEntry\" = @p0", entry);
            Company.Execute(db, "UPDATE " + header + " d SET \"Address2\" = COALESCE(d.\"Address2\", " + address("S") + "), " +
                "\"Address\" = COALESCE(d.\"Address\", " + address("B") + ") WHERE d.\"DocEntry\" = @p0", entry);
            Company.Execute(db, "UPDATE " + lines + " l SET \"Price\" = COALESCE(l.\"Price\", l.\"PriceBefDi\" * (1 - COALESCE(l.\"DiscPrcnt\", 0) / 100), 0), " +
                "\"PriceBefDi\" = COALESCE(l.\"PriceBefDi\", l.\"Price\", 0), \"ShipToCode\" = COALESCE(l.\"ShipToCode\", d.\"ShipToCode\"), " +
                "\"ShipToDesc\" = COALESCE(l.\"ShipToDesc\", CASE WHEN COALESCE(l.\"ShipToCode\", d.\"ShipToCode\") = d.\"ShipToCode\" THEN d.\"Address2\" END), " +
                "\"NumPerMsr\" = COALESCE(l.\"NumPerMsr\", 1), \"TrnsCode\" = COALESCE(l.\"TrnsCode\", -1), \"UomEntry\" = COALESCE(l.\"UomEntry\", CASE WHEN COALESCE(i.\"UgpEntry\", -1) = -1 THEN -1 END) " +
                "FROM " + header + " d, \"OITM\" i WHERE d.\"DocEntry\" = l.\"DocEntry\" AND i.\"ItemCode\" = l.\"ItemCode\" AND l.\"DocEntry\" = @p0", entry);
            Company.Execute(db, "UPDATE " + lines + " SET \"LineTotal\" = COALESCE(\"LineTotal\", \"Quantity\" * \"Price\") WHERE \"DocEntry\" = @p0", entry);
            // The tax in the document total is only a LineVat already stored on the line, and
            // nothing here computes it. The host works out each line's tax from the line's tax
            // code.
            Company.Execute(db, "UPDATE " + header + " SET \"DocTotal\" = COALESCE(\"DocTotal\", (SELECT COALESCE(SUM(\"LineTotal\" + COALESCE(\"LineVat\", 0)), 0) " +
                "FROM " + lines + " WHERE \"DocEntry\" = @p0) - COALESCE(\"DiscSum\", 0)) WHERE \"DocEntry\" = @p0", entry);
            var columns = new List<string>();
            var values = new List<string>();
            foreach (var kind in new[] { "B", "S" })
            {
                foreach (var column in new[] { "Street", "StreetNo", "City", "ZipCode", "Country", "GlbLocNum" })
                {
                    columns.Add("\"" + column + kind + "\"");
                    values.Add(kind.ToLowerInvariant() + ".\"" + (column == "GlbLocNum" ? "GlblLocNum" : column) + "\"");
                }
            }
            Company.Execute(db, "INSERT INTO \"" + addresses + "\" (\"DocEntry\", " + string.Join(", ", columns) + ") SELECT d.\"DocEntry\", " + string.Join(", ", values) +
                " FROM " + header + " d LEFT JOIN \"CRD1\" b ON b.\"CardCode\" = d.\"CardCode\" AND b.\"Address\" = d.\"PayToCode\" AND b.\"AdresType\" = 'B' " +
                "LEFT JOIN \"CRD1\" s ON s.\"CardCode\" = d.\"CardCode\" AND s.\"Address\" = d.\"ShipToCode\" AND s.\"AdresType\" = 'S' WHERE d.\"DocEntry\" = @p0", entry);
        }

        private static double Number(Dictionary<string, object> row, string column)
        {
            object value;
            return row.TryGetValue(column, out value) ? Convert.ToDouble(value, CultureInfo.InvariantCulture) : 0;
        }

        private static string Text(Dictionary<string, object> row, string column)
        {
            object value;
            return row.TryGetValue(column, out value) ? Convert.ToString(value, CultureInfo.InvariantCulture) : string.Empty;
        }

        /// <summary>
        /// Moves the batches and serial numbers of the current line into (direction 1) or out of (-1) the
        /// warehouse, or allocates them (stock effect 2, direction 0), and logs them in OITL/ITL1.
        /// </summary>
        private void MoveBatchesAndSerials(NpgsqlConnection db, DiLines lines, string item, string warehouse, int direction, int entry, int line, int stockEffect)
        {
            var batches = PropertyLines(lines, "BatchNumbers");
            var serials = PropertyLines(lines, "SerialNumbers");
            var moves = new List<KeyValuePair<int, double>>();
            if (batches != null)
            {
                for (int i = 0; i < batches.Count; i++)
                {
                    batches.SetCurrentLine(i);
                    var number = Convert.ToString(batches.Values.ContainsKey("BatchNumber") ? batches.Values["BatchNumber"] : null, CultureInfo.InvariantCulture);
                    if (string.IsNullOrEmpty(number))
                    {
                        continue;
                    }
                    var quantity = Convert.ToDouble(batches.Values.ContainsKey("Quantity") ? batches.Values["Quantity"] : 0, CultureInfo.InvariantCulture);
                    var system = Company.Lot(db, "OBTN", "OBTQ", item, number, warehouse, direction * quantity, direction > 0, batches.Values);
                    moves.Add(new KeyValuePair<int, double>(system, quantity));
                }
                batches.SetCurrentLine(0);
            }
            if (serials != null)
            {
                for (int i = 0; i < serials.Count; i++)
                {
                    serials.SetCurrentLine(i);
                    var number = Convert.ToString(serials.Values.ContainsKey("InternalSerialNumber") ? serials.Values["InternalSerialNumber"] : null, CultureInfo.InvariantCulture);
                    if (string.IsNullOrEmpty(number))
                    {
                        continue;
                    }
                    var system = Company.Lot(db, "OSRN", "OSRQ", item, number, warehouse, direction, direction > 0, serials.Values);
                    moves.Add(new KeyValuePair<int, double>(system, 1));
                }
                serials.SetCurrentLine(0);
            }
            if (moves.Count == 0)
            {
                return;
            }
            var log = Company.NextKey(db, "OITL", "LogEntry");
            double total = 0;
            foreach (var move in moves)
            {
                total += move.Value;
            }
            Company.Insert(db, "OITL", new Dictionary<string, object>
            {
                { "LogEntry", log }, { "ItemCode", item }, { "DocEntry", entry }, { "DocLine", line }, { "DocType", (int)ObjectType },
                { "ApplyEntry", entry }, { "ApplyLine", line }, { "ApplyType", ObjectCode }, { "StockEff", stockEffect },
                { "LocCode", warehouse }, { "DocQty", direction * total }, { "DefinedQty", direction * total }, { "CreateDate", DateTime.Today },
                { "CardCode", Values.ContainsKey("CardCode") ? Values["CardCode"] : null },
            });
            foreach (var move in moves)
            {
                Company.Execute(db, "INSERT INTO \"ITL1\" (\"LogEntry\", \"ItemCode\", \"SysNumber\", \"Quantity\", \"AllocQty\") VALUES (@p0, @p1, @p2, @p3, @p4) " +
                    "ON CONFLICT (\"LogEntry\", \"ItemCode\", \"SysNumber\") DO UPDATE SET \"Quantity\" = \"ITL1\".\"Quantity\" + EXCLUDED.\"Quantity\", \"AllocQty\" = \"ITL1\".\"AllocQty\" + EXCLUDED.\"AllocQty\"",
                    log, item, move.Key, (decimal)(direction * move.Value), (decimal)(stockEffect == 2 ? move.Value : 0));
            }
        }

        private static DiLines PropertyLines(DiLines lines, string name)
        {
            object value;
            return lines.Values.TryGetValue(name, out value) ? value as DiLines : null;
        }

        internal virtual int DbUpdate()
        {
            var table = DbTable;
            var key = CurrentKey();
            return Company.DatabaseCall(db =>
            {
                var old = Company.Rows(db, "SELECT * FROM \"" + table.Header + "\" WHERE " + KeyWhere(), key);
                if (old.Count == 0)
                {
                    throw new DiException(-2028, "No matching records found.");
                }
                var entry = table.Lines != null ? key[0] : null;
                if (table.OpenQuantityColumn != null)
                {
                    Company.AddOpenQuantities(db, table, entry, -1);
                }
                var header = Row(this, table, false);
                header["UpdateDate"] = DateTime.Today;
                Company.Update(db, table.Header, header, KeyColumns);
                if (entry != null && Values.ContainsKey(table.LinesProperty))
                {
                    Company.Execute(db, "DELETE FROM \"" + table.Lines + "\" WHERE \"" + table.LineParent + "\" = @p0", entry);
                    InsertLines(db, table, entry);
                }
                if (entry != null && header.ContainsKey("DocStatus") && Convert.ToString(DiTables.ToDb(header["DocStatus"], "character varying"), CultureInfo.InvariantCulture) == "C")
                {
                    Company.Execute(db, "UPDATE \"" + table.Lines + "\" SET \"LineStatus\" = 'C' WHERE \"DocEntry\" = @p0", entry);
                }
                if (table.OpenQuantityColumn != null)
                {
                    Company.AddOpenQuantities(db, table, entry, 1);
                }
                object value;
                var cancelling = header.TryGetValue("CANCELED", out value) && Text(old[0], "CANCELED") != "Y"
                    && Convert.ToString(DiTables.ToDb(value, "character varying"), CultureInfo.InvariantCulture) == "Y";
                var closing = header.TryGetValue("DocStatus", out value) && Text(old[0], "DocStatus") != "C"
                    && Convert.ToString(DiTables.ToDb(value, "character varying"), CultureInfo.InvariantCulture) == "C";
                if (cancelling && table.Stock != 0)
                {
                    Company.ReverseStock(db, table, ObjectType, Convert.ToInt32(entry, CultureInfo.InvariantCulture));
                }
                Company.Notify(db, ObjectType, cancelling ? "C" : closing ? "L" : "U", KeyColumns, key);
                return 0;
            });
        }

        /// <summary>
        /// Deletes the header, its lines and, for an item, its stock rows, for any object type,
        /// with no check for rows that refer to them. The host refuses to remove a posted sales or
        /// purchase document, or an item that has transactions.
        /// </summary>
        internal virtual int DbRemove()
        {
            var table = DbTable;
            var key = CurrentKey();
            return Company.DatabaseCall(db =>
            {
                Company.Notify(db, ObjectType, "D", KeyColumns, key);
                if (table.Lines != null)
                {
                    Company.Execute(db, "DELETE FROM \"" + table.Lines + "\" WHERE \"" + table.LineParent + "\" = @p0", key[0]);
                }
                if (Company.Execute(db, "DELETE FROM \"" + table.Header + "\" WHERE " + KeyWhere(), key) == 0)
                {
                    throw new DiException(-2028, "No matching records found.");
                }
                if (ObjectType == BoObjectTypes.oItems)
                {
                    Company.Execute(db, "DELETE FROM \"OITW\" WHERE \"ItemCode\" = @p0", key[0]);
                }
                return 0;
            });
        }

        internal virtual bool DbExists()
        {
            var key = CurrentKey();
            return Company.InDatabase(db => Company.Scalar(db, "SELECT 1 FROM \"" + DbTable.Header + "\" WHERE " + KeyWhere(), key) != null, false);
        }

        internal virtual bool DbLoad(object[] key)
        {
            var table = DbTable;
            var fresh = (DiBusinessObject)Activator.CreateInstance(GetType());
            fresh.Company = Company;
            fresh.ObjectType = ObjectType;
            var found = Company.InDatabase(db =>
            {
                var rows = Company.Rows(db, "SELECT * FROM \"" + table.Header + "\" WHERE " + KeyWhere(), key);
                if (rows.Count == 0)
                {
                    return false;
                }
                LoadRow(fresh, rows[0], table, false);
                var lines = LinesOf(fresh);
                if (lines != null)
                {
                    var lineRows = Company.Rows(db, "SELECT * FROM \"" + table.Lines + "\" WHERE \"" + table.LineParent + "\" = @p0 ORDER BY \"" + table.LineNumber + "\"", key[0]);
                    for (int i = 0; i < lineRows.Count; i++)
                    {
                        if (i > 0)
                        {
                            lines.Add();
                        }
                        LoadRow(lines, lineRows[i], table, true);
                    }
                    lines.SetCurrentLine(0);
                }
                return true;
            }, false);
            if (!found)
            {
                Company.SetError(-2028, "No matching records found.");
                return false;
            }
            CopyFrom(fresh);
            Company.SetError(0, string.Empty);
            return true;
        }

        /// <summary>Sets the properties of an object (or of a collection's current line) from a row.</summary>
        private static void LoadRow(DiObject target, Dictionary<string, object> row, DiTable table, bool line)
        {
            var columns = line ? table.LineColumns : table.HeaderColumns;
            var properties = new Dictionary<string, string>();
            foreach (var pair in columns)
            {
                properties[pair.Value] = pair.Key;
            }
            foreach (var pair in row)
            {
                if (pair.Key.StartsWith("U_", StringComparison.Ordinal))
                {
                    var userFields = target.GetType().GetProperty("UserFields");
                    if (userFields != null)
                    {
                        var value = pair.Value is decimal ? Convert.ToDouble(pair.Value, CultureInfo.InvariantCulture) : pair.Value;
                        ((UserFields)userFields.GetValue(target, null)).Fields.Item(pair.Key).Value = value;
                    }
                    continue;
                }
                string name;
                var mapped = properties.TryGetValue(pair.Key, out name);
                name = mapped ? name : pair.Key;
                var property = target.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
                if (property != null && property.GetIndexParameters().Length == 0 && !typeof(DiObject).IsAssignableFrom(property.PropertyType) && !property.PropertyType.IsInterface)
                {
                    target.Values[name] = DiTables.FromDb(pair.Value, property.PropertyType);
                }
                else if (mapped)
                {
                    target.Values[name] = pair.Value;
                }
            }
        }
    }

    public partial class Company
    {
        /// <summary>Adds to a stock column of the item in a warehouse (OITW) and in total (OITM), for inventory items.</summary>
        internal void AddStock(NpgsqlConnection db, string item, string warehouse, string column, double quantity)
        {
            if (quantity == 0 || Convert.ToString(Scalar(db, "SELECT \"InvntItem\" FROM \"OITM\" WHERE \"ItemCode\" = @p0", item), CultureInfo.InvariantCulture) == "N")
            {
                return;
            }
            if (string.IsNullOrEmpty(warehouse))
            {
                throw new DiException(-10, "No warehouse given for item '" + item + "'.");
            }
            if (Scalar(db, "SELECT 1 FROM \"OWHS\" WHERE \"WhsCode\" = @p0", warehouse) == null)
            {
                throw new DiException(-10, "Warehouse '" + warehouse + "' does not exist.");
            }
            var delta = (decimal)quantity;
            if (Execute(db, "UPDATE \"OITW\" SET \"" + column + "\" = COALESCE(\"" + column + "\", 0) + @p2 WHERE \"ItemCode\" = @p0 AND \"WhsCode\" = @p1", item, warehouse, delta) == 0)
            {
                Execute(db, "INSERT INTO \"OITW\" (\"ItemCode\", \"WhsCode\", \"OnHand\", \"IsCommited\", \"OnOrder\") VALUES (@p0, @p1, 0, 0, 0)", item, warehouse);
                Execute(db, "UPDATE \"OITW\" SET \"" + column + "\" = @p2 WHERE \"ItemCode\" = @p0 AND \"WhsCode\" = @p1", item, warehouse, delta);
            }
            Execute(db, "UPDATE \"OITM\" SET \"" + column + "\" = COALESCE(\"" + column + "\", 0) + @p1 WHERE \"ItemCode\" = @p0", item, delta);
        }

        /// <summary>Adds (sign 1) or takes back (-1) the open quantities of a document's open lines to its stock column.</summary>
        internal void AddOpenQuantities(NpgsqlConnection db, DiTable table, object entry, int sign)
        {
            foreach (var row in Rows(db, "SELECT \"ItemCode\", \"WhsCode\", \"OpenQty\" FROM \"" + table.Lines + "\" WHERE \"DocEntry\" = @p0 AND \"LineStatus\" = 'O'", entry))
            {
                object open;
                AddStock(db, (string)row["ItemCode"], row.ContainsKey("WhsCode") ? (string)row["WhsCode"] : null, table.OpenQuantityColumn,
                    sign * (row.TryGetValue("OpenQty", out open) ? Convert.ToDouble(open, CultureInfo.InvariantCulture) : 0));
            }
        }

        /// <summary>
        /// A line based on another document's line takes its quantity from the base line's open quantity;
        /// a base line with nothing open is closed, and so is a base document with no open line. Lines of
        /// production orders count what was issued (goods issues) or completed (goods receipts). A delivery
        /// takes a reserve invoice's line out of its committed stock, closing its inventory status when all is delivered.
        /// </summary>
        internal void CloseBaseLine(NpgsqlConnection db, int baseType, int baseEntry, int baseLine, double quantity, string targetType, int targetEntry)
        {
            if (baseType == (int)BoObjectTypes.oProductionOrders)
            {
                if (targetType == ((int)BoObjectTypes.oInventoryGenExit).ToString(CultureInfo.InvariantCulture))
                {
                    Execute(db, "UPDATE \"WOR1\" SET \"IssuedQty\" = COALESCE(\"IssuedQty\", 0) + @p2 WHERE \"DocEntry\" = @p0 AND \"LineNum\" = @p1", baseEntry, baseLine, (decimal)quantity);
                }
                else
                {
                    Execute(db, "UPDATE \"OWOR\" SET \"CmpltQty\" = COALESCE(\"CmpltQty\", 0) + @p1 WHERE \"DocEntry\" = @p0", baseEntry, (decimal)quantity);
                }
                return;
            }
            var table = DiTables.ForObjectCode(baseType);
            if (table == null || table.Lines == null)
            {
                return;
            }
            var rows = Rows(db, "SELECT * FROM \"" + table.Lines + "\" WHERE \"DocEntry\" = @p0 AND \"LineNum\" = @p1", baseEntry, baseLine);
            if (rows.Count == 0)
            {
                throw new DiException(-10, "The base document line " + baseEntry.ToString(CultureInfo.InvariantCulture) + "/" + baseLine.ToString(CultureInfo.InvariantCulture) + " does not exist.");
            }
            var row = rows[0];
            object value;
            var open = row.TryGetValue("OpenQty", out value) ? Convert.ToDouble(value, CultureInfo.InvariantCulture) : 0;
            if (!row.TryGetValue("LineStatus", out value) || (string)value != "O")
            {
                throw new DiException(-10, "The base document line " + baseEntry.ToString(CultureInfo.InvariantCulture) + "/" + baseLine.ToString(CultureInfo.InvariantCulture) + " is closed.");
            }
            var left = Math.Max(0, open - quantity);
            var reserve = baseType == (int)BoObjectTypes.oInvoices && targetType == ((int)BoObjectTypes.oDeliveryNotes).ToString(CultureInfo.InvariantCulture)
                && Convert.ToString(Scalar(db, "SELECT \"isIns\" FROM \"OINV\" WHERE \"DocEntry\" = @p0", baseEntry), CultureInfo.InvariantCulture) == "Y";
            Execute(db, "UPDATE \"" + table.Lines + "\" SET \"OpenQty\" = @p2, \"LineStatus\" = @p3, \"TargetType\" = @p4, \"TrgetEntry\" = @p5 WHERE \"DocEntry\" = @p0 AND \"LineNum\" = @p1",
                baseEntry, baseLine, (decimal)left, left <= 0 ? "C" : "O", int.Parse(targetType, CultureInfo.InvariantCulture), targetEntry);
            if (table.OpenQuantityColumn != null || reserve)
            {
                AddStock(db, (string)row["ItemCode"], row.ContainsKey("WhsCode") ? (string)row["WhsCode"] : null, reserve ? "IsCommited" : table.OpenQuantityColumn, -(open - left));
            }
            if (reserve && left <= 0)
            {
                Execute(db, "UPDATE \"INV1\" SET \"InvntSttus\" = 'C' WHERE \"DocEntry\" = @p0 AND \"LineNum\" = @p1", baseEntry, baseLine);
                Execute(db, "UPDATE \"OINV\" SET \"InvntSttus\" = 'C' WHERE \"DocEntry\" = @p0 AND NOT EXISTS (SELECT 1 FROM \"INV1\" WHERE \"DocEntry\" = @p0 AND \"InvntSttus\" = 'O')", baseEntry);
            }
            if (Scalar(db, "SELECT 1 FROM \"" + table.Lines + "\" WHERE \"DocEntry\" = @p0 AND \"LineStatus\" = 'O'", baseEntry) == null)
            {
                Execute(db, "UPDATE \"" + table.Header + "\" SET \"DocStatus\" = 'C' WHERE \"DocEntry\" = @p0", baseEntry);
            }
        }

        /// <summary>A cancelled document gives back the stock it moved (lines, batches and serial numbers).</summary>
        internal void ReverseStock(NpgsqlConnection db, DiTable table, BoObjectTypes type, int entry)
        {
            foreach (var row in Rows(db, "SELECT * FROM \"" + table.Lines + "\" WHERE \"DocEntry\" = @p0", entry))
            {
                object value;
                var quantity = row.TryGetValue("Quantity", out value) ? Convert.ToDouble(value, CultureInfo.InvariantCulture) : 0;
                AddStock(db, (string)row["ItemCode"], row.ContainsKey("WhsCode") ? (string)row["WhsCode"] : null, "OnHand", -table.Stock * quantity);
            }
            foreach (var row in Rows(db, "SELECT o.\"LocCode\", l.\"ItemCode\", l.\"SysNumber\", l.\"Quantity\" FROM \"OITL\" o JOIN \"ITL1\" l ON l.\"LogEntry\" = o.\"LogEntry\" WHERE o.\"DocEntry\" = @p0 AND o.\"DocType\" = @p1 AND o.\"StockEff\" = 1", entry, (int)type))
            {
                var quantity = -(decimal)row["Quantity"];
                Execute(db, "UPDATE \"OBTQ\" SET \"Quantity\" = \"Quantity\" + @p3 WHERE \"ItemCode\" = @p0 AND \"SysNumber\" = @p1 AND \"WhsCode\" = @p2", row["ItemCode"], row["SysNumber"], row["LocCode"], quantity);
                Execute(db, "UPDATE \"OSRQ\" SET \"Quantity\" = \"Quantity\" + @p3 WHERE \"ItemCode\" = @p0 AND \"SysNumber\" = @p1 AND \"WhsCode\" = @p2", row["ItemCode"], row["SysNumber"], row["LocCode"], quantity);
            }
        }

        /// <summary>
        /// A batch (OBTN/OBTQ) or serial number (OSRN/OSRQ) of an item: created when goods come in, its
        /// quantity in the warehouse changed by the quantity; returns its system number.
        /// </summary>
        internal int Lot(NpgsqlConnection db, string numbers, string quantities, string item, string number, string warehouse, double quantity, bool create, Dictionary<string, object> details)
        {
            var system = Scalar(db, "SELECT \"SysNumber\" FROM \"" + numbers + "\" WHERE \"ItemCode\" = @p0 AND \"DistNumber\" = @p1", item, number);
            if (system == null)
            {
                if (!create)
                {
                    throw new DiException(-10, (numbers == "OBTN" ? "Batch" : "Serial number") + " '" + number + "' of item '" + item + "' does not exist.");
                }
                system = NextKey(db, numbers, "SysNumber", "\"ItemCode\" = @p0", item);
                object value;
                Insert(db, numbers, new Dictionary<string, object>
                {
                    { "AbsEntry", NextKey(db, numbers, "AbsEntry") }, { "ItemCode", item }, { "SysNumber", system }, { "DistNumber", number },
                    { "MnfSerial", details.TryGetValue("ManufacturerSerialNumber", out value) ? value : null },
                    { "LotNumber", details.TryGetValue("InternalSerialNumber", out value) && numbers == "OBTN" ? value : null },
                    { "ExpDate", details.TryGetValue("ExpiryDate", out value) ? value : null },
                    { "MnfDate", details.TryGetValue("ManufacturingDate", out value) || details.TryGetValue("ManufactureDate", out value) ? value : null },
                    { "InDate", details.TryGetValue("AddmisionDate", out value) || details.TryGetValue("ReceptionDate", out value) ? value : DateTime.Today },
                    { "Location", details.TryGetValue("Location", out value) ? value : null },
                    { "Notes", details.TryGetValue("Notes", out value) ? value : null },
                    { "CreateDate", DateTime.Today },
                });
            }
            if (quantity != 0)
            {
                if (Execute(db, "UPDATE \"" + quantities + "\" SET \"Quantity\" = \"Quantity\" + @p3 WHERE \"ItemCode\" = @p0 AND \"SysNumber\" = @p1 AND \"WhsCode\" = @p2", item, system, warehouse, (decimal)quantity) == 0)
                {
                    if (quantity < 0)
                    {
                        throw new DiException(-10, "'" + number + "' of item '" + item + "' is not in warehouse '" + warehouse + "'.");
                    }
                    Insert(db, quantities, new Dictionary<string, object>
                    {
                        { "AbsEntry", NextKey(db, quantities, "AbsEntry") }, { "ItemCode", item }, { "SysNumber", system }, { "WhsCode", warehouse }, { "Quantity", quantity }, { "CommitQty", 0 },
                    });
                }
            }
            return Convert.ToInt32(system, CultureInfo.InvariantCulture);
        }
    }
}
