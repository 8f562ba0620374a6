/*
 * Reads a CSV file of container lines into ContainerLineToImport records for one purchase or sales
 * container. GetContainerLinesToImportBasedOnFile first stores the container type. It then reads
 * the CC-PRIA flag, which decides whether ObjType joins the regular Columns or goes to the custom
 * column list. Next it fetches the header text for that container type from the CMCONTR parameters
 * and hands header and custom columns to the base class file reader. The returned string grid is
 * parsed row by row, and each row's object type is either defaulted or checked against the
 * container type. Any bad row throws, so a file yields either all its lines or none.
 */
namespace Fensanix.Sbo.Logex.Data.ImportExport.Files
{
    using System;
    using System.Collections.Generic;

    using Fensanix.Foundation.Collections;
    using Fensanix.Foundation.Data.Sbo;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects;
    using Fensanix.Foundation.Data.Sbo.Providers;
    using Fensanix.Foundation.Diagnostics;
    using Fensanix.Foundation.ImportExport.Files;
    using Fensanix.Sbo.Logex.Data.BusinessObjects;
    using Fensanix.Sbo.Logex.Data.Providers;

    public class ContainerLines : ImportCsv
    {
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Read from the CC-PRIA controller parameter, with false passed as the lookup default.
        /// When true, ObjType is a regular column that is parsed per row, and the A/P reserve
        /// invoice type (PurchaseInvoice) is accepted. When false, ObjType never enters Columns, so
        /// every row's object type stays 0 and is defaulted from the container type.
        /// </summary>
        private bool m_allowAPReserveInvoices;
        /// <summary>
        /// Set at the start of each import and read by both the header lookup and the row
        /// conversion.
        /// </summary>
        private TordeniaContainerType m_containerType;

        public ContainerLines()
            : base()
        {
            // Only the three required columns are set here; ObjType is added per import, depending
            // on the controller parameters.
            Columns = new List<ColumnDef>
            {
                ColumnDefs.DocNum,
                ColumnDefs.LineNum,
                ColumnDefs.Quantity,
            };
        }

        public List<ContainerLineToImport> GetContainerLinesToImportBasedOnFile(string filePath, TordeniaDbConnection conn, TordeniaContainerType containerType)
        {
            s_log.Info("File path: " + filePath);
            // Must be assigned before GetCustomHeader and the row conversion run, because both
            // branch on it.
            this.m_containerType = containerType;
            s_log.Info($"Container type: {m_containerType}");
            List<ColumnDef> customColumns = new List<ColumnDef>();

            TordeniaDictionary<string, TordeniaParameterValue> parameters = new TordeniaContainerProvider(conn).GetParametersContainerManagementController();
            this.m_allowAPReserveInvoices = TordeniaParameterValueProvider.GetParameterValue<bool>(parameters, "CC-PRIA", false);
            if (this.m_allowAPReserveInvoices)
            {
                Columns.Add(ColumnDefs.ObjType);
            }
            else
            {
                // ObjType is kept out of Columns here, so CheckFieldValuesInLine skips that column
                // and leaves each object type at 0.
                customColumns.Add(ColumnDefs.ObjType);
            }

            // For a container type other than Purchase or Sales this throws
            // NotImplementedException before the file is opened.
            string customHeader = GetCustomHeader(conn);
            s_log.Info("Custom header: " + customHeader);

            string[,] fieldValues = GetFieldValuesFromFile(filePath, customHeader, customColumns);

            return GetContainerLinesToImportBasedOnFieldValues(fieldValues);
        }

        private List<ContainerLineToImport> GetContainerLinesToImportBasedOnFieldValues(string[,] fieldValues)
        {
            List<ContainerLineToImport> retVal = new List<ContainerLineToImport>();

            // Dimension 0 of the grid is the data row; the column index comes from the ColumnDefs
            // positions.
            for (int i = 0; i < fieldValues.GetLength(0); i++)
            {
                CheckFieldValuesInLine(fieldValues, out int docNum, out int lineNum, out double quantity, out int objectType, i);
                ContainerLineToImport containerLineToImport = new ContainerLineToImport()
                    {
                        DocNum = docNum,
                        LineNum = lineNum,
                        Quantity = quantity,
                        ObjectType = objectType
                    };

                // 0 means no object type was read from the row. For example, in a Sales container
                // it becomes SalesOrder; for any other container type it stays 0.
                if (containerLineToImport.ObjectType == 0)
                {
                    if (this.m_containerType == TordeniaContainerType.Purchase)
                    {
                        containerLineToImport.ObjectType = (int)SboLinkDocumentType.PurchaseOrder;
                    }
                    else if (this.m_containerType == TordeniaContainerType.Sales)
                    {
                        containerLineToImport.ObjectType = (int)SboLinkDocumentType.SalesOrder;
                    }
                }
                else if ((containerLineToImport.ObjectType == (int)SboLinkDocumentType.PurchaseOrder && this.m_containerType != TordeniaContainerType.Purchase) ||
                         (containerLineToImport.ObjectType == (int)SboLinkDocumentType.PurchaseInvoice && this.m_containerType != TordeniaContainerType.Purchase) ||
                         (containerLineToImport.ObjectType == (int)SboLinkDocumentType.SalesOrder && this.m_containerType != TordeniaContainerType.Sales))
                {
                    // PurchaseOrder and PurchaseInvoice rows need a Purchase container, and
                    // SalesOrder rows need a Sales container. For example, a PurchaseInvoice row
                    // in a Sales container throws here, which aborts the whole import.
                    throw new Exception($"Object Type '{(SboLinkDocumentType)containerLineToImport.ObjectType}' and Container Type '{this.m_containerType}' don't match");
                }

                retVal.Add(containerLineToImport);
            }

            return retVal;
        }

        /// <summary>
        /// Parses one row by column position and throws on the first bad value. i is the zero-based
        /// row index and is reported as i + 1. double.TryParse without a culture uses the current
        /// culture, so the decimal separator in Quantity follows it.
        /// </summary>
        private void CheckFieldValuesInLine(string[,] fieldValues, out int docNum, out int lineNum, out double quantity, out int objectType, int i)
        {
            objectType = 0;

            if (!int.TryParse(fieldValues[i, ColumnDefs.DocNum.Position], out docNum))
            {
                throw new Exception($"{ColumnDefs.DocNum.Name} in line {i + 1} should be an integer");
            }
            if (!int.TryParse(fieldValues[i, ColumnDefs.LineNum.Position], out lineNum))
            {
                throw new Exception($"{ColumnDefs.LineNum.Name} in line {i + 1} should be an integer");
            }

            if (!double.TryParse(fieldValues[i, ColumnDefs.Quantity.Position], out quantity))
            {
                throw new Exception($"{ColumnDefs.Quantity.Name} in line {i + 1} should be an integer or a decimal number");
            }

            // Columns holds ObjType only when CC-PRIA enabled it, so the ObjType position is read
            // only in that case.
            if (Columns.Contains(ColumnDefs.ObjType))
            {
                if (!int.TryParse(fieldValues[i, ColumnDefs.ObjType.Position], out objectType))
                {
                    throw new Exception($"{ColumnDefs.ObjType.Name} in line {i + 1} should be an integer from these values {(int)SboLinkDocumentType.PurchaseOrder} ({(SboLinkDocumentType)(int)SboLinkDocumentType.PurchaseOrder}), {(int)SboLinkDocumentType.SalesOrder} ({(SboLinkDocumentType)(int)SboLinkDocumentType.SalesOrder}) or {(int)SboLinkDocumentType.PurchaseInvoice} (A/P Reserve Invoice)");
                }

                // Only the three linkable document types are accepted; any other integer fails
                // with the same message as an unparsable value.
                if (objectType != (int)SboLinkDocumentType.PurchaseOrder && objectType != (int)SboLinkDocumentType.SalesOrder && objectType != (int)SboLinkDocumentType.PurchaseInvoice)
                {
                    throw new Exception($"{ColumnDefs.ObjType.Name} in line {i + 1} should be an integer from these values {(int)SboLinkDocumentType.PurchaseOrder} ({(SboLinkDocumentType)(int)SboLinkDocumentType.PurchaseOrder}), {(int)SboLinkDocumentType.SalesOrder} ({(SboLinkDocumentType)(int)SboLinkDocumentType.SalesOrder}) or {(int)SboLinkDocumentType.PurchaseInvoice} (A/P Reserve Invoice)");
                }

                if (objectType == (int)SboLinkDocumentType.PurchaseInvoice && !this.m_allowAPReserveInvoices)
                {
                    throw new Exception($"{ColumnDefs.ObjType.Name} in line {i + 1} refers to A/P Reserve Invoice but it is not allowed in the Container Management Controller");
                }
            }
        }

        /// <summary>
        /// Picks the header text from the CMCONTR parameter values: COCSVCHP for Purchase and
        /// COCSVCHS for Sales.
        /// </summary>
        private string GetCustomHeader(TordeniaDbConnection conn)
        {
            TordeniaDictionary<string, TordeniaParameterValue> parameterValues = new TordeniaParameterValueProvider(conn).GetParameterValuesAsDictionary("CMCONTR", true, true, false, true);

            string headerFields;
            if (this.m_containerType == TordeniaContainerType.Purchase)
            {
                headerFields = parameterValues["COCSVCHP"].ParameterValue;
            }
            else if (this.m_containerType == TordeniaContainerType.Sales)
            {
                headerFields = parameterValues["COCSVCHS"].ParameterValue;
            }
            else
            {
                throw new NotImplementedException();
            }

            return headerFields;
        }

        protected override void CheckFields(string[,] fieldValues)
        {
            base.CheckFields(fieldValues);
        }
        /// <summary>
        /// Fixed column positions, used as the second index into the field grid.
        /// </summary>
        private static class ColumnDefs
        {
            public static readonly ColumnDef DocNum = new ColumnDef("DocNum", 0);
            public static readonly ColumnDef LineNum = new ColumnDef("LineNum", 1);
            public static readonly ColumnDef Quantity = new ColumnDef("Quantity", 2);
            public static readonly ColumnDef ObjType = new ColumnDef("ObjType", 3);
        }

        /// <summary>
        /// One parsed row. ObjectType is defaulted or checked against the container type before the
        /// row is added to the result.
        /// </summary>
        public class ContainerLineToImport
        {
            public int DocNum;

            public int LineNum;

            public double Quantity;

            public int ObjectType;
        }
    }
}
