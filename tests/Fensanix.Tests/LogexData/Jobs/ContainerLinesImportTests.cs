/*
 * Tests the container-line CSV import, from file text to typed lines and the errors it reports for
 * bad fields. Import sets the importer's private container type and reserve-invoice setting
 * through reflection, parses the file and converts the field values through the private method.
 * Error runs Import and returns the message of whatever it throws, so the tests can check the text
 * shown to the user.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Fensanix.Foundation.ImportExport.Files;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.ImportExport.Files;
using Xunit;

namespace Fensanix.Tests.LogexData.Jobs
{
    // ContainerLines (src/ImportExport): the container-line CSV import. The two settings it reads from the
    // database (A/P reserve invoices allowed, the configured header) are given here as
    // GetContainerLinesToImportBasedOnFile sets them.
    public class ContainerLinesImportTests
    {
        /// <summary>
        /// Writes the CSV to a temporary file because the importer reads from a path; the file is
        /// deleted again whether or not the import throws.
        /// </summary>
        private static List<ContainerLines.ContainerLineToImport> Import(string csv, TordeniaContainerType containerType, bool allowReserveInvoices)
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, csv);
            try
            {
                var importer = new ContainerLines();
                // The private fields are set directly so the import can run without reading these
                // settings from a database.
                typeof(ContainerLines).GetField("m_containerType", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(importer, containerType);
                typeof(ContainerLines).GetField("m_allowAPReserveInvoices", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(importer, allowReserveInvoices);
                // ObjType is a static column definition on a private nested class, so it is read
                // through reflection as well.
                var objType = (ImportBase.ColumnDef)typeof(ContainerLines).GetNestedType("ColumnDefs", BindingFlags.NonPublic).GetField("ObjType").GetValue(null);
                var customColumns = new List<ImportBase.ColumnDef>();
                // With reserve invoices allowed, ObjType is one of the importer's own columns;
                // otherwise it is passed as a custom column, so a file may carry it either way.
                if (allowReserveInvoices)
                    importer.Columns.Add(objType);
                else
                    customColumns.Add(objType);

                string[,] fieldValues = importer.GetFieldValuesFromFile(path, null, customColumns);
                try
                {
                    // The conversion method is private, so it is invoked through reflection with
                    // the parsed field values.
                    return (List<ContainerLines.ContainerLineToImport>)typeof(ContainerLines)
                        .GetMethod("GetContainerLinesToImportBasedOnFieldValues", BindingFlags.Instance | BindingFlags.NonPublic)
                        .Invoke(importer, new object[] { fieldValues });
                }
                catch (TargetInvocationException ex)
                {
                    // Rethrows the inner exception so that callers see the importer's own message
                    // and not the reflection wrapper.
                    throw ex.InnerException;
                }
            }
            finally
            {
                File.Delete(path);
            }
        }

        private static string Error(string csv, TordeniaContainerType containerType, bool allowReserveInvoices)
        {
            // ThrowsAny accepts any exception type, so the importer may use whatever exception
            // class it likes, as long as the message matches.
            return Assert.ThrowsAny<Exception>(() => Import(csv, containerType, allowReserveInvoices)).Message;
        }

        [Fact]
        public void LinesFollowTheFileHeaderAndTakeTheOrderTypeFromTheContainer()
        {
            // The header order here differs from the one in the next call, so columns are matched
            // by name in the header and not by position.
            var lines = Import("LineNum;Quantity;DocNum\r\n1;4;100\r\n2;6;101\r\n", TordeniaContainerType.Purchase, false);
            Assert.Equal(2, lines.Count);
            Assert.Equal(100, lines[0].DocNum);
            Assert.Equal(1, lines[0].LineNum);
            Assert.Equal(4d, lines[0].Quantity);
            // A purchase container with no ObjType column gives each line the object type 22.
            Assert.Equal(22, lines[0].ObjectType);

            // A sales container gives 17 in the same way.
            Assert.Equal(17, Assert.Single(Import("DocNum;LineNum;Quantity\r\n7;0;1\r\n", TordeniaContainerType.Sales, false)).ObjectType);
        }

        [Fact]
        public void OrderTypeMustSuitTheContainerAndReserveInvoicesNeedTheSetting()
        {
            // A file may carry the type even when reserve invoices are off: orders pass, reserve invoices do not.
            Assert.Equal(22, Assert.Single(Import("DocNum;LineNum;Quantity;ObjType\r\n7;0;1;22\r\n", TordeniaContainerType.Purchase, false)).ObjectType);
            // Type 18 is refused while the setting is off, and accepted once it is on.
            Assert.Contains("line 1 refers to A/P Reserve Invoice but it is not allowed", Error("DocNum;LineNum;Quantity;ObjType\r\n7;0;1;18\r\n", TordeniaContainerType.Purchase, false));
            Assert.Equal(18, Assert.Single(Import("DocNum;LineNum;Quantity;ObjType\r\n7;0;1;18\r\n", TordeniaContainerType.Purchase, true)).ObjectType);

            // Even with the setting on, the type must belong to the container: 17 fails on a
            // purchase container and 18 on a sales one.
            Assert.Contains("don't match", Error("DocNum;LineNum;Quantity;ObjType\r\n7;0;1;17\r\n", TordeniaContainerType.Purchase, true));
            Assert.Contains("don't match", Error("DocNum;LineNum;Quantity;ObjType\r\n7;0;1;18\r\n", TordeniaContainerType.Sales, true));
            // Another document type is refused even though it is a number.
            Assert.Contains("ObjType in line 1 should be an integer from these values", Error("DocNum;LineNum;Quantity;ObjType\r\n7;0;1;13\r\n", TordeniaContainerType.Sales, true));
        }

        [Fact]
        public void AFieldThatIsNoNumberNamesItsColumnAndLine()
        {
            Assert.Equal("DocNum in line 2 should be an integer", Error("DocNum;LineNum;Quantity\r\n1;0;1\r\nX1;0;1\r\n", TordeniaContainerType.Sales, false));
            // Quantity may be an integer or a decimal, so its message names both, while DocNum
            // accepts integers only.
            Assert.Equal("Quantity in line 1 should be an integer or a decimal number", Error("DocNum;LineNum;Quantity\r\n1;0;many\r\n", TordeniaContainerType.Sales, false));
        }
    }
}
