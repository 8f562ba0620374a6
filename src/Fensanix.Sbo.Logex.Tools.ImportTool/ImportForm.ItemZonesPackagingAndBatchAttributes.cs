/*
 * Imports item-level warehouse data from delimited text files into the Tordenia database, and
 * user-defined object data through an SBO connection in the last method. Each CSV routine takes
 * the first non-blank line as the header and insists on an ItemCode column. It then walks the
 * remaining lines inside one transaction scope, checking each row's column count against the
 * header before handing the row to a provider. Zone types and default locations only add missing
 * records; packaging types and batch attributes also update changed records and delete stored
 * records of items named in the file that no row keeps. Any exception leaves the transaction
 * uncompleted, is logged and shown, and sets the status label to Error.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.WinGui;
using System.Linq;
using System.Transactions;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;

namespace Fensanix.Sbo.Logex.Tools.ImportTool
{
    public partial class ImportForm : Fensanix.Foundation.WinGui.Sbo.Form
    {
        /// <summary>
        /// Being static on a partial class, this one logger serves every part of ImportForm; the
        /// reflection call resolves to ImportForm, so every log entry is filed under that type.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Adds item zone types from the file that are not stored yet, using the first two columns
        /// of each row as the key passed to GetItemZoneType. A row whose key already exists is
        /// skipped without comparing or changing its other columns, and nothing is ever deleted.
        /// </summary>
        private void ImportItemZoneTypes(string path, ImportTypes importType)
        {
            // The wait cursor stays up for the whole import, including the error dialog shown from
            // the catch block below.
            using (new CursorHelper(Cursors.WaitCursor))
            {
                try
                {
                    // Stays null only when every line is blank, which is how an empty file is
                    // detected below.
                    String[] header = null;
                    var lines = System.IO.File.ReadAllLines(path);
                    // i is shared with the data loop further down: after the header search it
                    // holds the header's line index, so the pre-increment in the second while loop
                    // resumes on the line right after the header.
                    int i = -1;
                    while (++i < lines.Length)
                    {
                        if (!String.IsNullOrEmpty(lines[i].Trim()))
                        {
                            // Only the split on the next statement decides the header columns;
                            // this result is overwritten there.
                            header = lines[i].Split(new string[] { "\",\"", "','", "\";\"", "';'" }, StringSplitOptions.None);
                            if (header.Length < 1)
                                break;

                            // Example: the line "ItemCode";"ZoneType" splits into "ItemCode" and
                            // "ZoneType", and the trim loop below removes the quotes. Every ';'
                            // and ',' cuts a column here, quoted or not, so header names must not
                            // contain either character.
                            header = lines[i].Split(';', ',');
                            break;
                        }
                    }
                    // A file holding only blank or whitespace lines never assigns header, so the
                    // import stops here before any transaction or connection is opened.
                    if (header == null)
                    {
                        throw new Exception("File is empty !");
                    }


                    for (int j = 0; j < header.Length; j++)
                    {
                        // Strips spaces, tabs and single or double quotes from both ends of each
                        // name, so 'ItemCode' and "ItemCode" both pass the check below.
                        header[j] = header[j].Trim(' ', '\t', '"', '\'');
                    }

                    int itemCodeIndex = -1;

                    for (int j = 0; j < header.Length; j++)
                    {
                        // String.Compare with no options is case-sensitive, so a column named
                        // itemcode is not found; if the name appears more than once, the last
                        // position wins.
                        if (String.Compare(header[j], "ItemCode") == 0)
                        {
                            itemCodeIndex = j;
                        }
                    }

                    // The check only requires the column to exist; the lookups below take the item
                    // code from the first cell of each row.
                    if (itemCodeIndex < 0)
                    {
                        throw new Exception("ItemCode column not found !");
                    }


                    // Every write for this file shares one transaction: if any row throws,
                    // Complete is never reached and disposing the scope rolls back the rows
                    // already added.
                    using (TransactionScope transactionScope = TordeniaDbConnection.GetNewTransactionScope())
                    {
                        using (TordeniaDbConnection tordeniaConnection = this.GetOpenTordeniaDbConnection())
                        {

                            while (++i < lines.Length)
                            {
                                if (!String.IsNullOrEmpty(lines[i].Trim()))
                                {
                                    string[] values = StringHelper.SplitCSV(lines[i]);

                                    // Rows must have exactly as many fields as the header; one
                                    // short or long row aborts the entire file, not just that row.
                                    if (values.Length != header.Length)
                                    {
                                        throw new Exception(string.Format("Line {0}: number of columns ({1}) doesn't match header ({2})", (i + 1), values.Length, header.Length));
                                    }
                                    for (int j = 0; j < header.Length; j++)
                                    {
                                        // Same trimming as for the header, so a quoted empty field
                                        // such as "" becomes an empty string.
                                        values[j] = values[j].Trim(' ', '\t', '"', '\'');
                                    }
                                    // A fresh provider is built for each row on the shared
                                    // connection.
                                    TordeniaItemZoneTypeProvider itemZoneTypeProvider = new TordeniaItemZoneTypeProvider(tordeniaConnection);
                                    using (TordeniaItemZoneType zonetype = itemZoneTypeProvider.GetItemZoneType(values[0], values[1]))
                                    {
                                        // For an existing record, bo is that record and nothing is
                                        // written; for a missing one, bo is a new object filled
                                        // from the row.
                                        TordeniaItemZoneType bo = zonetype != null ? zonetype : itemZoneTypeProvider.GetNewBO();

                                        if (zonetype == null)
                                        {
                                            // Only new records are written: SetValues fills the
                                            // new object from the header and row before AddBO
                                            // inserts it.
                                            SetValues(bo, header, values);
                                            itemZoneTypeProvider.AddBO(bo);
                                        }
                                    }

                                }
                            }
                        }
                        // Reached only when every row was processed without an exception. Finished
                        // is set before the scope's Dispose performs the commit; a failure raised
                        // by that commit still lands in the catch below, which switches the status
                        // to Error.
                        transactionScope.Complete();
                        this.SetStatusLabel(StatusType.Finished);
                    }
                }
                catch (Exception ex)
                {
                    // Header errors, file read errors, column-count mismatches and provider
                    // failures all end here; the log entry carries the exception with an empty
                    // message text.
                    s_log.Error("", ex);
                    // Shows the full exception text, stack trace included, in a modal box owned by
                    // this form.
                    MessageBox.Show(this, ex.ToString(), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this.SetStatusLabel(StatusType.Error);
                }
            }
        }

        /// <summary>
        /// Adds missing item warehouse default locations, keyed by the first three columns passed
        /// to GetItemWarehouseDefaultLocation. Header handling, row validation and transaction
        /// behaviour match ImportItemZoneTypes; existing records are left as they are and none are
        /// deleted.
        /// </summary>
        private void ImportItemWarehouseLocationOrZone(String path, ImportTypes importType)
        {
            using (new CursorHelper(Cursors.WaitCursor))
            {
                try
                {
                    String[] header = null;
                    // ReadAllLines loads the whole file at once and throws for a missing or locked
                    // file, which the catch below reports like any other error.
                    var lines = System.IO.File.ReadAllLines(path);
                    int i = -1;
                    while (++i < lines.Length)
                    {
                        if (!String.IsNullOrEmpty(lines[i].Trim()))
                        {
                            header = lines[i].Split(new string[] { "\",\"", "','", "\";\"", "';'" }, StringSplitOptions.None);
                            if (header.Length < 1)
                                break;

                            header = lines[i].Split(';', ',');
                            break;
                        }
                    }
                    if (header == null)
                    {
                        throw new Exception("File is empty !");
                    }


                    for (int j = 0; j < header.Length; j++)
                    {
                        header[j] = header[j].Trim(' ', '\t', '"', '\'');
                    }

                    int itemCodeIndex = -1;

                    for (int j = 0; j < header.Length; j++)
                    {
                        if (String.Compare(header[j], "ItemCode") == 0)
                        {
                            itemCodeIndex = j;
                        }
                    }

                    if (itemCodeIndex < 0)
                    {
                        throw new Exception("ItemCode column not found !");
                    }


                    using (TransactionScope transactionScope = TordeniaDbConnection.GetNewTransactionScope())
                    {
                        using (TordeniaDbConnection tordeniaConnection = this.GetOpenTordeniaDbConnection())
                        {

                            // Continues from the line after the header found above, with the same
                            // blank-line and column-count rules as the zone type import.
                            while (++i < lines.Length)
                            {
                                if (!String.IsNullOrEmpty(lines[i].Trim()))
                                {
                                    string[] values = StringHelper.SplitCSV(lines[i]);

                                    if (values.Length != header.Length)
                                    {
                                        throw new Exception(string.Format("Line {0}: number of columns ({1}) doesn't match header ({2})", (i + 1), values.Length, header.Length));
                                    }
                                    for (int j = 0; j < header.Length; j++)
                                    {
                                        values[j] = values[j].Trim(' ', '\t', '"', '\'');
                                    }
                                    // As in the zone type import, a new provider is created for
                                    // each row.
                                    TordeniaItemWarehouseDefaultLocationProvider itemWarehouseDefaultLocationProvider = new TordeniaItemWarehouseDefaultLocationProvider(tordeniaConnection);
                                    using (TordeniaItemWarehouseDefaultLocation locWarehouse = itemWarehouseDefaultLocationProvider.GetItemWarehouseDefaultLocation(values[0], values[1], values[2]))
                                    {
                                        // The provider's result is dereferenced straight away. A
                                        // returned object whose ItemCode is null marks "not found"
                                        // here, and that object is replaced by a new BO before any
                                        // values are set.
                                        TordeniaItemWarehouseDefaultLocation bo = locWarehouse.ItemCode != null ? locWarehouse : itemWarehouseDefaultLocationProvider.GetNewBO();

                                        // Stored locations are neither compared nor updated, so
                                        // changing a non-key column in the file has no effect on
                                        // an existing record.
                                        if (locWarehouse.ItemCode == null)
                                        {
                                            SetValues(bo, header, values);
                                            itemWarehouseDefaultLocationProvider.AddBO(bo);
                                        }

                                    }
                                }
                            }
                        }
                        // As in the zone type import, only a run with no exception completes the
                        // transaction.
                        transactionScope.Complete();
                        this.SetStatusLabel(StatusType.Finished);
                    }
                }
                catch (Exception ex)
                {
                    s_log.Error("", ex);
                    MessageBox.Show(this, ex.ToString(), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this.SetStatusLabel(StatusType.Error);
                }
            }
        }

        /// <summary>
        /// Synchronises item packaging types with the file for every item the file mentions:
        /// missing types are added, changed ones updated, and stored types of those items that no
        /// row keeps are deleted. Items absent from the file are untouched. Change detection reads
        /// fixed positions: column 2 quantity, 3 barcode type, 4 barcode, 5 and 6 two flags, and
        /// optionally 7 label report key and 8 copy count.
        /// </summary>
        private void ImportPackagingTypes(String path, ImportTypes importType)
        {
            using (new CursorHelper(Cursors.WaitCursor))
            {
                // Both convertors are built once and reused to turn text cells into the barcode
                // type and boolean values that are compared with stored packaging types.
                TordeniaBarcodeTypeConvertor barcodeTypeConvertor = new TordeniaBarcodeTypeConvertor();
                SboBooleanConvertor booleanConvertor = new SboBooleanConvertor();
                try
                {
                    String[] header = null;
                    var lines = System.IO.File.ReadAllLines(path);
                    int i = -1;
                    while (++i < lines.Length)
                    {
                        if (!String.IsNullOrEmpty(lines[i].Trim()))
                        {
                            header = lines[i].Split(new string[] { "\",\"", "','", "\";\"", "';'" }, StringSplitOptions.None);
                            if (header.Length < 1)
                                break;

                            header = lines[i].Split(';', ',');
                            break;
                        }
                    }
                    if (header == null)
                    {
                        throw new Exception("File is empty !");
                    }


                    for (int j = 0; j < header.Length; j++)
                    {
                        header[j] = header[j].Trim(' ', '\t', '"', '\'');
                    }

                    int itemCodeIndex = -1;

                    for (int j = 0; j < header.Length; j++)
                    {
                        if (String.Compare(header[j], "ItemCode") == 0)
                        {
                            itemCodeIndex = j;
                        }
                    }

                    if (itemCodeIndex < 0)
                    {
                        throw new Exception("ItemCode column not found !");
                    }


                    // Caches the stored packaging types per item code, loaded on the first row of
                    // each item; its keys also decide which items the delete pass at the end
                    // visits.
                    TordeniaDictionary<string, System.Collections.ObjectModel.Collection<TordeniaItemPackagingType>> dict = new TordeniaDictionary<string, System.Collections.ObjectModel.Collection<TordeniaItemPackagingType>>();

                    //we should not delete packaging types which exist already
                    TordeniaDictionary<string, List<String>> packagingTypesNotToDelete = new TordeniaDictionary<string, List<String>>();

                    // Loading, adding, updating and deleting all share this scope, so an exception
                    // in the delete pass also undoes the adds and updates.
                    using (TransactionScope transactionScope = TordeniaDbConnection.GetNewTransactionScope())
                    {
                        using (TordeniaDbConnection tordeniaConnection = this.GetOpenTordeniaDbConnection())
                        {
                            // Unlike the two imports above, one provider is reused for every row
                            // and for the delete pass.
                            TordeniaItemPackagingTypeProvider itemPackagingTypeProvider = new TordeniaItemPackagingTypeProvider(tordeniaConnection);

                            while (++i < lines.Length)
                            {
                                if (!String.IsNullOrEmpty(lines[i].Trim()))
                                {
                                    string[] values = StringHelper.SplitCSV(lines[i]);

                                    if (values.Length != header.Length)
                                    {
                                        throw new Exception(string.Format("Line {0}: number of columns ({1}) doesn't match header ({2})", (i + 1), values.Length, header.Length));
                                    }
                                    for (int j = 0; j < header.Length; j++)
                                    {
                                        values[j] = values[j].Trim(' ', '\t', '"', '\'');
                                    }

                                    // An item is registered here before the row's other cells are
                                    // checked, so a row holding only an item code still puts that
                                    // item into the delete pass.
                                    if (!dict.ContainsKey(values[0]))
                                    {
                                        // GetPackagingTypesOfItem runs once per distinct item
                                        // code, however many rows that item has.
                                        dict.Add(values[0], itemPackagingTypeProvider.GetPackagingTypesOfItem(values[0]));
                                    }
                                    // Matched with == on the packaging type code in the second
                                    // column, which is case-sensitive; only the first matching
                                    // stored type is used.
                                    TordeniaItemPackagingType packagingType = dict[values[0]].Where(p => p.PackagingTypeCode == values[1]).FirstOrDefault();

                                    TordeniaItemPackagingType bo = packagingType != null ? packagingType : itemPackagingTypeProvider.GetNewBO();

                                    // Every cell equal to the item code is left out and the rest
                                    // are joined. An all-empty row such as A100;;;;;; yields an
                                    // empty string and adds nothing, and because it also keeps
                                    // nothing, every stored packaging type of A100 is deleted at
                                    // the end.
                                    if (packagingType == null && !String.IsNullOrEmpty(String.Concat(values.Where(v => v != values[0]))))
                                    {

                                        // After SetValues fills the new object, its ItemCode and
                                        // PackagingTypeCode are read back as the keep-list key, so
                                        // they come from the row's own cells.
                                        SetValues(bo, header, values);
                                        itemPackagingTypeProvider.AddBO(bo);
                                        // The keep list is keyed by bo.ItemCode while the cache is
                                        // keyed by the first cell; protection from deletion works
                                        // only when the two agree, as they do when ItemCode is the
                                        // first column.
                                        if (!packagingTypesNotToDelete.ContainsKey(bo.ItemCode))
                                        {
                                            packagingTypesNotToDelete.Add(bo.ItemCode, new List<String>());
                                        }
                                        packagingTypesNotToDelete[bo.ItemCode].Add(bo.PackagingTypeCode);

                                    }
                                    else if (!String.IsNullOrEmpty(values.Where(v => v != values[0]).FirstOrDefault()))
                                    {
                                        // This branch is reached only with a stored match, because
                                        // a missing type with any non-empty cell has already taken
                                        // the add branch. Example: row A100;BOX;12;... with BOX
                                        // stored for A100 arrives here.
                                        bool needsUpdate = false;
                                        // The barcode type cell is converted and compared with the
                                        // stored enum value.
                                        if ((TordeniaBarcodeTypes)barcodeTypeConvertor.ConvertColumnToBOProperty(values[3]) != packagingType.BarcodeType)
                                        {
                                            needsUpdate = true;
                                        }

                                        // A stored barcode that is null or empty is treated as "",
                                        // so it equals an empty barcode cell and does not force an
                                        // update.
                                        if ((String.IsNullOrEmpty(packagingType.Barcode) ? "" : packagingType.Barcode) != values[4])
                                        {
                                            needsUpdate = true;
                                        }
                                        if (packagingType.Quantity != System.Convert.ToDouble(values[2]))
                                        {
                                            needsUpdate = true;
                                        }

                                        // The two flag columns go through the SBO boolean
                                        // convertor before they are compared.
                                        if ((Boolean)booleanConvertor.ConvertColumnToBOProperty(values[5]) != packagingType.AskDuringReception)
                                        {
                                            needsUpdate = true;
                                        }
                                        if ((Boolean)booleanConvertor.ConvertColumnToBOProperty(values[6]) != packagingType.HideDuringEnteringQuantity)
                                        {
                                            needsUpdate = true;
                                        }
                                        // Because every row matches the header length, these
                                        // guards are really tests on the header: a seven-column
                                        // file skips both label report fields.
                                        if (values.Length > 7 && Fensanix.Foundation.Data.Convertor.ConvertToInt32Nullable(values[7]) != packagingType.ItemLabelReportKey)
                                        {
                                            needsUpdate = true;
                                        }
                                        if (values.Length > 8 && Fensanix.Foundation.Data.Convertor.ConvertToInt32(values[8]) != packagingType.ItemLabelReportNumberOfCopies)
                                        {
                                            needsUpdate = true;
                                        }

                                        // An unchanged row causes no write but is still added to
                                        // the keep list below, so a type listed with identical
                                        // values survives the delete pass.
                                        if (needsUpdate)
                                        {
                                            SetValues(bo, header, values);
                                            itemPackagingTypeProvider.UpdateBO(bo);
                                        }

                                        // Reached for changed and unchanged rows alike; the list
                                        // is created lazily per item code.
                                        if (!packagingTypesNotToDelete.ContainsKey(bo.ItemCode))
                                        {
                                            packagingTypesNotToDelete.Add(bo.ItemCode, new List<String>());
                                        }
                                        packagingTypesNotToDelete[bo.ItemCode].Add(bo.PackagingTypeCode);
                                    }
                                }
                            }



                            //delete packaging types from sys that were not imported
                            foreach (string itemCode in dict.Keys)
                            {

                                // if we can't remove it then a transaction will rollback, its not a big deal 
                                foreach (TordeniaItemPackagingType packagingType in dict[itemCode].Where(p => !packagingTypesNotToDelete.ContainsKey(itemCode) ||
                                 (packagingTypesNotToDelete.ContainsKey(itemCode) && !packagingTypesNotToDelete[itemCode].Contains(p.PackagingTypeCode))).ToList())
                                {

                                    // The query selects stored types whose code is absent from the
                                    // item's keep list, or all of them when the item has no list.
                                    // ToList collects every match before the first DeleteBO runs.
                                    // Example: A100 storing BOX, PAL and EA, with a file listing
                                    // BOX and EA, loses PAL.
                                    itemPackagingTypeProvider.DeleteBO(packagingType);

                                }
                            }
                        }

                        // Complete follows the delete pass, so adds, updates and deletes commit
                        // together or not at all.
                        transactionScope.Complete();
                        this.SetStatusLabel(StatusType.Finished);
                    }
                }
                catch (Exception ex)
                {
                    // By the time this runs, the using block has disposed the scope uncompleted,
                    // so every write from this file has already been rolled back.
                    s_log.Error("", ex);
                    MessageBox.Show(this, ex.ToString(), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this.SetStatusLabel(StatusType.Error);
                }
            }
        }

        /// <summary>
        /// Synchronises item batch attributes the same way as the packaging type import, with the
        /// item code in the first column and the attribute code in the second. Only the value entry
        /// option in the third column counts as a change.
        /// </summary>
        private void ImportItemBatchAttributes(string path, ImportTypes importType)
        {
            using (new CursorHelper(Cursors.WaitCursor))
            {
                // Built once and reused to turn the third column into a TordeniaValueEntryOption
                // for comparison.
                TordeniaValueEntryOptionConvertor valueEntryOptionConvertor = new TordeniaValueEntryOptionConvertor();
                try
                {
                    String[] header = null;
                    var lines = System.IO.File.ReadAllLines(path);
                    int i = -1;
                    while (++i < lines.Length)
                    {
                        if (!String.IsNullOrEmpty(lines[i].Trim()))
                        {
                            header = lines[i].Split(new string[] { "\",\"", "','", "\";\"", "';'" }, StringSplitOptions.None);
                            if (header.Length < 1)
                                break;

                            header = lines[i].Split(';', ',');
                            break;
                        }
                    }
                    if (header == null)
                    {
                        throw new Exception("File is empty !");
                    }


                    for (int j = 0; j < header.Length; j++)
                    {
                        header[j] = header[j].Trim(' ', '\t', '"', '\'');
                    }

                    int itemCodeIndex = -1;

                    for (int j = 0; j < header.Length; j++)
                    {
                        if (String.Compare(header[j], "ItemCode") == 0)
                        {
                            itemCodeIndex = j;
                        }
                    }

                    if (itemCodeIndex < 0)
                    {
                        throw new Exception("ItemCode column not found !");
                    }

                    // Caches the stored batch attributes per item code, filled on the item's first
                    // row; its keys are the items the delete pass visits.
                    TordeniaDictionary<string, System.Collections.ObjectModel.Collection<TordeniaItemBatchAttribute>> dict = new TordeniaDictionary<string, System.Collections.ObjectModel.Collection<TordeniaItemBatchAttribute>>();
                    // As in the packaging type import, this keep list is kept per item. An
                    // attribute code listed for one item does not protect the same code on
                    // another item.
                    List<KeyValuePair<String, String>> itemBatchAtttributesNotToDelete = new List<KeyValuePair<String, String>>();

                    // Reading, adding, updating and deleting share this scope and commit together.
                    using (TransactionScope transactionScope = TordeniaDbConnection.GetNewTransactionScope())
                    {
                        using (TordeniaDbConnection tordeniaConnection = this.GetOpenTordeniaDbConnection())
                        {
                            // A single provider serves reading, adding, updating and the delete
                            // pass.
                            TordeniaItemBatchAttributeProvider itemBatchAttributeProvider = new TordeniaItemBatchAttributeProvider(tordeniaConnection);
                            while (++i < lines.Length)
                            {
                                if (!String.IsNullOrEmpty(lines[i].Trim()))
                                {
                                    string[] values = StringHelper.SplitCSV(lines[i]);

                                    if (values.Length != header.Length)
                                    {
                                        throw new Exception(string.Format("Line {0}: number of columns ({1}) doesn't match header ({2})", (i + 1), values.Length, header.Length));
                                    }
                                    for (int j = 0; j < header.Length; j++)
                                    {
                                        values[j] = values[j].Trim(' ', '\t', '"', '\'');
                                    }

                                    // Registers the item even when its row is later skipped, so a
                                    // row with an empty second cell protects nothing for that
                                    // item, and its stored attributes are deleted at the end.
                                    if (!dict.ContainsKey(values[0]))
                                    {
                                        dict.Add(values[0], itemBatchAttributeProvider.GetBatchAttributesOfItem(values[0]));
                                    }
                                    // Matched case-sensitively on the attribute code in the second
                                    // column.
                                    TordeniaItemBatchAttribute itemBatchAttr = dict[values[0]].Where(ba => ba.BatchAttributeCode == values[1]).FirstOrDefault();

                                    TordeniaItemBatchAttribute bo = itemBatchAttr != null ? itemBatchAttr : itemBatchAttributeProvider.GetNewBO();


                                    // Unlike the packaging import, only the first cell that
                                    // differs from the item code is tested: for A100;;MANUAL that
                                    // cell is empty, so the row neither adds, updates nor protects
                                    // anything.
                                    if (itemBatchAttr == null && !String.IsNullOrEmpty(values.Where(v => v != values[0]).FirstOrDefault()))
                                    {

                                        SetValues(bo, header, values);
                                        // The pair uses the first cell as the item code and the
                                        // attribute code that SetValues placed on bo.
                                        itemBatchAtttributesNotToDelete.Add(new KeyValuePair<String, String>(values[0], bo.BatchAttributeCode));
                                        itemBatchAttributeProvider.AddBO(bo);
                                    }
                                    else if (!String.IsNullOrEmpty(values.Where(v => v != values[0]).FirstOrDefault()))
                                    {
                                        // Reached only for a stored attribute, for the same reason
                                        // as in the packaging import.
                                        bool needsUpdate = false;
                                        // Only the value entry option is compared, so a change
                                        // confined to any other column is not written.
                                        if ((TordeniaValueEntryOption)valueEntryOptionConvertor.ConvertColumnToBOProperty(values[2]) != itemBatchAttr.ValueEntryOption)
                                        {
                                            needsUpdate = true;
                                        }

                                        if (needsUpdate)
                                        {
                                            SetValues(bo, header, values);
                                            itemBatchAttributeProvider.UpdateBO(bo);
                                        }

                                        // Kept whether or not it changed, so an attribute listed
                                        // with identical values survives the delete pass.
                                        itemBatchAtttributesNotToDelete.Add(new KeyValuePair<String, String>(values[0], itemBatchAttr.BatchAttributeCode));
                                    }
                                }
                            }

                            //delete item batch attributes from sys that were not imported
                            foreach (string itemCode in dict.Keys)
                            {

                                // if we can't remove it then a transaction will rollback, its not a big deal 
                                foreach (TordeniaItemBatchAttribute itemBatchAttr in dict[itemCode].Where(b => !itemBatchAtttributesNotToDelete.Contains(new KeyValuePair<String, String>(itemCode, b.BatchAttributeCode))).ToList())
                                {

                                    // Example: with A100 storing COLOR and SIZE and only (A100,
                                    // COLOR) kept, SIZE is deleted. KeyValuePair equality compares
                                    // both key and value, and ToList collects all matches before
                                    // the first DeleteBO runs.
                                    itemBatchAttributeProvider.DeleteBO(itemBatchAttr);

                                }
                            }
                        }


                        // Only a run with no exception, delete pass included, reaches Complete.
                        transactionScope.Complete();
                        this.SetStatusLabel(StatusType.Finished);
                    }
                }
                catch (Exception ex)
                {
                    // As in the other imports, the scope has already rolled back when this runs.
                    s_log.Error("", ex);
                    MessageBox.Show(this, ex.ToString(), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this.SetStatusLabel(StatusType.Error);
                }
            }
        }
        /// <summary>
        /// Imports user-defined object data of type T from the file, delegating parsing and writing
        /// to ImportUserDefinedObjectData&lt;T&gt; over an open SBO connection within one
        /// transaction scope.
        /// </summary>
        private void ImportType<T>(string importFilePath, ImportTypes importType) where T : new()
        {
            using (new CursorHelper(Cursors.WaitCursor))
            {
                try
                {
                    // FileInfo resolves a relative path against the current directory, so the call
                    // below always receives a full path.
                    FileInfo fileInfo = new FileInfo(importFilePath);

                    // Complete is called only if ImportUserDefinedObjectData returns without
                    // throwing.
                    using (TransactionScope transaction = TordeniaDbConnection.GetNewTransactionScope())
                    {
                        using (SboConnection connection = this.GetOpenSboConnection())
                        {
                            DateTime start = DateTime.Now;
                            this.ImportUserDefinedObjectData<T>(fileInfo.FullName, connection);
                            DateTime end = DateTime.Now;
                        }
                        transaction.Complete();
                    }
                    // Unlike the CSV imports, the status is set after the scope has been disposed,
                    // so Finished appears only once the commit has gone through.
                    this.SetStatusLabel(StatusType.Finished);
                }
                catch (Exception ex)
                {
                    s_log.Error("", ex);
                    // This error box has no owner window, caption or icon, unlike the boxes in the
                    // other imports of this form.
                    MessageBox.Show(ex.ToString());
                    this.SetStatusLabel(StatusType.Error);
                }
            }
        }
    }
}
