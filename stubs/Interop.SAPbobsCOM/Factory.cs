// Stand-in for the ERP host's DI API: creates the object behind each BoObjectTypes value and fills a
// business object from the DI API's XML.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Xml;

namespace SAPbobsCOM
{
    internal static class BusinessObjectFactory
    {
        internal static object Create(Company company, BoObjectTypes type)
        {
            DiObject created;
            switch (type)
            {
                case BoObjectTypes.BoRecordset:
                    created = new RecordsetObject();
                    break;
                case BoObjectTypes.BoBridge:
                    created = new SBObobObject();
                    break;
                case BoObjectTypes.oOrders:
                case BoObjectTypes.oInvoices:
                case BoObjectTypes.oCreditNotes:
                case BoObjectTypes.oDeliveryNotes:
                case BoObjectTypes.oReturns:
                case BoObjectTypes.oQuotations:
                case BoObjectTypes.oPurchaseOrders:
                case BoObjectTypes.oPurchaseInvoices:
                case BoObjectTypes.oPurchaseCreditNotes:
                case BoObjectTypes.oPurchaseDeliveryNotes:
                case BoObjectTypes.oPurchaseReturns:
                case BoObjectTypes.oInventoryGenEntry:
                case BoObjectTypes.oInventoryGenExit:
                case BoObjectTypes.oDrafts:
                    created = new DocumentsObject();
                    break;
                case BoObjectTypes.oStockTransfer:
                case BoObjectTypes.oInventoryTransferRequest:
                    created = new StockTransferObject();
                    break;
                case BoObjectTypes.oItems:
                    created = new ItemsObject();
                    break;
                case BoObjectTypes.oAttachments2:
                    created = new Attachments2Object();
                    break;
                case BoObjectTypes.oAlternateCatNum:
                    created = new AlternateCatNumObject();
                    break;
                case BoObjectTypes.oProductionOrders:
                    created = new ProductionOrdersObject();
                    break;
                case BoObjectTypes.oBusinessPartners:
                    created = new BusinessPartnersObject();
                    break;
                case BoObjectTypes.oWarehouses:
                    created = new WarehousesObject();
                    break;
                case BoObjectTypes.oIncomingPayments:
                case BoObjectTypes.oVendorPayments:
                    created = new PaymentsObject();
                    break;
                case BoObjectTypes.oProductTrees:
                    created = new ProductTreesObject();
                    break;
                case BoObjectTypes.oSpecialPrices:
                    created = new SpecialPricesObject();
                    break;
                case BoObjectTypes.oPriceLists:
                    created = new PriceListsObject();
                    break;
                case BoObjectTypes.oStockTaking:
                    created = new StockTakingObject();
                    break;
                case BoObjectTypes.oShippingTypes:
                    created = new ShippingTypesObject();
                    break;
                case BoObjectTypes.oUsers:
                    created = new UsersObject();
                    break;
                case BoObjectTypes.oUserLanguages:
                    created = new UserLanguagesObject();
                    break;
                case BoObjectTypes.oUserPermissionTree:
                    created = new UserPermissionTreeObject();
                    break;
                case BoObjectTypes.oQueryCategories:
                    created = new QueryCategoriesObject();
                    break;
                case BoObjectTypes.oUserQueries:
                    created = new UserQueriesObject();
                    break;
                case BoObjectTypes.oFormattedSearches:
                    created = new FormattedSearchesObject();
                    break;
                case BoObjectTypes.oChartOfAccounts:
                    created = new ChartOfAccountsObject();
                    break;
                case BoObjectTypes.oPickLists:
                    created = new PickListsObject();
                    break;
                case BoObjectTypes.oUserTables:
                    created = new UserTablesMDObject();
                    break;
                case BoObjectTypes.oUserFields:
                    created = new UserFieldsMDObject();
                    break;
                case BoObjectTypes.oUserObjectsMD:
                    created = new UserObjectsMDObject();
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(type), type, "The stand-in has no business object of this type.");
            }
            created.Company = company;
            var businessObject = created as DiBusinessObject;
            if (businessObject != null)
            {
                businessObject.ObjectType = type;
            }
            return created;
        }

        /// <summary>
        /// Fills a business object from a BO element, whose children are named as the DI API's interfaces
        /// and properties: the first table's row sets the header, a table named as a line collection of the
        /// object (Document_Lines...) fills its lines, and a table named as a collection of those lines
        /// (BatchNumbers, SerialNumbers...) fills that collection of the line its BaseLineNumber names.
        /// Columns named U_... go to the user fields.
        /// </summary>
        internal static void LoadXml(DiObject target, XmlNode bo)
        {
            var filled = new Dictionary<DiLines, int>();
            DiLines mainLines = null;
            bool header = true;
            foreach (XmlNode table in bo.ChildNodes)
            {
                if (table.NodeType != XmlNodeType.Element || table.Name == "AdmInfo" || table.Name == "QueryParams")
                {
                    continue;
                }
                var rows = table.SelectNodes("row");
                if (header)
                {
                    foreach (XmlNode row in rows)
                    {
                        SetValues(target, row);
                    }
                    header = false;
                    continue;
                }
                var lines = PropertyValue(target, table.Name) as DiLines;
                if (lines != null)
                {
                    mainLines = mainLines ?? lines;
                    foreach (XmlNode row in rows)
                    {
                        SetValues(NextLine(lines, filled), row);
                    }
                    continue;
                }
                if (mainLines == null)
                {
                    continue;
                }
                foreach (XmlNode row in rows)
                {
                    var lineNumber = row.SelectSingleNode("BaseLineNumber");
                    mainLines.SetCurrentLine(lineNumber != null ? int.Parse(lineNumber.InnerText, CultureInfo.InvariantCulture) : 0);
                    var subLines = PropertyValue(mainLines, table.Name) as DiLines;
                    if (subLines == null)
                    {
                        break;
                    }
                    SetValues(NextLine(subLines, filled), row);
                }
            }
        }

        /// <summary>The next line to fill: the collection's first (empty) line, then a line added to it.</summary>
        private static DiObject NextLine(DiLines lines, Dictionary<DiLines, int> filled)
        {
            int count;
            filled.TryGetValue(lines, out count);
            if (count > 0)
            {
                lines.Add();
            }
            filled[lines] = count + 1;
            return lines;
        }

        /// <summary>The value of the property with the name, or of the one whose type has the name.</summary>
        private static object PropertyValue(object target, string name)
        {
            foreach (var property in target.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if ((property.Name == name || property.PropertyType.Name == name) && property.GetIndexParameters().Length == 0)
                {
                    return property.GetValue(target, null);
                }
            }
            return null;
        }

        private static void SetValues(DiObject target, XmlNode row)
        {
            foreach (XmlNode column in row.ChildNodes)
            {
                if (column.NodeType != XmlNodeType.Element)
                {
                    continue;
                }
                var text = column.InnerText;
                if (column.Name.StartsWith("U_", StringComparison.Ordinal))
                {
                    var userFields = PropertyValue(target, "UserFields") as UserFields;
                    if (userFields != null)
                    {
                        userFields.Fields.Item(column.Name).Value = text;
                        continue;
                    }
                }
                var property = target.GetType().GetProperty(column.Name, BindingFlags.Public | BindingFlags.Instance);
                if (property != null && property.CanWrite)
                {
                    property.SetValue(target, DiObject.Coerce(text, property.PropertyType), null);
                }
                else
                {
                    target.Values[column.Name] = text;
                }
            }
        }
    }
}
