/*
 * Imports CSV data into item packaging types, item batch attributes and item allergens, and
 * imports user-defined object data of a generic type, for a Windows Forms import window. The three
 * item imports follow one pattern. They read a header that must contain ItemCode. For each row
 * they load the item's stored records once into a per-item cache, add rows whose code is new, and
 * update matching records when a compared column differs. At the end they delete cached records
 * that no row kept. Each import runs in one transaction scope, so nothing is committed unless
 * every step succeeds.
 */
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.WinGui.Sbo;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.Data.Providers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.SqlClient;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Linq;
using System.Transactions;
using Fensanix.Foundation.Collections;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.Tools.ImportTool {
  public partial class m_frmImport : Fensanix.Foundation.WinGui.Sbo.Form {

    /// <summary>
    /// Makes the CSV the full list of packaging types for each item it names. Rows are read by
    /// position: 0 item code, 1 packaging type code, 2 quantity, 3 barcode type, 4 barcode, 5 ask
    /// during reception, 6 hide during entering quantity. The whole row also goes to SetValues with
    /// the header names. Example: item A has P1 and P2 stored and the file lists A,P1 and A,P3; P1
    /// is updated only if a compared column differs, P3 is added and P2 is deleted. Items absent
    /// from the file are left alone.
    /// </summary>
    private void ImportPackagingTypes(string path) {
      using (new CursorHelper(Cursors.WaitCursor)) {
        m_statusLabel.Text = "Importing CSV file...";
        TordeniaBarcodeTypeConvertor barcode = new TordeniaBarcodeTypeConvertor();
        SboBooleanConvertor boolConvertor = new SboBooleanConvertor();
        try {
          string[] propertyNames = null;
          // The whole file is held in memory; line is shared by the header loop and the row loop,
          // so data rows start just after the header line.
          String[] lines = File.ReadAllLines(path);
          int line = -1;
          // Leading blank lines are skipped and the first non-blank line becomes the header;
          // propertyNames ends up holding the split at every comma and semicolon, so header names
          // cannot contain those characters.
          while (++line < lines.Length) {
            if (string.IsNullOrEmpty(lines[line].Trim())) {
              continue;
            }
            propertyNames = lines[line].Split(new[] { "\",\"", "','", "\";\"", "';'" }, StringSplitOptions.None);
            if (propertyNames.Length < 1) {
              break;
            }
            propertyNames = lines[line].Split(new char[] { ',', ';' });
            break;
          }
          // Still null only when the file has no non-blank line at all.
          if (propertyNames == null) {
            throw new Exception("File is empty !");
          }

          // trim all items
          for (int i = 0; i < propertyNames.Length; i++) {
            // Stripping quotes lets a quoted header such as "ItemCode" match the column search
            // below.
            propertyNames[i] = propertyNames[i].Trim(new[] { ' ', '\t', '\"', '\'' });
          }

          // look for item code column
          int itemCodeColumnIndex = -1;
          for (int c = 0; c < propertyNames.Length; c++) {
            // The comparison is case-sensitive, so a header of itemcode is rejected. The index
            // only proves the column exists; rows read the item code from values[0].
            if (string.Compare(propertyNames[c], "ItemCode") == 0) {
              itemCodeColumnIndex = c;
            }
          }
          if (itemCodeColumnIndex < 0) {
            throw new Exception("ItemCode column not found !");
          }

          // Stored packaging types per item code, queried the first time an item appears so later
          // rows for that item reuse the same collection.
          var packagingTypesCache = new TordeniaDictionary<string, Collection<TordeniaItemPackagingType>>();

          // Item code to the packaging type codes the file keeps; every cached record not listed
          // here is deleted at the end.
          TordeniaDictionary<string, List<string>> packagingTypesNotToDelete = new TordeniaDictionary<string, List<string>>();
          // All adds, updates and deletes run inside this scope; if an exception escapes before
          // Complete, disposing the scope commits nothing and the catch below reports it.
          using (var transactionScope = TordeniaDbConnection.GetNewTransactionScope()) {
            using (TordeniaDbConnection conn = GetOpenTordeniaDbConnection()) {
              TordeniaItemPackagingTypeProvider provider = new TordeniaItemPackagingTypeProvider(conn);
              while (++line < lines.Length) {
                if (string.IsNullOrEmpty(lines[line].Trim())) {
                  continue;
                }
                String[] values = StringHelper.SplitCSV(lines[line]);
                if (values.Length != propertyNames.Length) {
                  throw new Exception(string.Format("Line {0}: number of columns ({1}) doesn't match header ({2})", line + 1, values.Length, propertyNames.Length));
                }
                for (int i = 0; i < propertyNames.Length; i++) {
                  values[i] = values[i].Trim(new[] { ' ', '\t', '\"', '\'' });
                }
                if (!packagingTypesCache.ContainsKey(values[0])) {
                  packagingTypesCache.Add(values[0], provider.GetPackagingTypesOfItem(values[0]));
                }

                // Looks up the existing record by packaging type code within the item's cached
                // collection; null means the row describes a new packaging type.
                var packagingType = packagingTypesCache[values[0]].Where(pt => pt.PackagingTypeCode == values[1]).FirstOrDefault();
                var packagingTypeObject = packagingType != null ? packagingType : provider.GetNewBO();

                // A new code with at least one non-empty value after trimming is added. The item
                // code and code that SetValues put on the object are recorded as kept. A row whose
                // values are all empty is ignored by both branches.
                if (packagingType == null && !String.IsNullOrEmpty(string.Concat(values.Where(p => !String.IsNullOrEmpty(p))))) {
                  SetValues(packagingTypeObject, propertyNames, values);
                  provider.AddBO(packagingTypeObject);

                  if (!packagingTypesNotToDelete.ContainsKey(packagingTypeObject.ItemCode)) {
                    packagingTypesNotToDelete.Add(packagingTypeObject.ItemCode, new List<string>());
                  }
                  packagingTypesNotToDelete[packagingTypeObject.ItemCode].Add(packagingTypeObject.PackagingTypeCode);
                }
                else if (!String.IsNullOrEmpty(values.Where(p => !String.IsNullOrEmpty(p)).FirstOrDefault())) {
                  // Only these five columns decide whether to write. An unchanged row causes no
                  // UpdateBO but is still marked as kept.
                  bool update = false;
                  if ((TordeniaBarcodeTypes)barcode.ConvertColumnToBOProperty(values[3]) != packagingType.BarcodeType) update = true;
                  // A null barcode on the record is treated as "" so it equals an empty CSV cell
                  // and does not force an update.
                  if ((string.IsNullOrEmpty(packagingType.Barcode) ? "" : packagingType.Barcode) != values[4]) update = true;
                  if (packagingType.Quantity != Convert.ToDouble(values[2])) update = true;
                  if ((bool)boolConvertor.ConvertColumnToBOProperty(values[5]) != packagingType.AskDuringReception) update = true;
                  if ((bool)boolConvertor.ConvertColumnToBOProperty(values[6]) != packagingType.HideDuringEnteringQuantity) update = true;
                  if (update) {
                    SetValues(packagingTypeObject, propertyNames, values);
                    provider.UpdateBO(packagingTypeObject, false, false);
                  }

                  if (!packagingTypesNotToDelete.ContainsKey(packagingTypeObject.ItemCode)) {
                    packagingTypesNotToDelete.Add(packagingTypeObject.ItemCode, new List<string>());
                  }
                  packagingTypesNotToDelete[packagingTypeObject.ItemCode].Add(packagingTypeObject.PackagingTypeCode);
                }
              }

              // remove the unnecessary packaging types
              foreach (var itemCode in packagingTypesCache.Keys) {
                foreach (var pt in packagingTypesCache[itemCode].Where(pt => !packagingTypesNotToDelete[itemCode].Contains(pt.PackagingTypeCode)).ToList()) {
                  provider.DeleteBO(pt);
                }
              }
            }
            // Reached only after every row and every delete succeeded; the status text is set
            // while the scope is still open.
            transactionScope.Complete();
            m_statusLabel.Text = "Import finished";
          }
        }
        catch (Exception ex) {
          // Any failure is logged, shown with its full text in a message box owned by this form,
          // and reflected in the status label.
          s_log.Error("", ex);
          MessageBox.Show(this, ex.ToString(), Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
          m_statusLabel.Text = "Error";
        }
      }
    }

    /// <summary>
    /// Same flow as ImportPackagingTypes for batch attributes. Rows use column 0 as item code,
    /// column 1 as batch attribute code and column 2 as value entry option, which is the only
    /// column compared for updates.
    /// </summary>
    private void ImportItemBatchAttributes(string path) {
      using (new CursorHelper(Cursors.WaitCursor)) {
        m_statusLabel.Text = "Importing CSV file...";
        TordeniaValueEntryOptionConvertor valueEntryConvertor = new TordeniaValueEntryOptionConvertor();
        try {
          string[] propertyNames = null;
          String[] lines = File.ReadAllLines(path);
          int line = -1;
          while (++line < lines.Length) {
            if (string.IsNullOrEmpty(lines[line].Trim())) {
              continue;
            }
            propertyNames = lines[line].Split(new[] { "\",\"", "','", "\";\"", "';'" }, StringSplitOptions.None);
            if (propertyNames.Length < 1) {
              break;
            }
            propertyNames = lines[line].Split(new char[] { ',', ';' });
            break;
          }
          if (propertyNames == null) {
            throw new Exception("File is empty !");
          }

          // trim all items
          for (int i = 0; i < propertyNames.Length; i++) {
            propertyNames[i] = propertyNames[i].Trim(new[] { ' ', '\t', '\"', '\'' });
          }

          // look for item code column
          int itemCodeColumnIndex = -1;
          for (int c = 0; c < propertyNames.Length; c++) {
            if (string.Compare(propertyNames[c], "ItemCode") == 0) {
              itemCodeColumnIndex = c;
            }
          }
          if (itemCodeColumnIndex < 0) {
            throw new Exception("ItemCode column not found !");
          }

          // Stored batch attributes per item code, queried once per distinct item code.
          var itemBatchAttributesCache = new TordeniaDictionary<string, Collection<TordeniaItemBatchAttribute>>();
          // Kept batch attribute codes are recorded per item code (the cache key).
          var itemBatchAtttributesNotToDelete = new TordeniaDictionary<string, List<string>>();
          using (var transactionScope = TordeniaDbConnection.GetNewTransactionScope()) {
            using (TordeniaDbConnection conn = GetOpenTordeniaDbConnection()) {
              TordeniaItemBatchAttributeProvider provider = new TordeniaItemBatchAttributeProvider(conn);
              while (++line < lines.Length) {
                if (string.IsNullOrEmpty(lines[line].Trim())) {
                  continue;
                }
                String[] values = StringHelper.SplitCSV(lines[line]);
                if (values.Length != propertyNames.Length) {
                  throw new Exception(string.Format("Line {0}: number of columns ({1}) doesn't match header ({2})", line + 1, values.Length, propertyNames.Length));
                }
                for (int i = 0; i < propertyNames.Length; i++) {
                  values[i] = values[i].Trim(new[] { ' ', '\t', '\"', '\'' });
                }
                if (!itemBatchAttributesCache.ContainsKey(values[0])) {
                    itemBatchAttributesCache.Add(values[0], provider.GetBatchAttributesOfItem(values[0]));
                }

                var itemBatchAttribute = itemBatchAttributesCache[values[0]].Where(ba => ba.BatchAttributeCode == values[1]).FirstOrDefault();
                var itemBatchAttributeObject = itemBatchAttribute != null ? itemBatchAttribute : provider.GetNewBO();

                // The test takes the first value, in column order, that differs from the item code
                // and requires it to be non-empty. Example: I1,B1,X passes on B1, while I1,,X is
                // skipped because the first differing value is the empty column 1.
                if (itemBatchAttribute == null && !String.IsNullOrEmpty(values.Where(v => v != values[0]).FirstOrDefault())) {
                  SetValues(itemBatchAttributeObject, propertyNames, values);
                  if (!itemBatchAtttributesNotToDelete.ContainsKey(values[0])) {
                    itemBatchAtttributesNotToDelete.Add(values[0], new List<string>());
                  }
                  itemBatchAtttributesNotToDelete[values[0]].Add(itemBatchAttributeObject.BatchAttributeCode);
                  provider.AddBO(itemBatchAttributeObject);
                }
                else if (!String.IsNullOrEmpty(values.Where(v => v != values[0]).FirstOrDefault())) {
                  bool update = false;
                  // Changes in columns other than the value entry option do not by themselves
                  // trigger UpdateBO.
                  if ((TordeniaValueEntryOption)valueEntryConvertor.ConvertColumnToBOProperty(values[2]) != itemBatchAttribute.ValueEntryOption) update = true;
                  if (update) {
                    SetValues(itemBatchAttributeObject, propertyNames, values);
                    provider.UpdateBO(itemBatchAttributeObject, false, false);
                  }

                  if (!itemBatchAtttributesNotToDelete.ContainsKey(values[0])) {
                    itemBatchAtttributesNotToDelete.Add(values[0], new List<string>());
                  }
                  itemBatchAtttributesNotToDelete[values[0]].Add(itemBatchAttribute.BatchAttributeCode);
                }
              }

              // remove the unnecessary batch attributes
              foreach (var itemCode in itemBatchAttributesCache.Keys) {
                // An item whose rows were all skipped has no kept entry, so the ContainsKey test
                // selects all its stored attributes for deletion; ToList snapshots the selection
                // before any DeleteBO call.
                var itemBatchAttributesToDelete = itemBatchAttributesCache[itemCode].Where(ba => !itemBatchAtttributesNotToDelete.ContainsKey(itemCode) || !itemBatchAtttributesNotToDelete[itemCode].Contains(ba.BatchAttributeCode)).ToList();
                foreach (var pt in itemBatchAttributesToDelete) {
                    provider.DeleteBO(pt);
                }
              }
            }
            transactionScope.Complete();
            m_statusLabel.Text = "Import finished";
          }
        }
        catch (Exception ex) {
          s_log.Error("", ex);
          MessageBox.Show(this, ex.ToString(), Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
          m_statusLabel.Text = "Error";
        }
      }
    }

    /// <summary>
    /// Imports user-defined object data of type T from a CSV file through the SBO connection,
    /// wrapped in a transaction scope.
    /// </summary>
    private void ImportType<T>(string importFilePath) where T : new() {
      using (new CursorHelper(Cursors.WaitCursor)) {
        try {
          FileInfo f = new FileInfo(importFilePath);
          // A missing file only sets the status text and returns, with no message box and no
          // exception.
          if (!f.Exists) {
            m_statusLabel.Text = "The file does not exist.";
            return;
          }

          m_statusLabel.Text = "Reading file ...";
          // Lets the form repaint the status label before the blocking import starts.
          Application.DoEvents();
          // The scope comes from TordeniaDbConnection but covers the SboConnection work; without
          // Complete nothing is committed.
          using (var transactionScope = TordeniaDbConnection.GetNewTransactionScope()) {
            using (SboConnection conn = GetOpenSboConnection()) {
              ImportUserDefinedObjectData<T>(f.FullName, conn);
            }
            transactionScope.Complete();
          }
          // Set after the scope is disposed, so it appears only once the commit has gone through.
          m_statusLabel.Text = "Import finished.";
        }
        catch (Exception ex) {
          s_log.Error("", ex);
          MessageBox.Show(ex.ToString());
          m_statusLabel.Text = "Error";
        }
      }
    }

    /// <summary>
    /// Same flow as ImportPackagingTypes for allergens. Rows use column 0 as item code, column 1 as
    /// allergen code and column 2 as the can-contain flag, which is the only column compared for
    /// updates.
    /// </summary>
    private void ImportAllergens(string path) {
      using (new CursorHelper(Cursors.WaitCursor)) {
        m_statusLabel.Text = "Importing CSV file...";
        SboBooleanConvertor boolConvertor = new SboBooleanConvertor();
        try {
          var allergensTypesNotToDelete = new TordeniaDictionary<string, List<string>>();
          string[] propertyNames = null;
          String[] lines = File.ReadAllLines(path);
          int line = -1;
          while (++line < lines.Length) {
            if (string.IsNullOrEmpty(lines[line].Trim())) {
              continue;
            }
            propertyNames = lines[line].Split(new[] { "\",\"", "','", "\";\"", "';'" }, StringSplitOptions.None);
            if (propertyNames.Length < 1) {
              break;
            }
            propertyNames = lines[line].Split(new char[] { ',', ';' });
            break;
          }
          if (propertyNames == null) {
            throw new Exception("File is empty !");
          }

          // trim all items
          for (int i = 0; i < propertyNames.Length; i++) {
            propertyNames[i] = propertyNames[i].Trim(new[] { ' ', '\t', '\"', '\'' });
          }

          // look for item code column
          int itemCodeColumnIndex = -1;
          for (int c = 0; c < propertyNames.Length; c++) {
            if (string.Compare(propertyNames[c], "ItemCode") == 0) {
              itemCodeColumnIndex = c;
            }
          }
          if (itemCodeColumnIndex < 0) {
            throw new Exception("ItemCode column not found !");
          }

          var allergensCache = new TordeniaDictionary<string, Collection<TordeniaItemAllergen>>();
          allergensTypesNotToDelete = new TordeniaDictionary<string, List<string>>();
          using (var transactionScope = TordeniaDbConnection.GetNewTransactionScope()) {
            using (TordeniaDbConnection conn = GetOpenTordeniaDbConnection()) {
              TordeniaItemAllergenProvider provider = new TordeniaItemAllergenProvider(conn);
              while (++line < lines.Length) {
                if (string.IsNullOrEmpty(lines[line].Trim())) {
                  continue;
                }
                String[] values = StringHelper.SplitCSV(lines[line]);
                if (values.Length != propertyNames.Length) {
                  throw new Exception(string.Format("Line {0}: number of columns ({1}) doesn't match header ({2})", line + 1, values.Length, propertyNames.Length));
                }
                for (int i = 0; i < propertyNames.Length; i++) {
                  values[i] = values[i].Trim(new[] { ' ', '\t', '\"', '\'' });
                }
                if (!allergensCache.ContainsKey(values[0])) {
                    allergensCache.Add(values[0], provider.GetAllergensOfItem(values[0]));
                }

                var allergenType = allergensCache[values[0]].Where(pt => pt.AllergenCode == values[1]).FirstOrDefault();
                var allergenObj = allergenType != null ? allergenType : provider.GetNewBO();

                if (allergenType == null && !String.IsNullOrEmpty(string.Concat(values.Where(p => !String.IsNullOrEmpty(p))))) {
                  SetValues(allergenObj, propertyNames, values);
                  // Runs on the filled object before AddBO; if it throws, the catch below reports
                  // the error and the transaction is not completed.
                  provider.CheckItemAllergen(allergenObj);
                  provider.AddBO(allergenObj);
                  
                  if (!allergensTypesNotToDelete.ContainsKey(allergenObj.ItemCode)) {
                    allergensTypesNotToDelete.Add(allergenObj.ItemCode, new List<string>());
                  }
                  allergensTypesNotToDelete[allergenObj.ItemCode].Add(allergenObj.AllergenCode);
                }
                else if (!String.IsNullOrEmpty(values.Where(p => !String.IsNullOrEmpty(p)).FirstOrDefault())) {
                  bool update = false;
                  // The CSV flag goes through SboBooleanConvertor before it is compared with the
                  // stored value.
                  if ((bool)boolConvertor.ConvertColumnToBOProperty(values[2]) != allergenType.CanContainAllergen) update = true;
                  if (update) {
                    SetValues(allergenObj, propertyNames, values);
                    provider.UpdateBO(allergenObj, false, false);
                  }
                  
                  if (!allergensTypesNotToDelete.ContainsKey(allergenObj.ItemCode)) {
                    allergensTypesNotToDelete.Add(allergenObj.ItemCode, new List<string>());
                  }
                  allergensTypesNotToDelete[allergenObj.ItemCode].Add(allergenObj.AllergenCode);
                }
              }

              // remove the unnecessary allergens
              foreach (var itemCode in allergensCache.Keys) {
                // Deletes each cached allergen that no row kept for its item; ToList snapshots the
                // selection before DeleteBO runs.
                foreach (var allergen in allergensCache[itemCode].Where(a => !allergensTypesNotToDelete[itemCode].Contains(a.AllergenCode)).ToList()) {
                  provider.DeleteBO(allergen);
                }
              }
            }
            transactionScope.Complete();
            m_statusLabel.Text = "Import finished";
          }
        }
        catch (Exception ex) {
          s_log.Error("", ex);
          MessageBox.Show(this, ex.ToString(), Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
          m_statusLabel.Text = "Error";
        }
      }
    }

    /// <summary>
    /// Reads the file as UTF-8 and splits on both CR and LF with empty entries removed, so CRLF
    /// endings and blank lines produce no empty rows. Each object from ReadFromCSV is passed to
    /// AddUpdateData. There is no transaction here; the caller's scope covers the work.
    /// </summary>
    private void ImportUserDefinedObjectData<T>(string csvFilePath, SboConnection conn) where T : new() {
      string[] lines = System.IO.File.ReadAllText(csvFilePath, Encoding.UTF8).Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);

      var _sboUserObjectMDProvider = new SboUserObjectMDProvider(conn);

      foreach (T bo in SboBusinessObjectHelper.ReadFromCSV<T>(lines, true)) {
        _sboUserObjectMDProvider.AddUpdateData(bo, null, null);
      }
    }

    /// <summary>
    /// Shows the shared file dialog filtered to CSV files and writes the chosen path into the given
    /// text box; cancelling leaves the box unchanged. The box's current text becomes the dialog's
    /// starting location.
    /// </summary>
    private void OpenFileDialogForCSV(Fensanix.Foundation.WinGui.Sbo.TextBox csvFilePathTextBox) {
      if (!string.IsNullOrEmpty(csvFilePathTextBox.Text)) {
        openFileDialog1.InitialDirectory = csvFilePathTextBox.Text;
      }
      openFileDialog1.Filter = "CSV Files|*.csv";
      if (openFileDialog1.ShowDialog() == DialogResult.OK) {
        csvFilePathTextBox.Text = openFileDialog1.FileName;
      }
    }

    /// <summary>
    /// Browse button for the route header CSV path.
    /// </summary>
    private void m_btnBrowseImportRouteHeader_Click(object sender, EventArgs e) {
      OpenFileDialogForCSV(m_txtFileLocationImportRouteHeader);
    }

    /// <summary>
    /// Browse button for the route line CSV path.
    /// </summary>
    private void m_btnBrowseImportRouteLine_Click(object sender, EventArgs e) {
      OpenFileDialogForCSV(m_txtFileLocationImportRouteLine);
    }
  }
}
