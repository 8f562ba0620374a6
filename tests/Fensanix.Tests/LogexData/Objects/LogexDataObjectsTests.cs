/*
 * Checks how Logex business, data and view objects map to their storage. The checks cover
 * recordset rows mapped to objects through column attributes, user field and table attributes, XML
 * reading and writing of OSE objects, text columns saved to the company, enum convertors, view
 * rows and the document-ref mapper. Rows builds an in-memory recordset from a DataTable, so the
 * mapping and view tests need no database. Only the quality type test opens the up-to-date
 * company.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Reflection;
using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.ViewObjects;
using Xunit;

namespace Fensanix.Tests.LogexData.Objects
{
    public class LogexDataObjectsTests
    {
        /// <summary>
        /// Columns and types are paired by index, so types must be at least as long as columns;
        /// each row array fills the columns in order.
        /// </summary>
        private static TordeniaRecordsetExternal Rows(string[] columns, Type[] types, params object[][] rows)
        {
            var table = new DataTable();
            for (int i = 0; i < columns.Length; i++)
                table.Columns.Add(columns[i], types[i]);
            foreach (var row in rows)
                table.Rows.Add(row);
            return new TordeniaRecordsetExternal(table);
        }

        /// <summary>
        /// Reads the column attribute of one property; a missing attribute yields null and fails at
        /// the first assert that uses it.
        /// </summary>
        private static SboColumnDefinitionAttribute Column(Type boType, string property)
        {
            return (SboColumnDefinitionAttribute)Attribute.GetCustomAttribute(boType.GetProperty(property), typeof(SboColumnDefinitionAttribute));
        }

        [Fact]
        public void LogRowIsMappedThroughTheColumnAttributes()
        {
            var columns = new[] { "Date", "Thread", "Level", "Logger", "Message", "Exception", "DomainName", "UserName", "SessionName", "StartDate" };
            var types = new[] { typeof(string), typeof(string), typeof(string), typeof(string), typeof(string), typeof(string), typeof(string), typeof(string), typeof(string), typeof(DateTime) };
            // The date is text, Exception is null, and StartDate is a DBNull in a DateTime column,
            // so one row covers both the parse path and the null paths.
            using (var rs = Rows(columns, types, new object[] { "2021-05-06 07:08:09", "12", "ERROR", "Picking", "failed", null, "DOM", "anna", null, DBNull.Value }))
            {
                var log = TordeniaInternalBusinessObjectHelper.ConvertSboRecordsetRowToBO<TordeniaLogTime>(rs);
                Assert.Equal(new DateTime(2021, 5, 6, 7, 8, 9), log.Date);
                Assert.Equal("ERROR", log.Level);
                Assert.Null(log.Exception);
                // DBNull becomes null on the nullable StartDate.
                Assert.Null(log.StartDate);
            }
        }

        [Fact]
        public void UserFieldAttributesGiveTheFieldsToCreate()
        {
            // Named arguments: the size and sub type reach the user field definition.
            var parent = Column(typeof(TordeniaThinClientScale), "ParentCode");
            Assert.True(parent.IsUserField);
            Assert.Equal(SboFieldType.Alpha, parent.FieldType);
            Assert.Equal(50, parent.FieldSize);
            // ScaleDefCode names the @TORDENIA_SCLD user table as its linked table.
            Assert.Equal("@TORDENIA_SCLD", Column(typeof(TordeniaThinClientScale), "ScaleDefCode").LinkedTable);

            // A quantity is a float field with the quantity sub type.
            var maxQuantity = Column(typeof(TordeniaSevesoClass), "MaximumQuantity");
            Assert.Equal(SboFieldType.Float, maxQuantity.FieldType);
            Assert.Equal(SboFieldSubType.Quantity, maxQuantity.FieldSubType);

            // Code/Name tables are master data user tables.
            var table = (SboTableDefinitionAttribute)Attribute.GetCustomAttribute(typeof(TordeniaUserWarehouse), typeof(SboTableDefinitionAttribute));
            Assert.True(table.IsSboUserTable);
            Assert.Equal(SboUserTableType.MasterData, table.SboUserTableType);
        }

        [Fact]
        public void OseProductionLineIsReadToItsEndAndLeavesTheNextObjectToTheImport()
        {
            // An OSE objects file as the import tool reads it: a production line with a field the
            // reader does not know, followed by a zone.
            string xml = string.Join("\r\n", "<Root>", "  <TordeniaOseProductionLine>", "    <Code>IT-PL1</Code>", "    <Name>Line 1</Name>",
                "    <ParentCode>IT_WH</ParentCode>", "    <Remarks>new field</Remarks>", "    <InputLocationCode>IT-IN</InputLocationCode>", "    <Type>Beas</Type>",
                "  </TordeniaOseProductionLine>", "  <TordeniaOseZone>", "    <Code>IT-Z1</Code>", "  </TordeniaOseZone>", "</Root>");
            var reader = new System.Xml.XmlTextReader(new System.IO.StringReader(xml));
            // Leaves the reader on the production line's start element, the position from which
            // the serializer reads one object.
            reader.ReadStartElement("Root");
            reader.MoveToContent();
            // Runs on a task so that a read which never ends fails the test after 10 seconds
            // instead of hanging it.
            var read = System.Threading.Tasks.Task.Run(() => (Fensanix.Sbo.Logex.Data.BusinessObjects.TordeniaOseProductionLine)
                new System.Xml.Serialization.XmlSerializer(typeof(Fensanix.Sbo.Logex.Data.BusinessObjects.TordeniaOseProductionLine)).Deserialize(reader));

            Assert.True(read.Wait(TimeSpan.FromSeconds(10)), "reading the production line does not end");
            Assert.Equal("IT-IN", read.Result.InputLocationCode);
            Assert.Equal(Fensanix.Sbo.Logex.Data.BusinessObjects.TordeniaOseProductionLineType.Beas, read.Result.Type);
            // Skips the end tags left after deserialization; the next element must be the zone,
            // which proves the read consumed exactly the production line.
            reader.MoveToContent();
            while (reader.NodeType == System.Xml.XmlNodeType.EndElement)
            {
                reader.Read();
                reader.MoveToContent();
            }
            Assert.Equal("TordeniaOseZone", reader.LocalName);
        }

        [Fact]
        public void OsePackingLineIsWrittenByTheSerializerAndReadBack()
        {
            // Parsed from a hand-written element, then written by XmlHelper and read again; the
            // asserts check that the values survive the round trip.
            var line = Fensanix.Foundation.Utilities.XmlHelper.ReadXml<TordeniaOsePackingLine>(
                "<TordeniaOsePackingLine><Code>IT-PA1</Code><Name>Packing 1</Name><ParentCode>IT_WH</ParentCode><Active>True</Active><Sequence>3</Sequence></TordeniaOsePackingLine>");

            string xml = Fensanix.Foundation.Utilities.XmlHelper.WriteXml(line, true, false);

            var read = Fensanix.Foundation.Utilities.XmlHelper.ReadXml<TordeniaOsePackingLine>(xml);
            Assert.Equal("IT-PA1", read.Code);
            Assert.Equal("IT_WH", read.ParentCode);
            Assert.Equal(3, read.Sequence);
        }

        [Fact]
        public void QualityTypeAndWeighResultAreSavedWithTheirTextColumns()
        {
            // Writes to the up-to-date company; the random code keeps each run's rows apart.
            using (var connection = ToolsJobs.ToolJob.OpenCompany(ToolsJobs.ToolJob.UpToDateCompany))
            {
                var provider = new Fensanix.Foundation.Data.Sbo.Providers.SboUserObjectMDProvider(connection);
                string code = "T" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpperInvariant();
                // End is stored as the text END, as the query below confirms.
                provider.AddUpdateData(new TordeniaQualityType { Code = code, Name = "Moisture", Sequence = 1, MomentOfCapture = Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.TordeniaMomentOfCapture.End });
                provider.AddUpdateData(new TordeniaScaleWeighResult { Code = code, Name = "Scale 1", Weigh = 12.5, Uom = "kg" });

                // The single parameter @1 matches both tables by the same code, so the cross join
                // returns a row only if both objects were saved.
                using (var rs = Fensanix.Foundation.Data.Sbo.Utilities.SboRecordsetHelper.RunQuery(Fensanix.Foundation.Diagnostics.LogProvider.GetLogger(typeof(LogexDataObjectsTests)),
                    "SELECT Q.\"U_MomentOfCapture\", W.\"U_TORDENIA_WUOM\" FROM \"@TORDENIA_QUTY\" Q, \"@TORDENIA_SCWR\" W WHERE Q.\"Code\" = @1 AND W.\"Code\" = @1",
                    connection, new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, object>> { new System.Collections.Generic.KeyValuePair<string, object>("@1", code) }))
                {
                    Assert.False(rs.EoF);
                    Assert.Equal("END", rs.GetTypedValue<string>("U_MomentOfCapture"));
                    Assert.Equal("kg", rs.GetTypedValue<string>("U_TORDENIA_WUOM"));
                }
            }
        }

        [Fact]
        public void MoveInOneTimeConvertorMapsTheCodesBothWays()
        {
            // Me returns the convertor instance; M and Y map to their own values.
            var convertor = TordeniaMoveInOneTimeConvertor.Me;
            Assert.Equal(TordeniaMoveInOneTime.MustBeMovedInOneTime, convertor.ConvertColumnToBOProperty("M"));
            Assert.Equal(TordeniaMoveInOneTime.CanBeInOneTime, convertor.ConvertColumnToBOProperty("Y"));
            // Any other code reads as "cannot".
            Assert.Equal(TordeniaMoveInOneTime.CannotBeMovedInOneTime, convertor.ConvertColumnToBOProperty("X"));
            Assert.Equal("M", Convert.ToString(convertor.ConvertBOPropertyToColumn(TordeniaMoveInOneTime.MustBeMovedInOneTime)));
            // A null column and a string passed as the property both throw FensanixException
            // instead of falling back to a default.
            Assert.Throws<FensanixException>(() => { convertor.ConvertColumnToBOProperty(null); });
            Assert.Throws<FensanixException>(() => { convertor.ConvertBOPropertyToColumn("M"); });
        }

        [Fact]
        public void FreeStockViewReadsTypedValuesAndKeepsAdjustedQuantities()
        {
            var columns = new[] { "ItemCode", "Quantity", "QuantityUom2", "LockedQuantity", "BatchNumber", "BestBeforeDate", "ItemTransactionalInfoKey", "IsPickLoc" };
            var types = new[] { typeof(string), typeof(double), typeof(double), typeof(double), typeof(string), typeof(DateTime), typeof(int), typeof(string) };
            var view = new TordeniaGetFreeStockBatchNumberBestBeforeDateView();
            // Row one has no second-unit quantity; row two has no batch, date or key, so those
            // nullable reads return null.
            view.SourceRecordset = Rows(columns, types,
                new object[] { "I1", 6d, DBNull.Value, 10d, "B1", new DateTime(2030, 1, 31), 7, "Y" },
                new object[] { "I1", 8d, 2d, 10d, null, DBNull.Value, DBNull.Value, "N" });
            using (view)
            {
                Assert.Equal(6d, view.Quantity);
                Assert.Null(view.QuantityUom2);
                Assert.Equal(new DateTime(2030, 1, 31), view.BestBeforeDate);
                Assert.Equal(7, view.ItemTransactionalInfoKey);
                // 6 plus the locked 10 gives 16, written into the first row.
                view.Quantity += view.LockedQuantity;

                view.MoveNext();
                Assert.Equal(2d, view.QuantityUom2);
                Assert.Null(view.BestBeforeDate);
                Assert.Null(view.ItemTransactionalInfoKey);
                Assert.Equal("N", view.IsPickLoc);

                // A quantity set on a row stays with that row.
                view.MoveFirst();
                // After MoveNext and MoveFirst the first row still reads 16, so the assignment was
                // stored with that row.
                Assert.Equal(16d, view.Quantity);
            }
        }

        [Fact]
        public void SalesLineRowKeepsItsValuesWhenTheViewMovesOn()
        {
            // The row reads every column of the view; columns not given here stay empty.
            var table = new DataTable();
            foreach (PropertyInfo property in typeof(TordeniaSalesOrderLinesWithNotLockedQuantityView).GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
            {
                // Four property names differ from their column names; every other column uses the
                // property name as it is.
                string name = property.Name == "ObjectType" ? "ObjType" : property.Name == "Description" ? "Dscription" : property.Name == "NotLockedQuantity" ? "NotLockedQty"
                    : property.Name.StartsWith("PartialSupply") ? property.Name.Replace("PartialSupply", "PartSupply") : property.Name;
                table.Columns.Add(name, typeof(object));
            }
            // Two empty rows are added, then filled column by column; cells left unset stay
            // DBNull.
            table.Rows.Add(table.NewRow());
            table.Rows.Add(table.NewRow());
            object[,] values = { { "DocEntry", 5, 6 }, { "ObjType", "17", "17" }, { "NotLockedQty", 3.5d, 1d }, { "DocDueDate", new DateTime(2024, 2, 3), new DateTime(2024, 2, 4) },
                                 { "PartSupplyOnLine", "Y", "N" }, { "AllowMultipleBatches", "N", "Y" }, { "ShelfLifeOverride", DBNull.Value, 30 } };
            for (int i = 0; i < values.GetLength(0); i++)
            {
                table.Rows[0][(string)values[i, 0]] = values[i, 1];
                table.Rows[1][(string)values[i, 0]] = values[i, 2];
            }
            var view = new TordeniaSalesOrderLinesWithNotLockedQuantityView();
            view.SourceRecordset = new TordeniaRecordsetExternal(table);
            using (view)
            {
                // Each DataRow copies the current row when it is built, so first keeps row one's
                // values after MoveNext.
                var first = new TordeniaSalesDocLinesWithNotLockedQuantityDataView.DataRow(view);
                view.MoveNext();
                var second = new TordeniaSalesDocLinesWithNotLockedQuantityDataView.DataRow(view);

                Assert.Equal(5, first.DocEntry);
                Assert.Equal("17", first.ObjectType);
                Assert.Equal(3.5d, first.NotLockedQuantity);
                Assert.Equal(new DateTime(2024, 2, 3), first.DocDueDate);
                // Y reads as true and N as false.
                Assert.True(first.PartialSupplyOnLine);
                Assert.False(first.AllowMultipleBatches);
                Assert.Null(first.ShelfLifeOverride);
                // ItemCode was never set, so its DBNull reads as an empty string.
                Assert.Equal(string.Empty, first.ItemCode);
                Assert.Equal(30, second.ShelfLifeOverride);
                Assert.True(second.AllowMultipleBatches);
            }
        }

        [Fact]
        public void MapperTurnsNullIntoNullAndCopiesTheReference()
        {
            // Null in gives null out, for a single ref and for a collection.
            Assert.Null(Mapper.LocalDocumentRef(null));
            Assert.Null(Mapper.LocalCollectionOfDocumentRefs(null));

            var shared = new Fensanix.Sbo.Logex.Shared.DataObjects.DocumentRef { DocType = "TORDENIA_MVHE", DocEntry = 12, IsDraft = true };
            var local = Mapper.LocalDocumentRef(shared);
            Assert.Equal("TORDENIA_MVHE", local.DocType);
            Assert.Equal(12, local.DocEntry);
            var back = Mapper.SharedDocumentRef(local);
            Assert.Equal(12, back.DocEntry);
            // IsDraft, set to true on the shared ref, reads false after the round trip through the
            // local ref, while the type and entry survive.
            Assert.False(back.IsDraft);
        }
    }
}
