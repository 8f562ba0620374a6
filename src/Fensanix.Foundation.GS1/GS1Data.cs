/*
 * Holds one set of GS1 application identifier values as typed, nullable properties, so code that
 * builds or reads a barcode payload can reach each value by property name or generically through
 * an identifier. Every string and int? setter except VariableGTIN passes the incoming value to a
 * GS1DataElementValidator check. If the check returns a FensanixError, the setter throws a
 * FensanixException before the backing field is written, so a rejected assignment leaves the
 * earlier value in place. Null, or an empty Nullable, skips the check and clears the value.
 * GetItem and SetItem map a GS1ApplicationIdentifier to the matching property through two parallel
 * switches, so SetItem goes through the same validation and throws for any identifier it has no
 * case for. Two flags, the SSCC check switch and lot-number upper-casing, act only at the moment
 * of assignment, so they must be set before the values they are meant to affect.
 */
using System;
using System.Reflection;

using Fensanix.Foundation.Attributes;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.GS1.DataObjects;

namespace Fensanix.Foundation.GS1
{
    //----------------------------------------------------------------------
    [Serializable]
    public class GS1Data
    {
        //----------------------------------------------------------------------
        public GS1Data()
        {
        }

        //----------------------------------------------------------------------
        public bool BatchNumberInUpperCase
        {
            // Read by the LotNumber setter only at the moment of assignment. Flipping it later
            // does not upper-case or restore a lot number already stored. It defaults to true
            // through its field initializer, so a new instance upper-cases lot numbers unless this
            // is cleared first. LotNumber0 through LotNumber9 never read it.
            get { return m_batchNumberInUpperCase; }
            // Any bool is accepted without checks. The new setting takes effect on the next
            // LotNumber assignment, whether that comes from the property directly or from SetItem.
            set { m_batchNumberInUpperCase = value; }
        }
 
        //----------------------------------------------------------------------
        [Customization("Sscc")]
        public string Sscc
        {
            // Returns the stored text exactly as it was accepted. It may be a value that skipped
            // CheckSscc because ValidateSSCC was false when it was assigned. Reading never
            // rechecks it.
            get { return m_sscc; }
            set
            {
                // Both conditions must hold for the check to run. Null passes straight through and
                // clears the value. With ValidateSSCC false, any non-null string, including one
                // CheckSscc would reject, is stored unchanged.
                if (null != value && m_validateSSCC)
                {
                    // The validators report a problem by returning a FensanixError rather than
                    // throwing, and null means the value passed. The same pattern repeats in every
                    // validating setter below.
                    FensanixError error = GS1DataElementValidator.CheckSscc(value);
                    // Throwing here, before the assignment below, keeps the previous SSCC intact
                    // when the new one is rejected. A caller that catches the exception can rely
                    // on the object being unchanged.
                    if (error != null)
                        throw new FensanixException(error);
                }
                // Reached for null, for a value that passed the check, or for any value while
                // validation is off.
                m_sscc = value;
            }
        }

        //----------------------------------------------------------------------
        public bool ValidateSSCC
        {
            // Defaults to true. Only the Sscc setter reads it, and only during assignment. To
            // store an SSCC that would fail CheckSscc, set this to false first and then assign
            // Sscc, directly or through SetItem. Re-enabling it afterwards does not recheck what
            // is stored.
            get { return m_validateSSCC; }
            // Does not affect any other property. GTIN, GTINLU and the rest validate regardless of
            // this flag.
            set { m_validateSSCC = value; }
        }

        //----------------------------------------------------------------------
        [Customization("GTINLU")]
        public string GTINLU
        {
            // Uses the same CheckGTIN as the GTIN property, so both accept and reject the same
            // strings. They differ only in the field they fill and the identifier that reaches
            // them in GetItem and SetItem.
            get { return m_gtinlu; }
            set
            {
                // Null skips CheckGTIN and clears the field, which is the only way to empty it.
                // Any non-null string, the empty string included, goes through the validator.
                if (null != value)
                {
                    // Any FensanixError returned here aborts the assignment through the throw
                    // below. The old GTINLU survives a rejected value.
                    FensanixError error = GS1DataElementValidator.CheckGTIN(value);
                    if (error != null)
                        throw new FensanixException(error);
                }
                // Runs only when the value is null or CheckGTIN returned no error.
                m_gtinlu = value;
            }
        }

        //----------------------------------------------------------------------
        [Customization("GTIN")]
        public string GTIN
        {
            // Returns the last accepted GTIN or null. The value is not normalised, so it comes
            // back exactly as written.
            get { return m_gtin; }
            set
            {
                // Same guard as GTINLU: null clears without a check, and anything else must pass
                // CheckGTIN before it replaces the stored value.
                if (null != value)
                {
                    FensanixError error = GS1DataElementValidator.CheckGTIN(value);
                    if (error != null)
                        throw new FensanixException(error);
                }
                m_gtin = value;
            }
        }

        //----------------------------------------------------------------------
        [Customization("VariableGTIN")]
        public string VariableGTIN
        {
            // The only string property that stores any value without a validator call. It has no
            // case in GetItem or SetItem, so it can be reached only by name.
            get { return m_variableGTIN; }
            set
            {
                // No check and no conversion: null, empty or arbitrary text are all stored as
                // given.
                m_variableGTIN = value;
            }
        }

        //----------------------------------------------------------------------
        [Customization("LotNumber")]
        public string LotNumber
        {
            // Returns the upper-cased form when BatchNumberInUpperCase was true at assignment, so
            // the value read back can differ from what was written. Assigning "ab12c" with the
            // default flag yields "AB12C".
            get { return m_lotNumber; }
            set
            {
                // Unlike the other setters, this one stores inside both branches. Null is cleared
                // explicitly, and non-null text passes through validation and then the optional
                // upper-casing.
                if (null != value)
                {
                    // CheckLotNumber sees the value exactly as passed, before any upper-casing. A
                    // lower-case lot number is therefore accepted or rejected by its original
                    // form, not by the form that is stored.
                    FensanixError error = GS1DataElementValidator.CheckLotNumber(value);
                    if (error != null)
                        throw new FensanixException(error);
                    // ToUpper without arguments follows the current thread culture's casing rules,
                    // so the stored text can depend on that culture. With the flag false, the
                    // string is kept exactly as given, for example "ab12c" stays "ab12c".
                    if (m_batchNumberInUpperCase)
                        m_lotNumber = value.ToUpper();
                    else
                        m_lotNumber = value;
                }
                else
                {
                    // Null clears the lot number whatever BatchNumberInUpperCase says, because
                    // there is nothing to upper-case.
                    m_lotNumber = null;
                }
            }
        }

        //----------------------------------------------------------------------
        [Customization("SerialNumber")]
        public string SerialNumber
        {
            // Returns the last accepted serial number, unchanged, or null.
            get { return m_serialNumber; }
            set
            {
                if (null != value)
                {
                    // Uses its own CheckSerialNumber rather than the plain length bound that
                    // SecondSerialNumber uses below, so the two serial fields are not held to the
                    // same rule.
                    FensanixError error = GS1DataElementValidator.CheckSerialNumber(value);
                    if (error != null)
                        throw new FensanixException(error);
                }
                // Stored only after the check above has not thrown. A rejected serial keeps the
                // previous one.
                m_serialNumber = value;
            }
        }

        //----------------------------------------------------------------------
        [Customization("HIBCCNumber")]
        public string HIBCCNumber
        {
            // Holds a string that must pass CheckMaxLength with the bound 29. That is one below
            // the 30 passed for the order-number, product-ID, second-serial and source-entity
            // fields, so a 30-character string accepted there throws here.
            get { return m_hibccNumber; }
            set
            {
                if (null != value)
                {
                    // The bound 29 is the only rule applied to this field. No content check runs
                    // beyond what CheckMaxLength does with it.
                    FensanixError error = GS1DataElementValidator.CheckMaxLength(value, 29);
                    if (error != null)
                        throw new FensanixException(error);
                }
                m_hibccNumber = value;
            }
        }


        //----------------------------------------------------------------------
        [Customization("CustomerPurchaseOrderNumber")]
        public string CustomerPurchaseOrderNumber
        {
            // Returns the accepted order number or null.
            get { return m_customerPurchaseOrderNumber; }
            set
            {
                if (null != value)
                {
                    // 30 is passed as the limit. A longer string makes CheckMaxLength return an
                    // error, the setter throws, and the old value stays.
                    FensanixError error = GS1DataElementValidator.CheckMaxLength(value, 30);
                    if (error != null)
                        throw new FensanixException(error);
                }
                m_customerPurchaseOrderNumber = value;
            }
        }

        //----------------------------------------------------------------------
        [Customization("AdditionalProductID")]
        public string AdditionalProductID
        {
            // Returns the accepted additional product ID or null. It is validated the same way as
            // CustomerPurchaseOrderNumber, with bound 30.
            get { return m_additionalProductID; }
            set
            {
                if (null != value)
                {
                    // Same bound of 30 as the neighbouring fields. Null skips this call entirely.
                    FensanixError error = GS1DataElementValidator.CheckMaxLength(value, 30);
                    if (error != null)
                        throw new FensanixException(error);
                }
                m_additionalProductID = value;
            }
        }

        //----------------------------------------------------------------------
        [Customization("SecondSerialNumber")]
        public string SecondSerialNumber
        {
            // Returns the accepted second serial number or null. It is independent of
            // SerialNumber: setting one never touches the other.
            get { return m_secondSerialNumber; }
            set
            {
                if (null != value)
                {
                    // Only a length bound of 30 is applied here, not CheckSerialNumber, so text
                    // rejected by SerialNumber may still be accepted in this field.
                    FensanixError error = GS1DataElementValidator.CheckMaxLength(value, 30);
                    if (error != null)
                        throw new FensanixException(error);
                }
                m_secondSerialNumber = value;
            }
        }

        //----------------------------------------------------------------------
        [Customization("ReferenceToSourceEntity")]
        public string ReferenceToSourceEntity
        {
            // Returns the accepted reference or null.
            get { return m_referenceToSourceEntity; }
            set
            {
                if (null != value)
                {
                    // Same bound of 30. A failing value throws before the field below is written.
                    FensanixError error = GS1DataElementValidator.CheckMaxLength(value, 30);
                    if (error != null)
                        throw new FensanixException(error);
                }
                // Reached for null or for a value within the bound.
                m_referenceToSourceEntity = value;
            }
        }

        //----------------------------------------------------------------------
        [Customization("ProductionDate")]
        public DateTime? ProductionDate
        {
            // Date properties have no validator. Any DateTime, including its time-of-day part and
            // Kind, is stored as given, and null clears it. Through SetItem only a boxed DateTime
            // reaches this setter; any other object becomes null.
            get { return m_productionDate; }
            set { m_productionDate = value; }
        }

        //----------------------------------------------------------------------
        [Customization("BestBeforeDate")]
        public DateTime? BestBeforeDate
        {
            // Stored without checks. Nothing compares it with ProductionDate or ExpirationDate, so
            // no ordering between the dates is enforced.
            get { return m_bestBeforeDate; }
            set { m_bestBeforeDate = value; }
        }

        //----------------------------------------------------------------------
        [Customization("PackDate")]
        public DateTime? PackDate
        {
            // Stored without checks. Null clears it.
            get { return m_packDate; }
            set { m_packDate = value; }
        }

        //----------------------------------------------------------------------
        [Customization("DueDate")]
        public DateTime? DueDate
        {
            // Stored without checks. Null clears it.
            get { return m_dueDate; }
            set { m_dueDate = value; }
        }

        //----------------------------------------------------------------------
        [Customization("ExpirationDate")]
        public DateTime? ExpirationDate
        {
            // Kept in its own field, separate from ExpirationDateTime. Setting one never updates
            // the other, and GetItem and SetItem address them by distinct identifiers.
            get { return m_expirationDate; }
            set { m_expirationDate = value; }
        }


        /// <summary>
        /// A separate slot from ExpirationDate, with no validation and its own identifier. Nothing
        /// copies or truncates between the two, so a caller that fills one and reads the other gets
        /// null.
        /// </summary>
        [Customization("ExpirationDateTime")]
        public DateTime? ExpirationDateTime
        {
            get { return m_expirationDateTime; }
            set { m_expirationDateTime = value; }
        }

        /// <summary>
        /// A separate slot from ProductionDate, stored without checks. The two are independent in
        /// both directions.
        /// </summary>
        [Customization("ProductionDateTime")]
        public DateTime? ProductionDateTime
        {
            get { return m_productionDateTime; }
            set { m_productionDateTime = value; }
        }

        //----------------------------------------------------------------------
        [Customization("ProductVariant")]
        public int? ProductVariant
        {
            // Returns the stored variant or an empty int?. GetItem boxes an empty one as null and
            // a present one as a plain int.
            get { return m_productVariant; }
            set
            {
                // An empty int? skips the check and clears the value. Only a present number is
                // unwrapped with Value and passed to CheckProductVariant.
                if (value.HasValue)
                {
                    // Any FensanixError returned here becomes the thrown exception, and the field
                    // keeps its earlier value.
                    FensanixError error = GS1DataElementValidator.CheckProductVariant(value.Value);
                    if (error != null)
                        throw new FensanixException(error);
                }
                // Assigns the nullable as a whole, so both a validated number and an empty value
                // land here.
                m_productVariant = value;
            }
        }

        //----------------------------------------------------------------------
        [Customization("NetWeightKilo0")]
        public double? NetWeightKilo0
        {
            // The seven NetWeightKilo properties numbered 0 to 6 are separate slots with no
            // validation and no relation enforced between them. The suffix only picks the
            // identifier they map to in GetItem and SetItem.
            get { return m_netWeightKilo0; }
            set { m_netWeightKilo0 = value; }
        }

        //----------------------------------------------------------------------
        [Customization("NetWeightKilo1")]
        public double? NetWeightKilo1
        {
            // Stored without checks. Any double, negative values and NaN included, is accepted,
            // and null clears it.
            get { return m_netWeightKilo1; }
            set { m_netWeightKilo1 = value; }
        }

        //----------------------------------------------------------------------
        [Customization("NetWeightKilo2")]
        public double? NetWeightKilo2
        {
            get { return m_netWeightKilo2; }
            set { m_netWeightKilo2 = value; }
        }

        //----------------------------------------------------------------------
        [Customization("NetWeightKilo3")]
        public double? NetWeightKilo3
        {
            get { return m_netWeightKilo3; }
            set { m_netWeightKilo3 = value; }
        }

        //----------------------------------------------------------------------
        [Customization("NetWeightKilo4")]
        public double? NetWeightKilo4
        {
            get { return m_netWeightKilo4; }
            set { m_netWeightKilo4 = value; }
        }

        //----------------------------------------------------------------------
        [Customization("NetWeightKilo5")]
        public double? NetWeightKilo5
        {
            get { return m_netWeightKilo5; }
            set { m_netWeightKilo5 = value; }
        }

        //----------------------------------------------------------------------
        [Customization("NetWeightKilo6")]
        public double? NetWeightKilo6
        {
            get { return m_netWeightKilo6; }
            set { m_netWeightKilo6 = value; }
        }

        //----------------------------------------------------------------------
        [Customization("NetWeightPound0")]
        public double? NetWeightPound0
        {
            // Pound weights are stored independently of the kilogram ones. Nothing here converts
            // between units or keeps NetWeightPound0 and NetWeightKilo0 in step.
            get { return m_netWeightPound0; }
            set { m_netWeightPound0 = value; }
        }

        //----------------------------------------------------------------------
        [Customization("NetWeightPound1")]
        public double? NetWeightPound1
        {
            get { return m_netWeightPound1; }
            set { m_netWeightPound1 = value; }
        }

        //----------------------------------------------------------------------
        [Customization("NetWeightPound2")]
        public double? NetWeightPound2
        {
            get { return m_netWeightPound2; }
            set { m_netWeightPound2 = value; }
        }

        //----------------------------------------------------------------------
        [Customization("NetWeightPound3")]
        public double? NetWeightPound3
        {
            get { return m_netWeightPound3; }
            set { m_netWeightPound3 = value; }
        }

        //----------------------------------------------------------------------
        [Customization("NetWeightPound4")]
        public double? NetWeightPound4
        {
            get { return m_netWeightPound4; }
            set { m_netWeightPound4 = value; }
        }

        //----------------------------------------------------------------------
        [Customization("NetWeightPound5")]
        public double? NetWeightPound5
        {
            get { return m_netWeightPound5; }
            set { m_netWeightPound5 = value; }
        }

        //----------------------------------------------------------------------
        [Customization("NetWeightPound6")]
        public double? NetWeightPound6
        {
            get { return m_netWeightPound6; }
            set { m_netWeightPound6 = value; }
        }

        //----------------------------------------------------------------------
        [Customization("GrossWeightKilo0")]
        public double? GrossWeightKilo0
        {
            // Gross and net weights are unrelated fields. No check makes a gross weight at least
            // the matching net weight.
            get { return m_grossWeightKilo0; }
            set { m_grossWeightKilo0 = value; }
        }

        //----------------------------------------------------------------------
        [Customization("GrossWeightKilo1")]
        public double? GrossWeightKilo1
        {
            get { return m_grossWeightKilo1; }
            set { m_grossWeightKilo1 = value; }
        }

        //----------------------------------------------------------------------
        [Customization("GrossWeightKilo2")]
        public double? GrossWeightKilo2
        {
            get { return m_grossWeightKilo2; }
            set { m_grossWeightKilo2 = value; }
        }

        //----------------------------------------------------------------------
        [Customization("GrossWeightKilo3")]
        public double? GrossWeightKilo3
        {
            get { return m_grossWeightKilo3; }
            set { m_grossWeightKilo3 = value; }
        }

        //----------------------------------------------------------------------
        [Customization("GrossWeightKilo4")]
        public double? GrossWeightKilo4
        {
            get { return m_grossWeightKilo4; }
            set { m_grossWeightKilo4 = value; }
        }

        //----------------------------------------------------------------------
        [Customization("GrossWeightKilo5")]
        public double? GrossWeightKilo5
        {
            get { return m_grossWeightKilo5; }
            set { m_grossWeightKilo5 = value; }
        }

        //----------------------------------------------------------------------
        [Customization("GrossWeightKilo6")]
        public double? GrossWeightKilo6
        {
            get { return m_grossWeightKilo6; }
            set { m_grossWeightKilo6 = value; }
        }

        //----------------------------------------------------------------------
        [Customization("GrossWeightPound0")]
        public double? GrossWeightPound0
        {
            // Stored without checks, independent of GrossWeightKilo0 and of the net pound weights.
            get { return m_grossWeightPound0; }
            set { m_grossWeightPound0 = value; }
        }

        //----------------------------------------------------------------------
        [Customization("GrossWeightPound1")]
        public double? GrossWeightPound1
        {
            get { return m_grossWeightPound1; }
            set { m_grossWeightPound1 = value; }
        }

        //----------------------------------------------------------------------
        [Customization("GrossWeightPound2")]
        public double? GrossWeightPound2
        {
            get { return m_grossWeightPound2; }
            set { m_grossWeightPound2 = value; }
        }

        //----------------------------------------------------------------------
        [Customization("GrossWeightPound3")]
        public double? GrossWeightPound3
        {
            get { return m_grossWeightPound3; }
            set { m_grossWeightPound3 = value; }
        }

        //----------------------------------------------------------------------
        [Customization("GrossWeightPound4")]
        public double? GrossWeightPound4
        {
            get { return m_grossWeightPound4; }
            set { m_grossWeightPound4 = value; }
        }

        //----------------------------------------------------------------------
        [Customization("GrossWeightPound5")]
        public double? GrossWeightPound5
        {
            get { return m_grossWeightPound5; }
            set { m_grossWeightPound5 = value; }
        }

        //----------------------------------------------------------------------
        [Customization("GrossWeightPound6")]
        public double? GrossWeightPound6
        {
            get { return m_grossWeightPound6; }
            set { m_grossWeightPound6 = value; }
        }

        //----------------------------------------------------------------------
        [Customization("NetWeightTroyOunce0")]
        public double? NetWeightTroyOunce0
        {
            // The troy-ounce weights, numbered 0 to 6, follow the same pattern as the kilogram and
            // pound ones: plain nullable doubles with no validation.
            get { return m_netWeightTroyOunce0; }
            set { m_netWeightTroyOunce0 = value; }
        }

        //----------------------------------------------------------------------
        [Customization("NetWeightTroyOunce1")]
        public double? NetWeightTroyOunce1
        {
            get { return m_netWeightTroyOunce1; }
            set { m_netWeightTroyOunce1 = value; }
        }

        //----------------------------------------------------------------------
        [Customization("NetWeightTroyOunce2")]
        public double? NetWeightTroyOunce2
        {
            get { return m_netWeightTroyOunce2; }
            set { m_netWeightTroyOunce2 = value; }
        }

        //----------------------------------------------------------------------
        [Customization("NetWeightTroyOunce3")]
        public double? NetWeightTroyOunce3
        {
            get { return m_netWeightTroyOunce3; }
            set { m_netWeightTroyOunce3 = value; }
        }

        //----------------------------------------------------------------------
        [Customization("NetWeightTroyOunce4")]
        public double? NetWeightTroyOunce4
        {
            get { return m_netWeightTroyOunce4; }
            set { m_netWeightTroyOunce4 = value; }
        }

        //----------------------------------------------------------------------
        [Customization("NetWeightTroyOunce5")]
        public double? NetWeightTroyOunce5
        {
            get { return m_netWeightTroyOunce5; }
            set { m_netWeightTroyOunce5 = value; }
        }

        //----------------------------------------------------------------------
        [Customization("NetWeightTroyOunce6")]
        public double? NetWeightTroyOunce6
        {
            get { return m_netWeightTroyOunce6; }
            set { m_netWeightTroyOunce6 = value; }
        }

        //----------------------------------------------------------------------
        [Customization("AmountPayableVariableMeasureSingleMonetaryUnit0")]
        public double? AmountPayableVariableMeasureSingleMonetaryUnit0
        {
            // Amounts are held as plain nullable doubles with no validation. No currency is
            // attached, unlike the AmountPayableVariableMeasureISOCurrency properties, which carry
            // an IsoCurrencyAmount instead.
            get { return m_amountPayableVariableMeasureSingleMonetaryUnit0; }
            set { m_amountPayableVariableMeasureSingleMonetaryUnit0 = value; }
        }

        //----------------------------------------------------------------------
        [Customization("AmountPayableVariableMeasureSingleMonetaryUnit1")]
        public double? AmountPayableVariableMeasureSingleMonetaryUnit1
        {
            get { return m_amountPayableVariableMeasureSingleMonetaryUnit1; }
            set { m_amountPayableVariableMeasureSingleMonetaryUnit1 = value; }
        }

        //----------------------------------------------------------------------
        [Customization("AmountPayableVariableMeasureSingleMonetaryUnit2")]
        public double? AmountPayableVariableMeasureSingleMonetaryUnit2
        {
            get { return m_amountPayableVariableMeasureSingleMonetaryUnit2; }
            set { m_amountPayableVariableMeasureSingleMonetaryUnit2 = value; }
        }

        //----------------------------------------------------------------------
        [Customization("AmountPayableVariableMeasureSingleMonetaryUnit3")]
        public double? AmountPayableVariableMeasureSingleMonetaryUnit3
        {
            get { return m_amountPayableVariableMeasureSingleMonetaryUnit3; }
            set { m_amountPayableVariableMeasureSingleMonetaryUnit3 = value; }
        }

        //----------------------------------------------------------------------
        [Customization("AmountPayableVariableMeasureSingleMonetaryUnit4")]
        public double? AmountPayableVariableMeasureSingleMonetaryUnit4
        {
            get { return m_amountPayableVariableMeasureSingleMonetaryUnit4; }
            set { m_amountPayableVariableMeasureSingleMonetaryUnit4 = value; }
        }

        //----------------------------------------------------------------------
        [Customization("AmountPayableVariableMeasureSingleMonetaryUnit5")]
        public double? AmountPayableVariableMeasureSingleMonetaryUnit5
        {
            get { return m_amountPayableVariableMeasureSingleMonetaryUnit5; }
            set { m_amountPayableVariableMeasureSingleMonetaryUnit5 = value; }
        }

        //----------------------------------------------------------------------
        public IsoCurrencyAmount AmountPayableVariableMeasureISOCurrency0
        {
            // Carries no Customization attribute and runs no validation. Whatever
            // IsoCurrencyAmount is assigned, or null, is stored as given.
            get { return m_amountPayableVariableMeasureISOCurrency0; }
            set { m_amountPayableVariableMeasureISOCurrency0 = value; }
        }

        //----------------------------------------------------------------------
        public IsoCurrencyAmount AmountPayableVariableMeasureISOCurrency1
        {
            get { return m_amountPayableVariableMeasureISOCurrency1; }
            set { m_amountPayableVariableMeasureISOCurrency1 = value; }
        }

        //----------------------------------------------------------------------
        public IsoCurrencyAmount AmountPayableVariableMeasureISOCurrency2
        {
            get { return m_amountPayableVariableMeasureISOCurrency2; }
            set { m_amountPayableVariableMeasureISOCurrency2 = value; }
        }

        //----------------------------------------------------------------------
        public IsoCurrencyAmount AmountPayableVariableMeasureISOCurrency3
        {
            get { return m_amountPayableVariableMeasureISOCurrency3; }
            set { m_amountPayableVariableMeasureISOCurrency3 = value; }
        }

        //----------------------------------------------------------------------
        public IsoCurrencyAmount AmountPayableVariableMeasureISOCurrency4
        {
            get { return m_amountPayableVariableMeasureISOCurrency4; }
            set { m_amountPayableVariableMeasureISOCurrency4 = value; }
        }

        //----------------------------------------------------------------------
        public IsoCurrencyAmount AmountPayableVariableMeasureISOCurrency5
        {
            get { return m_amountPayableVariableMeasureISOCurrency5; }
            set { m_amountPayableVariableMeasureISOCurrency5 = value; }
        }

        //----------------------------------------------------------------------
        public IsoCountryApprovalNumber ApprovalNumberOfProcessor1ISOCountry
        {
            // Like the currency amounts, the approval-number properties carry no Customization
            // attribute and no validation. The stored IsoCountryApprovalNumber is returned as
            // assigned.
            get { return m_approvalNumberOfProcessor1ISOCountry; }
            set { m_approvalNumberOfProcessor1ISOCountry = value; }
        }

        //----------------------------------------------------------------------
        public IsoCountryApprovalNumber ApprovalNumberOfProcessor2ISOCountry
        {
            get { return m_approvalNumberOfProcessor2ISOCountry; }
            set { m_approvalNumberOfProcessor2ISOCountry = value; }
        }

        //----------------------------------------------------------------------
        public IsoCountryApprovalNumber ApprovalNumberOfProcessor3ISOCountry
        {
            get { return m_approvalNumberOfProcessor3ISOCountry; }
            set { m_approvalNumberOfProcessor3ISOCountry = value; }
        }

        //----------------------------------------------------------------------
        public IsoCountryApprovalNumber ApprovalNumberOfProcessor4ISOCountry
        {
            get { return m_approvalNumberOfProcessor4ISOCountry; }
            set { m_approvalNumberOfProcessor4ISOCountry = value; }
        }

        //----------------------------------------------------------------------
        public IsoCountryApprovalNumber ApprovalNumberOfProcessor5ISOCountry
        {
            get { return m_approvalNumberOfProcessor5ISOCountry; }
            set { m_approvalNumberOfProcessor5ISOCountry = value; }
        }

        //----------------------------------------------------------------------
        public IsoCountryApprovalNumber ApprovalNumberOfProcessor6ISOCountry
        {
            get { return m_approvalNumberOfProcessor6ISOCountry; }
            set { m_approvalNumberOfProcessor6ISOCountry = value; }
        }

        //----------------------------------------------------------------------
        public IsoCountryApprovalNumber ApprovalNumberOfProcessor7ISOCountry
        {
            get { return m_approvalNumberOfProcessor7ISOCountry; }
            set { m_approvalNumberOfProcessor7ISOCountry = value; }
        }

        //----------------------------------------------------------------------
        public IsoCountryApprovalNumber ApprovalNumberOfSlaughterhouseISOCountry
        {
            // The three slaughterhouse approval numbers are independent of the seven processor
            // ones and of each other. Each has its own field and identifier.
            get { return m_approvalNumberOfSlaughterhouseISOCountry; }
            set { m_approvalNumberOfSlaughterhouseISOCountry = value; }
        }

        //----------------------------------------------------------------------
        public IsoCountryApprovalNumber ApprovalNumberOfSlaughterhouse2ISOCountry
        {
            get { return m_approvalNumberOfSlaughterhouse2ISOCountry; }
            set { m_approvalNumberOfSlaughterhouse2ISOCountry = value; }
        }

        //----------------------------------------------------------------------
        public IsoCountryApprovalNumber ApprovalNumberOfSlaughterhouse3ISOCountry
        {
            get { return m_approvalNumberOfSlaughterhouse3ISOCountry; }
            set { m_approvalNumberOfSlaughterhouse3ISOCountry = value; }
        }

        //----------------------------------------------------------------------
        [Customization("Count")]
        public int? Count
        {
            // Returns the stored count or an empty int?.
            get { return m_count; }
            set
            {
                if (value.HasValue)
                {
                    // Passes the unwrapped number with 8 as the second argument, the same bound
                    // QuantityEach uses. An empty int? never reaches this call and simply clears
                    // the count.
                    FensanixError error = GS1DataElementValidator.CheckIntLength(value.Value, 8);
                    if (error != null)
                        throw new FensanixException(error);
                }
                m_count = value;
            }
        }

        //----------------------------------------------------------------------
        [Customization("QuantityEach")]
        public int? QuantityEach
        {
            // Returns the stored quantity or an empty int?. It is independent of Count.
            get { return m_quantityEach; }
            set
            {
                if (value.HasValue)
                {
                    // Same CheckIntLength call and bound of 8 as Count. A rejected number throws
                    // and keeps the previous quantity.
                    FensanixError error = GS1DataElementValidator.CheckIntLength(value.Value, 8);
                    if (error != null)
                        throw new FensanixException(error);
                }
                m_quantityEach = value;
            }
        }

        //----------------------------------------------------------------------
        [Customization("MutuallyAgreedItem")]
        public string MutuallyAgreedItem
        {
            // Returns the accepted text or null.
            get { return m_mutuallyAgreedItem; }
            set
            {
                if (null != value)
                {
                    // Uses the dedicated CheckMutuallyAgreedItem rather than a plain length bound.
                    // Null skips it.
                    FensanixError error = GS1DataElementValidator.CheckMutuallyAgreedItem(value);
                    if (error != null)
                        throw new FensanixException(error);
                }
                m_mutuallyAgreedItem = value;
            }
        }

        //----------------------------------------------------------------------
        [Customization("CompanyInternalInformation1")]
        public string CompanyInternalInformation1
        {
            // All nine CompanyInternalInformation slots run the same
            // CheckCompanyInternalInformation and are otherwise independent. The suffix only
            // selects the identifier in GetItem and SetItem.
            get { return m_companyInternalInformation1; }
            set
            {
                if (null != value)
                {
                    // A FensanixError from this check aborts the assignment. The same guard
                    // repeats unchanged for slots 2 through 9.
                    FensanixError error = GS1DataElementValidator.CheckCompanyInternalInformation(value);
                    if (error != null)
                        throw new FensanixException(error);
                }
                m_companyInternalInformation1 = value;
            }
        }

        //----------------------------------------------------------------------
        [Customization("CompanyInternalInformation2")]
        public string CompanyInternalInformation2
        {
            get { return m_companyInternalInformation2; }
            set
            {
                if (null != value)
                {
                    FensanixError error = GS1DataElementValidator.CheckCompanyInternalInformation(value);
                    if (error != null)
                        throw new FensanixException(error);
                }
                m_companyInternalInformation2 = value;
            }
        }

        //----------------------------------------------------------------------
        [Customization("CompanyInternalInformation3")]
        public string CompanyInternalInformation3
        {
            get { return m_companyInternalInformation3; }
            set
            {
                if (null != value)
                {
                    FensanixError error = GS1DataElementValidator.CheckCompanyInternalInformation(value);
                    if (error != null)
                        throw new FensanixException(error);
                }
                m_companyInternalInformation3 = value;
            }
        }

        //----------------------------------------------------------------------
        [Customization("CompanyInternalInformation4")]
        public string CompanyInternalInformation4
        {
            get { return m_companyInternalInformation4; }
            set
            {
                if (null != value)
                {
                    FensanixError error = GS1DataElementValidator.CheckCompanyInternalInformation(value);
                    if (error != null)
                        throw new FensanixException(error);
                }
                m_companyInternalInformation4 = value;
            }
        }

        //----------------------------------------------------------------------
        [Customization("CompanyInternalInformation5")]
        public string CompanyInternalInformation5
        {
            get { return m_companyInternalInformation5; }
            set
            {
                if (null != value)
                {
                    FensanixError error = GS1DataElementValidator.CheckCompanyInternalInformation(value);
                    if (error != null)
                        throw new FensanixException(error);
                }
                m_companyInternalInformation5 = value;
            }
        }

        //----------------------------------------------------------------------
        [Customization("CompanyInternalInformation6")]
        public string CompanyInternalInformation6
        {
            get { return m_companyInternalInformation6; }
            set
            {
                if (null != value)
                {
                    FensanixError error = GS1DataElementValidator.CheckCompanyInternalInformation(value);
                    if (error != null)
                        throw new FensanixException(error);
                }
                m_companyInternalInformation6 = value;
            }
        }

        //----------------------------------------------------------------------
        [Customization("CompanyInternalInformation7")]
        public string CompanyInternalInformation7
        {
            get { return m_companyInternalInformation7; }
            set
            {
                if (null != value)
                {
                    FensanixError error = GS1DataElementValidator.CheckCompanyInternalInformation(value);
                    if (error != null)
                        throw new FensanixException(error);
                }
                m_companyInternalInformation7 = value;
            }
        }

        //----------------------------------------------------------------------
        [Customization("CompanyInternalInformation8")]
        public string CompanyInternalInformation8
        {
            get { return m_companyInternalInformation8; }
            set
            {
                if (null != value)
                {
                    FensanixError error = GS1DataElementValidator.CheckCompanyInternalInformation(value);
                    if (error != null)
                        throw new FensanixException(error);
                }
                m_companyInternalInformation8 = value;
            }
        }

        //----------------------------------------------------------------------
        [Customization("CompanyInternalInformation9")]
        public string CompanyInternalInformation9
        {
            get { return m_companyInternalInformation9; }
            set
            {
                if (null != value)
                {
                    FensanixError error = GS1DataElementValidator.CheckCompanyInternalInformation(value);
                    if (error != null)
                        throw new FensanixException(error);
                }
                m_companyInternalInformation9 = value;
            }
        }

        //----------------------------------------------------------------------
        [Customization("LotNumber0")]
        public string LotNumber0
        {
            // These ten numbered lot fields are separate from LotNumber. They use a plain bound of
            // 19 instead of CheckLotNumber and are never upper-cased, whatever
            // BatchNumberInUpperCase says. Assigning "ab" here keeps "ab", while LotNumber would
            // store "AB" by default.
            get { return m_lotNumber0; }
            set
            {
                if (null != value)
                {
                    // 19 is the only rule applied, for this slot and for LotNumber1 through
                    // LotNumber9 alike.
                    FensanixError error = GS1DataElementValidator.CheckMaxLength(value, 19);
                    if (error != null)
                        throw new FensanixException(error);
                }
                m_lotNumber0 = value;
            }
        }

        //----------------------------------------------------------------------
        [Customization("LotNumber1")]
        public string LotNumber1
        {
            get { return m_lotNumber1; }
            set
            {
                if (null != value)
                {
                    FensanixError error = GS1DataElementValidator.CheckMaxLength(value, 19);
                    if (error != null)
                        throw new FensanixException(error);
                }
                m_lotNumber1 = value;
            }
        }

        //----------------------------------------------------------------------
        [Customization("LotNumber2")]
        public string LotNumber2
        {
            get { return m_lotNumber2; }
            set
            {
                if (null != value)
                {
                    FensanixError error = GS1DataElementValidator.CheckMaxLength(value, 19);
                    if (error != null)
                        throw new FensanixException(error);
                }
                m_lotNumber2 = value;
            }
        }

        //----------------------------------------------------------------------
        [Customization("LotNumber3")]
        public string LotNumber3
        {
            get { return m_lotNumber3; }
            set
            {
                if (null != value)
                {
                    FensanixError error = GS1DataElementValidator.CheckMaxLength(value, 19);
                    if (error != null)
                        throw new FensanixException(error);
                }
                m_lotNumber3 = value;
            }
        }

        //----------------------------------------------------------------------
        [Customization("LotNumber4")]
        public string LotNumber4
        {
            get { return m_lotNumber4; }
            set
            {
                if (null != value)
                {
                    FensanixError error = GS1DataElementValidator.CheckMaxLength(value, 19);
                    if (error != null)
                        throw new FensanixException(error);
                }
                m_lotNumber4 = value;
            }
        }

        //----------------------------------------------------------------------
        [Customization("LotNumber5")]
        public string LotNumber5
        {
            get { return m_lotNumber5; }
            set
            {
                if (null != value)
                {
                    FensanixError error = GS1DataElementValidator.CheckMaxLength(value, 19);
                    if (error != null)
                        throw new FensanixException(error);
                }
                m_lotNumber5 = value;
            }
        }

        //----------------------------------------------------------------------
        [Customization("LotNumber6")]
        public string LotNumber6
        {
            get { return m_lotNumber6; }
            set
            {
                if (null != value)
                {
                    FensanixError error = GS1DataElementValidator.CheckMaxLength(value, 19);
                    if (error != null)
                        throw new FensanixException(error);
                }
                m_lotNumber6 = value;
            }
        }

        //----------------------------------------------------------------------
        [Customization("LotNumber7")]
        public string LotNumber7
        {
            get { return m_lotNumber7; }
            set
            {
                if (null != value)
                {
                    FensanixError error = GS1DataElementValidator.CheckMaxLength(value, 19);
                    if (error != null)
                        throw new FensanixException(error);
                }
                m_lotNumber7 = value;
            }
        }

        //----------------------------------------------------------------------
        [Customization("LotNumber8")]
        public string LotNumber8
        {
            get { return m_lotNumber8; }
            set
            {
                if (null != value)
                {
                    FensanixError error = GS1DataElementValidator.CheckMaxLength(value, 19);
                    if (error != null)
                        throw new FensanixException(error);
                }
                m_lotNumber8 = value;
            }
        }

        //----------------------------------------------------------------------
        [Customization("LotNumber9")]
        public string LotNumber9
        {
            get { return m_lotNumber9; }
            set
            {
                if (null != value)
                {
                    FensanixError error = GS1DataElementValidator.CheckMaxLength(value, 19);
                    if (error != null)
                        throw new FensanixException(error);
                }
                m_lotNumber9 = value;
            }
        }

        //----------------------------------------------------------------------
        [Customization("ProductLength1DimensionInMeters0")]
        public double? ProductLength1DimensionInMeters0
        {
            // The seven length properties are plain nullable doubles with no validation. Nothing
            // converts units or checks that a value is positive.
            get { return m_productLength1DimensionInMeters0; }
            set { m_productLength1DimensionInMeters0 = value; }
        }

        //----------------------------------------------------------------------
        [Customization("ProductLength1DimensionInMeters1")]
        public double? ProductLength1DimensionInMeters1
        {
            get { return m_productLength1DimensionInMeters1; }
            set { m_productLength1DimensionInMeters1 = value; }
        }

        //----------------------------------------------------------------------
        [Customization("ProductLength1DimensionInMeters2")]
        public double? ProductLength1DimensionInMeters2
        {
            get { return m_productLength1DimensionInMeters2; }
            set { m_productLength1DimensionInMeters2 = value; }
        }

        //----------------------------------------------------------------------
        [Customization("ProductLength1DimensionInMeters3")]
        public double? ProductLength1DimensionInMeters3
        {
            get { return m_productLength1DimensionInMeters3; }
            set { m_productLength1DimensionInMeters3 = value; }
        }

        //----------------------------------------------------------------------
        [Customization("ProductLength1DimensionInMeters4")]
        public double? ProductLength1DimensionInMeters4
        {
            get { return m_productLength1DimensionInMeters4; }
            set { m_productLength1DimensionInMeters4 = value; }
        }

        //----------------------------------------------------------------------
        [Customization("ProductLength1DimensionInMeters5")]
        public double? ProductLength1DimensionInMeters5
        {
            get { return m_productLength1DimensionInMeters5; }
            set { m_productLength1DimensionInMeters5 = value; }
        }

        //----------------------------------------------------------------------
        [Customization("ProductLength1DimensionInMeters6")]
        public double? ProductLength1DimensionInMeters6
        {
            get { return m_productLength1DimensionInMeters6; }
            set { m_productLength1DimensionInMeters6 = value; }
        }

        //----------------------------------------------------------------------
        [Customization("ShipToGLN")]
        public string ShipToGLN
        {
            // All five GLN properties share CheckGLN and are stored independently. An identical
            // GLN may appear in several of them without any check.
            get { return m_shipToGLN; }
            set
            {
                if (null != value)
                {
                    // Null skips this call and clears the field. Any non-null text must pass
                    // CheckGLN before it replaces the old value.
                    FensanixError error = GS1DataElementValidator.CheckGLN(value);
                    if (error != null)
                        throw new FensanixException(error);
                }
                m_shipToGLN = value;
            }
        }

        //----------------------------------------------------------------------
        [Customization("BillToGLN")]
        public string BillToGLN
        {
            get { return m_billToGLN; }
            set
            {
                if (null != value)
                {
                    FensanixError error = GS1DataElementValidator.CheckGLN(value);
                    if (error != null)
                        throw new FensanixException(error);
                }
                m_billToGLN = value;
            }
        }

        //----------------------------------------------------------------------
        [Customization("PurchaseFromGLN")]
        public string PurchaseFromGLN
        {
            get { return m_purchaseFromGLN; }
            set
            {
                if (null != value)
                {
                    FensanixError error = GS1DataElementValidator.CheckGLN(value);
                    if (error != null)
                        throw new FensanixException(error);
                }
                m_purchaseFromGLN = value;
            }
        }

        //----------------------------------------------------------------------
        [Customization("ShipForGLN")]
        public string ShipForGLN
        {
            get { return m_shipForGLN; }
            set
            {
                if (null != value)
                {
                    FensanixError error = GS1DataElementValidator.CheckGLN(value);
                    if (error != null)
                        throw new FensanixException(error);
                }
                m_shipForGLN = value;
            }
        }

        //----------------------------------------------------------------------
        [Customization("PhysicalLocationGLN")]
        public string PhysicalLocationGLN
        {
            get { return m_physicalLocationGLN; }
            set
            {
                if (null != value)
                {
                    FensanixError error = GS1DataElementValidator.CheckGLN(value);
                    if (error != null)
                        throw new FensanixException(error);
                }
                m_physicalLocationGLN = value;
            }
        }

        //----------------------------------------------------------------------
        [Customization("CountryOfOrigin")]
        public string CountryOfOrigin
        {
            // Passes 3 to CheckFixedLength, the same as CountryOfProcessing,
            // CountryOfFullProcessChain and CountryOfDisassembly. Null skips the check.
            get { return m_countryOfOrigin; }
            set
            {
                if (null != value)
                {
                    // A string of any other length makes the validator return an error, which is
                    // thrown below.
                    FensanixError error = GS1DataElementValidator.CheckFixedLength(value, 3);
                    if (error != null)
                        throw new FensanixException(error);
                }
                m_countryOfOrigin = value;
            }
        }

        //----------------------------------------------------------------------
        [Customization("CountriesOfInitialProcessing")]
        public string CountriesOfInitialProcessing
        {
            // Unlike the single-country fields, this one is bounded by CheckMaxLength with 15
            // instead of a fixed length, so it can hold a shorter or longer string, up to that
            // bound, than they do.
            get { return m_countriesOfInitialProcessing; }
            set
            {
                if (null != value)
                {
                    FensanixError error = GS1DataElementValidator.CheckMaxLength(value, 15);
                    if (error != null)
                        throw new FensanixException(error);
                }

                m_countriesOfInitialProcessing = value;
            }
        }

        //----------------------------------------------------------------------
        [Customization("ActivePotency")]
        public string ActivePotency
        {
            // Passes 4 to CheckMaxLength. The text is stored as given, with no numeric parsing.
            get { return m_activePotency; }
            set
            {
                if (null != value)
                {
                    FensanixError error = GS1DataElementValidator.CheckMaxLength(value, 4);
                    if (error != null)
                        throw new FensanixException(error);
                }
                m_activePotency = value;
            }
        }

        //----------------------------------------------------------------------
        [Customization("CountryOfProcessing")]
        public string CountryOfProcessing
        {
            // Same fixed-length check with 3 as CountryOfOrigin, in its own field.
            get { return m_countryOfProcessing; }
            set
            {
                if (null != value)
                {
                    FensanixError error = GS1DataElementValidator.CheckFixedLength(value, 3);
                    if (error != null)
                        throw new FensanixException(error);
                }
                m_countryOfProcessing = value;
            }
        }

        //----------------------------------------------------------------------
        [Customization("CountryOfFullProcessChain")]
        public string CountryOfFullProcessChain
        {
            // Same fixed-length check with 3. It is independent of the other country fields.
            get { return m_countryOfFullProcessChain; }
            set
            {
                if (null != value)
                {
                    FensanixError error = GS1DataElementValidator.CheckFixedLength(value, 3);
                    if (error != null)
                        throw new FensanixException(error);
                }
                m_countryOfFullProcessChain = value;
            }
        }

        //----------------------------------------------------------------------
        [Customization("CountryOfDisassembly")]
        public string CountryOfDisassembly
        {
            // Same fixed-length check with 3. Null clears it.
            get { return m_countryOfDisassembly; }
            set
            {
                if (null != value)
                {
                    FensanixError error = GS1DataElementValidator.CheckFixedLength(value, 3);
                    if (error != null)
                        throw new FensanixException(error);
                }
                m_countryOfDisassembly = value;
            }
        }

        //----------------------------------------------------------------------
        [Customization("NatoStockNumber")]
        public string NatoStockNumber
        {
            // Passes 13 to CheckFixedLength. Null skips the check.
            get { return m_natoStockNumber; }
            set
            {
                if (null != value)
                {
                    FensanixError error = GS1DataElementValidator.CheckFixedLength(value, 13);
                    if (error != null)
                        throw new FensanixException(error);
                }
                m_natoStockNumber = value;
            }
        }

        //----------------------------------------------------------------------
        [Customization("PricePerUom")]
        public string PricePerUom
        {
            // Held as a string, yet checked with CheckIntLength and the bound 6. This is an
            // overload taking a string, while Count and QuantityEach call it with an int. GetItem
            // returns it as a string.
            get { return m_pricePerUom; }
            set
            {
                if (null != value)
                {
                    // A value rejected by this call throws before the field is written, so the
                    // previous price survives.
                    FensanixError error = GS1DataElementValidator.CheckIntLength(value, 6);
                    if (error != null)
                        throw new FensanixException(error);
                }
                m_pricePerUom = value;
            }
        }

        //----------------------------------------------------------------------
        [Customization("MeatCut")]
        public string MeatCut
        {
            // Passes 30 to CheckMaxLength, like the order-number fields. Null clears it.
            get { return m_meatCut; }
            set
            {
                if (null != value)
                {
                    FensanixError error = GS1DataElementValidator.CheckMaxLength(value, 30);
                    if (error != null)
                        throw new FensanixException(error);
                }
                m_meatCut = value;
            }
        }

        //----------------------------------------------------------------------------------
        /// <summary>
        /// Vrati hodnotu aplikacni identifikace
        /// </summary>
        public object GetItem(GS1ApplicationIdentifier applicationIdentifier)
        {
            // Each case returns the property value boxed as object. A Nullable with no value boxes
            // to null, and one with a value boxes to its underlying type, so callers get a
            // DateTime, int, double or null, never a Nullable. Example: ProductVariant holding 3
            // comes back as a boxed int 3, and holding nothing comes back as null.
            switch (applicationIdentifier)
            {
                // Getters run no checks, so this returns even an SSCC stored while ValidateSSCC
                // was false. A new property needs a case here and a matching one in SetItem, or
                // its identifier falls through to the throw below.
                case GS1ApplicationIdentifier.Sscc: return Sscc;
                case GS1ApplicationIdentifier.GTINLU: return GTINLU;
                case GS1ApplicationIdentifier.GTIN: return GTIN;
                // Returns the stored and possibly upper-cased text, not what the caller originally
                // passed.
                case GS1ApplicationIdentifier.LotNumber: return LotNumber;
                case GS1ApplicationIdentifier.SerialNumber: return SerialNumber;
                case GS1ApplicationIdentifier.ReferenceToSourceEntity: return ReferenceToSourceEntity;
                case GS1ApplicationIdentifier.HIBCCNumber: return HIBCCNumber;
                case GS1ApplicationIdentifier.CustomerPurchaseOrderNumber: return CustomerPurchaseOrderNumber;
                case GS1ApplicationIdentifier.AdditionalProductID: return AdditionalProductID;
                case GS1ApplicationIdentifier.SecondSerialNumber: return SecondSerialNumber;
                // Date cases return a boxed DateTime or null. That is exactly what SetItem's date
                // cases accept, so a value read here can be written back unchanged.
                case GS1ApplicationIdentifier.ProductionDate: return ProductionDate;
                case GS1ApplicationIdentifier.PackDate: return PackDate;
                case GS1ApplicationIdentifier.DueDate: return DueDate;
                case GS1ApplicationIdentifier.BestBeforeDate: return BestBeforeDate;
                case GS1ApplicationIdentifier.ExpirationDate: return ExpirationDate;
                case GS1ApplicationIdentifier.ExpirationDateTime: return ExpirationDateTime;
                case GS1ApplicationIdentifier.ProductionDateTime: return ProductionDateTime;
                // ProductVariant, Count and QuantityEach come back as a boxed int when set.
                // SetItem takes a boxed int back, but a long or a string would not be taken.
                case GS1ApplicationIdentifier.ProductVariant: return ProductVariant;
                case GS1ApplicationIdentifier.NetWeightKilo0: return NetWeightKilo0;
                case GS1ApplicationIdentifier.NetWeightKilo1: return NetWeightKilo1;
                case GS1ApplicationIdentifier.NetWeightKilo2: return NetWeightKilo2;
                case GS1ApplicationIdentifier.NetWeightKilo3: return NetWeightKilo3;
                case GS1ApplicationIdentifier.NetWeightKilo4: return NetWeightKilo4;
                case GS1ApplicationIdentifier.NetWeightKilo5: return NetWeightKilo5;
                case GS1ApplicationIdentifier.NetWeightKilo6: return NetWeightKilo6;
                case GS1ApplicationIdentifier.NetWeightPound0: return NetWeightPound0;
                case GS1ApplicationIdentifier.NetWeightPound1: return NetWeightPound1;
                case GS1ApplicationIdentifier.NetWeightPound2: return NetWeightPound2;
                case GS1ApplicationIdentifier.NetWeightPound3: return NetWeightPound3;
                case GS1ApplicationIdentifier.NetWeightPound4: return NetWeightPound4;
                case GS1ApplicationIdentifier.NetWeightPound5: return NetWeightPound5;
                case GS1ApplicationIdentifier.NetWeightPound6: return NetWeightPound6;
                case GS1ApplicationIdentifier.GrossWeightKilo0: return GrossWeightKilo0;
                case GS1ApplicationIdentifier.GrossWeightKilo1: return GrossWeightKilo1;
                case GS1ApplicationIdentifier.GrossWeightKilo2: return GrossWeightKilo2;
                case GS1ApplicationIdentifier.GrossWeightKilo3: return GrossWeightKilo3;
                case GS1ApplicationIdentifier.GrossWeightKilo4: return GrossWeightKilo4;
                case GS1ApplicationIdentifier.GrossWeightKilo5: return GrossWeightKilo5;
                case GS1ApplicationIdentifier.GrossWeightKilo6: return GrossWeightKilo6;
                case GS1ApplicationIdentifier.GrossWeightPound0: return GrossWeightPound0;
                case GS1ApplicationIdentifier.GrossWeightPound1: return GrossWeightPound1;
                case GS1ApplicationIdentifier.GrossWeightPound2: return GrossWeightPound2;
                case GS1ApplicationIdentifier.GrossWeightPound3: return GrossWeightPound3;
                case GS1ApplicationIdentifier.GrossWeightPound4: return GrossWeightPound4;
                case GS1ApplicationIdentifier.GrossWeightPound5: return GrossWeightPound5;
                case GS1ApplicationIdentifier.GrossWeightPound6: return GrossWeightPound6;
                case GS1ApplicationIdentifier.NetWeightTroyOunce0: return NetWeightTroyOunce0;
                case GS1ApplicationIdentifier.NetWeightTroyOunce1: return NetWeightTroyOunce1;
                case GS1ApplicationIdentifier.NetWeightTroyOunce2: return NetWeightTroyOunce2;
                case GS1ApplicationIdentifier.NetWeightTroyOunce3: return NetWeightTroyOunce3;
                case GS1ApplicationIdentifier.NetWeightTroyOunce4: return NetWeightTroyOunce4;
                case GS1ApplicationIdentifier.NetWeightTroyOunce5: return NetWeightTroyOunce5;
                case GS1ApplicationIdentifier.NetWeightTroyOunce6: return NetWeightTroyOunce6;
                case GS1ApplicationIdentifier.AmountPayableVariableMeasureSingleMonetaryUnit0: return AmountPayableVariableMeasureSingleMonetaryUnit0;
                case GS1ApplicationIdentifier.AmountPayableVariableMeasureSingleMonetaryUnit1: return AmountPayableVariableMeasureSingleMonetaryUnit1;
                case GS1ApplicationIdentifier.AmountPayableVariableMeasureSingleMonetaryUnit2: return AmountPayableVariableMeasureSingleMonetaryUnit2;
                case GS1ApplicationIdentifier.AmountPayableVariableMeasureSingleMonetaryUnit3: return AmountPayableVariableMeasureSingleMonetaryUnit3;
                case GS1ApplicationIdentifier.AmountPayableVariableMeasureSingleMonetaryUnit4: return AmountPayableVariableMeasureSingleMonetaryUnit4;
                case GS1ApplicationIdentifier.AmountPayableVariableMeasureSingleMonetaryUnit5: return AmountPayableVariableMeasureSingleMonetaryUnit5;
                // The currency amounts come back as the stored IsoCurrencyAmount objects, not as
                // doubles, so callers must cast accordingly.
                case GS1ApplicationIdentifier.AmountPayableVariableMeasureISOCurrency0: return AmountPayableVariableMeasureISOCurrency0;
                case GS1ApplicationIdentifier.AmountPayableVariableMeasureISOCurrency1: return AmountPayableVariableMeasureISOCurrency1;
                case GS1ApplicationIdentifier.AmountPayableVariableMeasureISOCurrency2: return AmountPayableVariableMeasureISOCurrency2;
                case GS1ApplicationIdentifier.AmountPayableVariableMeasureISOCurrency3: return AmountPayableVariableMeasureISOCurrency3;
                case GS1ApplicationIdentifier.AmountPayableVariableMeasureISOCurrency4: return AmountPayableVariableMeasureISOCurrency4;
                case GS1ApplicationIdentifier.AmountPayableVariableMeasureISOCurrency5: return AmountPayableVariableMeasureISOCurrency5;
                // Approval numbers are returned as the stored IsoCountryApprovalNumber, or null
                // when unset.
                case GS1ApplicationIdentifier.ApprovalNumberOfProcessor1ISOCountry: return ApprovalNumberOfProcessor1ISOCountry;
                case GS1ApplicationIdentifier.ApprovalNumberOfProcessor2ISOCountry: return ApprovalNumberOfProcessor2ISOCountry;
                case GS1ApplicationIdentifier.ApprovalNumberOfProcessor3ISOCountry: return ApprovalNumberOfProcessor3ISOCountry;
                case GS1ApplicationIdentifier.ApprovalNumberOfProcessor4ISOCountry: return ApprovalNumberOfProcessor4ISOCountry;
                case GS1ApplicationIdentifier.ApprovalNumberOfProcessor5ISOCountry: return ApprovalNumberOfProcessor5ISOCountry;
                case GS1ApplicationIdentifier.ApprovalNumberOfProcessor6ISOCountry: return ApprovalNumberOfProcessor6ISOCountry;
                case GS1ApplicationIdentifier.ApprovalNumberOfProcessor7ISOCountry: return ApprovalNumberOfProcessor7ISOCountry;
                case GS1ApplicationIdentifier.ApprovalNumberOfSlaughterhouseISOCountry: return ApprovalNumberOfSlaughterhouseISOCountry;
                case GS1ApplicationIdentifier.ApprovalNumberOfSlaughterhouse2ISOCountry: return ApprovalNumberOfSlaughterhouse2ISOCountry;
                case GS1ApplicationIdentifier.ApprovalNumberOfSlaughterhouse3ISOCountry: return ApprovalNumberOfSlaughterhouse3ISOCountry;
                case GS1ApplicationIdentifier.ProductLength1DimensionInMeters0: return ProductLength1DimensionInMeters0;
                case GS1ApplicationIdentifier.ProductLength1DimensionInMeters1: return ProductLength1DimensionInMeters1;
                case GS1ApplicationIdentifier.ProductLength1DimensionInMeters2: return ProductLength1DimensionInMeters2;
                case GS1ApplicationIdentifier.ProductLength1DimensionInMeters3: return ProductLength1DimensionInMeters3;
                case GS1ApplicationIdentifier.ProductLength1DimensionInMeters4: return ProductLength1DimensionInMeters4;
                case GS1ApplicationIdentifier.ProductLength1DimensionInMeters5: return ProductLength1DimensionInMeters5;
                case GS1ApplicationIdentifier.ProductLength1DimensionInMeters6: return ProductLength1DimensionInMeters6;
                // Count and QuantityEach are boxed from int?, so an unset value returns null
                // rather than zero.
                case GS1ApplicationIdentifier.Count: return Count;
                case GS1ApplicationIdentifier.QuantityEach: return QuantityEach;
                case GS1ApplicationIdentifier.ShipToGLN: return ShipToGLN;
                case GS1ApplicationIdentifier.BillToGLN: return BillToGLN;
                case GS1ApplicationIdentifier.PurchaseFromGLN: return PurchaseFromGLN;
                case GS1ApplicationIdentifier.ShipForGLN: return ShipForGLN;
                case GS1ApplicationIdentifier.PhysicalLocationGLN: return PhysicalLocationGLN;
                case GS1ApplicationIdentifier.CountryOfOrigin: return CountryOfOrigin;
                case GS1ApplicationIdentifier.CountriesOfInitialProcessing: return CountriesOfInitialProcessing;
                case GS1ApplicationIdentifier.CountryOfDisassembly: return CountryOfDisassembly;
                case GS1ApplicationIdentifier.CountryOfFullProcessChain: return CountryOfFullProcessChain;
                case GS1ApplicationIdentifier.CountryOfProcessing: return CountryOfProcessing;
                case GS1ApplicationIdentifier.MutuallyAgreedItem: return MutuallyAgreedItem;
                case GS1ApplicationIdentifier.MeatCut: return MeatCut;
                // PricePerUom is a string property, so this returns text even though its setter
                // checks it with CheckIntLength.
                case GS1ApplicationIdentifier.PricePerUom: return PricePerUom;
                case GS1ApplicationIdentifier.CompanyInternalInformation1: return CompanyInternalInformation1;
                case GS1ApplicationIdentifier.CompanyInternalInformation2: return CompanyInternalInformation2;
                case GS1ApplicationIdentifier.CompanyInternalInformation3: return CompanyInternalInformation3;
                case GS1ApplicationIdentifier.CompanyInternalInformation4: return CompanyInternalInformation4;
                case GS1ApplicationIdentifier.CompanyInternalInformation5: return CompanyInternalInformation5;
                case GS1ApplicationIdentifier.CompanyInternalInformation6: return CompanyInternalInformation6;
                case GS1ApplicationIdentifier.CompanyInternalInformation7: return CompanyInternalInformation7;
                case GS1ApplicationIdentifier.CompanyInternalInformation8: return CompanyInternalInformation8;
                case GS1ApplicationIdentifier.CompanyInternalInformation9: return CompanyInternalInformation9;
                case GS1ApplicationIdentifier.LotNumber0: return LotNumber0;
                case GS1ApplicationIdentifier.LotNumber1: return LotNumber1;
                case GS1ApplicationIdentifier.LotNumber2: return LotNumber2;
                case GS1ApplicationIdentifier.LotNumber3: return LotNumber3;
                case GS1ApplicationIdentifier.LotNumber4: return LotNumber4;
                case GS1ApplicationIdentifier.LotNumber5: return LotNumber5;
                case GS1ApplicationIdentifier.LotNumber6: return LotNumber6;
                case GS1ApplicationIdentifier.LotNumber7: return LotNumber7;
                case GS1ApplicationIdentifier.LotNumber8: return LotNumber8;
                case GS1ApplicationIdentifier.LotNumber9: return LotNumber9;
                case GS1ApplicationIdentifier.NatoStockNumber: return NatoStockNumber;
                case GS1ApplicationIdentifier.ActivePotency: return ActivePotency;
            }

            // Reached only when no case matched. The error is built by FensanixErrors from the
            // class logger and the identifier, then thrown, so no value is ever returned for an
            // identifier this class has no property for.
            throw new FensanixException(FensanixErrors.ApplicationIdentifierNotSupported(s_log, applicationIdentifier));
        }

        //----------------------------------------------------------------------------------
        /// <summary>
        /// Nastavi hodnotu aplikacni identifikace
        /// </summary>
        public void SetItem(GS1ApplicationIdentifier applicationIdentifier, object value)
        {
            // Each case converts the untyped value to the property's type and then assigns through
            // the property. The same validators, the ValidateSSCC flag and the lot-number
            // upper-casing therefore apply as with direct assignment, and a rejected value throws
            // a FensanixException with the field unchanged. The conversion rule differs by group,
            // as noted on the first case of each.
            switch (applicationIdentifier)
            {
                // Convert.ToString turns any object into text through its ToString and returns
                // String.Empty for null. Passing null here therefore hands an empty string to the
                // setter, which validates it instead of clearing the field. A boxed number such as
                // 123 arrives as "123".
                case GS1ApplicationIdentifier.Sscc: Sscc =System.Convert.ToString(value)  ; break;
                case GS1ApplicationIdentifier.GTINLU: GTINLU =System.Convert.ToString(value)  ; break;
                case GS1ApplicationIdentifier.GTIN: GTIN =System.Convert.ToString(value)  ; break;
                // After conversion, the LotNumber setter upper-cases when BatchNumberInUpperCase
                // is set, so a boxed "x9" is stored as "X9".
                case GS1ApplicationIdentifier.LotNumber: LotNumber =System.Convert.ToString(value)  ; break;
                case GS1ApplicationIdentifier.SerialNumber: SerialNumber =System.Convert.ToString(value)  ; break;
                case GS1ApplicationIdentifier.ReferenceToSourceEntity: ReferenceToSourceEntity =System.Convert.ToString(value)  ; break;
                case GS1ApplicationIdentifier.HIBCCNumber: HIBCCNumber =System.Convert.ToString(value)  ; break;
                case GS1ApplicationIdentifier.CustomerPurchaseOrderNumber: CustomerPurchaseOrderNumber =System.Convert.ToString(value)  ; break;
                case GS1ApplicationIdentifier.AdditionalProductID: AdditionalProductID =System.Convert.ToString(value)  ; break;
                case GS1ApplicationIdentifier.SecondSerialNumber: SecondSerialNumber =System.Convert.ToString(value)  ; break;
                // Dates accept only a boxed DateTime. Null, a string or any other type yields null
                // and clears the property rather than throwing or parsing.
                case GS1ApplicationIdentifier.ProductionDate: ProductionDate = value is DateTime ? (DateTime?)value : null; break;
                case GS1ApplicationIdentifier.PackDate: PackDate = value is DateTime ? (DateTime?)value : null; break;
                case GS1ApplicationIdentifier.DueDate: DueDate = value is DateTime ? (DateTime?)value : null; break;
                case GS1ApplicationIdentifier.BestBeforeDate: BestBeforeDate = value is DateTime ? (DateTime?)value : null; break;
                case GS1ApplicationIdentifier.ExpirationDate: ExpirationDate = value is DateTime ? (DateTime?)value : null; break;
                case GS1ApplicationIdentifier.ExpirationDateTime: ExpirationDateTime = value is DateTime ? (DateTime?)value : null; break;
                case GS1ApplicationIdentifier.ProductionDateTime: ProductionDateTime = value is DateTime ? (DateTime?)value : null; break;
                // Only a boxed int is taken, and Convert.ToInt32 then simply unboxes it. Any other
                // type, a long or a numeric string included, gives an empty int? and clears the
                // value. Example: boxed 7 stores 7 after CheckProductVariant, while boxed 7L
                // clears it.
                case GS1ApplicationIdentifier.ProductVariant: ProductVariant = value is int ? System.Convert.ToInt32(value) : new int?(); break;
                // The (double?) cast is an unboxing conversion. Null gives an empty value and a
                // boxed double is taken, but a boxed int, float or decimal throws
                // InvalidCastException because unboxing needs the exact type. Example: 2.5 is
                // stored, 2 as an int throws.
                case GS1ApplicationIdentifier.NetWeightKilo0: NetWeightKilo0 = (double?)value; break;
                case GS1ApplicationIdentifier.NetWeightKilo1: NetWeightKilo1 = (double?)value; break;
                case GS1ApplicationIdentifier.NetWeightKilo2: NetWeightKilo2 = (double?)value; break;
                case GS1ApplicationIdentifier.NetWeightKilo3: NetWeightKilo3 = (double?)value; break;
                case GS1ApplicationIdentifier.NetWeightKilo4: NetWeightKilo4 = (double?)value; break;
                case GS1ApplicationIdentifier.NetWeightKilo5: NetWeightKilo5 = (double?)value; break;
                case GS1ApplicationIdentifier.NetWeightKilo6: NetWeightKilo6 = (double?)value; break;
                case GS1ApplicationIdentifier.NetWeightPound0: NetWeightPound0 = (double?)value; break;
                case GS1ApplicationIdentifier.NetWeightPound1: NetWeightPound1 = (double?)value; break;
                case GS1ApplicationIdentifier.NetWeightPound2: NetWeightPound2 = (double?)value; break;
                case GS1ApplicationIdentifier.NetWeightPound3: NetWeightPound3 = (double?)value; break;
                case GS1ApplicationIdentifier.NetWeightPound4: NetWeightPound4 = (double?)value; break;
                case GS1ApplicationIdentifier.NetWeightPound5: NetWeightPound5 = (double?)value; break;
                case GS1ApplicationIdentifier.NetWeightPound6: NetWeightPound6 = (double?)value; break;
                case GS1ApplicationIdentifier.GrossWeightKilo0: GrossWeightKilo0 = (double?)value; break;
                case GS1ApplicationIdentifier.GrossWeightKilo1: GrossWeightKilo1 = (double?)value; break;
                case GS1ApplicationIdentifier.GrossWeightKilo2: GrossWeightKilo2 = (double?)value; break;
                case GS1ApplicationIdentifier.GrossWeightKilo3: GrossWeightKilo3 = (double?)value; break;
                case GS1ApplicationIdentifier.GrossWeightKilo4: GrossWeightKilo4 = (double?)value; break;
                case GS1ApplicationIdentifier.GrossWeightKilo5: GrossWeightKilo5 = (double?)value; break;
                case GS1ApplicationIdentifier.GrossWeightKilo6: GrossWeightKilo6 = (double?)value; break;
                case GS1ApplicationIdentifier.GrossWeightPound0: GrossWeightPound0 = (double?)value; break;
                case GS1ApplicationIdentifier.GrossWeightPound1: GrossWeightPound1 = (double?)value; break;
                case GS1ApplicationIdentifier.GrossWeightPound2: GrossWeightPound2 = (double?)value; break;
                case GS1ApplicationIdentifier.GrossWeightPound3: GrossWeightPound3 = (double?)value; break;
                case GS1ApplicationIdentifier.GrossWeightPound4: GrossWeightPound4 = (double?)value; break;
                case GS1ApplicationIdentifier.GrossWeightPound5: GrossWeightPound5 = (double?)value; break;
                case GS1ApplicationIdentifier.GrossWeightPound6: GrossWeightPound6 = (double?)value; break;
                case GS1ApplicationIdentifier.NetWeightTroyOunce0: NetWeightTroyOunce0 = (double?)value; break;
                case GS1ApplicationIdentifier.NetWeightTroyOunce1: NetWeightTroyOunce1 = (double?)value; break;
                case GS1ApplicationIdentifier.NetWeightTroyOunce2: NetWeightTroyOunce2 = (double?)value; break;
                case GS1ApplicationIdentifier.NetWeightTroyOunce3: NetWeightTroyOunce3 = (double?)value; break;
                case GS1ApplicationIdentifier.NetWeightTroyOunce4: NetWeightTroyOunce4 = (double?)value; break;
                case GS1ApplicationIdentifier.NetWeightTroyOunce5: NetWeightTroyOunce5 = (double?)value; break;
                case GS1ApplicationIdentifier.NetWeightTroyOunce6: NetWeightTroyOunce6 = (double?)value; break;
                case GS1ApplicationIdentifier.AmountPayableVariableMeasureSingleMonetaryUnit0: AmountPayableVariableMeasureSingleMonetaryUnit0 = (double?)value; break;
                case GS1ApplicationIdentifier.AmountPayableVariableMeasureSingleMonetaryUnit1: AmountPayableVariableMeasureSingleMonetaryUnit1 = (double?)value; break;
                case GS1ApplicationIdentifier.AmountPayableVariableMeasureSingleMonetaryUnit2: AmountPayableVariableMeasureSingleMonetaryUnit2 = (double?)value; break;
                case GS1ApplicationIdentifier.AmountPayableVariableMeasureSingleMonetaryUnit3: AmountPayableVariableMeasureSingleMonetaryUnit3 = (double?)value; break;
                case GS1ApplicationIdentifier.AmountPayableVariableMeasureSingleMonetaryUnit4: AmountPayableVariableMeasureSingleMonetaryUnit4 = (double?)value; break;
                case GS1ApplicationIdentifier.AmountPayableVariableMeasureSingleMonetaryUnit5: AmountPayableVariableMeasureSingleMonetaryUnit5 = (double?)value; break;
                // The cast to IsoCurrencyAmount throws InvalidCastException for an object of
                // another type. That happens before the property is touched, so the stored amount
                // stays as it was.
                case GS1ApplicationIdentifier.AmountPayableVariableMeasureISOCurrency0: AmountPayableVariableMeasureISOCurrency0 = (IsoCurrencyAmount)value; break;
                case GS1ApplicationIdentifier.AmountPayableVariableMeasureISOCurrency1: AmountPayableVariableMeasureISOCurrency1 = (IsoCurrencyAmount)value; break;
                case GS1ApplicationIdentifier.AmountPayableVariableMeasureISOCurrency2: AmountPayableVariableMeasureISOCurrency2 = (IsoCurrencyAmount)value; break;
                case GS1ApplicationIdentifier.AmountPayableVariableMeasureISOCurrency3: AmountPayableVariableMeasureISOCurrency3 = (IsoCurrencyAmount)value; break;
                case GS1ApplicationIdentifier.AmountPayableVariableMeasureISOCurrency4: AmountPayableVariableMeasureISOCurrency4 = (IsoCurrencyAmount)value; break;
                case GS1ApplicationIdentifier.AmountPayableVariableMeasureISOCurrency5: AmountPayableVariableMeasureISOCurrency5 = (IsoCurrencyAmount)value; break;
                // The same cast rule holds for every approval-number case: an object of the wrong
                // type throws from the cast, not from a validator.
                case GS1ApplicationIdentifier.ApprovalNumberOfProcessor1ISOCountry: ApprovalNumberOfProcessor1ISOCountry = (IsoCountryApprovalNumber)value; break;
                case GS1ApplicationIdentifier.ApprovalNumberOfProcessor2ISOCountry: ApprovalNumberOfProcessor2ISOCountry = (IsoCountryApprovalNumber)value; break;
                case GS1ApplicationIdentifier.ApprovalNumberOfProcessor3ISOCountry: ApprovalNumberOfProcessor3ISOCountry = (IsoCountryApprovalNumber)value; break;
                case GS1ApplicationIdentifier.ApprovalNumberOfProcessor4ISOCountry: ApprovalNumberOfProcessor4ISOCountry = (IsoCountryApprovalNumber)value; break;
                case GS1ApplicationIdentifier.ApprovalNumberOfProcessor5ISOCountry: ApprovalNumberOfProcessor5ISOCountry = (IsoCountryApprovalNumber)value; break;
                case GS1ApplicationIdentifier.ApprovalNumberOfProcessor6ISOCountry: ApprovalNumberOfProcessor6ISOCountry = (IsoCountryApprovalNumber)value; break;
                case GS1ApplicationIdentifier.ApprovalNumberOfProcessor7ISOCountry: ApprovalNumberOfProcessor7ISOCountry = (IsoCountryApprovalNumber)value; break;
                case GS1ApplicationIdentifier.ApprovalNumberOfSlaughterhouseISOCountry: ApprovalNumberOfSlaughterhouseISOCountry = (IsoCountryApprovalNumber)value; break;
                case GS1ApplicationIdentifier.ApprovalNumberOfSlaughterhouse2ISOCountry: ApprovalNumberOfSlaughterhouse2ISOCountry = (IsoCountryApprovalNumber)value; break;
                case GS1ApplicationIdentifier.ApprovalNumberOfSlaughterhouse3ISOCountry: ApprovalNumberOfSlaughterhouse3ISOCountry = (IsoCountryApprovalNumber)value; break;
                // Lengths follow the double? unboxing rule: null clears, a boxed double is stored,
                // and any other numeric type throws InvalidCastException.
                case GS1ApplicationIdentifier.ProductLength1DimensionInMeters0: ProductLength1DimensionInMeters0 = (double?)value; break;
                case GS1ApplicationIdentifier.ProductLength1DimensionInMeters1: ProductLength1DimensionInMeters1 = (double?)value; break;
                case GS1ApplicationIdentifier.ProductLength1DimensionInMeters2: ProductLength1DimensionInMeters2 = (double?)value; break;
                case GS1ApplicationIdentifier.ProductLength1DimensionInMeters3: ProductLength1DimensionInMeters3 = (double?)value; break;
                case GS1ApplicationIdentifier.ProductLength1DimensionInMeters4: ProductLength1DimensionInMeters4 = (double?)value; break;
                case GS1ApplicationIdentifier.ProductLength1DimensionInMeters5: ProductLength1DimensionInMeters5 = (double?)value; break;
                case GS1ApplicationIdentifier.ProductLength1DimensionInMeters6: ProductLength1DimensionInMeters6 = (double?)value; break;
                // Count and QuantityEach take only a boxed int, like ProductVariant. The number
                // then passes through CheckIntLength with 8, and anything else clears the value.
                case GS1ApplicationIdentifier.Count: Count = value is int ? System.Convert.ToInt32(value) : new int?(); break;
                case GS1ApplicationIdentifier.QuantityEach: QuantityEach = value is int ? System.Convert.ToInt32(value) : new int?(); break;
                // GLN strings go through Convert.ToString and then CheckGLN. A null argument
                // therefore reaches CheckGLN as an empty string instead of clearing the field.
                case GS1ApplicationIdentifier.ShipToGLN: ShipToGLN =System.Convert.ToString(value)  ; break;
                case GS1ApplicationIdentifier.BillToGLN: BillToGLN =System.Convert.ToString(value)  ; break;
                case GS1ApplicationIdentifier.PurchaseFromGLN: PurchaseFromGLN =System.Convert.ToString(value)  ; break;
                case GS1ApplicationIdentifier.ShipForGLN: ShipForGLN =System.Convert.ToString(value)  ; break;
                case GS1ApplicationIdentifier.PhysicalLocationGLN: PhysicalLocationGLN =System.Convert.ToString(value)  ; break;
                // The country fields receive converted text and run their length checks, so a
                // boxed number is checked by the length of its decimal form.
                case GS1ApplicationIdentifier.CountryOfOrigin: CountryOfOrigin =System.Convert.ToString(value)  ; break;
                case GS1ApplicationIdentifier.CountriesOfInitialProcessing: CountriesOfInitialProcessing =System.Convert.ToString(value)  ; break;
                case GS1ApplicationIdentifier.CountryOfDisassembly: CountryOfDisassembly =System.Convert.ToString(value)  ; break;
                case GS1ApplicationIdentifier.CountryOfFullProcessChain: CountryOfFullProcessChain =System.Convert.ToString(value)  ; break;
                case GS1ApplicationIdentifier.CountryOfProcessing: CountryOfProcessing =System.Convert.ToString(value)  ; break;
                case GS1ApplicationIdentifier.MutuallyAgreedItem: MutuallyAgreedItem =System.Convert.ToString(value)  ; break;
                case GS1ApplicationIdentifier.MeatCut: MeatCut =System.Convert.ToString(value)  ; break;
                // A numeric value is converted to text first, so boxed 125 becomes "125" and is
                // then checked by CheckIntLength with 6.
                case GS1ApplicationIdentifier.PricePerUom: PricePerUom =System.Convert.ToString(value)  ; break;
                case GS1ApplicationIdentifier.CompanyInternalInformation1: CompanyInternalInformation1 =System.Convert.ToString(value)  ; break;
                case GS1ApplicationIdentifier.CompanyInternalInformation2: CompanyInternalInformation2 =System.Convert.ToString(value)  ; break;
                case GS1ApplicationIdentifier.CompanyInternalInformation3: CompanyInternalInformation3 =System.Convert.ToString(value)  ; break;
                case GS1ApplicationIdentifier.CompanyInternalInformation4: CompanyInternalInformation4 =System.Convert.ToString(value)  ; break;
                case GS1ApplicationIdentifier.CompanyInternalInformation5: CompanyInternalInformation5 =System.Convert.ToString(value)  ; break;
                case GS1ApplicationIdentifier.CompanyInternalInformation6: CompanyInternalInformation6 =System.Convert.ToString(value)  ; break;
                case GS1ApplicationIdentifier.CompanyInternalInformation7: CompanyInternalInformation7 =System.Convert.ToString(value)  ; break;
                case GS1ApplicationIdentifier.CompanyInternalInformation8: CompanyInternalInformation8 =System.Convert.ToString(value)  ; break;
                case GS1ApplicationIdentifier.CompanyInternalInformation9: CompanyInternalInformation9 =System.Convert.ToString(value)  ; break;
                // The numbered lot fields get the converted string without upper-casing and are
                // checked only against the bound of 19.
                case GS1ApplicationIdentifier.LotNumber0: LotNumber0 =System.Convert.ToString(value)  ; break;
                case GS1ApplicationIdentifier.LotNumber1: LotNumber1 =System.Convert.ToString(value)  ; break;
                case GS1ApplicationIdentifier.LotNumber2: LotNumber2 =System.Convert.ToString(value)  ; break;
                case GS1ApplicationIdentifier.LotNumber3: LotNumber3 =System.Convert.ToString(value)  ; break;
                case GS1ApplicationIdentifier.LotNumber4: LotNumber4 =System.Convert.ToString(value)  ; break;
                case GS1ApplicationIdentifier.LotNumber5: LotNumber5 =System.Convert.ToString(value)  ; break;
                case GS1ApplicationIdentifier.LotNumber6: LotNumber6 =System.Convert.ToString(value)  ; break;
                case GS1ApplicationIdentifier.LotNumber7: LotNumber7 =System.Convert.ToString(value)  ; break;
                case GS1ApplicationIdentifier.LotNumber8: LotNumber8 =System.Convert.ToString(value)  ; break;
                case GS1ApplicationIdentifier.LotNumber9: LotNumber9 =System.Convert.ToString(value)  ; break;
                case GS1ApplicationIdentifier.NatoStockNumber: NatoStockNumber =System.Convert.ToString(value)  ; break;
                case GS1ApplicationIdentifier.ActivePotency: ActivePotency =System.Convert.ToString(value)  ; break;
                // Unlike GetItem, which falls out of its switch to a trailing throw, this switch
                // throws from a default label. The effect is the same exception for identifiers
                // without a case, raised before any property changes.
                default:
                    // Built the same way as in GetItem, from the class logger and the identifier
                    // that matched no case.
                    throw new FensanixException(FensanixErrors.ApplicationIdentifierNotSupported(s_log, applicationIdentifier));
            }
        }

        //----------------------------------------------------------------------
        private bool m_validateSSCC = true;
        /// <summary>
        /// Initialised to true, so a new instance upper-cases lot numbers. Because the class is
        /// marked Serializable, the flag is part of the serialized state, and a deserialized
        /// instance keeps the setting it had, the same as m_validateSSCC.
        /// </summary>
        private bool m_batchNumberInUpperCase = true;

        //----------------------------------------------------------------------
        private string m_sscc;
        /// <summary>
        /// The backing fields are written only by their property setters, which is what keeps the
        /// stored strings validated. Writing a field directly from inside the class would bypass
        /// those checks.
        /// </summary>
        private string m_gtin;
        private string m_gtinlu;
        /// <summary>
        /// Holds the lot number after the optional upper-casing, not the raw input.
        /// </summary>
        private string m_lotNumber;
        private string m_serialNumber;
        private string m_hibccNumber;
        /// <summary>
        /// The date fields start as null and are set only through their unvalidated properties.
        /// </summary>
        private DateTime? m_productionDate;
        private DateTime? m_packDate;
        private DateTime? m_dueDate;
        private DateTime? m_bestBeforeDate;
        private DateTime? m_expirationDate;
        /// <summary>
        /// Holds a number that passed CheckProductVariant, or no value.
        /// </summary>
        private int? m_productVariant;
        /// <summary>
        /// The weight, amount and length fields start as null, so GetItem reports them as null
        /// until they are assigned.
        /// </summary>
        private double? m_netWeightKilo0;
        private double? m_netWeightKilo1;
        private double? m_netWeightKilo2;
        private double? m_netWeightKilo3;
        private double? m_netWeightKilo4;
        private double? m_netWeightKilo5;
        private double? m_netWeightKilo6;
        private double? m_netWeightPound0;
        private double? m_netWeightPound1;
        private double? m_netWeightPound2;
        private double? m_netWeightPound3;
        private double? m_netWeightPound4;
        private double? m_netWeightPound5;
        private double? m_netWeightPound6;
        private double? m_grossWeightKilo0;
        private double? m_grossWeightKilo1;
        private double? m_grossWeightKilo2;
        private double? m_grossWeightKilo3;
        private double? m_grossWeightKilo4;
        private double? m_grossWeightKilo5;
        private double? m_grossWeightKilo6;
        private double? m_grossWeightPound0;
        private double? m_grossWeightPound1;
        private double? m_grossWeightPound2;
        private double? m_grossWeightPound3;
        private double? m_grossWeightPound4;
        private double? m_grossWeightPound5;
        private double? m_grossWeightPound6;
        private double? m_netWeightTroyOunce0;
        private double? m_netWeightTroyOunce1;
        private double? m_netWeightTroyOunce2;
        private double? m_netWeightTroyOunce3;
        private double? m_netWeightTroyOunce4;
        private double? m_netWeightTroyOunce5;
        private double? m_netWeightTroyOunce6;
        private double? m_amountPayableVariableMeasureSingleMonetaryUnit0;
        private double? m_amountPayableVariableMeasureSingleMonetaryUnit1;
        private double? m_amountPayableVariableMeasureSingleMonetaryUnit2;
        private double? m_amountPayableVariableMeasureSingleMonetaryUnit3;
        private double? m_amountPayableVariableMeasureSingleMonetaryUnit4;
        private double? m_amountPayableVariableMeasureSingleMonetaryUnit5;
        /// <summary>
        /// Hold whatever IsoCurrencyAmount was last assigned, or null. No check guards them.
        /// </summary>
        private IsoCurrencyAmount m_amountPayableVariableMeasureISOCurrency0;
        private IsoCurrencyAmount m_amountPayableVariableMeasureISOCurrency1;
        private IsoCurrencyAmount m_amountPayableVariableMeasureISOCurrency2;
        private IsoCurrencyAmount m_amountPayableVariableMeasureISOCurrency3;
        private IsoCurrencyAmount m_amountPayableVariableMeasureISOCurrency4;
        private IsoCurrencyAmount m_amountPayableVariableMeasureISOCurrency5;
        /// <summary>
        /// Holds a number that passed CheckIntLength with 8, or no value.
        /// </summary>
        private int? m_count;
        private string m_mutuallyAgreedItem;
        private string m_companyInternalInformation1;
        private string m_companyInternalInformation2;
        private string m_companyInternalInformation3;
        private string m_companyInternalInformation4;
        private string m_companyInternalInformation5;
        private string m_companyInternalInformation6;
        private string m_companyInternalInformation7;
        private string m_companyInternalInformation8;
        private string m_companyInternalInformation9;
        /// <summary>
        /// Numbered lot fields, held as given without upper-casing and bounded at 19.
        /// </summary>
        private string m_lotNumber0;
        private string m_lotNumber1;
        private string m_lotNumber2;
        private string m_lotNumber3;
        private string m_lotNumber4;
        private string m_lotNumber5;
        private string m_lotNumber6;
        private string m_lotNumber7;
        private string m_lotNumber8;
        private string m_lotNumber9;
        /// <summary>
        /// The only string field set without any validator, and one with no GetItem or SetItem
        /// case.
        /// </summary>
        private string m_variableGTIN;
        private string m_customerPurchaseOrderNumber;
        private string m_additionalProductID;
        private string m_secondSerialNumber;
        private string m_referenceToSourceEntity;
        /// <summary>
        /// Kept apart from m_expirationDate and m_productionDate. Nothing keeps the paired fields
        /// in step.
        /// </summary>
        private DateTime? m_expirationDateTime;
        private DateTime? m_productionDateTime;
        /// <summary>
        /// Approval-number fields, set only through properties that run no checks.
        /// </summary>
        private IsoCountryApprovalNumber m_approvalNumberOfProcessor1ISOCountry;
        private IsoCountryApprovalNumber m_approvalNumberOfProcessor2ISOCountry;
        private IsoCountryApprovalNumber m_approvalNumberOfProcessor3ISOCountry;
        private IsoCountryApprovalNumber m_approvalNumberOfProcessor4ISOCountry;
        private IsoCountryApprovalNumber m_approvalNumberOfProcessor5ISOCountry;
        private IsoCountryApprovalNumber m_approvalNumberOfProcessor6ISOCountry;
        private IsoCountryApprovalNumber m_approvalNumberOfProcessor7ISOCountry;
        private IsoCountryApprovalNumber m_approvalNumberOfSlaughterhouseISOCountry;
        private IsoCountryApprovalNumber m_approvalNumberOfSlaughterhouse2ISOCountry;
        private IsoCountryApprovalNumber m_approvalNumberOfSlaughterhouse3ISOCountry;
        /// <summary>
        /// Holds a quantity that passed CheckIntLength with 8, or no value.
        /// </summary>
        private int? m_quantityEach;
        /// <summary>
        /// Length fields, stored as given.
        /// </summary>
        private double? m_productLength1DimensionInMeters0;
        private double? m_productLength1DimensionInMeters1;
        private double? m_productLength1DimensionInMeters2;
        private double? m_productLength1DimensionInMeters3;
        private double? m_productLength1DimensionInMeters4;
        private double? m_productLength1DimensionInMeters5;
        private double? m_productLength1DimensionInMeters6;
        /// <summary>
        /// GLN fields, each holding text accepted by CheckGLN, or null.
        /// </summary>
        private string m_shipToGLN;
        private string m_billToGLN;
        private string m_purchaseFromGLN;
        private string m_shipForGLN;
        private string m_physicalLocationGLN;
        /// <summary>
        /// Country fields, each holding text that passed its length check, or null.
        /// </summary>
        private string m_countryOfOrigin;
        private string m_countriesOfInitialProcessing;
        private string m_activePotency;
        private string m_countryOfProcessing;
        private string m_countryOfFullProcessChain;
        private string m_countryOfDisassembly;
        private string m_natoStockNumber;
        /// <summary>
        /// Holds text that passed CheckIntLength with 6, or null.
        /// </summary>
        private string m_pricePerUom;
        /// <summary>
        /// Holds text within the bound of 30, or null.
        /// </summary>
        private string m_meatCut;
        /// <summary>
        /// Static and shared by all instances, so it is not part of the serialized state. It is
        /// passed to FensanixErrors when GetItem and SetItem build the unsupported-identifier
        /// error. MethodBase.GetCurrentMethod().DeclaringType resolves to GS1Data because the
        /// initializer runs in the type's static constructor.
        /// </summary>
        private static readonly ILog s_log = LogProviderCommon.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
