/*
 * Holds XML-serializable row types for document data: export-process rows, expense
 * tax-jurisdiction rows, additional-expense rows and bin-allocation rows. Each tracked numeric
 * member pairs three parts: a nullable backing field, a non-nullable property that reads 0 when
 * unset, and a Specified companion hidden from the XML by XmlIgnore. A ShouldSerialize method goes
 * with each of these members. Assigning the property stores the value and raises a per-member flag
 * that nothing in these classes lowers again. Writing false to the Specified companion clears the
 * value but leaves that flag raised. String members are plain pass-through properties with no
 * presence tracking.
 */
namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.XmlSerializing
{

    /// <summary>
    /// Export-process row. The numeric codes and numbers use the nullable-field, sticky-flag and
    /// Specified pattern. The four date members and LadingBillNumber are kept as unparsed strings.
    /// </summary>
    public class TordeniaBOMBODocumentExportProcessesRow
    {

        /// <summary>
        /// Sticky flags, one per tracked numeric member. Each is set only by that member's property
        /// setter and read only by the matching ShouldSerialize method; nothing in the class resets
        /// them to false.
        /// </summary>
        private bool _shouldSerializeLadingBillTypeCode;

        private bool _shouldSerializeExportationRegistryNumber;

        private bool _shouldSerializeExportationNatureCode;

        private bool _shouldSerializeExportationDeclarationNumber;

        private bool _shouldSerializeExportationDocumentTypeCode;

        private bool _shouldSerializeLineNumber;

        /// <summary>
        /// Null means the value was never assigned, or was cleared through the Specified companion.
        /// The nullable type is what lets an unset value be told apart from an explicit 0.
        /// </summary>
        private long? lineNumberField;

        private long? exportationDocumentTypeCodeField;

        private long? exportationDeclarationNumberField;

        /// <summary>
        /// Dates are held as strings, so no format, range or ordering between the dates is checked
        /// here; whatever text is assigned is what gets serialized.
        /// </summary>
        private string exportationDeclarationDateField;

        private long? exportationNatureCodeField;

        private long? exportationRegistryNumberField;

        private string exportationRegistryDateField;

        private string ladingBillNumberField;

        private string ladingBillDateField;

        private string merchandiseLeftCustomsDateField;

        private long? ladingBillTypeCodeField;


        /// <summary>
        /// An unset value reads as 0, exactly like an explicit 0. Callers that must know whether a
        /// value was given have to ask LineNumberSpecified, not this getter.
        /// </summary>
        public long LineNumber
        {
            get
            {
                if (lineNumberField.HasValue)
                {
                    return lineNumberField.Value;
                }
                else
                {
                    return default(long);
                }
            }
            set
            {
                // The flag is raised for every assignment, zero included, so an explicit 0 still
                // counts as given for ShouldSerializeLineNumber.
                lineNumberField = value;
                _shouldSerializeLineNumber = true;
            }
        }

        /// <summary>
        /// XmlIgnore keeps this companion out of the XML itself. XmlSerializer's Specified naming
        /// pattern reads it to decide whether the LineNumber element is present.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LineNumberSpecified
        {
            get
            {
                // Presence comes from the nullable field alone, so this only turns true after the
                // LineNumber setter has run.
                return lineNumberField != null;
            }
            set
            {
                // Only false has an effect: it nulls the field but leaves
                // _shouldSerializeLineNumber raised. Assigning true is ignored. That is harmless
                // when XmlSerializer marks an element present after reading it, because the
                // property setter has already stored the value by then.
                if (value == false)
                {
                    lineNumberField = null;
                }
            }
        }

        /// <summary>
        /// Same scheme as LineNumber. Unset reads as 0, and assignment stores the value and raises
        /// _shouldSerializeExportationDocumentTypeCode.
        /// </summary>
        public long ExportationDocumentTypeCode
        {
            get
            {
                if (exportationDocumentTypeCodeField.HasValue)
                {
                    return exportationDocumentTypeCodeField.Value;
                }
                else
                {
                    return default(long);
                }
            }
            set
            {
                exportationDocumentTypeCodeField = value;
                _shouldSerializeExportationDocumentTypeCode = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ExportationDocumentTypeCodeSpecified
        {
            get
            {
                return exportationDocumentTypeCodeField != null;
            }
            set
            {
                // Clearing through the companion leaves the getter returning 0 and the Specified
                // getter false, but _shouldSerializeExportationDocumentTypeCode stays true.
                if (value == false)
                {
                    exportationDocumentTypeCodeField = null;
                }
            }
        }

        /// <summary>
        /// Held as a long, so any leading zeros in a declaration number are not preserved. Unset
        /// reads as 0.
        /// </summary>
        public long ExportationDeclarationNumber
        {
            get
            {
                if (exportationDeclarationNumberField.HasValue)
                {
                    return exportationDeclarationNumberField.Value;
                }
                else
                {
                    return default(long);
                }
            }
            set
            {
                exportationDeclarationNumberField = value;
                _shouldSerializeExportationDeclarationNumber = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ExportationDeclarationNumberSpecified
        {
            get
            {
                return exportationDeclarationNumberField != null;
            }
            set
            {
                if (value == false)
                {
                    exportationDeclarationNumberField = null;
                }
            }
        }

        /// <summary>
        /// Untracked string with no Specified companion or flag; XmlSerializer omits a null string
        /// element by default.
        /// </summary>
        public string ExportationDeclarationDate
        {
            get
            {
                return exportationDeclarationDateField;
            }
            set
            {
                exportationDeclarationDateField = value;
            }
        }

        /// <summary>
        /// Tracked like the other codes. The value is stored as assigned with no check against any
        /// list of valid codes.
        /// </summary>
        public long ExportationNatureCode
        {
            get
            {
                if (exportationNatureCodeField.HasValue)
                {
                    return exportationNatureCodeField.Value;
                }
                else
                {
                    return default(long);
                }
            }
            set
            {
                exportationNatureCodeField = value;
                _shouldSerializeExportationNatureCode = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ExportationNatureCodeSpecified
        {
            get
            {
                return exportationNatureCodeField != null;
            }
            set
            {
                if (value == false)
                {
                    exportationNatureCodeField = null;
                }
            }
        }

        /// <summary>
        /// Unset reads as 0; assignment raises _shouldSerializeExportationRegistryNumber, which
        /// stays raised even if the value is later cleared.
        /// </summary>
        public long ExportationRegistryNumber
        {
            get
            {
                if (exportationRegistryNumberField.HasValue)
                {
                    return exportationRegistryNumberField.Value;
                }
                else
                {
                    return default(long);
                }
            }
            set
            {
                exportationRegistryNumberField = value;
                _shouldSerializeExportationRegistryNumber = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ExportationRegistryNumberSpecified
        {
            get
            {
                return exportationRegistryNumberField != null;
            }
            set
            {
                if (value == false)
                {
                    exportationRegistryNumberField = null;
                }
            }
        }

        /// <summary>
        /// Untracked string, paired in meaning with ExportationRegistryNumber but not validated
        /// against it.
        /// </summary>
        public string ExportationRegistryDate
        {
            get
            {
                return exportationRegistryDateField;
            }
            set
            {
                exportationRegistryDateField = value;
            }
        }

        /// <summary>
        /// Kept as a string, unlike the numeric LadingBillTypeCode, so any text, including leading
        /// zeros, passes through unchanged.
        /// </summary>
        public string LadingBillNumber
        {
            get
            {
                return ladingBillNumberField;
            }
            set
            {
                ladingBillNumberField = value;
            }
        }

        public string LadingBillDate
        {
            get
            {
                return ladingBillDateField;
            }
            set
            {
                ladingBillDateField = value;
            }
        }

        /// <summary>
        /// Untracked string date; a null value is left out of the XML.
        /// </summary>
        public string MerchandiseLeftCustomsDate
        {
            get
            {
                return merchandiseLeftCustomsDateField;
            }
            set
            {
                merchandiseLeftCustomsDateField = value;
            }
        }

        /// <summary>
        /// Last tracked member of the row. Same nullable-field and flag scheme as the other codes.
        /// </summary>
        public long LadingBillTypeCode
        {
            get
            {
                if (ladingBillTypeCodeField.HasValue)
                {
                    return ladingBillTypeCodeField.Value;
                }
                else
                {
                    return default(long);
                }
            }
            set
            {
                ladingBillTypeCodeField = value;
                _shouldSerializeLadingBillTypeCode = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LadingBillTypeCodeSpecified
        {
            get
            {
                return ladingBillTypeCodeField != null;
            }
            set
            {
                // Nulls the field only; the sticky flag is untouched, so
                // ShouldSerializeLadingBillTypeCode keeps returning true.
                if (value == false)
                {
                    ladingBillTypeCodeField = null;
                }
            }
        }

        /// <summary>
        /// Returns true at once if the setter ever ran. Otherwise it compares the field with 0
        /// using the lifted nullable operator, where null is unequal to 0. The setter is the only
        /// place that stores a non-null value, and it raises the flag too, so the fallback is
        /// reached only with a null field and also yields true.
        /// </summary>
        public virtual bool ShouldSerializeLineNumber()
        {
            if (_shouldSerializeLineNumber)
            {
                return true;
            }

            return this.lineNumberField != default(long);
        }

        /// <summary>
        /// Example: ExportationDocumentTypeCode = 0 then ExportationDocumentTypeCodeSpecified =
        /// false gives a null field and a raised flag. The getter reads 0, the companion reads
        /// false, and this returns true from the flag.
        /// </summary>
        public virtual bool ShouldSerializeExportationDocumentTypeCode()
        {
            if (_shouldSerializeExportationDocumentTypeCode)
            {
                return true;
            }

            return this.exportationDocumentTypeCodeField != default(long);
        }

        /// <summary>
        /// Flag first, then the lifted comparison of the nullable field against 0, in the same
        /// order as the other methods here.
        /// </summary>
        public virtual bool ShouldSerializeExportationDeclarationNumber()
        {
            if (_shouldSerializeExportationDeclarationNumber)
            {
                return true;
            }

            return this.exportationDeclarationNumberField != default(long);
        }

        public virtual bool ShouldSerializeExportationNatureCode()
        {
            if (_shouldSerializeExportationNatureCode)
            {
                return true;
            }

            return this.exportationNatureCodeField != default(long);
        }

        public virtual bool ShouldSerializeExportationRegistryNumber()
        {
            if (_shouldSerializeExportationRegistryNumber)
            {
                return true;
            }

            return this.exportationRegistryNumberField != default(long);
        }

        /// <summary>
        /// Mirrors ShouldSerializeLineNumber for the lading bill type code.
        /// </summary>
        public virtual bool ShouldSerializeLadingBillTypeCode()
        { 
            if (_shouldSerializeLadingBillTypeCode)
            {
                return true;
            }

            return this.ladingBillTypeCodeField != default(long);
        }
    }
    /// <summary>
    /// Tax-jurisdiction row for a line expense. JurisdictionCode is an untracked string. The other
    /// five members are tracked: JurisdictionType, DocEntry, LineNumber and RowSequence as long,
    /// and TaxAmount as double.
    /// </summary>
    public class TordeniaBOMBODocumentLineExpenseTaxJurisdictionsRow
    {

        /// <summary>
        /// Sticky flags for the five tracked members. Each is raised by its setter and never
        /// lowered in this class.
        /// </summary>
        private bool _shouldSerializeRowSequence;

        private bool _shouldSerializeLineNumber;

        private bool _shouldSerializeDocEntry;

        private bool _shouldSerializeTaxAmount;

        private bool _shouldSerializeJurisdictionType;

        /// <summary>
        /// Free-form string, so it is serialized exactly as assigned and omitted when null.
        /// </summary>
        private string jurisdictionCodeField;

        private long? jurisdictionTypeField;

        /// <summary>
        /// Nullable double, so an unset tax amount is distinguishable from an amount of exactly
        /// 0.0.
        /// </summary>
        private double? taxAmountField;

        private long? docEntryField;

        private long? lineNumberField;

        private long? rowSequenceField;

        public string JurisdictionCode
        {
            get
            {
                return jurisdictionCodeField;
            }
            set
            {
                jurisdictionCodeField = value;
            }
        }

        /// <summary>
        /// Unset reads as 0. Assignment stores the value and raises
        /// _shouldSerializeJurisdictionType.
        /// </summary>
        public long JurisdictionType
        {
            get
            {
                if (jurisdictionTypeField.HasValue)
                {
                    return jurisdictionTypeField.Value;
                }
                else
                {
                    return default(long);
                }
            }
            set
            {
                jurisdictionTypeField = value;
                _shouldSerializeJurisdictionType = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool JurisdictionTypeSpecified
        {
            get
            {
                return jurisdictionTypeField != null;
            }
            set
            {
                if (value == false)
                {
                    jurisdictionTypeField = null;
                }
            }
        }

        /// <summary>
        /// Reads 0.0 when unset. No rounding or sign check is applied to the stored double.
        /// </summary>
        public double TaxAmount
        {
            get
            {
                if (taxAmountField.HasValue)
                {
                    return taxAmountField.Value;
                }
                else
                {
                    return default(double);
                }
            }
            set
            {
                // The flag is raised even for 0.0, so a zero tax amount still counts as given.
                taxAmountField = value;
                _shouldSerializeTaxAmount = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TaxAmountSpecified
        {
            get
            {
                return taxAmountField != null;
            }
            set
            {
                // Clearing nulls the amount, so TaxAmountSpecified reads false while
                // _shouldSerializeTaxAmount stays raised.
                if (value == false)
                {
                    taxAmountField = null;
                }
            }
        }

        /// <summary>
        /// Tracked long. Unset reads as 0, which cannot be told apart from an explicit 0 without
        /// DocEntrySpecified.
        /// </summary>
        public long DocEntry
        {
            get
            {
                if (docEntryField.HasValue)
                {
                    return docEntryField.Value;
                }
                else
                {
                    return default(long);
                }
            }
            set
            {
                docEntryField = value;
                _shouldSerializeDocEntry = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DocEntrySpecified
        {
            get
            {
                return docEntryField != null;
            }
            set
            {
                if (value == false)
                {
                    docEntryField = null;
                }
            }
        }

        /// <summary>
        /// Same name and scheme as the export-process row's LineNumber, but a separate field and
        /// flag on this type.
        /// </summary>
        public long LineNumber
        {
            get
            {
                if (lineNumberField.HasValue)
                {
                    return lineNumberField.Value;
                }
                else
                {
                    return default(long);
                }
            }
            set
            {
                lineNumberField = value;
                _shouldSerializeLineNumber = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LineNumberSpecified
        {
            get
            {
                return lineNumberField != null;
            }
            set
            {
                if (value == false)
                {
                    lineNumberField = null;
                }
            }
        }

        /// <summary>
        /// Tracked like the others. RowSequence and LineNumber are independent values; neither is
        /// derived from the other here.
        /// </summary>
        public long RowSequence
        {
            get
            {
                if (rowSequenceField.HasValue)
                {
                    return rowSequenceField.Value;
                }
                else
                {
                    return default(long);
                }
            }
            set
            {
                rowSequenceField = value;
                _shouldSerializeRowSequence = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RowSequenceSpecified
        {
            get
            {
                return rowSequenceField != null;
            }
            set
            {
                if (value == false)
                {
                    rowSequenceField = null;
                }
            }
        }

        /// <summary>
        /// Flag first; if it is down, the field must be null, and null compares unequal to 0, so
        /// the result is true.
        /// </summary>
        public virtual bool ShouldSerializeJurisdictionType()
        {
            if (_shouldSerializeJurisdictionType)
            {
                return true;
            }

            return this.jurisdictionTypeField != default(long);
        }

        /// <summary>
        /// The fallback compares the nullable double against 0.0 with the lifted operator. A null
        /// field is unequal, so it yields true the same way the long members do.
        /// </summary>
        public virtual bool ShouldSerializeTaxAmount()
        {
            if (_shouldSerializeTaxAmount)
            {
                return true;
            }

            return this.taxAmountField != default(double);
        }

        public virtual bool ShouldSerializeDocEntry()
        {
            if (_shouldSerializeDocEntry)
            {
                return true;
            }

            return this.docEntryField != default(long);
        }

        /// <summary>
        /// Independent of ShouldSerializeLineNumber on the other row types; it reads only this
        /// row's flag and field.
        /// </summary>
        public virtual bool ShouldSerializeLineNumber()
        {
            if (_shouldSerializeLineNumber)
            {
                return true;
            }

            return this.lineNumberField != default(long);
        }

        /// <summary>
        /// Last of this row's five ShouldSerialize methods, with the same flag-then-comparison
        /// order.
        /// </summary>
        public virtual bool ShouldSerializeRowSequence()
        {
            if (_shouldSerializeRowSequence)
            {
                return true;
            }

            return this.rowSequenceField != default(long);
        }
    }
    /// <summary>
    /// Additional-expense row for a document line. It tracks ten numeric members: LineNumber,
    /// GroupCode, ExpenseCode and BaseGroup as long, and LineTotal plus five tax percentages and
    /// sums as double. Tax codes, liability markers, project and distribution rules are untracked
    /// strings.
    /// </summary>
    public class TordeniaBOMBODocumentLinesAdditionalExpensesRow
    {

        /// <summary>
        /// Ten sticky flags, one per tracked numeric member. Each is raised by its property setter
        /// and never reset here.
        /// </summary>
        private bool _shouldSerializeBaseGroup;

        private bool _shouldSerializeEqualizationTaxSum;

        private bool _shouldSerializeEqualizationTaxPercent;

        private bool _shouldSerializeDeductibleTaxSum;

        private bool _shouldSerializeTaxSum;

        private bool _shouldSerializeTaxPercent;

        private bool _shouldSerializeLineTotal;

        private bool _shouldSerializeExpenseCode;

        private bool _shouldSerializeGroupCode;

        private bool _shouldSerializeLineNumber;

        private long? lineNumberField;

        private long? groupCodeField;

        private long? expenseCodeField;

        /// <summary>
        /// Nullable double for the expense total. An unset total reads 0.0 through LineTotal.
        /// </summary>
        private double? lineTotalField;

        /// <summary>
        /// Untracked string marker; its allowed values are not checked in this class.
        /// </summary>
        private string taxLiableField;

        private string vatGroupField;

        private double? taxPercentField;

        private double? taxSumField;

        private double? deductibleTaxSumField;

        private string taxCodeField;

        private string taxTypeField;

        private double? equalizationTaxPercentField;

        private double? equalizationTaxSumField;

        private string wTLiableField;

        private long? baseGroupField;

        /// <summary>
        /// The five distribution-rule strings and Project are independent pass-through values. None
        /// is required or cross-checked against another.
        /// </summary>
        private string distributionRuleField;

        private string projectField;

        private string distributionRule2Field;

        private string distributionRule3Field;

        private string distributionRule4Field;

        private string distributionRule5Field;

        /// <summary>
        /// Unset reads as 0. Assignment raises _shouldSerializeLineNumber for this row type.
        /// </summary>
        public long LineNumber
        {
            get
            {
                if (lineNumberField.HasValue)
                {
                    return lineNumberField.Value;
                }
                else
                {
                    return default(long);
                }
            }
            set
            {
                lineNumberField = value;
                _shouldSerializeLineNumber = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LineNumberSpecified
        {
            get
            {
                return lineNumberField != null;
            }
            set
            {
                if (value == false)
                {
                    lineNumberField = null;
                }
            }
        }

        /// <summary>
        /// Tracked long group code. Clearing it through GroupCodeSpecified nulls the field but
        /// keeps its flag raised.
        /// </summary>
        public long GroupCode
        {
            get
            {
                if (groupCodeField.HasValue)
                {
                    return groupCodeField.Value;
                }
                else
                {
                    return default(long);
                }
            }
            set
            {
                groupCodeField = value;
                _shouldSerializeGroupCode = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool GroupCodeSpecified
        {
            get
            {
                return groupCodeField != null;
            }
            set
            {
                if (value == false)
                {
                    groupCodeField = null;
                }
            }
        }

        /// <summary>
        /// Tracked long. Unset reads as 0, indistinguishable from an explicit 0 unless
        /// ExpenseCodeSpecified is checked.
        /// </summary>
        public long ExpenseCode
        {
            get
            {
                if (expenseCodeField.HasValue)
                {
                    return expenseCodeField.Value;
                }
                else
                {
                    return default(long);
                }
            }
            set
            {
                expenseCodeField = value;
                _shouldSerializeExpenseCode = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ExpenseCodeSpecified
        {
            get
            {
                return expenseCodeField != null;
            }
            set
            {
                if (value == false)
                {
                    expenseCodeField = null;
                }
            }
        }

        /// <summary>
        /// Stored exactly as assigned. No sum of tax amounts is added to or derived from it here.
        /// </summary>
        public double LineTotal
        {
            get
            {
                if (lineTotalField.HasValue)
                {
                    return lineTotalField.Value;
                }
                else
                {
                    return default(double);
                }
            }
            set
            {
                lineTotalField = value;
                _shouldSerializeLineTotal = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LineTotalSpecified
        {
            get
            {
                return lineTotalField != null;
            }
            set
            {
                if (value == false)
                {
                    lineTotalField = null;
                }
            }
        }

        public string TaxLiable
        {
            get
            {
                return taxLiableField;
            }
            set
            {
                taxLiableField = value;
            }
        }

        public string VatGroup
        {
            get
            {
                return vatGroupField;
            }
            set
            {
                vatGroupField = value;
            }
        }

        /// <summary>
        /// No relation between TaxPercent, TaxSum and LineTotal is computed or enforced. Example:
        /// LineTotal 100 and TaxPercent 20 with TaxSum 5 are all kept as given.
        /// </summary>
        public double TaxPercent
        {
            get
            {
                if (taxPercentField.HasValue)
                {
                    return taxPercentField.Value;
                }
                else
                {
                    return default(double);
                }
            }
            set
            {
                taxPercentField = value;
                _shouldSerializeTaxPercent = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TaxPercentSpecified
        {
            get
            {
                return taxPercentField != null;
            }
            set
            {
                if (value == false)
                {
                    taxPercentField = null;
                }
            }
        }

        /// <summary>
        /// Tracked double. The flag is raised even when 0.0 is assigned.
        /// </summary>
        public double TaxSum
        {
            get
            {
                if (taxSumField.HasValue)
                {
                    return taxSumField.Value;
                }
                else
                {
                    return default(double);
                }
            }
            set
            {
                taxSumField = value;
                _shouldSerializeTaxSum = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TaxSumSpecified
        {
            get
            {
                return taxSumField != null;
            }
            set
            {
                if (value == false)
                {
                    taxSumField = null;
                }
            }
        }

        /// <summary>
        /// Held separately from TaxSum and not limited by it; any double is accepted.
        /// </summary>
        public double DeductibleTaxSum
        {
            get
            {
                if (deductibleTaxSumField.HasValue)
                {
                    return deductibleTaxSumField.Value;
                }
                else
                {
                    return default(double);
                }
            }
            set
            {
                deductibleTaxSumField = value;
                _shouldSerializeDeductibleTaxSum = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DeductibleTaxSumSpecified
        {
            get
            {
                return deductibleTaxSumField != null;
            }
            set
            {
                if (value == false)
                {
                    deductibleTaxSumField = null;
                }
            }
        }

        /// <summary>
        /// Untracked strings for the tax code and tax type. They are not validated against the
        /// percentage or sum members.
        /// </summary>
        public string TaxCode
        {
            get
            {
                return taxCodeField;
            }
            set
            {
                taxCodeField = value;
            }
        }

        public string TaxType
        {
            get
            {
                return taxTypeField;
            }
            set
            {
                taxTypeField = value;
            }
        }

        /// <summary>
        /// Tracked like TaxPercent but on its own field and flag. Unset reads 0.0.
        /// </summary>
        public double EqualizationTaxPercent
        {
            get
            {
                if (equalizationTaxPercentField.HasValue)
                {
                    return equalizationTaxPercentField.Value;
                }
                else
                {
                    return default(double);
                }
            }
            set
            {
                equalizationTaxPercentField = value;
                _shouldSerializeEqualizationTaxPercent = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EqualizationTaxPercentSpecified
        {
            get
            {
                return equalizationTaxPercentField != null;
            }
            set
            {
                if (value == false)
                {
                    equalizationTaxPercentField = null;
                }
            }
        }

        /// <summary>
        /// Stored as assigned and not derived from EqualizationTaxPercent and LineTotal.
        /// </summary>
        public double EqualizationTaxSum
        {
            get
            {
                if (equalizationTaxSumField.HasValue)
                {
                    return equalizationTaxSumField.Value;
                }
                else
                {
                    return default(double);
                }
            }
            set
            {
                equalizationTaxSumField = value;
                _shouldSerializeEqualizationTaxSum = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EqualizationTaxSumSpecified
        {
            get
            {
                return equalizationTaxSumField != null;
            }
            set
            {
                if (value == false)
                {
                    equalizationTaxSumField = null;
                }
            }
        }

        /// <summary>
        /// Untracked string marker, omitted from the XML when null.
        /// </summary>
        public string WTLiable
        {
            get
            {
                return wTLiableField;
            }
            set
            {
                wTLiableField = value;
            }
        }

        /// <summary>
        /// Tracked long. Assignment raises _shouldSerializeBaseGroup.
        /// </summary>
        public long BaseGroup
        {
            get
            {
                if (baseGroupField.HasValue)
                {
                    return baseGroupField.Value;
                }
                else
                {
                    return default(long);
                }
            }
            set
            {
                baseGroupField = value;
                _shouldSerializeBaseGroup = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BaseGroupSpecified
        {
            get
            {
                return baseGroupField != null;
            }
            set
            {
                // Only false acts: it nulls the field, and _shouldSerializeBaseGroup stays raised.
                if (value == false)
                {
                    baseGroupField = null;
                }
            }
        }

        /// <summary>
        /// First of the distribution-rule strings. DistributionRule2 to DistributionRule5 below
        /// follow the same plain pass-through shape.
        /// </summary>
        public string DistributionRule
        {
            get
            {
                return distributionRuleField;
            }
            set
            {
                distributionRuleField = value;
            }
        }

        /// <summary>
        /// Untracked string, serialized as assigned or left out when null.
        /// </summary>
        public string Project
        {
            get
            {
                return projectField;
            }
            set
            {
                projectField = value;
            }
        }

        public string DistributionRule2
        {
            get
            {
                return distributionRule2Field;
            }
            set
            {
                distributionRule2Field = value;
            }
        }

        public string DistributionRule3
        {
            get
            {
                return distributionRule3Field;
            }
            set
            {
                distributionRule3Field = value;
            }
        }

        public string DistributionRule4
        {
            get
            {
                return distributionRule4Field;
            }
            set
            {
                distributionRule4Field = value;
            }
        }

        public string DistributionRule5
        {
            get
            {
                return distributionRule5Field;
            }
            set
            {
                distributionRule5Field = value;
            }
        }

        /// <summary>
        /// Flag first, then the lifted comparison with 0. An unset, never-assigned field is null
        /// and compares unequal, so the result is true.
        /// </summary>
        public virtual bool ShouldSerializeLineNumber()
        {
            if (_shouldSerializeLineNumber)
            {
                return true;
            }

            return this.lineNumberField != default(long);
        }

        public virtual bool ShouldSerializeGroupCode()
        {
            if (_shouldSerializeGroupCode)
            {
                return true;
            }

            return this.groupCodeField != default(long);
        }

        public virtual bool ShouldSerializeExpenseCode()
        {
            if (_shouldSerializeExpenseCode)
            {
                return true;
            }

            return this.expenseCodeField != default(long);
        }

        /// <summary>
        /// Double version of the same test: the flag, then the nullable field against 0.0.
        /// </summary>
        public virtual bool ShouldSerializeLineTotal()
        {
            if (_shouldSerializeLineTotal)
            {
                return true;
            }

            return this.lineTotalField != default(double);
        }

        public virtual bool ShouldSerializeTaxPercent()
        {
            if (_shouldSerializeTaxPercent)
            {
                return true;
            }

            return this.taxPercentField != default(double);
        }

        public virtual bool ShouldSerializeTaxSum()
        {
            if (_shouldSerializeTaxSum)
            {
                return true;
            }

            return this.taxSumField != default(double);
        }

        /// <summary>
        /// Reads only _shouldSerializeDeductibleTaxSum and its own field. It does not depend on
        /// TaxSum.
        /// </summary>
        public virtual bool ShouldSerializeDeductibleTaxSum()
        {
            if (_shouldSerializeDeductibleTaxSum)
            {
                return true;
            }

            return this.deductibleTaxSumField != default(double);
        }

        public virtual bool ShouldSerializeEqualizationTaxPercent()
        {
            if (_shouldSerializeEqualizationTaxPercent)
            {
                return true;
            }

            return this.equalizationTaxPercentField != default(double);
        }

        public virtual bool ShouldSerializeEqualizationTaxSum()
        {
            if (_shouldSerializeEqualizationTaxSum)
            {
                return true;
            }

            return this.equalizationTaxSumField != default(double);
        }

        /// <summary>
        /// Last of this row's ten ShouldSerialize methods, with the same order and outcome as the
        /// others.
        /// </summary>
        public virtual bool ShouldSerializeBaseGroup()
        {
            if (_shouldSerializeBaseGroup)
            {
                return true;
            }

            return this.baseGroupField != default(long);
        }
    }
    /// <summary>
    /// Bin-allocation row. BinAbsEntry, Quantity, SerialAndBatchNumbersBaseLine and BaseLineNumber
    /// are tracked. AllowNegativeQuantity is an untracked string.
    /// </summary>
    public class TordeniaBOMBODocumentLinesBinAllocationsRow
    {

        /// <summary>
        /// Four sticky flags, one per tracked member, raised by the setters and never lowered.
        /// </summary>
        private bool _shouldSerializeBaseLineNumber;

        private bool _shouldSerializeSerialAndBatchNumbersBaseLine;

        private bool _shouldSerializeQuantity;

        private bool _shouldSerializeBinAbsEntry;

        private long? binAbsEntryField;

        /// <summary>
        /// Nullable double. An unset quantity is distinct from an allocated quantity of 0.0 only
        /// through QuantitySpecified.
        /// </summary>
        private double? quantityField;

        private string allowNegativeQuantityField;

        private long? serialAndBatchNumbersBaseLineField;

        private long? baseLineNumberField;
        /// <summary>
        /// Unset reads as 0. Assignment stores the value and raises _shouldSerializeBinAbsEntry.
        /// </summary>
        public long BinAbsEntry
        {
            get
            {
                if (binAbsEntryField.HasValue)
                {
                    return binAbsEntryField.Value;
                }
                else
                {
                    return default(long);
                }
            }
            set
            {
                binAbsEntryField = value;
                _shouldSerializeBinAbsEntry = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BinAbsEntrySpecified
        {
            get
            {
                return binAbsEntryField != null;
            }
            set
            {
                if (value == false)
                {
                    binAbsEntryField = null;
                }
            }
        }

        /// <summary>
        /// No sign or range check: negative quantities are stored as given, whatever
        /// AllowNegativeQuantity holds.
        /// </summary>
        public double Quantity
        {
            get
            {
                if (quantityField.HasValue)
                {
                    return quantityField.Value;
                }
                else
                {
                    return default(double);
                }
            }
            set
            {
                quantityField = value;
                _shouldSerializeQuantity = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool QuantitySpecified
        {
            get
            {
                return quantityField != null;
            }
            set
            {
                // Clearing nulls the quantity, so Quantity reads 0.0 and QuantitySpecified false,
                // while _shouldSerializeQuantity stays raised.
                if (value == false)
                {
                    quantityField = null;
                }
            }
        }

        /// <summary>
        /// Untracked string with no parsing; its text is not interpreted anywhere in this class.
        /// </summary>
        public string AllowNegativeQuantity
        {
            get
            {
                return allowNegativeQuantityField;
            }
            set
            {
                allowNegativeQuantityField = value;
            }
        }

        /// <summary>
        /// Tracked long. Unset reads as 0, which is also a possible explicit value, so presence
        /// must be read from SerialAndBatchNumbersBaseLineSpecified.
        /// </summary>
        public long SerialAndBatchNumbersBaseLine
        {
            get
            {
                if (serialAndBatchNumbersBaseLineField.HasValue)
                {
                    return serialAndBatchNumbersBaseLineField.Value;
                }
                else
                {
                    return default(long);
                }
            }
            set
            {
                serialAndBatchNumbersBaseLineField = value;
                _shouldSerializeSerialAndBatchNumbersBaseLine = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SerialAndBatchNumbersBaseLineSpecified
        {
            get
            {
                return serialAndBatchNumbersBaseLineField != null;
            }
            set
            {
                if (value == false)
                {
                    serialAndBatchNumbersBaseLineField = null;
                }
            }
        }

        /// <summary>
        /// Tracked long, kept independent of SerialAndBatchNumbersBaseLine; neither is derived from
        /// the other.
        /// </summary>
        public long BaseLineNumber
        {
            get
            {
                if (baseLineNumberField.HasValue)
                {
                    return baseLineNumberField.Value;
                }
                else
                {
                    return default(long);
                }
            }
            set
            {
                baseLineNumberField = value;
                _shouldSerializeBaseLineNumber = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BaseLineNumberSpecified
        {
            get
            {
                return baseLineNumberField != null;
            }
            set
            {
                if (value == false)
                {
                    baseLineNumberField = null;
                }
            }
        }

        /// <summary>
        /// Flag first. Otherwise the field is null, since only the setter fills it, and null is
        /// unequal to 0, so it returns true.
        /// </summary>
        public virtual bool ShouldSerializeBinAbsEntry()
        {
            if (_shouldSerializeBinAbsEntry)
            {
                return true;
            }

            return this.binAbsEntryField != default(long);
        }

        /// <summary>
        /// Compares the nullable double with 0.0 only when the flag is down.
        /// </summary>
        public virtual bool ShouldSerializeQuantity()
        {
            if (_shouldSerializeQuantity)
            {
                return true;
            }

            return this.quantityField != default(double);
        }

        public virtual bool ShouldSerializeSerialAndBatchNumbersBaseLine()
        {
            if (_shouldSerializeSerialAndBatchNumbersBaseLine)
            {
                return true;
            }

            return this.serialAndBatchNumbersBaseLineField != default(long);
        }

        /// <summary>
        /// Last tracked member of the bin row, with the same flag-then-comparison order as the
        /// other ShouldSerialize methods.
        /// </summary>
        public virtual bool ShouldSerializeBaseLineNumber()
        {
            if (_shouldSerializeBaseLineNumber)
            {
                return true;
            }

            return this.baseLineNumberField != default(long);
        }
    }
}
