// Stand-in for the ERP host's DI API: business objects on the company database. Each kind of object the
// jobs use has its table (and lines table) of the ERP, with the DI API's property names mapped to the
// table's columns where they differ; Add, Update, GetByKey, Remove, Close and Cancel read and write those
// tables, number documents, keep stock (OITW/OITM OnHand, IsCommited, OnOrder; batches OBTN/OBTQ,
// serial numbers OSRN/OSRQ, the inventory log OITL/ITL1), close base document lines, and call the
// ERP's transaction notification, all in one transaction.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Npgsql;

namespace SAPbobsCOM
{
    /// <summary>An error the host reports for a business object call (code and text for GetLastError).</summary>
    internal class DiException : Exception
    {
        internal DiException(int code, string message)
            : base(message)
        {
            Code = code;
        }

        internal int Code { get; }
    }

    /// <summary>Where a kind of business object is stored, and what its documents do to stock.</summary>
    internal class DiTable
    {
        internal string Header;
        internal string Lines;
        internal string LinesProperty = "Lines";

        /// <summary>The lines' columns holding the key of their object and the line's number.</summary>
        internal string LineParent = "DocEntry";
        internal string LineNumber = "LineNum";
        internal Dictionary<string, string> HeaderColumns = new Dictionary<string, string>();
        internal Dictionary<string, string> LineColumns = new Dictionary<string, string>();

        /// <summary>+1 for goods in, -1 for goods out, 0 when the document moves no stock.</summary>
        internal int Stock;

        /// <summary>Open quantities are committed (sales orders) or on order (purchase orders).</summary>
        internal string OpenQuantityColumn;

        /// <summary>A transfer: out of the line's FromWhsCod (or the header's Filler), into its WhsCode.</summary>
        internal bool Transfer;

        internal string Column(string property, bool line)
        {
            string column;
            return (line ? LineColumns : HeaderColumns).TryGetValue(property, out column) ? column : property;
        }
    }

    internal static class DiTables
    {
        private static readonly Dictionary<BoObjectTypes, DiTable> s_tables = new Dictionary<BoObjectTypes, DiTable>();

        /// <summary>The enumerations whose values the tables keep as the host's letters.</summary>
        private static readonly Dictionary<Type, string[]> s_codes = new Dictionary<Type, string[]>
        {
            { typeof(BoYesNoEnum), new[] { "N", "Y" } },
            { typeof(BoStatus), new[] { "O", "C", "C", "C" } },
            { typeof(BoDocumentStatus), new[] { "O", "C" } },
            { typeof(BoCardTypes), new[] { "C", "S", "L" } },
            { typeof(BoProductionOrderStatusEnum), new[] { "P", "R", "L", "C" } },
            { typeof(BoProductionOrderTypeEnum), new[] { "S", "P", "D" } },
            { typeof(BoProductionOrderOriginEnum), new[] { "M", "R", "S" } },
            { typeof(BoItemTreeTypes), new[] { "N", "A", "S", "P", "T", "I" } },
            { typeof(BoIssueMethod), new[] { "B", "M" } },
            { typeof(BoManageMethod), new[] { "A", "R" } },
            { typeof(BoAddressType), new[] { "S", "B" } },
        };

        static DiTables()
        {
            var header = Map(
                "FederalTaxID=LicTradNum", "PickRemark=PickRmrk", "DocCurrency=DocCur", "DocumentStatus=DocStatus",
                "DocumentsOwner=OwnerCode", "ContactPersonCode=CntctCode", "LanguageCode=LangCode",
                "PaymentGroupCode=GroupNum", "PartialSupply=PartSupply", "ReserveInvoice=isIns",
                "AttachmentEntry=AtcEntry", "BPL_IDAssignedToInvoice=BPLId", "TrackingNumber=TrackNo",
                "TransportationCode=TrnspCode", "SalesPersonCode=SlpCode", "Cancelled=CANCELED",
                "FromWarehouse=Filler", "ToWarehouse=ToWhsCode");
            var lines = Map(
                "VisualOrder=VisOrder", "ItemDescription=Dscription", "InventoryQuantity=InvQty",
                "RemainingOpenQuantity=OpenQty", "UnitPrice=PriceBefDi", "DiscountPercent=DiscPrcnt",
                "WarehouseCode=WhsCode", "FromWarehouseCode=FromWhsCod", "AccountCode=AcctCode",
                "CostingCode=OcrCode", "ProjectCode=Project", "FreeText=FreeTxt", "MeasureUnit=unitMsr",
                "UnitsOfMeasurment=NumPerMsr", "UoMEntry=UomEntry", "SupplierCatNum=SubCatNum",
                "ShippingMethod=TrnsCode");
            Document(BoObjectTypes.oOrders, "ORDR", "RDR1", header, lines, 0, "IsCommited");
            Document(BoObjectTypes.oDeliveryNotes, "ODLN", "DLN1", header, lines, -1, null);
            Document(BoObjectTypes.oInvoices, "OINV", "INV1", header, lines, -1, null);
            Document(BoObjectTypes.oCreditNotes, "ORIN", "RIN1", header, lines, 1, null);
            Document(BoObjectTypes.oReturns, "ORDN", "RDN1", header, lines, 1, null);
            Document(BoObjectTypes.oQuotations, "OQUT", "QUT1", header, lines, 0, null);
            Document(BoObjectTypes.oPurchaseOrders, "OPOR", "POR1", header, lines, 0, "OnOrder");
            Document(BoObjectTypes.oPurchaseDeliveryNotes, "OPDN", "PDN1", header, lines, 1, null);
            Document(BoObjectTypes.oPurchaseInvoices, "OPCH", "PCH1", header, lines, 1, null);
            Document(BoObjectTypes.oPurchaseCreditNotes, "ORPC", "RPC1", header, lines, -1, null);
            Document(BoObjectTypes.oPurchaseReturns, "ORPD", "RPD1", header, lines, -1, null);
            Document(BoObjectTypes.oInventoryGenEntry, "OIGN", "IGN1", header, lines, 1, null);
            Document(BoObjectTypes.oInventoryGenExit, "OIGE", "IGE1", header, lines, -1, null);
            Document(BoObjectTypes.oDrafts, "ODRF", "DRF1", header, lines, 0, null);
            Document(BoObjectTypes.oStockTransfer, "OWTR", "WTR1", header, lines, 0, null).Transfer = true;
            Document(BoObjectTypes.oInventoryTransferRequest, "OWTQ", "WTQ1", header, lines, 0, null);
            s_tables[BoObjectTypes.oItems] = new DiTable
            {
                Header = "OITM",
                Lines = "ITM1",
                LinesProperty = "PriceList",
                LineParent = "ItemCode",
                LineNumber = "PriceList",
                HeaderColumns = Map("ForeignName=FrgnName", "ItemsGroupCode=ItmsGrpCod", "InventoryItem=InvntItem",
                    "SalesItem=SellItem", "PurchaseItem=PrchseItem", "Valid=validFor", "Frozen=frozenFor",
                    "ManageBatchNumbers=ManBtchNum", "ManageSerialNumbers=ManSerNum", "SRIAndBatchManageMethod=MngMethod",
                    "BarCode=CodeBars", "InventoryUOM=InvntryUom", "SalesUnit=SalUnitMsr", "PurchaseUnit=BuyUnitMsr",
                    "UoMGroupEntry=UgpEntry", "QuantityOnStock=OnHand"),
            };
            s_tables[BoObjectTypes.oBusinessPartners] = new DiTable
            {
                Header = "OCRD",
                Lines = "CRD1",
                LinesProperty = "Addresses",
                LineParent = "CardCode",
                LineNumber = "Address",
                LineColumns = Map("AddressName=Address", "AddressType=AdresType", "AddressName2=Address2", "AddressName3=Address3",
                    "BuildingFloorRoom=Building", "FederalTaxID=LicTradNum"),
                HeaderColumns = Map("ContactPerson=CntctPrsn", "PriceListNum=ListNum", "PayTermsGrpCode=GroupNum",
                    "FederalTaxID=LicTradNum", "Valid=validFor", "Frozen=frozenFor", "ShipToDefault=ShipToDef",
                    "BilltoDefault=BillToDef"),
            };
            s_tables[BoObjectTypes.oWarehouses] = new DiTable
            {
                Header = "OWHS",
                HeaderColumns = Map("WarehouseCode=WhsCode", "WarehouseName=WhsName", "BusinessPlaceID=BPLid"),
            };
            s_tables[BoObjectTypes.oProductionOrders] = new DiTable
            {
                Header = "OWOR",
                Lines = "WOR1",
                HeaderColumns = Map("AbsoluteEntry=DocEntry", "DocumentNumber=DocNum", "ItemNo=ItemCode",
                    "CustomerCode=CardCode", "Remarks=Comments", "CreationDate=CreateDate", "PostingDate=PostDate",
                    "ProductionOrderStatus=Status", "ProductionOrderType=Type", "ProductionOrderOrigin=OriginType",
                    "ProductionOrderOriginEntry=OriginAbs", "PlannedQuantity=PlannedQty", "CompletedQuantity=CmpltQty",
                    "ProductDescription=ProdName"),
                LineColumns = Map("LineNumber=LineNum", "DocumentAbsoluteEntry=DocEntry", "ItemNo=ItemCode",
                    "BaseQuantity=BaseQty", "PlannedQuantity=PlannedQty", "IssuedQuantity=IssuedQty",
                    "Warehouse=wareHouse", "ProductionOrderIssueType=IssueType", "VisualOrder=VisOrder"),
            };
            s_tables[BoObjectTypes.oProductTrees] = new DiTable
            {
                Header = "OITT",
                Lines = "ITT1",
                LinesProperty = "Items",
                LineParent = "Father",
                LineNumber = "ChildNum",
                HeaderColumns = Map("TreeCode=Code", "Quantity=Qauntity"),
                LineColumns = Map("ParentItem=Father", "ItemCode=Code"),
            };
            s_tables[BoObjectTypes.oQueryCategories] = new DiTable
            {
                Header = "OQCN",
                HeaderColumns = Map("Code=CategoryId", "Name=CatName", "Permissions=PermMask"),
            };
            s_tables[BoObjectTypes.oUserQueries] = new DiTable
            {
                Header = "OUQR",
                HeaderColumns = Map("InternalKey=IntrnalKey", "QueryCategory=QCategory", "QueryDescription=QName", "Query=QString"),
            };
            s_tables[BoObjectTypes.oFormattedSearches] = new DiTable
            {
                Header = "CSHS",
                HeaderColumns = Map("Index=IndexID", "ColumnID=ColID"),
            };
            s_tables[BoObjectTypes.oUserLanguages] = new DiTable
            {
                Header = "OLNG",
                HeaderColumns = Map("LanguageShortName=ShortName", "LanguageFullName=Name"),
            };
        }

        private static Dictionary<string, string> Map(params string[] pairs)
        {
            var map = new Dictionary<string, string>();
            foreach (var pair in pairs)
            {
                var index = pair.IndexOf('=');
                map.Add(pair.Substring(0, index), pair.Substring(index + 1));
            }
            return map;
        }

        private static DiTable Document(BoObjectTypes type, string header, string lines, Dictionary<string, string> headerColumns,
            Dictionary<string, string> lineColumns, int stock, string openQuantityColumn)
        {
            var table = new DiTable
            {
                Header = header,
                Lines = lines,
                HeaderColumns = headerColumns,
                LineColumns = lineColumns,
                Stock = stock,
                OpenQuantityColumn = openQuantityColumn,
            };
            s_tables[type] = table;
            return table;
        }

        internal static DiTable For(BoObjectTypes type)
        {
            DiTable table;
            return s_tables.TryGetValue(type, out table) ? table : null;
        }

        /// <summary>The object type whose header table has the name (base documents of lines), or 0.</summary>
        internal static DiTable ForObjectCode(int objectCode)
        {
            return Enum.IsDefined(typeof(BoObjectTypes), objectCode) ? For((BoObjectTypes)objectCode) : null;
        }

        /// <summary>A value of a property as the column keeps it.</summary>
        internal static object ToDb(object value, string dataType)
        {
            if (value == null || value is DBNull)
            {
                return DBNull.Value;
            }
            bool integer = dataType == "integer" || dataType == "smallint" || dataType == "bigint";
            bool number = integer || dataType == "numeric" || dataType == "double precision" || dataType == "real";
            bool date = dataType.StartsWith("timestamp", StringComparison.Ordinal) || dataType == "date";
            if (value is Enum)
            {
                string[] codes;
                int index = Convert.ToInt32(value, CultureInfo.InvariantCulture);
                if (!number && s_codes.TryGetValue(value.GetType(), out codes) && index >= 0 && index < codes.Length)
                {
                    return codes[index];
                }
                value = index;
            }
            if (value is bool)
            {
                value = (bool)value ? "Y" : "N";
            }
            if (date)
            {
                if (value is DateTime)
                {
                    var time = (DateTime)value;
                    return time == Company.EmptyDate || time == DateTime.MinValue ? DBNull.Value : time;
                }
                var text = Convert.ToString(value, CultureInfo.InvariantCulture);
                return text.Length == 0 ? DBNull.Value : DiObject.Coerce(text, typeof(DateTime));
            }
            if (number)
            {
                var text = value as string;
                if (text != null && text.Trim().Length == 0)
                {
                    return DBNull.Value;
                }
                return integer
                    ? (object)Convert.ToInt32(Convert.ToDecimal(value, CultureInfo.InvariantCulture))
                    : Convert.ToDecimal(value, CultureInfo.InvariantCulture);
            }
            return value is DateTime
                ? ((DateTime)value).ToString("yyyyMMdd", CultureInfo.InvariantCulture)
                : Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        /// <summary>A column's value as a property of the type keeps it.</summary>
        internal static object FromDb(object value, Type type)
        {
            if (type.IsEnum)
            {
                string[] codes;
                var text = value as string;
                if (text != null && s_codes.TryGetValue(type, out codes))
                {
                    var index = Array.IndexOf(codes, text);
                    return Enum.ToObject(type, index < 0 ? 0 : index);
                }
                return Enum.ToObject(type, Convert.ToInt32(value, CultureInfo.InvariantCulture));
            }
            return DiObject.Coerce(value, type);
        }
    }

    public partial class Company
    {
        /// <summary>The columns of the company's tables (name to data type), read once per table and again for a user field they lack.</summary>
        private readonly Dictionary<string, Dictionary<string, string>> m_columns = new Dictionary<string, Dictionary<string, string>>();

        internal void ForgetColumns(string table)
        {
            m_columns.Remove(table);
        }

        internal Dictionary<string, string> Columns(NpgsqlConnection connection, string table, IEnumerable<string> names = null)
        {
            Dictionary<string, string> columns;
            // a user field another connection added since they were read: they are read again
            if (names != null && m_columns.TryGetValue(table, out columns) && names.Any(n => n.StartsWith("U_", StringComparison.Ordinal) && !columns.ContainsKey(n)))
            {
                m_columns.Remove(table);
            }
            if (!m_columns.TryGetValue(table, out columns))
            {
                columns = new Dictionary<string, string>();
                using (var command = Command(connection,
                    "SELECT column_name, data_type FROM information_schema.columns WHERE table_schema = current_schema() AND table_name = @p0", table))
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        columns[reader.GetString(0)] = reader.GetString(1);
                    }
                }
                m_columns[table] = columns;
            }
            return columns;
        }

        /// <summary>Runs a business object call on the database; errors come back as the DI API's codes.</summary>
        internal int DatabaseCall(Func<NpgsqlConnection, int> work)
        {
            try
            {
                InDatabase(work, true);
                return SetError(0, string.Empty);
            }
            catch (DiException ex)
            {
                return SetError(ex.Code, ex.Message);
            }
            catch (PostgresException ex)
            {
                return SetError(-10, ex.MessageText);
            }
        }

        internal object Scalar(NpgsqlConnection connection, string sql, params object[] parameters)
        {
            using (var command = Command(connection, sql, parameters))
            {
                return command.ExecuteScalar();
            }
        }

        internal int Execute(NpgsqlConnection connection, string sql, params object[] parameters)
        {
            using (var command = Command(connection, sql, parameters))
            {
                return command.ExecuteNonQuery();
            }
        }

        internal int NextKey(NpgsqlConnection connection, string table, string column, string where = null, params object[] parameters)
        {
            // Keys here are the column's largest value plus one, or 1 when the table (or the WHERE
            // filter) has no rows, so keys 3, 7 and 9 give 10. The ERP itself takes document
            // entries and numbers from its numbering tables (ONNM, NNM1), not from the highest
            // value in use.
            return Convert.ToInt32(Scalar(connection, "SELECT COALESCE(MAX(\"" + column + "\"), 0) + 1 FROM \"" + table + "\"" + (where == null ? string.Empty : " WHERE " + where), parameters), CultureInfo.InvariantCulture);
        }

        /// <summary>Inserts a row: the values of the columns the table has.</summary>
        internal void Insert(NpgsqlConnection connection, string table, Dictionary<string, object> row)
        {
            var columns = Columns(connection, table, row.Keys);
            var names = new List<string>();
            var values = new List<object>();
            foreach (var pair in row)
            {
                string dataType;
                if (columns.TryGetValue(pair.Key, out dataType))
                {
                    names.Add("\"" + pair.Key + "\"");
                    values.Add(DiTables.ToDb(pair.Value, dataType));
                }
            }
            var parameters = new string[values.Count];
            for (int i = 0; i < parameters.Length; i++)
            {
                parameters[i] = "@p" + i.ToString(CultureInfo.InvariantCulture);
            }
            Execute(connection, "INSERT INTO \"" + table + "\" (" + string.Join(", ", names) + ") VALUES (" + string.Join(", ", parameters) + ")", values.ToArray());
        }

        /// <summary>Updates the row with the key columns' values to the other values of the row.</summary>
        internal int Update(NpgsqlConnection connection, string table, Dictionary<string, object> row, params string[] key)
        {
            var columns = Columns(connection, table, row.Keys);
            var sets = new List<string>();
            var wheres = new List<string>();
            var values = new List<object>();
            foreach (var pair in row)
            {
                string dataType;
                if (!columns.TryGetValue(pair.Key, out dataType))
                {
                    continue;
                }
                var text = "\"" + pair.Key + "\" = @p" + values.Count.ToString(CultureInfo.InvariantCulture);
                (Array.IndexOf(key, pair.Key) >= 0 ? wheres : sets).Add(text);
                values.Add(DiTables.ToDb(pair.Value, dataType));
            }
            if (sets.Count == 0)
            {
                return 1;
            }
            return Execute(connection, "UPDATE \"" + table + "\" SET " + string.Join(", ", sets) + (wheres.Count == 0 ? string.Empty : " WHERE " + string.Join(" AND ", wheres)), values.ToArray());
        }

        internal List<Dictionary<string, object>> Rows(NpgsqlConnection connection, string sql, params object[] parameters)
        {
            var rows = new List<Dictionary<string, object>>();
            using (var command = Command(connection, sql, parameters))
            using (var reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    var row = new Dictionary<string, object>();
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        if (!reader.IsDBNull(i))
                        {
                            row[reader.GetName(i)] = reader.GetValue(i);
                        }
                    }
                    rows.Add(row);
                }
            }
            return rows;
        }

        /// <summary>
        /// Calls the ERP's transaction notification for an object (its type, the kind of change and its
        /// key); a non-zero error refuses the change.
        /// </summary>
        internal void Notify(NpgsqlConnection connection, BoObjectTypes type, string transactionType, string[] keyColumns, object[] keyValues)
        {
            var values = Array.ConvertAll(keyValues, v => Convert.ToString(v, CultureInfo.InvariantCulture));
            using (var command = Command(connection, "CALL \"SBO_SP_TRANSACTIONNOTIFICATION\"(@p0, @p1, @p2, @p3, @p4)",
                ((int)type).ToString(CultureInfo.InvariantCulture), transactionType, keyColumns.Length, string.Join("\t", keyColumns), string.Join("\t", values)))
            using (var reader = command.ExecuteReader())
            {
                if (reader.Read() && !reader.IsDBNull(0) && reader.GetInt32(0) != 0)
                {
                    var error = reader.GetInt32(0);
                    var message = reader.IsDBNull(1) ? string.Empty : reader.GetString(1);
                    throw new DiException(error, message);
                }
            }
        }
    }
}
