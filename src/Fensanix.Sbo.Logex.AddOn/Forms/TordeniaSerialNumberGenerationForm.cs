/*
 * Provides a dialog that fills a serial number pool with new serial numbers, either generated from
 * pattern settings or imported from a CSV file. Validation handlers on the edit fields copy
 * prefix, suffix, length, disallowed characters and randomization into the shared pool object and
 * recompute the suggested start number. The start field itself is given the pool's prefix and
 * suffix, and it is raised past the pool's last generated number when it is lower. Generation and
 * import both end in AddNewSerialNumbersToDB, which uses one transaction to optionally save the
 * pool, reject numbers already stored for the pool's item and insert the rest in batches. The
 * parent is then refreshed by pool code and the dialog closes.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Numerics;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Transactions;
using System.Windows.Forms;

using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Data;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Generators.SerialNumberController;
using Fensanix.Sbo.Logex.Data.Providers;
using FensanixErrors = Fensanix.Sbo.Logex.Data.FensanixErrors;

namespace Fensanix.Sbo.Logex.AddOn.Forms
{
  /// <summary>
  /// Loads the layout from the embedded .srf resource named here rather than building the form in
  /// code.
  /// </summary>
  [SboFormAttribute(SboFormLoadType.XmlFile, "TORDENIA_0073", "TORDENIA_0066", SBOResourceFileName =
"Fensanix.Sbo.Logex.AddOnPlugin.Forms.Srf.TordeniaSerialNumberGenerationForm.srf")]
  public class TordeniaSerialNumberGenerationForm : SboForm
  {
    private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    private FormEditText m_prefixEditText;
    private FormEditText m_suffixEditText;
    private FormEditText m_randomizationNumberEditText;
    private FormEditText m_totalLengthEditText;
    private FormEditText m_disallowedCharactersEditText;
    private FormEditText m_numberOfSerialNumbersEditText;
    private FormEditText m_startSerialNumberEditText;
    private FormButton m_generateButton;
    private FormButton m_importButton;

    /// <summary>
    /// Shared state for the whole dialog: the validate handlers write settings into it, and
    /// generation and the database save read from it.
    /// </summary>
    private readonly TordeniaSerialNumberPool m_serialNumberPoolBO;
    /// <summary>
    /// Callback invoked with the pool code after a successful generate or import, so the calling
    /// form can reload that pool before this dialog closes.
    /// </summary>
    private readonly System.Action<object> m_refreshParentByCode;

    public TordeniaSerialNumberGenerationForm(SboAddOn parent, SboForm parentForm, TordeniaSerialNumberPool
      serialNumberPoolBO, Action<object> refreshParentByCode) : base(parent, parentForm)
    {
      m_serialNumberPoolBO = serialNumberPoolBO;
      m_refreshParentByCode = refreshParentByCode;
    }

    /// <summary>
    /// The order matters: items must exist before events are wired to them, and LoadFormData
    /// enables and disables the buttons and fields, so it has to run last.
    /// </summary>
    public override void Initialize()
    {
      base.Initialize();

      LocalizationKey = "Logex.AddOn.Forms.SerialNumberGeneration";

      InitializeItems_Fields();
      InitializeItems_Buttons();
      InitializeItems_Events();

      LoadFormData();
    }

    private void InitializeItems_Fields()
    {
      m_prefixEditText = AddEditText("PREFIX", "Logex.AddOn.Forms.SerialNumberGeneration.Prefix",
        SboUserDataSourceDataType.ShortText, SboBusinessObjectType.None, null, false, false);
      m_suffixEditText = AddEditText("SUFFIX", "Logex.AddOn.Forms.SerialNumberGeneration.Suffix",
        SboUserDataSourceDataType.ShortText, SboBusinessObjectType.None, null, false, false);
      m_randomizationNumberEditText = AddEditText("RAND", "Logex.AddOn.Forms.SerialNumberGeneration.RandomizationNumber",
        SboUserDataSourceDataType.ShortNumber, SboBusinessObjectType.None, null, false, false);
      m_totalLengthEditText = AddEditText("TOTL", "Logex.AddOn.Forms.SerialNumberGeneration.TotalLength",
        SboUserDataSourceDataType.ShortNumber, SboBusinessObjectType.None, null, false, false);
      m_disallowedCharactersEditText = AddEditText("DISCH", "Logex.AddOn.Forms.SerialNumberGeneration.DisallowedCharacters",
        SboUserDataSourceDataType.ShortText, SboBusinessObjectType.None, null, false, false);
      m_numberOfSerialNumbersEditText = AddEditText("NOSN", "Logex.AddOn.Forms.SerialNumberGeneration.NumberOfSerialNumbers",
        SboUserDataSourceDataType.ShortNumber, SboBusinessObjectType.None, null, false, false);
      m_startSerialNumberEditText = AddEditText("START", "Logex.AddOn.Forms.SerialNumberGeneration.StartSerialNumber",
        SboUserDataSourceDataType.ShortText, SboBusinessObjectType.None, null, false, false);
    }

    private void InitializeItems_Buttons()
    {
      m_generateButton = AddButton("BTN_GEN", "Logex.AddOn.Forms.SerialNumberGeneration.Generate");
      m_importButton = AddButton("BTN_IMP", "Logex.AddOn.Forms.SerialNumberGeneration.Import");
    }

    private void InitializeItems_Events()
    {
      m_generateButton.SboButton.ItemPressed += m_generateButton_ItemPressed;
      m_importButton.SboButton.ItemPressed += m_importButton_ItemPressed;

      m_prefixEditText.SboEditText.Validate += m_prefixEditText_Validate;
      m_suffixEditText.SboEditText.Validate += m_suffixEditText_Validate;
      m_disallowedCharactersEditText.SboEditText.Validate += m_disallowedCharactersEditText_Validate;
      m_totalLengthEditText.SboEditText.Validate += m_totalLengthEditText_Validate;
      m_randomizationNumberEditText.SboEditText.Validate += m_randomizationNumberEditText_Validate;
      m_startSerialNumberEditText.SboEditText.Validate += m_startSerialNumberEditText_Validate;
    }

    /// <summary>
    /// Re-entry guard for the start-number handler, which rewrites its own field while it runs.
    /// </summary>
    private bool IsStartSerialNumberEditTextValidate { get; set; }

    /// <summary>
    /// Unlike the other handlers, this one acts before the value is accepted. It normalizes the
    /// typed start number to upper case with the pool's prefix and suffix, then checks it against
    /// the last generated number.
    /// </summary>
    private void m_startSerialNumberEditText_Validate(object sender, ItemEventArgs e)
    {
      // Skips the after-action pass, and skips nested calls raised while this handler is rewriting
      // the field.
      if (!e.BeforeAction || IsStartSerialNumberEditTextValidate)
      {
        return;
      }

      try
      {
        IsStartSerialNumberEditTextValidate = true;


        m_startSerialNumberEditText.ValueString = m_startSerialNumberEditText.ValueString?.ToUpper(CultureInfo.InvariantCulture);
        // An empty field becomes just prefix plus suffix, because concatenating null yields an
        // empty string.
        if (m_startSerialNumberEditText.ValueString == null)
        {
          m_startSerialNumberEditText.ValueString = m_serialNumberPoolBO.Prefix + m_startSerialNumberEditText.ValueString + 
                                                    m_serialNumberPoolBO.Suffix;
        }
        else
        {
          if (m_serialNumberPoolBO.Prefix != null && 
              !m_startSerialNumberEditText.ValueString.StartsWith(m_serialNumberPoolBO.Prefix, StringComparison.Ordinal))
          {
            m_startSerialNumberEditText.ValueString = m_serialNumberPoolBO.Prefix + m_startSerialNumberEditText.ValueString;
          }

          if (m_serialNumberPoolBO.Suffix != null && 
              !m_startSerialNumberEditText.ValueString.EndsWith(m_serialNumberPoolBO.Suffix, StringComparison.Ordinal))
          {
            m_startSerialNumberEditText.ValueString = m_startSerialNumberEditText.ValueString + m_serialNumberPoolBO.Suffix;
          }
        }


        // Worked example: TotalLength 10, Prefix "AB", Suffix "X" gives numberCount 10 - 2 - 1 =
        // 7. The middle seven characters of both strings are then compared. Substring expects the
        // value to be at least prefix length plus numberCount long.
        if (m_serialNumberPoolBO.TotalLength.HasValue && m_startSerialNumberEditText.ValueString != null)
        {
          int numberCount = m_serialNumberPoolBO.TotalLength.Value - (m_serialNumberPoolBO.Prefix?.Length ?? 0) - (m_serialNumberPoolBO.Suffix?.Length ?? 0);
          string startPartTomove = m_startSerialNumberEditText.ValueString.Substring(m_serialNumberPoolBO.Prefix?.Length ?? 0, numberCount);
          // When the pool has no last generated number, an empty string is incremented instead, so
          // the minimum allowed start is whatever the number system produces for empty plus one.
          string lastPartToCompare =
            String.IsNullOrEmpty(m_serialNumberPoolBO.LastGeneratedSerialNumber)
              ? String.Empty
              : m_serialNumberPoolBO.LastGeneratedSerialNumber.Substring(m_serialNumberPoolBO.Prefix?.Length ?? 0, numberCount);

          CustomAlphanumericNumberSystem numberSystem = new CustomAlphanumericNumberSystem(
            m_serialNumberPoolBO.DisallowedCharacters);
          lastPartToCompare = numberSystem.IncrementString(lastPartToCompare, BigInteger.One);

          // Values are compared numerically through the custom number system, not as strings. If
          // the typed start is lower than last-plus-one, it is replaced by last-plus-one,
          // left-padded to numberCount with the system's first character and wrapped in prefix and
          // suffix.
          if (numberSystem.GetBigIntegerFromString(startPartTomove) < 
              numberSystem.GetBigIntegerFromString(lastPartToCompare))
          {
            m_startSerialNumberEditText.ValueString = m_serialNumberPoolBO.Prefix + 
                lastPartToCompare.PadLeft(numberCount, numberSystem.Characters[0]) + m_serialNumberPoolBO.Suffix;
          }
        }
      }
      finally
      {
        IsStartSerialNumberEditTextValidate = false;
      }
    }

    private void m_randomizationNumberEditText_Validate(object sender, ItemEventArgs e)
    {
      if (e.BeforeAction)
      {
        return;
      }

      // Stored only after the value is accepted. A null ValueInt clears the pool setting.
      m_serialNumberPoolBO.RandomizationNumber = m_randomizationNumberEditText.ValueInt;
    }

    private void m_totalLengthEditText_Validate(object sender, ItemEventArgs e)
    {
      if (e.BeforeAction)
      {
        return;
      }

      // A new length changes how many characters lie between prefix and suffix, so the suggested
      // start number is rebuilt.
      m_serialNumberPoolBO.TotalLength = m_totalLengthEditText.ValueInt;
      RecalculateStartSerialNumber();
    }

    private void m_disallowedCharactersEditText_Validate(object sender, ItemEventArgs e)
    {
      if (e.BeforeAction)
      {
        return;
      }

      // The chained assignment writes the upper-cased text back to the field and into the pool in
      // one step. The allowed alphabet changes with this value, so the start number is recomputed.
      m_serialNumberPoolBO.DisallowedCharacters = m_disallowedCharactersEditText.ValueString = m_disallowedCharactersEditText.ValueString?.ToUpper(CultureInfo.InvariantCulture);
      RecalculateStartSerialNumber();
    }

    private void m_suffixEditText_Validate(object sender, ItemEventArgs e)
    {
      if (e.BeforeAction)
      {
        return;
      }

      // Upper-cased for the same reason as the prefix, so that the ordinal StartsWith and EndsWith
      // checks in the start-number handler match.
      m_serialNumberPoolBO.Suffix = m_suffixEditText.ValueString = m_suffixEditText.ValueString?.ToUpper(CultureInfo.InvariantCulture);
      RecalculateStartSerialNumber();
    }

    private void m_prefixEditText_Validate(object sender, ItemEventArgs e)
    {
      if (e.BeforeAction)
      {
        return;
      }

      m_serialNumberPoolBO.Prefix = m_prefixEditText.ValueString = m_prefixEditText.ValueString?.ToUpper(CultureInfo.InvariantCulture);
      RecalculateStartSerialNumber();
    }

    private void m_importButton_ItemPressed(object sender, SboButtonEventArgs e)
    {
      if (e.BeforeAction)
      {
        return;
      }

      // The file dialog runs on its own single-threaded-apartment thread, which Windows Forms
      // dialogs require, instead of on the thread that raised the event.
      var serialNumberImportThread = new Thread(ImportThread);
      serialNumberImportThread.SetApartmentState(ApartmentState.STA);
      serialNumberImportThread.Start();
    }

    private void ImportThread()
    {
      try
      {
        TordeniaFileBrowserForm fileDialog = new TordeniaFileBrowserForm("CSV (*.csv)|*.csv");
        fileDialog.ShowDialog();
        // A cancelled dialog leaves no existing file name, so nothing is imported and the form
        // stays open.
        if (File.Exists(fileDialog.FileName))
        {
          var serialNumbers = GetSerialNumbersFromFile(fileDialog);

          // Duplicates within the file are detected with default case-sensitive string equality.
          // They abort the import before any database work.
          if (serialNumbers.Distinct().Count() != serialNumbers.Count)
          {
            throw new FensanixException(FensanixErrors.DuplicatedSerialNumbersInTheFile(s_log));
          }

          ValidateCharactersOfSerialNumbers(serialNumbers);
          // Passes false so the pool record is not saved, because imported numbers don't change
          // the pool's pattern or last generated number.
          AddNewSerialNumbersToDB(serialNumbers, false);

          m_refreshParentByCode(m_serialNumberPoolBO.Code);
          Close();
        }
      }
      catch (Exception exception)
      {
        if (exception is ThreadAbortException)
        {
          throw; // for windows forms we need to re-throw this exception
        }

        s_log.Error(exception.Message, exception);
        // Errors on this thread cannot reach the form's normal handling, so they are logged and
        // shown in the status bar instead.
        Parent.SetStatusBarMessage(ExceptionHelper.Format(exception, CultureInfo.InvariantCulture), SboStatusBarMessageTime.Medium, 
          SboStatusBarMessageType.Error);
      }
    }

    private static List<string> GetSerialNumbersFromFile(TordeniaFileBrowserForm fileBrowserForm)
    {
      var result = new List<string>();

      // Encoding.Default is the system's ANSI code page on .NET Framework.
      using (StreamReader reader = new StreamReader(fileBrowserForm.FileName, Encoding.Default))
      {
        while (!reader.EndOfStream)
        {
          // Only the first field of each line is kept, whether the line is separated by
          // semicolons, commas or tabs. For example, "SN001;Box 4" yields "SN001". Lines whose
          // first field is empty are skipped.
          string[] parameters = reader.ReadLine()?.Split(';', ',', '\t');
          if (parameters == null || parameters.Length == 0)
          {
            continue;
          }

          if (String.IsNullOrEmpty(parameters[0]))
          {
            continue;
          }

          result.Add(parameters[0]);
        }
      }

      return result;
    }

    private static void ValidateCharactersOfSerialNumbers(List<string> serialNumbers)
    {
      foreach (var serialNumber in serialNumbers)
      {
        foreach (var character in serialNumber)
        {
          // Only '0'-'9' and 'A'-'Z' are accepted. A lowercase 'a' (above 'Z') and '-' (below '0')
          // both fail, and the first bad character stops the whole import.
          if ((character < '0') ||
              ((character > '9') && (character < 'A')) ||
              ((character > 'Z')))
          {
            throw new FensanixException(FensanixErrors.SerialNumberMayOnlyContainDigitsAndCapitalLetters(s_log, serialNumber));
          }
        }
      }
    }

    /// <summary>
    /// Resets the start number to the number system's representation of one, padded between prefix
    /// and suffix. Example: total length 8, prefix "AB", empty suffix gives numberCount 6, so the
    /// result is "AB" plus the representation of one padded to six characters. A length of zero or
    /// less clears the field.
    /// </summary>
    private void RecalculateStartSerialNumber()
    {
      var numberSystem = new CustomAlphanumericNumberSystem(m_disallowedCharactersEditText.ValueString);
      // An empty total length counts as zero, which leads to the empty result.
      int numberCount = m_totalLengthEditText.ValueInt ?? 0;
      numberCount -= m_prefixEditText.ValueString.Length + m_suffixEditText.ValueString.Length;
      m_startSerialNumberEditText.ValueString = numberCount > 0
        ? m_prefixEditText.ValueString +
          numberSystem.GetStringFromBigInteger(BigInteger.One).PadLeft(numberCount, numberSystem.Characters[0]) +
          m_suffixEditText.ValueString
        : String.Empty;
    }

    private void m_generateButton_ItemPressed(object sender, SboButtonEventArgs e)
    {
      if (e.BeforeAction)
      {
        return;
      }

      // Item1 holds the new serial numbers and Item2 the last one generated. Empty numeric fields
      // are passed as zero.
      var serialNumberAndLSerialNumberTuple = SerialNumberController.GetNewSerialNumbersAndLastGeneratedSerialNumber(
        m_prefixEditText.ValueString,
        m_suffixEditText.ValueString,
        m_randomizationNumberEditText.ValueInt ?? 0,
        m_totalLengthEditText.ValueInt ?? 0,
        m_disallowedCharactersEditText.ValueString,
        m_numberOfSerialNumbersEditText.ValueInt ?? 0,
        m_startSerialNumberEditText.ValueString);

      // Set before the save so that UpdateBO, called with saveSerialNumberPool true, stores the
      // new last number in the same transaction as the inserted serials.
      m_serialNumberPoolBO.LastGeneratedSerialNumber = serialNumberAndLSerialNumberTuple.Item2;
      AddNewSerialNumbersToDB(serialNumberAndLSerialNumberTuple.Item1, true);


      m_refreshParentByCode(m_serialNumberPoolBO.Code);
      Close();
    }

    /// <summary>
    /// An empty list returns before any connection or transaction is opened.
    /// </summary>
    private void AddNewSerialNumbersToDB(List<string> serialNumbers, bool saveSerialNumberPool)
    {
      if (serialNumbers.Count <= 0)
      {
        return;
      }

      // The pool update, the duplicate check and all inserts share one transaction scope. If any
      // step throws before Complete, the whole set is rolled back.
      using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
      {
        using (var sboConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection())
        {
          if (saveSerialNumberPool)
          {
            var serialNumberPoolProvider = new TordeniaSerialNumberPoolProvider(sboConnection);
            serialNumberPoolProvider.UpdateBO(m_serialNumberPoolBO, true, false);
          }

          var serialNumbersFromDB = new List<string>();
          // Loads every serial number already stored for the pool's item, so the new numbers can
          // be checked against the full set.
          using (ISboRecordset queryResult = SboRecordsetHelper.RunQuery(s_log,
            SboCommands.GetSerialNumbersByItemCode(sboConnection.DbTool, m_serialNumberPoolBO.ItemCode), sboConnection))
          {
            while (!queryResult.EoF)
            {
              serialNumbersFromDB.Add(queryResult.GetTypedValue<string>("SerialNumber"));

              queryResult.MoveNext();
            }
          }

          CheckDuplicatesOfNewSerialNumbersInDB(serialNumbers, serialNumbersFromDB);

          FillAndAddNewBOs(serialNumbers, new TordeniaSerialNumberProvider(sboConnection));
        }

        scope.Complete();
      }
    }

    private static void CheckDuplicatesOfNewSerialNumbersInDB(List<string> serialNumbers,
      List<string> serialNumbersInDB)
    {
      // Sorting with the same ordinal comparer used by BinarySearch is required; a different order
      // would make the search results meaningless. Each lookup is then logarithmic, which matters
      // for large imports.
      serialNumbersInDB.Sort(StringComparer.Ordinal);
      foreach (var newSerialNumber in serialNumbers)
      {
        // The first clash throws and stops the save, so nothing from this batch is inserted.
        if (serialNumbersInDB.BinarySearch(newSerialNumber, StringComparer.Ordinal) >= 0)
        {
          throw new FensanixException(FensanixErrors.SerialNumberAlreadyExistsCantBeImported(s_log, newSerialNumber));
        }
      }
    }

    /// <summary>
    /// Builds records tied to the pool's code and item and sends them in chunks of at most 1000.
    /// For example, 2500 numbers go out as 1000, 1000 and then the remaining 500 at the end.
    /// </summary>
    private void FillAndAddNewBOs(List<string> serialNumbers, TordeniaSerialNumberProvider serialNumberProvider)
    {
      var serialNumberInfoList = new Collection<SerialNumberInfo>();
      foreach (string serialNumber in serialNumbers)
      {
        var serialNumberInfo = new SerialNumberInfo();
        serialNumberInfo.SerialNumber = serialNumber;
        serialNumberInfo.PoolCode = m_serialNumberPoolBO.Code;
        serialNumberInfo.ItemCode = m_serialNumberPoolBO.ItemCode;
        serialNumberInfoList.Add(serialNumberInfo);

        if (serialNumberInfoList.Count >= 1000)
        {
          serialNumberProvider.GetCreateSerialNumberKeyList(m_serialNumberPoolBO.ItemCode, serialNumberInfoList,
            null, null, true, null, null, false, null);
          // Clearing after each flush keeps the collection from resending records already created.
          serialNumberInfoList.Clear();
        }
      }

      if (serialNumberInfoList.Count > 0)
      {
        serialNumberProvider.GetCreateSerialNumberKeyList(m_serialNumberPoolBO.ItemCode, serialNumberInfoList,
          null, null, true, null, null, false, null);
      }
    }

    private void LoadFormData()
    {
      if (m_serialNumberPoolBO != null)
      {
        // A pool with a total length has already been generated. Its settings are shown, locked
        // and continued from the last number, and import is disabled.
        if (m_serialNumberPoolBO.TotalLength != null)
        {
          PrefillFieldsByLoadedPool();
          EnableOrDisablePrefillableFields(false);
          m_importButton.SboButton.Enabled = false;
        }
        else
        {
          // A pool without a pattern but with assigned serial numbers keeps its settings locked
          // and generation disabled, while import stays available.
          bool isPoolUsed = DoesSerialNumberPoolHaveAssignedSerialNumbers();

          EnableOrDisablePrefillableFields(!isPoolUsed);

          if (isPoolUsed)
          {
            FormMode = SboFormMode.OK;
          }

          m_generateButton.SboButton.Enabled = !isPoolUsed;
          m_importButton.SboButton.Enabled = true;
        }
      }
    }

    /// <summary>
    /// Only whether at least one serial number with this pool code comes back matters; the rows
    /// themselves are discarded.
    /// </summary>
    private bool DoesSerialNumberPoolHaveAssignedSerialNumbers()
    {
      bool result = false;

      using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
      {
        using (var sboConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection())
        {
          var serialNumberProvider = new TordeniaSerialNumberProvider(sboConnection);

          var serialNumbers = new List<TordeniaSerialNumber>();

          var whereClause = (sboConnection.DbTool.GetQueryBuilder().EscColumnName("PoolCode")
            .Eq.String_(m_serialNumberPoolBO.Code)).ToString();

          serialNumberProvider.GetBOsByWhereClause(s_log, whereClause, null, 1, false, serialNumbers, false);

          if (serialNumbers.Count > 0)
          {
            result = true;
          }
        }

        scope.Complete();
      }

      return result;
    }

    /// <summary>
    /// Precondition: TotalLength and LastGeneratedSerialNumber are set, and the last number is at
    /// least prefix length plus numberCount long. The suggested start is last-plus-one in the
    /// pool's number system.
    /// </summary>
    private void PrefillFieldsByLoadedPool()
    {
      // Prefix and suffix are written through the user data source rather than ValueString.
      m_prefixEditText.UserDataSource.Value = m_serialNumberPoolBO.Prefix;
      m_suffixEditText.UserDataSource.Value = m_serialNumberPoolBO.Suffix;
      m_randomizationNumberEditText.ValueInt = m_serialNumberPoolBO.RandomizationNumber;
      m_totalLengthEditText.ValueInt = m_serialNumberPoolBO.TotalLength;
      m_disallowedCharactersEditText.ValueString = m_serialNumberPoolBO.DisallowedCharacters;

      var numberSystem = new CustomAlphanumericNumberSystem(m_serialNumberPoolBO.DisallowedCharacters);
      int numberCount = m_serialNumberPoolBO.TotalLength.Value - (m_serialNumberPoolBO.Prefix?.Length ?? 0) -
                        (m_serialNumberPoolBO.Suffix?.Length ?? 0);
      string startPartTomove = m_serialNumberPoolBO.LastGeneratedSerialNumber.Substring(
        m_serialNumberPoolBO.Prefix?.Length ?? 0, numberCount);
      m_startSerialNumberEditText.ValueString = m_serialNumberPoolBO.Prefix +
        numberSystem.IncrementString(startPartTomove, BigInteger.One).PadLeft(numberCount, numberSystem.Characters[0]) +
        m_serialNumberPoolBO.Suffix;
    }

    /// <summary>
    /// Randomization, length, prefix, suffix and disallowed characters are toggled together. The
    /// start-number and count fields stay editable either way.
    /// </summary>
    private void EnableOrDisablePrefillableFields(bool enable)
    {
      m_startSerialNumberEditText.SboEditText.Value = m_startSerialNumberEditText.SboEditText.Value;

      m_prefixEditText.SboEditText.Enabled = enable;
      m_suffixEditText.SboEditText.Enabled = enable;
      m_randomizationNumberEditText.SboEditText.Enabled = enable;
      m_totalLengthEditText.SboEditText.Enabled = enable;
      m_disallowedCharactersEditText.SboEditText.Enabled = enable;
    }
  }
}
