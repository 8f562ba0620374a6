/*
 * Models one document row as a flat set of properties for XmlSerializer: string members map
 * straight to elements, and each numeric member has a nullable backing field, a private "should
 * serialize" flag and a Specified property. A numeric setter stores the value and raises its flag.
 * Its getter turns an unset field into 0, and Specified = false clears the field again. The
 * matching public virtual ShouldSerializeX method is what the serializer asks before writing that
 * element. XmlSerializer fills objects through the same public setters, so a numeric element read
 * from XML raises its flag and is written again on the next pass, even when its value is 0.
 * Readable alias properties and a lazily created user-field dictionary are marked XmlIgnore and
 * add no elements of their own.
 */
using System;
using System.Xml.Serialization;
using Fensanix.Foundation.Collections;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.XmlSerializing
{
    /// <remarks/>
    public class TordeniaBOMBODocumentRow
    {

        /// <summary>
        /// Backing store shared by UserFields and the string indexer. It stays null until one of
        /// them is first touched, and each of them creates it on demand, so callers never receive
        /// null from either. Both exposing members are XmlIgnore, so nothing stored here appears in
        /// the XML that XmlSerializer produces from this row.
        /// </summary>
        private TordeniaDictionary<string, object> userFields;

        /// <summary>
        /// Each flag below records that the matching public setter has run at least once on this
        /// instance. The flags start false, which is how a member that was never assigned differs
        /// from one explicitly assigned 0. Nothing in this class sets a flag back to false, not
        /// even the XSpecified setters, so once raised the matching ShouldSerializeX method answers
        /// true for the rest of the object's life.
        /// </summary>
        private bool _shouldSerializeU_TORDENIA_DDTM;
        private bool _shouldSerializeU_TORDENIA_DDTH;
        private bool _shouldSerializeU_TORDENIA_PSSD;
        private bool _shouldSerializeU_TORDENIA_PRQY;
        private bool _shouldSerializeU_TORDENIA_PRDR;
        private bool _shouldSerializePOS_CashRegister;
        private bool _shouldSerializeRelatedEntry;
        private bool _shouldSerializeRelatedType;
        private bool _shouldSerializeFolioNumberTo;
        private bool _shouldSerializeFolioNumberFrom;
        private bool _shouldSerializePOSReceiptNo;
        private bool _shouldSerializePOSDailySummaryNo;
        private bool _shouldSerializeEndDeliveryTime;
        private bool _shouldSerializeStartDeliveryTime;
        private bool _shouldSerializeBlanketAgreementNumber;
        private bool _shouldSerializeReceiver;
        private bool _shouldSerializeReleaser;
        private bool _shouldSerializeAnnualInvoiceDeclarationReference;
        private bool _shouldSerializePOSCashierNumber;
        private bool _shouldSerializeGroupNumber;
        private bool _shouldSerializeGroupSeries;
        private bool _shouldSerializeEDocExportFormat;
        private bool _shouldSerializeEDocSeries;
        private bool _shouldSerializeETaxWebSite;
        private bool _shouldSerializeCashDiscountDateOffset;
        private bool _shouldSerializeExtraDays;
        private bool _shouldSerializeExtraMonth;
        private bool _shouldSerializeGTSPayee;
        private bool _shouldSerializeGTSChecker;
        private bool _shouldSerializeRoundingDiffAmount;
        private bool _shouldSerializeServiceGrossProfitPercent;
        private bool _shouldSerializeVatPercent;
        private bool _shouldSerializeDownPaymentAmountFC;
        private bool _shouldSerializeDownPaymentAmountSC;
        private bool _shouldSerializeDownPaymentPercentage;
        private bool _shouldSerializeDownPaymentAmount;
        private bool _shouldSerializeSequenceSerial;
        private bool _shouldSerializeSequenceCode;
        private bool _shouldSerializeLanguageCode;
        private bool _shouldSerializeDownPayment;
        private bool _shouldSerializeBPL_IDAssignedToInvoice;
        private bool _shouldSerializeBPChannelContact;
        private bool _shouldSerializeFolioNumber;
        private bool _shouldSerializeDocumentsOwner;
        private bool _shouldSerializeNumberOfInstallments;
        private bool _shouldSerializeInternalCorrectedDocNum;
        private bool _shouldSerializePaymentBlockEntry;
        private bool _shouldSerializeForm1099;
        private bool _shouldSerializeDocTotalFc;
        private bool _shouldSerializeDiscountPercent;
        private bool _shouldSerializeSeries;
        private bool _shouldSerializeContactPersonCode;
        private bool _shouldSerializeImportFileNum;
        private bool _shouldSerializeTransportationCode;
        private bool _shouldSerializeSalesPersonCode;
        private bool _shouldSerializeDocTime;
        private bool _shouldSerializePaymentGroupCode;
        private bool _shouldSerializeDocRate;
        private bool _shouldSerializeAttachmentEntry;
        private bool _shouldSerializeDocTotal;
        private bool _shouldSerializeDocNum;
        /// <summary>
        /// Flags sit apart from the nullable fields on purpose: the field says whether a value is
        /// held now, the flag says whether a setter was ever called, and the two can disagree after
        /// a Specified = false.
        /// </summary>
        private bool _shouldSerializeDocEntry;

        /// <summary>
        /// Second name for BPL_IDAssignedToInvoice, narrowed to int. XmlIgnore keeps it out of the
        /// XML, so the value is written once, under the long-typed BPL_IDAssignedToInvoice element.
        /// </summary>
        [XmlIgnore]
        public int BranchID
        {
            // Reads through the long property, so an unset branch reads as 0. The explicit cast
            // narrows long to int, and a stored value outside the int range does not fit. In the
            // default unchecked context, 4294967297 (2^32 + 1) comes back as 1 because only the
            // low 32 bits remain.
            get { return (int)this.BPL_IDAssignedToInvoice; }
            // The int widens to long without loss and passes through the BPL_IDAssignedToInvoice
            // setter. So even BranchID = 0 raises that member's serialize flag, and the element is
            // then written with the value 0.
            set { this.BPL_IDAssignedToInvoice = value; }
        }

        /// <summary>
        /// Get-only view of the dictionary the indexer also uses. Both hand out the same instance,
        /// so an entry added through one is visible through the other.
        /// </summary>
        [XmlIgnore]
        public TordeniaDictionary<string, object> UserFields
        {
            get
            {
                // Lazy creation: the first read allocates an empty dictionary, and every later
                // read returns that same instance. Changes made through the returned reference
                // therefore stay on this row.
                if (this.userFields == null)
                {
                    this.userFields = new TordeniaDictionary<string, object>();
                }
                return this.userFields;
            }
        }

        [XmlIgnore]
        public object this[string name]
        {
            // Even a plain read allocates the dictionary first, so after row["x"] is read on a
            // fresh row, UserFields returns a non-null, possibly empty, dictionary.
            get
            {
                if (this.userFields == null)
                {
                    this.userFields = new TordeniaDictionary<string, object>();
                }

                // TordeniaDictionary decides what a name without an entry gives back; this class adds
                // no check of its own.
                return this.userFields[name];
            }
            // Creates the dictionary on first use, then assigns under name. Whatever
            // TordeniaDictionary's indexer does with a name that is already present, replacing or
            // otherwise, applies here unchanged, since no check is added.
            set
            {
                if (this.userFields == null) this.userFields = new TordeniaDictionary<string, object>();
                this.userFields[name] = value;
            }
        }

        /// <summary>
        /// Nullable so that "never assigned" (null) can be told apart from "assigned 0". Example: a
        /// new row has null here and DocEntrySpecified is false. After DocEntry = 0 the field holds
        /// 0, DocEntrySpecified is true and the flag is raised.
        /// </summary>
        private long? docEntryField;

        /// <remarks/>
        public long DocEntry
        {
            get
            {
                // Hides the difference between unset and 0: a fresh row and a row given DocEntry =
                // 0 both read 0 here. Callers who need to know which case applies must ask
                // DocEntrySpecified instead.
                return this.docEntryField ?? 0;
            }
            set
            {
                // Stores first, then raises the flag. Both happen for any long, including 0 and
                // negative numbers, and no range is checked, so DocEntry = -1 is kept and later
                // serialized as written.
                this.docEntryField = value;
                _shouldSerializeDocEntry = true;
            }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool DocEntrySpecified
        {
            // Reports only whether the field holds a value, not whether a setter ran. After
            // DocEntry = 5 followed by DocEntrySpecified = false, this reads false while
            // ShouldSerializeDocEntry still returns true through the raised flag.
            get
            {
                return this.docEntryField.HasValue;
            }
            set
            {
                // Only false has an effect. Assigning true changes nothing, so the one way to give
                // the member a value is the DocEntry setter itself.
                if (!value)
                {
                    // Clears the value but leaves _shouldSerializeDocEntry untouched. The DocEntry
                    // getter then reads 0 again.
                    this.docEntryField = null;
                }
            }
        }

        /// <summary>
        /// Same nullable pattern as DocEntry, and fully independent of it. Setting DocNum = 42
        /// leaves DocEntry unset and DocEntrySpecified false, and no member derives one number from
        /// the other.
        /// </summary>
        private long? docNumField;

        /// <remarks/>
        public long DocNum
        {
            get
            {
                // Example: a new row reads DocNum as 0. After DocNum = 42 it reads 42, and after
                // DocNumSpecified = false it reads 0 again.
                return this.docNumField ?? 0;
            }
            set
            {
                this.docNumField = value;
                // Reading DocNum never raises this flag; only assignment does. So merely
                // inspecting a row before serialization does not change which elements are
                // written.
                _shouldSerializeDocNum = true;
            }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool DocNumSpecified
        {
            get
            {
                return this.docNumField.HasValue;
            }
            set
            {
                if (!value)
                {
                    this.docNumField = null;
                }
            }
        }

        /// <summary>
        /// String members like this one have no flag and no ShouldSerialize method. XmlSerializer
        /// leaves out an element whose string is null and writes an empty element for "", so null
        /// and "" produce different XML.
        /// </summary>
        private string docTypeField;

        /// <remarks/>
        public string DocType
        {
            get
            {
                // Returns exactly what was stored: no trimming, no case change, and no check
                // against any list of allowed codes.
                return this.docTypeField;
            }
            set
            {
                this.docTypeField = value;
            }
        }

        private string handWrittenField;

        /// <remarks/>
        public string HandWritten
        {
            get
            {
                return this.handWrittenField;
            }
            set
            {
                this.handWrittenField = value;
            }
        }

        private string printedField;

        /// <remarks/>
        public string Printed
        {
            get
            {
                return this.printedField;
            }
            set
            {
                this.printedField = value;
            }
        }

        /// <summary>
        /// The date is kept as a string and never parsed. Whatever text the caller assigns, in any
        /// format, is written to the XML unchanged, and an invalid date is not detected here.
        /// </summary>
        private string docDateField;

        /// <remarks/>
        public string DocDate
        {
            get
            {
                return this.docDateField;
            }
            set
            {
                this.docDateField = value;
            }
        }

        /// <summary>
        /// Independent of DocDate: no member compares the two, so a due date earlier than the
        /// document date is stored as given.
        /// </summary>
        private string docDueDateField;

        /// <remarks/>
        public string DocDueDate
        {
            get
            {
                return this.docDueDateField;
            }
            set
            {
                this.docDueDateField = value;
            }
        }

        /// <summary>
        /// The code and CardName below are separate strings with no lookup between them, so setting
        /// one never fills in or changes the other.
        /// </summary>
        private string cardCodeField;

        /// <remarks/>
        public string CardCode
        {
            get
            {
                return this.cardCodeField;
            }
            set
            {
                this.cardCodeField = value;
            }
        }

        private string cardNameField;

        /// <remarks/>
        public string CardName
        {
            get
            {
                return this.cardNameField;
            }
            set
            {
                this.cardNameField = value;
            }
        }

        /// <summary>
        /// Address and Address2 further down are separate strings, and neither is built from the
        /// other.
        /// </summary>
        private string addressField;

        /// <remarks/>
        public string Address
        {
            get
            {
                return this.addressField;
            }
            set
            {
                this.addressField = value;
            }
        }

        private string numAtCardField;

        /// <remarks/>
        public string NumAtCard
        {
            get
            {
                return this.numAtCardField;
            }
            set
            {
                this.numAtCardField = value;
            }
        }

        /// <summary>
        /// Double counterpart of the nullable pattern. DocTotal is never computed from other
        /// members such as DiscountPercent or RoundingDiffAmount; it holds only what a caller or
        /// the deserializer assigned.
        /// </summary>
        private double? docTotalField;

        /// <remarks/>
        public double DocTotal
        {
            get
            {
                // Example: with nothing assigned, DocTotal reads 0.0. After DocTotal = 0.0 it
                // still reads 0.0, but DocTotalSpecified now reads true, and only that property
                // tells the two states apart.
                return this.docTotalField ?? 0;
            }
            set
            {
                this.docTotalField = value;
                // Raised even for 0.0, so an explicit zero total is still written out. That keeps
                // a zero that came from the input XML present when the row is serialized again.
                _shouldSerializeDocTotal = true;
            }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool DocTotalSpecified
        {
            get
            {
                // True while a value is stored, including 0.0, NaN or a negative total. The check
                // is for presence only, not for a meaningful amount.
                return this.docTotalField.HasValue;
            }
            set
            {
                if (!value)
                {
                    this.docTotalField = null;
                }
            }
        }

        /// <summary>
        /// Example of a round trip: if input XML contains an AttachmentEntry element with 0, the
        /// deserializer calls this setter, the flag is raised and the element is written again as 0
        /// rather than dropped.
        /// </summary>
        private long? attachmentEntryField;

        /// <remarks/>
        public long AttachmentEntry
        {
            get
            {
                // Getter of an unset attachment reference is 0, which is indistinguishable here
                // from a stored 0; use AttachmentEntrySpecified to tell them apart.
                return this.attachmentEntryField ?? 0;
            }
            set
            {
                this.attachmentEntryField = value;
                _shouldSerializeAttachmentEntry = true;
            }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool AttachmentEntrySpecified
        {
            get
            {
                return this.attachmentEntryField.HasValue;
            }
            set
            {
                if (!value)
                {
                    this.attachmentEntryField = null;
                }
            }
        }

        /// <summary>
        /// Currency text is not validated and is not linked to DocRate, so changing the currency
        /// leaves the rate untouched.
        /// </summary>
        private string docCurrencyField;

        /// <remarks/>
        public string DocCurrency
        {
            get
            {
                return this.docCurrencyField;
            }
            set
            {
                this.docCurrencyField = value;
            }
        }

        /// <summary>
        /// Exchange rate held as a nullable double. No rounding or scaling happens, so 1.2345678 is
        /// stored and written at full double precision.
        /// </summary>
        private double? docRateField;

        /// <remarks/>
        public double DocRate
        {
            get
            {
                return this.docRateField ?? 0;
            }
            set
            {
                this.docRateField = value;
                // Raised for DocRate = 0 as well. A zero rate that was assigned explicitly is
                // therefore still written out.
                _shouldSerializeDocRate = true;
            }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool DocRateSpecified
        {
            get
            {
                return this.docRateField.HasValue;
            }
            set
            {
                if (!value)
                {
                    // Clearing the rate also makes the getter read 0, but ShouldSerializeDocRate
                    // keeps returning true once the flag was raised earlier.
                    this.docRateField = null;
                }
            }
        }

        /// <summary>
        /// Reference1 and Reference2 are separate plain strings, and neither is copied into the
        /// other.
        /// </summary>
        private string reference1Field;

        /// <remarks/>
        public string Reference1
        {
            get
            {
                return this.reference1Field;
            }
            set
            {
                this.reference1Field = value;
            }
        }

        private string reference2Field;

        /// <remarks/>
        public string Reference2
        {
            get
            {
                return this.reference2Field;
            }
            set
            {
                this.reference2Field = value;
            }
        }

        /// <summary>
        /// No length limit is applied here; a very long comment string is kept in full and written
        /// as element text.
        /// </summary>
        private string commentsField;

        /// <remarks/>
        public string Comments
        {
            get
            {
                return this.commentsField;
            }
            set
            {
                this.commentsField = value;
            }
        }

        private string journalMemoField;

        /// <remarks/>
        public string JournalMemo
        {
            get
            {
                return this.journalMemoField;
            }
            set
            {
                this.journalMemoField = value;
            }
        }

        /// <summary>
        /// Example: PaymentGroupCode = 3 stores 3, raises the flag and makes
        /// PaymentGroupCodeSpecified true. A later PaymentGroupCodeSpecified = false makes the
        /// getter read 0 while the flag stays raised.
        /// </summary>
        private long? paymentGroupCodeField;

        /// <remarks/>
        public long PaymentGroupCode
        {
            get
            {
                return this.paymentGroupCodeField ?? 0;
            }
            set
            {
                this.paymentGroupCodeField = value;
                _shouldSerializePaymentGroupCode = true;
            }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool PaymentGroupCodeSpecified
        {
            get
            {
                return this.paymentGroupCodeField.HasValue;
            }
            set
            {
                if (!value)
                {
                    this.paymentGroupCodeField = null;
                }
            }
        }

        /// <summary>
        /// The time is a long, not a DateTime, and is independent of the DocDate string. Nothing
        /// splits it into hours or minutes or checks its range, so 2500 or -1 is stored as given.
        /// </summary>
        private long? docTimeField;

        /// <remarks/>
        public long DocTime
        {
            get
            {
                return this.docTimeField ?? 0;
            }
            set
            {
                this.docTimeField = value;
                // Any assignment raises the flag, so DocTime = 0 is written as 0 and not omitted.
                _shouldSerializeDocTime = true;
            }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool DocTimeSpecified
        {
            get
            {
                return this.docTimeField.HasValue;
            }
            set
            {
                if (!value)
                {
                    this.docTimeField = null;
                }
            }
        }

        /// <summary>
        /// Like the other code members, any long is accepted, and a code that matches no existing
        /// record is not detected here.
        /// </summary>
        private long? salesPersonCodeField;

        /// <remarks/>
        public long SalesPersonCode
        {
            get
            {
                return this.salesPersonCodeField ?? 0;
            }
            set
            {
                this.salesPersonCodeField = value;
                _shouldSerializeSalesPersonCode = true;
            }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool SalesPersonCodeSpecified
        {
            get
            {
                return this.salesPersonCodeField.HasValue;
            }
            set
            {
                if (!value)
                {
                    this.salesPersonCodeField = null;
                }
            }
        }

        /// <summary>
        /// Values pass through untouched. TransportationCode = 0 and an unset field both read 0
        /// through the getter.
        /// </summary>
        private long? transportationCodeField;

        /// <remarks/>
        public long TransportationCode
        {
            get
            {
                return this.transportationCodeField ?? 0;
            }
            set
            {
                this.transportationCodeField = value;
                _shouldSerializeTransportationCode = true;
            }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool TransportationCodeSpecified
        {
            get
            {
                return this.transportationCodeField.HasValue;
            }
            set
            {
                if (!value)
                {
                    this.transportationCodeField = null;
                }
            }
        }

        /// <summary>
        /// A string and not a bool, so whatever text the caller assigns is written verbatim; no
        /// member translates it to or from true/false.
        /// </summary>
        private string confirmedField;

        /// <remarks/>
        public string Confirmed
        {
            get
            {
                return this.confirmedField;
            }
            set
            {
                this.confirmedField = value;
            }
        }

        /// <summary>
        /// Nullable long with the usual flag. Nothing links it to other numbering members such as
        /// DocNum or Series.
        /// </summary>
        private long? importFileNumField;

        /// <remarks/>
        public long ImportFileNum
        {
            get
            {
                return this.importFileNumField ?? 0;
            }
            set
            {
                this.importFileNumField = value;
                _shouldSerializeImportFileNum = true;
            }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool ImportFileNumSpecified
        {
            get
            {
                return this.importFileNumField.HasValue;
            }
            set
            {
                if (!value)
                {
                    this.importFileNumField = null;
                }
            }
        }

        /// <summary>
        /// Name kept exactly as spelled, because XmlSerializer uses the property name as the
        /// element name when no XmlElement attribute overrides it; renaming the property would
        /// change the element name in the XML.
        /// </summary>
        private string summeryTypeField;

        /// <remarks/>
        public string SummeryType
        {
            get
            {
                return this.summeryTypeField;
            }
            set
            {
                this.summeryTypeField = value;
            }
        }

        /// <summary>
        /// Example: ContactPersonCode = 7, then ContactPersonCodeSpecified = false. The getter
        /// reads 0, ContactPersonCodeSpecified reads false, and ShouldSerializeContactPersonCode
        /// still returns true.
        /// </summary>
        private long? contactPersonCodeField;

        /// <remarks/>
        public long ContactPersonCode
        {
            get
            {
                return this.contactPersonCodeField ?? 0;
            }
            set
            {
                this.contactPersonCodeField = value;
                _shouldSerializeContactPersonCode = true;
            }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool ContactPersonCodeSpecified
        {
            get
            {
                return this.contactPersonCodeField.HasValue;
            }
            set
            {
                if (!value)
                {
                    this.contactPersonCodeField = null;
                }
            }
        }

        private string showSCNField;

        /// <remarks/>
        public string ShowSCN
        {
            get
            {
                return this.showSCNField;
            }
            set
            {
                this.showSCNField = value;
            }
        }

        /// <summary>
        /// Numeric Series is independent of the SeriesString and SubSeriesString members below;
        /// setting one never updates the others.
        /// </summary>
        private long? seriesField;

        /// <remarks/>
        public long Series
        {
            get
            {
                return this.seriesField ?? 0;
            }
            set
            {
                this.seriesField = value;
                // Raised even for Series = 0, so an explicit 0 is written rather than left for the
                // receiving side to fill in.
                _shouldSerializeSeries = true;
            }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool SeriesSpecified
        {
            get
            {
                return this.seriesField.HasValue;
            }
            set
            {
                if (!value)
                {
                    this.seriesField = null;
                }
            }
        }

        /// <summary>
        /// TaxDate, VatDate and DocDate are three unrelated strings, and no member fills one from
        /// another.
        /// </summary>
        private string taxDateField;

        /// <remarks/>
        public string TaxDate
        {
            get
            {
                return this.taxDateField;
            }
            set
            {
                this.taxDateField = value;
            }
        }

        private string partialSupplyField;

        /// <remarks/>
        public string PartialSupply
        {
            get
            {
                return this.partialSupplyField;
            }
            set
            {
                this.partialSupplyField = value;
            }
        }

        /// <summary>
        /// Plain string with no mapping to or from any numeric object type.
        /// </summary>
        private string docObjectCodeField;

        /// <remarks/>
        public string DocObjectCode
        {
            get
            {
                return this.docObjectCodeField;
            }
            set
            {
                this.docObjectCodeField = value;
            }
        }

        private string shipToCodeField;

        /// <remarks/>
        public string ShipToCode
        {
            get
            {
                return this.shipToCodeField;
            }
            set
            {
                this.shipToCodeField = value;
            }
        }

        private string indicatorField;

        /// <remarks/>
        public string Indicator
        {
            get
            {
                return this.indicatorField;
            }
            set
            {
                this.indicatorField = value;
            }
        }

        /// <summary>
        /// Stored as text, so leading zeros and separators survive exactly as assigned.
        /// </summary>
        private string federalTaxIDField;

        /// <remarks/>
        public string FederalTaxID
        {
            get
            {
                return this.federalTaxIDField;
            }
            set
            {
                this.federalTaxIDField = value;
            }
        }

        /// <summary>
        /// Percentage held as a nullable double with no range check: DiscountPercent = 150 or -5 is
        /// stored and written unchanged, and DocTotal is not recalculated from it.
        /// </summary>
        private double? discountPercentField;

        /// <remarks/>
        public double DiscountPercent
        {
            get
            {
                return this.discountPercentField ?? 0;
            }
            set
            {
                this.discountPercentField = value;
                // Raised for 0.0 too, so an explicit "no discount" is still written out.
                _shouldSerializeDiscountPercent = true;
            }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool DiscountPercentSpecified
        {
            get
            {
                return this.discountPercentField.HasValue;
            }
            set
            {
                if (!value)
                {
                    this.discountPercentField = null;
                }
            }
        }

        private string paymentReferenceField;

        /// <remarks/>
        public string PaymentReference
        {
            get
            {
                return this.paymentReferenceField;
            }
            set
            {
                this.paymentReferenceField = value;
            }
        }

        /// <summary>
        /// Independent of DocTotal and DocRate: setting DocTotalFc = 100 with DocRate = 2 does not
        /// set DocTotal to 200 or to any other value.
        /// </summary>
        private double? docTotalFcField;

        /// <remarks/>
        public double DocTotalFc
        {
            get
            {
                return this.docTotalFcField ?? 0;
            }
            set
            {
                this.docTotalFcField = value;
                _shouldSerializeDocTotalFc = true;
            }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool DocTotalFcSpecified
        {
            get
            {
                return this.docTotalFcField.HasValue;
            }
            set
            {
                if (!value)
                {
                    this.docTotalFcField = null;
                }
            }
        }

        /// <summary>
        /// Example: Form1099 = 0 stores 0 and raises the flag, so the element is written as 0.
        /// Without any assignment, the getter reads 0 as well and Form1099Specified is false.
        /// </summary>
        private long? form1099Field;

        /// <remarks/>
        public long Form1099
        {
            get
            {
                return this.form1099Field ?? 0;
            }
            set
            {
                this.form1099Field = value;
                _shouldSerializeForm1099 = true;
            }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool Form1099Specified
        {
            get
            {
                return this.form1099Field.HasValue;
            }
            set
            {
                if (!value)
                {
                    this.form1099Field = null;
                }
            }
        }

        /// <summary>
        /// Box1099 is a string unrelated to the numeric Form1099; neither is checked against the
        /// other.
        /// </summary>
        private string box1099Field;

        /// <remarks/>
        public string Box1099
        {
            get
            {
                return this.box1099Field;
            }
            set
            {
                this.box1099Field = value;
            }
        }

        private string revisionPoField;

        /// <remarks/>
        public string RevisionPo
        {
            get
            {
                return this.revisionPoField;
            }
            set
            {
                this.revisionPoField = value;
            }
        }

        /// <summary>
        /// Name kept with its spelling because it doubles as the XML element name; correcting it
        /// would produce a different element.
        /// </summary>
        private string requriedDateField;

        /// <remarks/>
        public string RequriedDate
        {
            get
            {
                return this.requriedDateField;
            }
            set
            {
                this.requriedDateField = value;
            }
        }

        private string cancelDateField;

        /// <remarks/>
        public string CancelDate
        {
            get
            {
                return this.cancelDateField;
            }
            set
            {
                this.cancelDateField = value;
            }
        }

        private string blockDunningField;

        /// <remarks/>
        public string BlockDunning
        {
            get
            {
                return this.blockDunningField;
            }
            set
            {
                this.blockDunningField = value;
            }
        }

        private string pickField;

        /// <remarks/>
        public string Pick
        {
            get
            {
                return this.pickField;
            }
            set
            {
                this.pickField = value;
            }
        }

        private string paymentMethodField;

        /// <remarks/>
        public string PaymentMethod
        {
            get
            {
                return this.paymentMethodField;
            }
            set
            {
                this.paymentMethodField = value;
            }
        }

        private string paymentBlockField;

        /// <remarks/>
        public string PaymentBlock
        {
            get
            {
                return this.paymentBlockField;
            }
            set
            {
                this.paymentBlockField = value;
            }
        }

        /// <summary>
        /// The numeric entry and the PaymentBlock string above are separate, and setting one never
        /// sets the other.
        /// </summary>
        private long? paymentBlockEntryField;

        /// <remarks/>
        public long PaymentBlockEntry
        {
            get
            {
                // Unset reads 0. Check PaymentBlockEntrySpecified to tell "no entry" apart from an
                // entry of 0.
                return this.paymentBlockEntryField ?? 0;
            }
            set
            {
                this.paymentBlockEntryField = value;
                _shouldSerializePaymentBlockEntry = true;
            }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool PaymentBlockEntrySpecified
        {
            get
            {
                return this.paymentBlockEntryField.HasValue;
            }
            set
            {
                if (!value)
                {
                    this.paymentBlockEntryField = null;
                }
            }
        }

        private string centralBankIndicatorField;

        /// <remarks/>
        public string CentralBankIndicator
        {
            get
            {
                return this.centralBankIndicatorField;
            }
            set
            {
                this.centralBankIndicatorField = value;
            }
        }

        private string maximumCashDiscountField;

        /// <remarks/>
        public string MaximumCashDiscount
        {
            get
            {
                return this.maximumCashDiscountField;
            }
            set
            {
                this.maximumCashDiscountField = value;
            }
        }

        private string projectField;

        /// <remarks/>
        public string Project
        {
            get
            {
                return this.projectField;
            }
            set
            {
                this.projectField = value;
            }
        }

        /// <summary>
        /// ExemptionValidityDateFrom and ExemptionValidityDateTo are compared nowhere, so a From
        /// later than To is stored and written as given.
        /// </summary>
        private string exemptionValidityDateFromField;

        /// <remarks/>
        public string ExemptionValidityDateFrom
        {
            get
            {
                return this.exemptionValidityDateFromField;
            }
            set
            {
                this.exemptionValidityDateFromField = value;
            }
        }

        private string exemptionValidityDateToField;

        /// <remarks/>
        public string ExemptionValidityDateTo
        {
            get
            {
                return this.exemptionValidityDateToField;
            }
            set
            {
                this.exemptionValidityDateToField = value;
            }
        }

        private string wareHouseUpdateTypeField;

        /// <remarks/>
        public string WareHouseUpdateType
        {
            get
            {
                return this.wareHouseUpdateTypeField;
            }
            set
            {
                this.wareHouseUpdateTypeField = value;
            }
        }

        private string roundingField;

        /// <remarks/>
        public string Rounding
        {
            get
            {
                return this.roundingField;
            }
            set
            {
                this.roundingField = value;
            }
        }

        private string externalCorrectedDocNumField;

        /// <remarks/>
        public string ExternalCorrectedDocNum
        {
            get
            {
                return this.externalCorrectedDocNumField;
            }
            set
            {
                this.externalCorrectedDocNumField = value;
            }
        }

        /// <summary>
        /// Numeric corrected-document number, kept apart from the ExternalCorrectedDocNum string
        /// above; the two are never matched or synchronized.
        /// </summary>
        private long? internalCorrectedDocNumField;

        /// <remarks/>
        public long InternalCorrectedDocNum
        {
            get
            {
                return this.internalCorrectedDocNumField ?? 0;
            }
            set
            {
                this.internalCorrectedDocNumField = value;
                _shouldSerializeInternalCorrectedDocNum = true;
            }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool InternalCorrectedDocNumSpecified
        {
            get
            {
                return this.internalCorrectedDocNumField.HasValue;
            }
            set
            {
                if (!value)
                {
                    this.internalCorrectedDocNumField = null;
                }
            }
        }

        private string deferredTaxField;

        /// <remarks/>
        public string DeferredTax
        {
            get
            {
                return this.deferredTaxField;
            }
            set
            {
                this.deferredTaxField = value;
            }
        }

        private string taxExemptionLetterNumField;

        /// <remarks/>
        public string TaxExemptionLetterNum
        {
            get
            {
                return this.taxExemptionLetterNumField;
            }
            set
            {
                this.taxExemptionLetterNumField = value;
            }
        }

        private string agentCodeField;

        /// <remarks/>
        public string AgentCode
        {
            get
            {
                return this.agentCodeField;
            }
            set
            {
                this.agentCodeField = value;
            }
        }

        /// <summary>
        /// No lower bound: NumberOfInstallments = 0 or -2 is stored, raises the flag and is written
        /// out unchanged.
        /// </summary>
        private long? numberOfInstallmentsField;

        /// <remarks/>
        public long NumberOfInstallments
        {
            get
            {
                return this.numberOfInstallmentsField ?? 0;
            }
            set
            {
                this.numberOfInstallmentsField = value;
                // Once raised, the flag keeps the element in the XML even if
                // NumberOfInstallmentsSpecified is later set to false, in which case the getter
                // reads 0.
                _shouldSerializeNumberOfInstallments = true;
            }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool NumberOfInstallmentsSpecified
        {
            get
            {
                return this.numberOfInstallmentsField.HasValue;
            }
            set
            {
                if (!value)
                {
                    this.numberOfInstallmentsField = null;
                }
            }
        }

        private string applyTaxOnFirstInstallmentField;

        /// <remarks/>
        public string ApplyTaxOnFirstInstallment
        {
            get
            {
                return this.applyTaxOnFirstInstallmentField;
            }
            set
            {
                this.applyTaxOnFirstInstallmentField = value;
            }
        }

        private string vatDateField;

        /// <remarks/>
        public string VatDate
        {
            get
            {
                return this.vatDateField;
            }
            set
            {
                this.vatDateField = value;
            }
        }

        /// <summary>
        /// Example: DocumentsOwner = 12 reads back 12, and DocumentsOwnerSpecified = false turns
        /// the read back to 0 while the flag remains raised.
        /// </summary>
        private long? documentsOwnerField;

        /// <remarks/>
        public long DocumentsOwner
        {
            get
            {
                return this.documentsOwnerField ?? 0;
            }
            set
            {
                this.documentsOwnerField = value;
                _shouldSerializeDocumentsOwner = true;
            }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool DocumentsOwnerSpecified
        {
            get
            {
                return this.documentsOwnerField.HasValue;
            }
            set
            {
                if (!value)
                {
                    this.documentsOwnerField = null;
                }
            }
        }

        private string folioPrefixStringField;

        /// <remarks/>
        public string FolioPrefixString
        {
            get
            {
                return this.folioPrefixStringField;
            }
            set
            {
                this.folioPrefixStringField = value;
            }
        }

        /// <summary>
        /// Numeric folio number, independent of FolioPrefixString and of the
        /// FolioNumberFrom/FolioNumberTo pair further down.
        /// </summary>
        private long? folioNumberField;

        /// <remarks/>
        public long FolioNumber
        {
            get
            {
                return this.folioNumberField ?? 0;
            }
            set
            {
                this.folioNumberField = value;
                _shouldSerializeFolioNumber = true;
            }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool FolioNumberSpecified
        {
            get
            {
                return this.folioNumberField.HasValue;
            }
            set
            {
                if (!value)
                {
                    this.folioNumberField = null;
                }
            }
        }

        private string documentSubTypeField;

        /// <remarks/>
        public string DocumentSubType
        {
            get
            {
                return this.documentSubTypeField;
            }
            set
            {
                this.documentSubTypeField = value;
            }
        }

        private string bPChannelCodeField;

        /// <remarks/>
        public string BPChannelCode
        {
            get
            {
                return this.bPChannelCodeField;
            }
            set
            {
                this.bPChannelCodeField = value;
            }
        }

        /// <summary>
        /// Nullable long with its own flag. BPChannelCode, the string above, is neither required
        /// nor checked when this is set.
        /// </summary>
        private long? bPChannelContactField;

        /// <remarks/>
        public long BPChannelContact
        {
            get
            {
                return this.bPChannelContactField ?? 0;
            }
            set
            {
                this.bPChannelContactField = value;
                _shouldSerializeBPChannelContact = true;
            }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool BPChannelContactSpecified
        {
            get
            {
                return this.bPChannelContactField.HasValue;
            }
            set
            {
                if (!value)
                {
                    this.bPChannelContactField = null;
                }
            }
        }

        private string address2Field;

        /// <remarks/>
        public string Address2
        {
            get
            {
                return this.address2Field;
            }
            set
            {
                this.address2Field = value;
            }
        }

        private string payToCodeField;

        /// <remarks/>
        public string PayToCode
        {
            get
            {
                return this.payToCodeField;
            }
            set
            {
                this.payToCodeField = value;
            }
        }

        private string manualNumberField;

        /// <remarks/>
        public string ManualNumber
        {
            get
            {
                return this.manualNumberField;
            }
            set
            {
                this.manualNumberField = value;
            }
        }

        private string useShpdGoodsActField;

        /// <remarks/>
        public string UseShpdGoodsAct
        {
            get
            {
                return this.useShpdGoodsActField;
            }
            set
            {
                this.useShpdGoodsActField = value;
            }
        }

        private string isPayToBankField;

        /// <remarks/>
        public string IsPayToBank
        {
            get
            {
                return this.isPayToBankField;
            }
            set
            {
                this.isPayToBankField = value;
            }
        }

        private string payToBankCountryField;

        /// <remarks/>
        public string PayToBankCountry
        {
            get
            {
                return this.payToBankCountryField;
            }
            set
            {
                this.payToBankCountryField = value;
            }
        }

        private string payToBankCodeField;

        /// <remarks/>
        public string PayToBankCode
        {
            get
            {
                return this.payToBankCodeField;
            }
            set
            {
                this.payToBankCodeField = value;
            }
        }

        private string payToBankAccountNoField;

        /// <remarks/>
        public string PayToBankAccountNo
        {
            get
            {
                return this.payToBankAccountNoField;
            }
            set
            {
                this.payToBankAccountNoField = value;
            }
        }

        private string payToBankBranchField;

        /// <remarks/>
        public string PayToBankBranch
        {
            get
            {
                return this.payToBankBranchField;
            }
            set
            {
                this.payToBankBranchField = value;
            }
        }

        /// <summary>
        /// Shared with BranchID: both read and write this one field. Assigning either raises the
        /// same flag, so there is one source of truth and one XML element.
        /// </summary>
        private long? bPL_IDAssignedToInvoiceField;

        /// <remarks/>
        public long BPL_IDAssignedToInvoice
        {
            get
            {
                // Returns 0 when unset, which BranchID then passes on cast to int as 0 as well.
                return this.bPL_IDAssignedToInvoiceField ?? 0;
            }
            set
            {
                this.bPL_IDAssignedToInvoiceField = value;
                // This is also reached when BranchID is assigned, so BranchID = 0 makes this
                // element appear with 0.
                _shouldSerializeBPL_IDAssignedToInvoice = true;
            }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool BPL_IDAssignedToInvoiceSpecified
        {
            get
            {
                return this.bPL_IDAssignedToInvoiceField.HasValue;
            }
            set
            {
                if (!value)
                {
                    this.bPL_IDAssignedToInvoiceField = null;
                }
            }
        }

        /// <summary>
        /// DownPayment and the DownPaymentAmount, DownPaymentPercentage, DownPaymentAmountSC and
        /// DownPaymentAmountFC members below are separate fields. No member computes one from
        /// another, so each must be assigned on its own.
        /// </summary>
        private double? downPaymentField;

        /// <remarks/>
        public double DownPayment
        {
            get
            {
                return this.downPaymentField ?? 0;
            }
            set
            {
                this.downPaymentField = value;
                _shouldSerializeDownPayment = true;
            }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool DownPaymentSpecified
        {
            get
            {
                return this.downPaymentField.HasValue;
            }
            set
            {
                if (!value)
                {
                    this.downPaymentField = null;
                }
            }
        }

        private string reserveInvoiceField;

        /// <remarks/>
        public string ReserveInvoice
        {
            get
            {
                return this.reserveInvoiceField;
            }
            set
            {
                this.reserveInvoiceField = value;
            }
        }

        /// <summary>
        /// Example: LanguageCode = 0 and an untouched LanguageCode both read 0, but only the first
        /// raises the flag and makes LanguageCodeSpecified true.
        /// </summary>
        private long? languageCodeField;

        /// <remarks/>
        public long LanguageCode
        {
            get
            {
                return this.languageCodeField ?? 0;
            }
            set
            {
                this.languageCodeField = value;
                _shouldSerializeLanguageCode = true;
            }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool LanguageCodeSpecified
        {
            get
            {
                return this.languageCodeField.HasValue;
            }
            set
            {
                if (!value)
                {
                    this.languageCodeField = null;
                }
            }
        }

        private string trackingNumberField;

        /// <remarks/>
        public string TrackingNumber
        {
            get
            {
                return this.trackingNumberField;
            }
            set
            {
                this.trackingNumberField = value;
            }
        }

        private string pickRemarkField;

        /// <remarks/>
        public string PickRemark
        {
            get
            {
                return this.pickRemarkField;
            }
            set
            {
                this.pickRemarkField = value;
            }
        }

        private string closingDateField;

        /// <remarks/>
        public string ClosingDate
        {
            get
            {
                return this.closingDateField;
            }
            set
            {
                this.closingDateField = value;
            }
        }

        /// <summary>
        /// SequenceCode and SequenceSerial below are independent, and neither is derived from
        /// SequenceModel or SeriesString.
        /// </summary>
        private long? sequenceCodeField;

        /// <remarks/>
        public long SequenceCode
        {
            get
            {
                return this.sequenceCodeField ?? 0;
            }
            set
            {
                this.sequenceCodeField = value;
                _shouldSerializeSequenceCode = true;
            }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool SequenceCodeSpecified
        {
            get
            {
                return this.sequenceCodeField.HasValue;
            }
            set
            {
                if (!value)
                {
                    this.sequenceCodeField = null;
                }
            }
        }

        /// <summary>
        /// No check ties this serial to SequenceCode; setting only one of the two leaves the other
        /// unset and its Specified property false.
        /// </summary>
        private long? sequenceSerialField;

        /// <remarks/>
        public long SequenceSerial
        {
            get
            {
                return this.sequenceSerialField ?? 0;
            }
            set
            {
                this.sequenceSerialField = value;
                _shouldSerializeSequenceSerial = true;
            }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool SequenceSerialSpecified
        {
            get
            {
                return this.sequenceSerialField.HasValue;
            }
            set
            {
                if (!value)
                {
                    this.sequenceSerialField = null;
                }
            }
        }

        private string seriesStringField;

        /// <remarks/>
        public string SeriesString
        {
            get
            {
                return this.seriesStringField;
            }
            set
            {
                this.seriesStringField = value;
            }
        }

        private string subSeriesStringField;

        /// <remarks/>
        public string SubSeriesString
        {
            get
            {
                return this.subSeriesStringField;
            }
            set
            {
                this.subSeriesStringField = value;
            }
        }

        private string sequenceModelField;

        /// <remarks/>
        public string SequenceModel
        {
            get
            {
                return this.sequenceModelField;
            }
            set
            {
                this.sequenceModelField = value;
            }
        }

        private string useCorrectionVATGroupField;

        /// <remarks/>
        public string UseCorrectionVATGroup
        {
            get
            {
                return this.useCorrectionVATGroupField;
            }
            set
            {
                this.useCorrectionVATGroupField = value;
            }
        }

        /// <summary>
        /// Amount in document currency, with no link to DownPaymentPercentage. DownPaymentAmount =
        /// 50 with DocTotal = 200 leaves DownPaymentPercentage unset rather than 25.
        /// </summary>
        private double? downPaymentAmountField;

        /// <remarks/>
        public double DownPaymentAmount
        {
            get
            {
                return this.downPaymentAmountField ?? 0;
            }
            set
            {
                this.downPaymentAmountField = value;
                _shouldSerializeDownPaymentAmount = true;
            }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool DownPaymentAmountSpecified
        {
            get
            {
                return this.downPaymentAmountField.HasValue;
            }
            set
            {
                if (!value)
                {
                    this.downPaymentAmountField = null;
                }
            }
        }

        /// <summary>
        /// No range check: 0, 100 or 120 are stored as assigned and written unchanged.
        /// </summary>
        private double? downPaymentPercentageField;

        /// <remarks/>
        public double DownPaymentPercentage
        {
            get
            {
                return this.downPaymentPercentageField ?? 0;
            }
            set
            {
                this.downPaymentPercentageField = value;
                _shouldSerializeDownPaymentPercentage = true;
            }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool DownPaymentPercentageSpecified
        {
            get
            {
                return this.downPaymentPercentageField.HasValue;
            }
            set
            {
                if (!value)
                {
                    this.downPaymentPercentageField = null;
                }
            }
        }

        private string downPaymentTypeField;

        /// <remarks/>
        public string DownPaymentType
        {
            get
            {
                return this.downPaymentTypeField;
            }
            set
            {
                this.downPaymentTypeField = value;
            }
        }

        /// <summary>
        /// Amount held independently of DownPaymentAmount and DownPaymentAmountFC; the three do not
        /// convert between each other using DocRate or any other member.
        /// </summary>
        private double? downPaymentAmountSCField;

        /// <remarks/>
        public double DownPaymentAmountSC
        {
            get
            {
                return this.downPaymentAmountSCField ?? 0;
            }
            set
            {
                this.downPaymentAmountSCField = value;
                _shouldSerializeDownPaymentAmountSC = true;
            }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool DownPaymentAmountSCSpecified
        {
            get
            {
                return this.downPaymentAmountSCField.HasValue;
            }
            set
            {
                if (!value)
                {
                    this.downPaymentAmountSCField = null;
                }
            }
        }

        private double? downPaymentAmountFCField;

        /// <remarks/>
        public double DownPaymentAmountFC
        {
            get
            {
                return this.downPaymentAmountFCField ?? 0;
            }
            set
            {
                this.downPaymentAmountFCField = value;
                _shouldSerializeDownPaymentAmountFC = true;
            }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool DownPaymentAmountFCSpecified
        {
            get
            {
                return this.downPaymentAmountFCField.HasValue;
            }
            set
            {
                if (!value)
                {
                    this.downPaymentAmountFCField = null;
                }
            }
        }

        /// <summary>
        /// Percent as a nullable double with no bounds. VatPercent = 0 raises the flag, so an
        /// explicit zero rate is written.
        /// </summary>
        private double? vatPercentField;

        /// <remarks/>
        public double VatPercent
        {
            get
            {
                return this.vatPercentField ?? 0;
            }
            set
            {
                this.vatPercentField = value;
                _shouldSerializeVatPercent = true;
            }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool VatPercentSpecified
        {
            get
            {
                return this.vatPercentField.HasValue;
            }
            set
            {
                if (!value)
                {
                    this.vatPercentField = null;
                }
            }
        }

        /// <summary>
        /// Independent nullable double; 0.0 assigned explicitly is written, while an unset value
        /// reads 0.0 without raising the flag.
        /// </summary>
        private double? serviceGrossProfitPercentField;

        /// <remarks/>
        public double ServiceGrossProfitPercent
        {
            get
            {
                return this.serviceGrossProfitPercentField ?? 0;
            }
            set
            {
                this.serviceGrossProfitPercentField = value;
                _shouldSerializeServiceGrossProfitPercent = true;
            }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool ServiceGrossProfitPercentSpecified
        {
            get
            {
                return this.serviceGrossProfitPercentField.HasValue;
            }
            set
            {
                if (!value)
                {
                    this.serviceGrossProfitPercentField = null;
                }
            }
        }

        private string openingRemarksField;

        /// <remarks/>
        public string OpeningRemarks
        {
            get
            {
                return this.openingRemarksField;
            }
            set
            {
                this.openingRemarksField = value;
            }
        }

        private string closingRemarksField;

        /// <remarks/>
        public string ClosingRemarks
        {
            get
            {
                return this.closingRemarksField;
            }
            set
            {
                this.closingRemarksField = value;
            }
        }

        /// <summary>
        /// Stored as assigned, negative differences included; the Rounding string above is not
        /// consulted and DocTotal is not adjusted.
        /// </summary>
        private double? roundingDiffAmountField;

        /// <remarks/>
        public double RoundingDiffAmount
        {
            get
            {
                return this.roundingDiffAmountField ?? 0;
            }
            set
            {
                this.roundingDiffAmountField = value;
                _shouldSerializeRoundingDiffAmount = true;
            }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool RoundingDiffAmountSpecified
        {
            get
            {
                return this.roundingDiffAmountField.HasValue;
            }
            set
            {
                if (!value)
                {
                    this.roundingDiffAmountField = null;
                }
            }
        }

        private string controlAccountField;

        /// <remarks/>
        public string ControlAccount
        {
            get
            {
                return this.controlAccountField;
            }
            set
            {
                this.controlAccountField = value;
            }
        }

        private string insuranceOperation347Field;

        /// <remarks/>
        public string InsuranceOperation347
        {
            get
            {
                return this.insuranceOperation347Field;
            }
            set
            {
                this.insuranceOperation347Field = value;
            }
        }

        private string archiveNonremovableSalesQuotationField;

        /// <remarks/>
        public string ArchiveNonremovableSalesQuotation
        {
            get
            {
                return this.archiveNonremovableSalesQuotationField;
            }
            set
            {
                this.archiveNonremovableSalesQuotationField = value;
            }
        }

        /// <summary>
        /// GTSChecker and GTSPayee below are separate nullable longs with separate flags, so
        /// setting one never marks the other for serialization.
        /// </summary>
        private long? gTSCheckerField;

        /// <remarks/>
        public long GTSChecker
        {
            get
            {
                return this.gTSCheckerField ?? 0;
            }
            set
            {
                this.gTSCheckerField = value;
                _shouldSerializeGTSChecker = true;
            }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool GTSCheckerSpecified
        {
            get
            {
                return this.gTSCheckerField.HasValue;
            }
            set
            {
                if (!value)
                {
                    this.gTSCheckerField = null;
                }
            }
        }

        private long? gTSPayeeField;

        /// <remarks/>
        public long GTSPayee
        {
            get
            {
                return this.gTSPayeeField ?? 0;
            }
            set
            {
                this.gTSPayeeField = value;
                _shouldSerializeGTSPayee = true;
            }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool GTSPayeeSpecified
        {
            get
            {
                return this.gTSPayeeField.HasValue;
            }
            set
            {
                if (!value)
                {
                    this.gTSPayeeField = null;
                }
            }
        }

        /// <summary>
        /// ExtraMonth and ExtraDays below are independent. No bound applies, so ExtraMonth = 13 or
        /// ExtraDays = 400 is stored and written unchanged.
        /// </summary>
        private long? extraMonthField;

        /// <remarks/>
        public long ExtraMonth
        {
            get
            {
                return this.extraMonthField ?? 0;
            }
            set
            {
                this.extraMonthField = value;
                _shouldSerializeExtraMonth = true;
            }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool ExtraMonthSpecified
        {
            get
            {
                return this.extraMonthField.HasValue;
            }
            set
            {
                if (!value)
                {
                    this.extraMonthField = null;
                }
            }
        }

        private long? extraDaysField;

        /// <remarks/>
        public long ExtraDays
        {
            get
            {
                return this.extraDaysField ?? 0;
            }
            set
            {
                this.extraDaysField = value;
                _shouldSerializeExtraDays = true;
            }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool ExtraDaysSpecified
        {
            get
            {
                return this.extraDaysField.HasValue;
            }
            set
            {
                if (!value)
                {
                    this.extraDaysField = null;
                }
            }
        }

        /// <summary>
        /// Signed long with no range check, so a negative offset such as -3 is kept and written as
        /// -3.
        /// </summary>
        private long? cashDiscountDateOffsetField;

        /// <remarks/>
        public long CashDiscountDateOffset
        {
            get
            {
                return this.cashDiscountDateOffsetField ?? 0;
            }
            set
            {
                this.cashDiscountDateOffsetField = value;
                _shouldSerializeCashDiscountDateOffset = true;
            }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool CashDiscountDateOffsetSpecified
        {
            get
            {
                return this.cashDiscountDateOffsetField.HasValue;
            }
            set
            {
                if (!value)
                {
                    this.cashDiscountDateOffsetField = null;
                }
            }
        }

        private string startFromField;

        /// <remarks/>
        public string StartFrom
        {
            get
            {
                return this.startFromField;
            }
            set
            {
                this.startFromField = value;
            }
        }

        private string nTSApprovedField;

        /// <remarks/>
        public string NTSApproved
        {
            get
            {
                return this.nTSApprovedField;
            }
            set
            {
                this.nTSApprovedField = value;
            }
        }

        /// <summary>
        /// Example: ETaxWebSite = 2 followed by ETaxWebSiteSpecified = false leaves the getter at 0
        /// and ETaxWebSiteSpecified false, but the element is still reported for serialization.
        /// </summary>
        private long? eTaxWebSiteField;

        /// <remarks/>
        public long ETaxWebSite
        {
            get
            {
                return this.eTaxWebSiteField ?? 0;
            }
            set
            {
                this.eTaxWebSiteField = value;
                _shouldSerializeETaxWebSite = true;
            }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool ETaxWebSiteSpecified
        {
            get
            {
                return this.eTaxWebSiteField.HasValue;
            }
            set
            {
                if (!value)
                {
                    this.eTaxWebSiteField = null;
                }
            }
        }

        private string eTaxNumberField;

        /// <remarks/>
        public string ETaxNumber
        {
            get
            {
                return this.eTaxNumberField;
            }
            set
            {
                this.eTaxNumberField = value;
            }
        }

        private string nTSApprovedNumberField;

        /// <remarks/>
        public string NTSApprovedNumber
        {
            get
            {
                return this.nTSApprovedNumberField;
            }
            set
            {
                this.nTSApprovedNumberField = value;
            }
        }

        private string eDocGenerationTypeField;

        /// <remarks/>
        public string EDocGenerationType
        {
            get
            {
                return this.eDocGenerationTypeField;
            }
            set
            {
                this.eDocGenerationTypeField = value;
            }
        }

        /// <summary>
        /// Numeric EDocSeries is unrelated to the EDocNum string below; no member formats one into
        /// the other.
        /// </summary>
        private long? eDocSeriesField;

        /// <remarks/>
        public long EDocSeries
        {
            get
            {
                return this.eDocSeriesField ?? 0;
            }
            set
            {
                this.eDocSeriesField = value;
                _shouldSerializeEDocSeries = true;
            }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool EDocSeriesSpecified
        {
            get
            {
                return this.eDocSeriesField.HasValue;
            }
            set
            {
                if (!value)
                {
                    this.eDocSeriesField = null;
                }
            }
        }

        private string eDocNumField;

        /// <remarks/>
        public string EDocNum
        {
            get
            {
                return this.eDocNumField;
            }
            set
            {
                this.eDocNumField = value;
            }
        }

        /// <summary>
        /// Nullable long with its own flag; the EDoc status and error strings nearby are not
        /// updated when it changes.
        /// </summary>
        private long? eDocExportFormatField;

        /// <remarks/>
        public long EDocExportFormat
        {
            get
            {
                return this.eDocExportFormatField ?? 0;
            }
            set
            {
                this.eDocExportFormatField = value;
                _shouldSerializeEDocExportFormat = true;
            }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool EDocExportFormatSpecified
        {
            get
            {
                return this.eDocExportFormatField.HasValue;
            }
            set
            {
                if (!value)
                {
                    this.eDocExportFormatField = null;
                }
            }
        }

        private string eDocStatusField;

        /// <remarks/>
        public string EDocStatus
        {
            get
            {
                return this.eDocStatusField;
            }
            set
            {
                this.eDocStatusField = value;
            }
        }

        private string eDocErrorCodeField;

        /// <remarks/>
        public string EDocErrorCode
        {
            get
            {
                return this.eDocErrorCodeField;
            }
            set
            {
                this.eDocErrorCodeField = value;
            }
        }

        private string eDocErrorMessageField;

        /// <remarks/>
        public string EDocErrorMessage
        {
            get
            {
                return this.eDocErrorMessageField;
            }
            set
            {
                this.eDocErrorMessageField = value;
            }
        }

        private string downPaymentStatusField;

        /// <remarks/>
        public string DownPaymentStatus
        {
            get
            {
                return this.downPaymentStatusField;
            }
            set
            {
                this.downPaymentStatusField = value;
            }
        }

        /// <summary>
        /// GroupSeries and GroupNumber below are independent, and neither is filled from
        /// GroupHandWritten.
        /// </summary>
        private long? groupSeriesField;

        /// <remarks/>
        public long GroupSeries
        {
            get
            {
                return this.groupSeriesField ?? 0;
            }
            set
            {
                this.groupSeriesField = value;
                _shouldSerializeGroupSeries = true;
            }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool GroupSeriesSpecified
        {
            get
            {
                return this.groupSeriesField.HasValue;
            }
            set
            {
                if (!value)
                {
                    this.groupSeriesField = null;
                }
            }
        }

        private long? groupNumberField;

        /// <remarks/>
        public long GroupNumber
        {
            get
            {
                return this.groupNumberField ?? 0;
            }
            set
            {
                this.groupNumberField = value;
                _shouldSerializeGroupNumber = true;
            }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool GroupNumberSpecified
        {
            get
            {
                return this.groupNumberField.HasValue;
            }
            set
            {
                if (!value)
                {
                    this.groupNumberField = null;
                }
            }
        }

        private string groupHandWrittenField;

        /// <remarks/>
        public string GroupHandWritten
        {
            get
            {
                return this.groupHandWrittenField;
            }
            set
            {
                this.groupHandWrittenField = value;
            }
        }

        private string reopenOriginalDocumentField;

        /// <remarks/>
        public string ReopenOriginalDocument
        {
            get
            {
                return this.reopenOriginalDocumentField;
            }
            set
            {
                this.reopenOriginalDocumentField = value;
            }
        }

        private string reopenManuallyClosedOrCanceledDocumentField;

        /// <remarks/>
        public string ReopenManuallyClosedOrCanceledDocument
        {
            get
            {
                return this.reopenManuallyClosedOrCanceledDocumentField;
            }
            set
            {
                this.reopenManuallyClosedOrCanceledDocumentField = value;
            }
        }

        private string createOnlineQuotationField;

        /// <remarks/>
        public string CreateOnlineQuotation
        {
            get
            {
                return this.createOnlineQuotationField;
            }
            set
            {
                this.createOnlineQuotationField = value;
            }
        }

        private string pOSEquipmentNumberField;

        /// <remarks/>
        public string POSEquipmentNumber
        {
            get
            {
                return this.pOSEquipmentNumberField;
            }
            set
            {
                this.pOSEquipmentNumberField = value;
            }
        }

        private string pOSManufacturerSerialNumberField;

        /// <remarks/>
        public string POSManufacturerSerialNumber
        {
            get
            {
                return this.pOSManufacturerSerialNumberField;
            }
            set
            {
                this.pOSManufacturerSerialNumberField = value;
            }
        }

        /// <summary>
        /// Example: POSCashierNumber = 0 writes 0, because the setter raises the flag regardless of
        /// value.
        /// </summary>
        private long? pOSCashierNumberField;

        /// <remarks/>
        public long POSCashierNumber
        {
            get
            {
                return this.pOSCashierNumberField ?? 0;
            }
            set
            {
                this.pOSCashierNumberField = value;
                _shouldSerializePOSCashierNumber = true;
            }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool POSCashierNumberSpecified
        {
            get
            {
                return this.pOSCashierNumberField.HasValue;
            }
            set
            {
                if (!value)
                {
                    this.pOSCashierNumberField = null;
                }
            }
        }

        private string applyCurrentVATRatesForDownPaymentsToDrawField;

        /// <remarks/>
        public string ApplyCurrentVATRatesForDownPaymentsToDraw
        {
            get
            {
                return this.applyCurrentVATRatesForDownPaymentsToDrawField;
            }
            set
            {
                this.applyCurrentVATRatesForDownPaymentsToDrawField = value;
            }
        }

        private string closingOptionField;

        /// <remarks/>
        public string ClosingOption
        {
            get
            {
                return this.closingOptionField;
            }
            set
            {
                this.closingOptionField = value;
            }
        }

        private string specifiedClosingDateField;

        /// <remarks/>
        public string SpecifiedClosingDate
        {
            get
            {
                return this.specifiedClosingDateField;
            }
            set
            {
                this.specifiedClosingDateField = value;
            }
        }

        private string openForLandedCostsField;

        /// <remarks/>
        public string OpenForLandedCosts
        {
            get
            {
                return this.openForLandedCostsField;
            }
            set
            {
                this.openForLandedCostsField = value;
            }
        }

        private string relevantToGTSField;

        /// <remarks/>
        public string RelevantToGTS
        {
            get
            {
                return this.relevantToGTSField;
            }
            set
            {
                this.relevantToGTSField = value;
            }
        }

        /// <summary>
        /// Independent reference number; any long, including 0 and negatives, is stored unchanged.
        /// </summary>
        private long? annualInvoiceDeclarationReferenceField;

        /// <remarks/>
        public long AnnualInvoiceDeclarationReference
        {
            get
            {
                return this.annualInvoiceDeclarationReferenceField ?? 0;
            }
            set
            {
                this.annualInvoiceDeclarationReferenceField = value;
                _shouldSerializeAnnualInvoiceDeclarationReference = true;
            }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool AnnualInvoiceDeclarationReferenceSpecified
        {
            get
            {
                return this.annualInvoiceDeclarationReferenceField.HasValue;
            }
            set
            {
                if (!value)
                {
                    this.annualInvoiceDeclarationReferenceField = null;
                }
            }
        }

        private string supplierField;

        /// <remarks/>
        public string Supplier
        {
            get
            {
                return this.supplierField;
            }
            set
            {
                this.supplierField = value;
            }
        }

        /// <summary>
        /// Releaser and Receiver below have separate fields and flags, so assigning one leaves the
        /// other unset.
        /// </summary>
        private long? releaserField;

        /// <remarks/>
        public long Releaser
        {
            get
            {
                return this.releaserField ?? 0;
            }
            set
            {
                this.releaserField = value;
                _shouldSerializeReleaser = true;
            }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool ReleaserSpecified
        {
            get
            {
                return this.releaserField.HasValue;
            }
            set
            {
                if (!value)
                {
                    this.releaserField = null;
                }
            }
        }

        private long? receiverField;

        /// <remarks/>
        public long Receiver
        {
            get
            {
                return this.receiverField ?? 0;
            }
            set
            {
                this.receiverField = value;
                _shouldSerializeReceiver = true;
            }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool ReceiverSpecified
        {
            get
            {
                return this.receiverField.HasValue;
            }
            set
            {
                if (!value)
                {
                    this.receiverField = null;
                }
            }
        }

        /// <summary>
        /// Unset reads 0, so a caller testing BlanketAgreementNumber == 0 cannot tell "no
        /// agreement" from an explicit 0; BlanketAgreementNumberSpecified can.
        /// </summary>
        private long? blanketAgreementNumberField;

        /// <remarks/>
        public long BlanketAgreementNumber
        {
            get
            {
                return this.blanketAgreementNumberField ?? 0;
            }
            set
            {
                this.blanketAgreementNumberField = value;
                _shouldSerializeBlanketAgreementNumber = true;
            }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool BlanketAgreementNumberSpecified
        {
            get
            {
                return this.blanketAgreementNumberField.HasValue;
            }
            set
            {
                if (!value)
                {
                    this.blanketAgreementNumberField = null;
                }
            }
        }

        private string isAlterationField;

        /// <remarks/>
        public string IsAlteration
        {
            get
            {
                return this.isAlterationField;
            }
            set
            {
                this.isAlterationField = value;
            }
        }

        private string assetValueDateField;

        /// <remarks/>
        public string AssetValueDate
        {
            get
            {
                return this.assetValueDateField;
            }
            set
            {
                this.assetValueDateField = value;
            }
        }

        private string documentDeliveryField;

        /// <remarks/>
        public string DocumentDelivery
        {
            get
            {
                return this.documentDeliveryField;
            }
            set
            {
                this.documentDeliveryField = value;
            }
        }

        private string authorizationCodeField;

        /// <remarks/>
        public string AuthorizationCode
        {
            get
            {
                return this.authorizationCodeField;
            }
            set
            {
                this.authorizationCodeField = value;
            }
        }

        /// <summary>
        /// Start date and the StartDeliveryTime below are separate: the date is a string and the
        /// time a long, and nothing combines them.
        /// </summary>
        private string startDeliveryDateField;

        /// <remarks/>
        public string StartDeliveryDate
        {
            get
            {
                return this.startDeliveryDateField;
            }
            set
            {
                this.startDeliveryDateField = value;
            }
        }

        /// <summary>
        /// No ordering rule against EndDeliveryTime; a start later than the end is stored and
        /// written as given.
        /// </summary>
        private long? startDeliveryTimeField;

        /// <remarks/>
        public long StartDeliveryTime
        {
            get
            {
                return this.startDeliveryTimeField ?? 0;
            }
            set
            {
                this.startDeliveryTimeField = value;
                _shouldSerializeStartDeliveryTime = true;
            }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool StartDeliveryTimeSpecified
        {
            get
            {
                return this.startDeliveryTimeField.HasValue;
            }
            set
            {
                if (!value)
                {
                    this.startDeliveryTimeField = null;
                }
            }
        }

        private string endDeliveryDateField;

        /// <remarks/>
        public string EndDeliveryDate
        {
            get
            {
                return this.endDeliveryDateField;
            }
            set
            {
                this.endDeliveryDateField = value;
            }
        }

        /// <summary>
        /// Independent of StartDeliveryTime; its flag is raised only by this property's own setter.
        /// </summary>
        private long? endDeliveryTimeField;

        /// <remarks/>
        public long EndDeliveryTime
        {
            get
            {
                return this.endDeliveryTimeField ?? 0;
            }
            set
            {
                this.endDeliveryTimeField = value;
                _shouldSerializeEndDeliveryTime = true;
            }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool EndDeliveryTimeSpecified
        {
            get
            {
                return this.endDeliveryTimeField.HasValue;
            }
            set
            {
                if (!value)
                {
                    this.endDeliveryTimeField = null;
                }
            }
        }

        private string vehiclePlateField;

        /// <remarks/>
        public string VehiclePlate
        {
            get
            {
                return this.vehiclePlateField;
            }
            set
            {
                this.vehiclePlateField = value;
            }
        }

        private string aTDocumentTypeField;

        /// <remarks/>
        public string ATDocumentType
        {
            get
            {
                return this.aTDocumentTypeField;
            }
            set
            {
                this.aTDocumentTypeField = value;
            }
        }

        private string elecCommStatusField;

        /// <remarks/>
        public string ElecCommStatus
        {
            get
            {
                return this.elecCommStatusField;
            }
            set
            {
                this.elecCommStatusField = value;
            }
        }

        private string reuseDocumentNumField;

        /// <remarks/>
        public string ReuseDocumentNum
        {
            get
            {
                return this.reuseDocumentNumField;
            }
            set
            {
                this.reuseDocumentNumField = value;
            }
        }

        private string reuseNotaFiscalNumField;

        /// <remarks/>
        public string ReuseNotaFiscalNum
        {
            get
            {
                return this.reuseNotaFiscalNumField;
            }
            set
            {
                this.reuseNotaFiscalNumField = value;
            }
        }

        private string printSEPADirectField;

        /// <remarks/>
        public string PrintSEPADirect
        {
            get
            {
                return this.printSEPADirectField;
            }
            set
            {
                this.printSEPADirectField = value;
            }
        }

        private string fiscalDocNumField;

        /// <remarks/>
        public string FiscalDocNum
        {
            get
            {
                return this.fiscalDocNumField;
            }
            set
            {
                this.fiscalDocNumField = value;
            }
        }

        /// <summary>
        /// POSDailySummaryNo, POSReceiptNo and POS_CashRegister are separate nullable longs, each
        /// with its own flag.
        /// </summary>
        private long? pOSDailySummaryNoField;

        /// <remarks/>
        public long POSDailySummaryNo
        {
            get
            {
                return this.pOSDailySummaryNoField ?? 0;
            }
            set
            {
                this.pOSDailySummaryNoField = value;
                _shouldSerializePOSDailySummaryNo = true;
            }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool POSDailySummaryNoSpecified
        {
            get
            {
                return this.pOSDailySummaryNoField.HasValue;
            }
            set
            {
                if (!value)
                {
                    this.pOSDailySummaryNoField = null;
                }
            }
        }

        /// <summary>
        /// Example: POSReceiptNo = 15, then POSReceiptNoSpecified = false; the getter reads 0 while
        /// the flag keeps the element reported for serialization.
        /// </summary>
        private long? pOSReceiptNoField;

        /// <remarks/>
        public long POSReceiptNo
        {
            get
            {
                return this.pOSReceiptNoField ?? 0;
            }
            set
            {
                this.pOSReceiptNoField = value;
                _shouldSerializePOSReceiptNo = true;
            }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool POSReceiptNoSpecified
        {
            get
            {
                return this.pOSReceiptNoField.HasValue;
            }
            set
            {
                if (!value)
                {
                    this.pOSReceiptNoField = null;
                }
            }
        }

        private string pointOfIssueCodeField;

        /// <remarks/>
        public string PointOfIssueCode
        {
            get
            {
                return this.pointOfIssueCodeField;
            }
            set
            {
                this.pointOfIssueCodeField = value;
            }
        }

        private string letterField;

        /// <remarks/>
        public string Letter
        {
            get
            {
                return this.letterField;
            }
            set
            {
                this.letterField = value;
            }
        }

        /// <summary>
        /// FolioNumberFrom and FolioNumberTo are never compared, so From = 20 with To = 10 is
        /// stored and written unchanged.
        /// </summary>
        private long? folioNumberFromField;

        /// <remarks/>
        public long FolioNumberFrom
        {
            get
            {
                return this.folioNumberFromField ?? 0;
            }
            set
            {
                this.folioNumberFromField = value;
                _shouldSerializeFolioNumberFrom = true;
            }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool FolioNumberFromSpecified
        {
            get
            {
                return this.folioNumberFromField.HasValue;
            }
            set
            {
                if (!value)
                {
                    this.folioNumberFromField = null;
                }
            }
        }

        /// <summary>
        /// Raised on any assignment, so FolioNumberTo = 0 is written as 0.
        /// </summary>
        private long? folioNumberToField;

        /// <remarks/>
        public long FolioNumberTo
        {
            get
            {
                return this.folioNumberToField ?? 0;
            }
            set
            {
                this.folioNumberToField = value;
                _shouldSerializeFolioNumberTo = true;
            }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool FolioNumberToSpecified
        {
            get
            {
                return this.folioNumberToField.HasValue;
            }
            set
            {
                if (!value)
                {
                    this.folioNumberToField = null;
                }
            }
        }

        private string interimTypeField;

        /// <remarks/>
        public string InterimType
        {
            get
            {
                return this.interimTypeField;
            }
            set
            {
                this.interimTypeField = value;
            }
        }

        /// <summary>
        /// RelatedType and RelatedEntry below are independent, so one can be set without the other.
        /// </summary>
        private long? relatedTypeField;

        /// <remarks/>
        public long RelatedType
        {
            get
            {
                return this.relatedTypeField ?? 0;
            }
            set
            {
                this.relatedTypeField = value;
                _shouldSerializeRelatedType = true;
            }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool RelatedTypeSpecified
        {
            get
            {
                return this.relatedTypeField.HasValue;
            }
            set
            {
                if (!value)
                {
                    this.relatedTypeField = null;
                }
            }
        }

        private long? relatedEntryField;

        /// <remarks/>
        public long RelatedEntry
        {
            get
            {
                return this.relatedEntryField ?? 0;
            }
            set
            {
                this.relatedEntryField = value;
                _shouldSerializeRelatedEntry = true;
            }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool RelatedEntrySpecified
        {
            get
            {
                return this.relatedEntryField.HasValue;
            }
            set
            {
                if (!value)
                {
                    this.relatedEntryField = null;
                }
            }
        }

        private string documentTaxIDField;

        /// <remarks/>
        public string DocumentTaxID
        {
            get
            {
                return this.documentTaxIDField;
            }
            set
            {
                this.documentTaxIDField = value;
            }
        }

        private string dateOfReportingControlStatementVATField;

        /// <remarks/>
        public string DateOfReportingControlStatementVAT
        {
            get
            {
                return this.dateOfReportingControlStatementVATField;
            }
            set
            {
                this.dateOfReportingControlStatementVATField = value;
            }
        }

        private string reportingSectionControlStatementVATField;

        /// <remarks/>
        public string ReportingSectionControlStatementVAT
        {
            get
            {
                return this.reportingSectionControlStatementVATField;
            }
            set
            {
                this.reportingSectionControlStatementVATField = value;
            }
        }

        private string excludeFromTaxReportControlStatementVATField;

        /// <remarks/>
        public string ExcludeFromTaxReportControlStatementVAT
        {
            get
            {
                return this.excludeFromTaxReportControlStatementVATField;
            }
            set
            {
                this.excludeFromTaxReportControlStatementVATField = value;
            }
        }

        /// <summary>
        /// Underscore kept as is because the property name is also the XML element name.
        /// </summary>
        private long? pOS_CashRegisterField;

        /// <remarks/>
        public long POS_CashRegister
        {
            get
            {
                return this.pOS_CashRegisterField ?? 0;
            }
            set
            {
                this.pOS_CashRegisterField = value;
                _shouldSerializePOS_CashRegister = true;
            }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool POS_CashRegisterSpecified
        {
            get
            {
                return this.pOS_CashRegisterField.HasValue;
            }
            set
            {
                if (!value)
                {
                    this.pOS_CashRegisterField = null;
                }
            }
        }

        private string priceModeField;

        /// <remarks/>
        public string PriceMode
        {
            get
            {
                return this.priceModeField;
            }
            set
            {
                this.priceModeField = value;
            }
        }

        private string shipFromField;

        /// <remarks/>
        public string ShipFrom
        {
            get
            {
                return this.shipFromField;
            }
            set
            {
                this.shipFromField = value;
            }
        }

        private string commissionTradeField;

        /// <remarks/>
        public string CommissionTrade
        {
            get
            {
                return this.commissionTradeField;
            }
            set
            {
                this.commissionTradeField = value;
            }
        }

        private string commissionTradeReturnField;

        /// <remarks/>
        public string CommissionTradeReturn
        {
            get
            {
                return this.commissionTradeReturnField;
            }
            set
            {
                this.commissionTradeReturnField = value;
            }
        }

        private string useBillToAddrToDetermineTaxField;

        /// <remarks/>
        public string UseBillToAddrToDetermineTax
        {
            get
            {
                return this.useBillToAddrToDetermineTaxField;
            }
            set
            {
                this.useBillToAddrToDetermineTaxField = value;
            }
        }

        /// <summary>
        /// This is a readable alias for U_TORDENIA_PRDR. [XmlIgnore] makes the value appear only once,
        /// under the U_TORDENIA_PRDR element.
        /// </summary>
        [XmlIgnore]
        public Int64 ProductionRun
        {
            // Returns 0 while U_TORDENIA_PRDR is unset or has been cleared.
            get { return this.U_TORDENIA_PRDR; }
            // Assigns through the U_TORDENIA_PRDR setter, so its serialize flag is raised as well.
            set { this.U_TORDENIA_PRDR = value; }
        }

        /// <summary>
        /// Storage behind both U_TORDENIA_PRDR and the ProductionRun alias; null until either
        /// setter runs.
        /// </summary>
        private long? u_TORDENIA_PRDRField;

        /// <remarks/>
        public long U_TORDENIA_PRDR
        {
            get
            {
                return this.u_TORDENIA_PRDRField ?? 0;
            }
            set
            {
                this.u_TORDENIA_PRDRField = value;
                // Reached from the ProductionRun setter as well, so ProductionRun = 0 makes the
                // U_TORDENIA_PRDR element appear with 0.
                _shouldSerializeU_TORDENIA_PRDR = true;
            }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool U_TORDENIA_PRDRSpecified
        {
            get
            {
                // Reads false on a fresh row even though ProductionRun already reads 0; after
                // ProductionRun = 0 it reads true.
                return this.u_TORDENIA_PRDRField.HasValue;
            }
            set
            {
                if (!value)
                {
                    this.u_TORDENIA_PRDRField = null;
                }
            }
        }

        /// <summary>
        /// This is a readable alias for U_TORDENIA_PRQY. [XmlIgnore] keeps a second copy of the quantity
        /// out of the XML.
        /// </summary>
        [XmlIgnore]
        public double ProductionRunQuantity
        {
            // Reads 0.0 while U_TORDENIA_PRQY is unset.
            get { return this.U_TORDENIA_PRQY; }
            // Assigns through the U_TORDENIA_PRQY setter, which marks it for serialization even when
            // the quantity is 0.
            set { this.U_TORDENIA_PRQY = value; }
        }

        /// <summary>
        /// Storage behind U_TORDENIA_PRQY and its ProductionRunQuantity alias; any double,
        /// including negatives, is kept unchanged.
        /// </summary>
        private double? u_TORDENIA_PRQYField;

        /// <remarks/>
        public double U_TORDENIA_PRQY
        {
            get
            {
                return this.u_TORDENIA_PRQYField ?? 0;
            }
            set
            {
                this.u_TORDENIA_PRQYField = value;
                _shouldSerializeU_TORDENIA_PRQY = true;
            }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool U_TORDENIA_PRQYSpecified
        {
            get
            {
                return this.u_TORDENIA_PRQYField.HasValue;
            }
            set
            {
                if (!value)
                {
                    this.u_TORDENIA_PRQYField = null;
                }
            }
        }

        /// <summary>
        /// Plain string with no alias; null omits the element and "" writes it empty.
        /// </summary>
        private string u_TORDENIA_EX3PField;

        /// <remarks/>
        public string U_TORDENIA_EX3P
        {
            get
            {
                return this.u_TORDENIA_EX3PField;
            }
            set
            {
                this.u_TORDENIA_EX3PField = value;
            }
        }

        /// <summary>
        /// This is an alias for U_TORDENIA_DRNA. [XmlIgnore] makes the value appear once, under
        /// U_TORDENIA_DRNA.
        /// </summary>
        [XmlIgnore]
        public string DriverName
        {
            // Reads the same string field as U_TORDENIA_DRNA, so null here means that element is
            // left out of the XML.
            get { return this.U_TORDENIA_DRNA; }
            // Writes straight through; string members have no flag, so DriverName = "" writes an
            // empty U_TORDENIA_DRNA element, and only null omits it.
            set { this.U_TORDENIA_DRNA = value; }
        }

        private string u_TORDENIA_DRNAField;

        /// <remarks/>
        public string U_TORDENIA_DRNA
        {
            get
            {
                return this.u_TORDENIA_DRNAField;
            }
            set
            {
                this.u_TORDENIA_DRNAField = value;
            }
        }

        /// <summary>
        /// This is an alias for U_TORDENIA_LIPL. [XmlIgnore] makes the value appear once, under
        /// U_TORDENIA_LIPL.
        /// </summary>
        [XmlIgnore]
        public string LicensePlate
        {
            // Same storage as U_TORDENIA_LIPL; both names always read the same value.
            get { return this.U_TORDENIA_LIPL; }
            // No trimming or formatting is applied to the plate text.
            set { this.U_TORDENIA_LIPL = value; }
        }

        private string u_TORDENIA_LIPLField;

        /// <remarks/>
        public string U_TORDENIA_LIPL
        {
            get
            {
                return this.u_TORDENIA_LIPLField;
            }
            set
            {
                this.u_TORDENIA_LIPLField = value;
            }
        }

        /// <summary>
        /// TrailerNumber is another name for U_TORDENIA_TRNR. XmlIgnore keeps the value from
        /// appearing twice, so it is written only under the U_TORDENIA_TRNR element.
        /// </summary>
        [XmlIgnore]
        public string TrailerNumber
        {
            // Reads the same string as U_TORDENIA_TRNR, so changing either name is visible through
            // the other at once.
            get { return this.U_TORDENIA_TRNR; }
            // Writes through the U_TORDENIA_TRNR setter; a null assignment makes that element
            // disappear from the XML.
            set { this.U_TORDENIA_TRNR = value; }
        }

        private string u_TORDENIA_TRNRField;

        /// <remarks/>
        public string U_TORDENIA_TRNR
        {
            get
            {
                return this.u_TORDENIA_TRNRField;
            }
            set
            {
                this.u_TORDENIA_TRNRField = value;
            }
        }

        /// <summary>
        /// Plain string field; null leaves the element out, and any other text is written verbatim.
        /// </summary>
        private string u_TORDENIA_CMRNField;

        /// <remarks/>
        public string U_TORDENIA_CMRN
        {
            get
            {
                return this.u_TORDENIA_CMRNField;
            }
            set
            {
                this.u_TORDENIA_CMRNField = value;
            }
        }

        private string u_TORDENIA_INFCField;

        /// <remarks/>
        public string U_TORDENIA_INFC
        {
            get
            {
                return this.u_TORDENIA_INFCField;
            }
            set
            {
                this.u_TORDENIA_INFCField = value;
            }
        }

        private string u_TORDENIA_REDAField;

        /// <remarks/>
        public string U_TORDENIA_REDA
        {
            get
            {
                return this.u_TORDENIA_REDAField;
            }
            set
            {
                this.u_TORDENIA_REDAField = value;
            }
        }

        /// <summary>
        /// Null until U_TORDENIA_PSSD is assigned; U_TORDENIA_PSSDSpecified = false clears it.
        /// </summary>
        private long? u_TORDENIA_PSSDField;

        /// <remarks/>
        public long U_TORDENIA_PSSD
        {
            get
            {
                return this.u_TORDENIA_PSSDField ?? 0;
            }
            set
            {
                this.u_TORDENIA_PSSDField = value;
                _shouldSerializeU_TORDENIA_PSSD = true;
            }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool U_TORDENIA_PSSDSpecified
        {
            get
            {
                return this.u_TORDENIA_PSSDField.HasValue;
            }
            set
            {
                if (!value)
                {
                    this.u_TORDENIA_PSSDField = null;
                }
            }
        }

        /// <summary>
        /// Plain string with no flag: null omits the element and "" writes it empty.
        /// </summary>
        private string u_TORDENIA_ISMPField;

        /// <remarks/>
        public string U_TORDENIA_ISMP
        {
            get
            {
                return this.u_TORDENIA_ISMPField;
            }
            set
            {
                this.u_TORDENIA_ISMPField = value;
            }
        }

        private string u_TORDENIA_PLTYField;

        /// <remarks/>
        public string U_TORDENIA_PLTY
        {
            get
            {
                return this.u_TORDENIA_PLTYField;
            }
            set
            {
                this.u_TORDENIA_PLTYField = value;
            }
        }

        /// <summary>
        /// Null until U_TORDENIA_DDTH is assigned, independent of U_TORDENIA_DDTM.
        /// </summary>
        private long? u_TORDENIA_DDTHField;

        /// <remarks/>
        public long U_TORDENIA_DDTH
        {
            // Unset reads 0. Check U_TORDENIA_DDTHSpecified to tell the unset state apart from an
            // assigned 0.
            get
            {
                return this.u_TORDENIA_DDTHField ?? 0;
            }
            set
            {
                this.u_TORDENIA_DDTHField = value;
                _shouldSerializeU_TORDENIA_DDTH = true;
            }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool U_TORDENIA_DDTHSpecified
        {
            get
            {
                return this.u_TORDENIA_DDTHField.HasValue;
            }
            set
            {
                if (!value)
                {
                    this.u_TORDENIA_DDTHField = null;
                }
            }
        }

        /// <summary>
        /// Null until U_TORDENIA_DDTM is assigned, independent of U_TORDENIA_DDTH.
        /// </summary>
        private long? u_TORDENIA_DDTMField;

        /// <remarks/>
        public long U_TORDENIA_DDTM
        {
            // Unset reads 0 here just as for U_TORDENIA_DDTH, and the two getters never consult
            // each other.
            get
            {
                return this.u_TORDENIA_DDTMField ?? 0;
            }
            set
            {
                this.u_TORDENIA_DDTMField = value;
                _shouldSerializeU_TORDENIA_DDTM = true;
            }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool U_TORDENIA_DDTMSpecified
        {
            get
            {
                return this.u_TORDENIA_DDTMField.HasValue;
            }
            set
            {
                if (!value)
                {
                    this.u_TORDENIA_DDTMField = null;
                }
            }
        }

        /// <summary>
        /// Plain string with no numeric counterpart; it is not built from U_TORDENIA_DDTH or
        /// U_TORDENIA_DDTM.
        /// </summary>
        private string u_TORDENIA_DDTAField;

        /// <remarks/>
        public string U_TORDENIA_DDTA
        {
            get
            {
                return this.u_TORDENIA_DDTAField;
            }
            set
            {
                this.u_TORDENIA_DDTAField = value;
            }
        }

        private string u_TORDENIA_3PLPField;

        /// <remarks/>
        public string U_TORDENIA_3PLP
        {
            get
            {
                return this.u_TORDENIA_3PLPField;
            }
            set
            {
                this.u_TORDENIA_3PLPField = value;
            }
        }

        /// <summary>
        /// XmlSerializer looks up a public method named ShouldSerialize plus the member name and
        /// asks it before writing that element. Here the flag is tested first, so any earlier
        /// DocEntry assignment, including 0, yields true without looking at the field. Being
        /// virtual, a derived class can replace this rule.
        /// </summary>
        public virtual bool ShouldSerializeDocEntry()
        {
            if (_shouldSerializeDocEntry)
                return true;

            // Reached only while no setter has run on this instance; in that case a stored nonzero
            // DocEntry also yields true.
            return this.docEntryField != 0;
        }

        public virtual bool ShouldSerializeDocNum()
        {
            if (_shouldSerializeDocNum)
                return true;

            // Example: a row deserialized without a DocNum element has the flag false, so the
            // answer comes from this comparison alone.
            return this.docNumField != 0;
        }

        public virtual bool ShouldSerializeDocTotal()
        {
            if (_shouldSerializeDocTotal)
                return true;

            // For doubles, both 0.0 and -0.0 compare equal to 0 and count as zero here, while NaN
            // and any tiny value such as 1e-300 compare unequal and count as nonzero.
            return this.docTotalField != 0;
        }

        public virtual bool ShouldSerializeAttachmentEntry()
        {
            if (_shouldSerializeAttachmentEntry)
                return true;

            // Same two-step rule as the other checks: the flag first, then the field compared with
            // zero.
            return this.attachmentEntryField != 0;
        }

        public virtual bool ShouldSerializeDocRate()
        {
            if (_shouldSerializeDocRate)
                return true;

            // Example: DocRate = 0.0 is caught by the flag test above and yields true; this
            // comparison is not reached.
            return this.docRateField != 0;
        }

        public virtual bool ShouldSerializePaymentGroupCode()
        {
            if (_shouldSerializePaymentGroupCode)
                return true;

            return this.paymentGroupCodeField != 0;
        }

        public virtual bool ShouldSerializeDocTime()
        {
            if (_shouldSerializeDocTime)
                return true;

            // DocTime = 0 assigned explicitly is caught by the flag test above; only a row whose
            // DocTime setter never ran reaches this comparison.
            return this.docTimeField != 0;
        }

        public virtual bool ShouldSerializeSalesPersonCode()
        {
            if (_shouldSerializeSalesPersonCode)
                return true;

            return this.salesPersonCodeField != 0;
        }

        public virtual bool ShouldSerializeTransportationCode()
        {
            if (_shouldSerializeTransportationCode)
                return true;

            return this.transportationCodeField != 0;
        }

        public virtual bool ShouldSerializeImportFileNum()
        {
            if (_shouldSerializeImportFileNum)
                return true;

            return this.importFileNumField != 0;
        }

        public virtual bool ShouldSerializeContactPersonCode()
        {
            if (_shouldSerializeContactPersonCode)
                return true;

            // Setting ContactPersonCodeSpecified = false does not make this method return false
            // once the setter has run, because the flag test comes first.
            return this.contactPersonCodeField != 0;
        }

        public virtual bool ShouldSerializeSeries()
        {
            if (_shouldSerializeSeries)
                return true;

            // An explicit Series = 0 is written through the flag; only rows that never assigned
            // Series reach this comparison.
            return this.seriesField != 0;
        }

        public virtual bool ShouldSerializeDiscountPercent()
        {
            if (_shouldSerializeDiscountPercent)
                return true;

            // A percentage of -0.0 compares equal to 0 here; 0.01 does not.
            return this.discountPercentField != 0;
        }

        public virtual bool ShouldSerializeDocTotalFc()
        {
            if (_shouldSerializeDocTotalFc)
                return true;

            return this.docTotalFcField != 0;
        }

        public virtual bool ShouldSerializeForm1099()
        {
            if (_shouldSerializeForm1099)
                return true;

            return this.form1099Field != 0;
        }

        public virtual bool ShouldSerializePaymentBlockEntry()
        {
            if (_shouldSerializePaymentBlockEntry)
                return true;

            return this.paymentBlockEntryField != 0;
        }

        public virtual bool ShouldSerializeInternalCorrectedDocNum()
        {
            if (_shouldSerializeInternalCorrectedDocNum)
                return true;

            return this.internalCorrectedDocNumField != 0;
        }

        public virtual bool ShouldSerializeNumberOfInstallments()
        {
            if (_shouldSerializeNumberOfInstallments)
                return true;

            return this.numberOfInstallmentsField != 0;
        }

        public virtual bool ShouldSerializeDocumentsOwner()
        {
            if (_shouldSerializeDocumentsOwner)
                return true;

            return this.documentsOwnerField != 0;
        }

        public virtual bool ShouldSerializeFolioNumber()
        {
            if (_shouldSerializeFolioNumber)
                return true;

            return this.folioNumberField != 0;
        }

        public virtual bool ShouldSerializeBPChannelContact()
        {
            if (_shouldSerializeBPChannelContact)
                return true;

            return this.bPChannelContactField != 0;
        }

        public virtual bool ShouldSerializeBPL_IDAssignedToInvoice()
        {
            if (_shouldSerializeBPL_IDAssignedToInvoice)
                return true;

            // The flag tested above is also raised through BranchID, so this method answers true
            // after BranchID is assigned any value.
            return this.bPL_IDAssignedToInvoiceField != 0;
        }

        public virtual bool ShouldSerializeDownPayment()
        {
            if (_shouldSerializeDownPayment)
                return true;

            // A down payment of 0.0 counts as zero here and 0.5 does not; NaN compares unequal, so
            // it counts as nonzero too.
            return this.downPaymentField != 0;
        }

        public virtual bool ShouldSerializeLanguageCode()
        {
            if (_shouldSerializeLanguageCode)
                return true;

            return this.languageCodeField != 0;
        }

        public virtual bool ShouldSerializeSequenceCode()
        {
            if (_shouldSerializeSequenceCode)
                return true;

            return this.sequenceCodeField != 0;
        }

        public virtual bool ShouldSerializeSequenceSerial()
        {
            if (_shouldSerializeSequenceSerial)
                return true;

            return this.sequenceSerialField != 0;
        }

        public virtual bool ShouldSerializeDownPaymentAmount()
        {
            if (_shouldSerializeDownPaymentAmount)
                return true;

            return this.downPaymentAmountField != 0;
        }

        public virtual bool ShouldSerializeDownPaymentPercentage()
        {
            if (_shouldSerializeDownPaymentPercentage)
                return true;

            return this.downPaymentPercentageField != 0;
        }

        public virtual bool ShouldSerializeDownPaymentAmountSC()
        {
            if (_shouldSerializeDownPaymentAmountSC)
                return true;

            return this.downPaymentAmountSCField != 0;
        }

        public virtual bool ShouldSerializeDownPaymentAmountFC()
        {
            if (_shouldSerializeDownPaymentAmountFC)
                return true;

            // Each down-payment check reads only its own flag and field, so serializing
            // DownPaymentAmountFC says nothing about whether the other down-payment elements
            // appear.
            return this.downPaymentAmountFCField != 0;
        }

        public virtual bool ShouldSerializeVatPercent()
        {
            if (_shouldSerializeVatPercent)
                return true;

            // Same double semantics as the other percentage checks: 0.0 and -0.0 count as zero,
            // any other value including NaN as nonzero.
            return this.vatPercentField != 0;
        }

        public virtual bool ShouldSerializeServiceGrossProfitPercent()
        {
            if (_shouldSerializeServiceGrossProfitPercent)
                return true;

            return this.serviceGrossProfitPercentField != 0;
        }

        public virtual bool ShouldSerializeRoundingDiffAmount()
        {
            if (_shouldSerializeRoundingDiffAmount)
                return true;

            // A negative rounding difference such as -0.01 compares unequal to 0 and counts as
            // nonzero.
            return this.roundingDiffAmountField != 0;
        }

        public virtual bool ShouldSerializeGTSChecker()
        {
            if (_shouldSerializeGTSChecker)
                return true;

            return this.gTSCheckerField != 0;
        }

        public virtual bool ShouldSerializeGTSPayee()
        {
            if (_shouldSerializeGTSPayee)
                return true;

            return this.gTSPayeeField != 0;
        }

        public virtual bool ShouldSerializeExtraMonth()
        {
            if (_shouldSerializeExtraMonth)
                return true;

            return this.extraMonthField != 0;
        }

        public virtual bool ShouldSerializeExtraDays()
        {
            if (_shouldSerializeExtraDays)
                return true;

            // Independent of ShouldSerializeExtraMonth: each reads only its own flag and field.
            return this.extraDaysField != 0;
        }

        public virtual bool ShouldSerializeCashDiscountDateOffset()
        {
            if (_shouldSerializeCashDiscountDateOffset)
                return true;

            return this.cashDiscountDateOffsetField != 0;
        }

        public virtual bool ShouldSerializeETaxWebSite()
        {
            if (_shouldSerializeETaxWebSite)
                return true;

            return this.eTaxWebSiteField != 0;
        }

        public virtual bool ShouldSerializeEDocSeries()
        {
            if (_shouldSerializeEDocSeries)
                return true;

            return this.eDocSeriesField != 0;
        }

        public virtual bool ShouldSerializeEDocExportFormat()
        {
            if (_shouldSerializeEDocExportFormat)
                return true;

            return this.eDocExportFormatField != 0;
        }

        public virtual bool ShouldSerializeGroupSeries()
        {
            if (_shouldSerializeGroupSeries)
                return true;

            return this.groupSeriesField != 0;
        }

        public virtual bool ShouldSerializeGroupNumber()
        {
            if (_shouldSerializeGroupNumber)
                return true;

            // GroupNumber and GroupSeries are decided separately, so one element may appear
            // without the other.
            return this.groupNumberField != 0;
        }

        public virtual bool ShouldSerializePOSCashierNumber()
        {
            if (_shouldSerializePOSCashierNumber)
                return true;

            return this.pOSCashierNumberField != 0;
        }

        public virtual bool ShouldSerializeAnnualInvoiceDeclarationReference()
        {
            if (_shouldSerializeAnnualInvoiceDeclarationReference)
                return true;

            return this.annualInvoiceDeclarationReferenceField != 0;
        }

        public virtual bool ShouldSerializeReleaser()
        {
            if (_shouldSerializeReleaser)
                return true;

            return this.releaserField != 0;
        }

        public virtual bool ShouldSerializeReceiver()
        {
            if (_shouldSerializeReceiver)
                return true;

            return this.receiverField != 0;
        }

        public virtual bool ShouldSerializeBlanketAgreementNumber()
        {
            if (_shouldSerializeBlanketAgreementNumber)
                return true;

            return this.blanketAgreementNumberField != 0;
        }

        public virtual bool ShouldSerializeStartDeliveryTime()
        {
            if (_shouldSerializeStartDeliveryTime)
                return true;

            return this.startDeliveryTimeField != 0;
        }

        public virtual bool ShouldSerializeEndDeliveryTime()
        {
            if (_shouldSerializeEndDeliveryTime)
                return true;

            // EndDeliveryTime is judged on its own, with no reference to StartDeliveryTime.
            return this.endDeliveryTimeField != 0;
        }

        public virtual bool ShouldSerializePOSDailySummaryNo()
        {
            if (_shouldSerializePOSDailySummaryNo)
                return true;

            return this.pOSDailySummaryNoField != 0;
        }

        public virtual bool ShouldSerializePOSReceiptNo()
        {
            if (_shouldSerializePOSReceiptNo)
                return true;

            return this.pOSReceiptNoField != 0;
        }

        public virtual bool ShouldSerializeFolioNumberFrom()
        {
            if (_shouldSerializeFolioNumberFrom)
                return true;

            return this.folioNumberFromField != 0;
        }

        public virtual bool ShouldSerializeFolioNumberTo()
        {
            if (_shouldSerializeFolioNumberTo)
                return true;

            // A From/To pair may be written only partly: FolioNumberTo appears only through its
            // own flag or field.
            return this.folioNumberToField != 0;
        }

        public virtual bool ShouldSerializeRelatedType()
        {
            if (_shouldSerializeRelatedType)
                return true;

            return this.relatedTypeField != 0;
        }

        public virtual bool ShouldSerializeRelatedEntry()
        {
            if (_shouldSerializeRelatedEntry)
                return true;

            return this.relatedEntryField != 0;
        }

        public virtual bool ShouldSerializePOS_CashRegister()
        {
            if (_shouldSerializePOS_CashRegister)
                return true;

            // Reached only when the POS_CashRegister setter never ran on this instance.
            return this.pOS_CashRegisterField != 0;
        }

        /// <summary>
        /// Serialization check for U_TORDENIA_PRDR. Setting ProductionRun raises this flag too.
        /// </summary>
        public virtual bool ShouldSerializeU_TORDENIA_PRDR()
        {
            if (_shouldSerializeU_TORDENIA_PRDR)
                return true;

            // ProductionRun = 0 raises the flag, so this comparison is skipped and the element is
            // written with 0.
            return this.u_TORDENIA_PRDRField != 0;
        }

        /// <summary>
        /// Serialization check for U_TORDENIA_PRQY. Setting ProductionRunQuantity raises this flag too.
        /// </summary>
        public virtual bool ShouldSerializeU_TORDENIA_PRQY()
        {
            if (_shouldSerializeU_TORDENIA_PRQY)
                return true;

            // Doubles here follow the usual rule: 0.0 and -0.0 count as zero, any other value as
            // nonzero.
            return this.u_TORDENIA_PRQYField != 0;
        }

        /// <summary>
        /// Serialization check for U_TORDENIA_PSSD, read together with U_TORDENIA_PSSDSpecified.
        /// </summary>
        public virtual bool ShouldSerializeU_TORDENIA_PSSD()
        {
            if (_shouldSerializeU_TORDENIA_PSSD)
                return true;

            // After U_TORDENIA_PSSD = 9 and U_TORDENIA_PSSDSpecified = false, the flag test above
            // already returns true, so this comparison is not reached.
            return this.u_TORDENIA_PSSDField != 0;
        }

        /// <summary>
        /// Serialization check for U_TORDENIA_DDTH, decided apart from U_TORDENIA_DDTM.
        /// </summary>
        public virtual bool ShouldSerializeU_TORDENIA_DDTH()
        {
            if (_shouldSerializeU_TORDENIA_DDTH)
                return true;

            return this.u_TORDENIA_DDTHField != 0;
        }

        /// <summary>
        /// Serialization check for U_TORDENIA_DDTM, decided apart from U_TORDENIA_DDTH.
        /// </summary>
        public virtual bool ShouldSerializeU_TORDENIA_DDTM()
        {
            if (_shouldSerializeU_TORDENIA_DDTM)
                return true;

            // Reads only U_TORDENIA_DDTM's own flag and field, so a value in U_TORDENIA_DDTH never
            // affects this answer.
            return this.u_TORDENIA_DDTMField != 0;
        }
    }
}
