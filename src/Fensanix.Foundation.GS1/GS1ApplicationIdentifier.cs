namespace Fensanix.Foundation.GS1
{
  /// <summary>
  /// Server-side wrapper for the representation of a GS1 application identifiers, supporting GS1
  /// data syntax
  /// </summary>
  public enum GS1ApplicationIdentifier
  {
    /// <summary>
    /// Serial Shipping Container Code (SSCC)
    /// </summary>
    Sscc = 0,
    /// <summary>
    /// GLOBAL TRADE ITEM NUMBER (Item category)
    /// </summary>
    GTINLU = 1,

    /// <summary>
    /// Global Trade Item Number (GTIN)
    /// </summary>
    GTIN = 2,

    /// <summary>
    /// LOT NUMBER
    /// </summary>
    LotNumber = 10,

    /// <summary>
    /// Production date (YYMMDD)
    /// </summary>
    ProductionDate = 11,

    /// <summary>
    /// Due date (YYMMDD)
    /// </summary>
    DueDate = 12,

    /// <summary>
    /// Packing Date (YYMMDD)
    /// </summary>
    PackDate = 13,

    /// <summary>
    /// Best before date (YYMMDD) or Water (Hydrogen Dioxide content)
    /// </summary>
    BestBeforeDate = 15,

    /// <summary>
    /// Use by date (YYMMDD) or Acids (Total titrable acids content)
    /// </summary>
    ExpirationDate = 17,

    /// <summary>
    /// VARIANT (production variant)
    /// </summary>
    ProductVariant = 20,

    /// <summary>
    /// Serial number or Free Trade Zone
    /// </summary>
    SerialNumber = 21,

    /// <summary>
    /// HIBCC - Quantity Date Batch and Link
    /// </summary>
    HIBCCNumber = 22,
    /// <summary>
    /// LOT NUMBER
    /// </summary>
    LotNumber0 = 230,
    /// <summary>
    /// LOT NUMBER
    /// </summary>
    LotNumber1 = 231,
    /// <summary>
    /// LOT NUMBER
    /// </summary>
    LotNumber2 = 232,
    /// <summary>
    /// LOT NUMBER
    /// </summary>
    LotNumber3 = 233,
    /// <summary>
    /// LOT NUMBER
    /// </summary>
    LotNumber4 = 234,
    /// <summary>
    /// LOT NUMBER
    /// </summary>
    LotNumber5 = 235,
    /// <summary>
    /// LOT NUMBER
    /// </summary>
    LotNumber6 = 236,
    /// <summary>
    /// LOT NUMBER
    /// </summary>
    LotNumber7 = 237,
    /// <summary>
    /// LOT NUMBER
    /// </summary>
    LotNumber8 = 238,
    /// <summary>
    /// LOT NUMBER
    /// </summary>
    LotNumber9 = 239,
    /// <summary>
    /// Additional product ID assigned by the manufacturer
    /// </summary>
    AdditionalProductID = 240,
    /// <summary>
    /// Second Serial Number
    /// </summary>
    SecondSerialNumber = 250,
    /// <summary>
    /// Reference to source entity
    /// </summary>
    ReferenceToSourceEntity = 251,
    /// <summary>
    /// Count of items (variable count)
    /// </summary>
    QuantityEach = 30,
    /// <summary>
    /// Net weight, kilograms (variable measure trade item)
    /// </summary>
    NetWeightKilo0 = 3100,
    /// <summary>
    /// Net weight, kilograms (variable measure trade item)
    /// </summary>
    NetWeightKilo1 = 3101,
    /// <summary>
    /// Net weight, kilograms (variable measure trade item)
    /// </summary>
    NetWeightKilo2 = 3102,
    /// <summary>
    /// Net weight, kilograms (variable measure trade item)
    /// </summary>
    NetWeightKilo3 = 3103,
    /// <summary>
    /// Net weight, kilograms (variable measure trade item)
    /// </summary>
    NetWeightKilo4 = 3104,
    /// <summary>
    /// Net weight, kilograms (variable measure trade item)
    /// </summary>
    NetWeightKilo5 = 3105,
    /// <summary>
    /// Net weight, kilograms (variable measure trade item)
    /// </summary>
    NetWeightKilo6 = 3106,
    /// <summary>
    /// Product length or first dimension, meters (variable measure trade item)
    /// </summary>
    ProductLength1DimensionInMeters0 = 3110,
    /// <summary>
    /// Product length or first dimension, meters (variable measure trade item)
    /// </summary>
    ProductLength1DimensionInMeters1 = 3111,
    /// <summary>
    /// Product length or first dimension, meters (variable measure trade item)
    /// </summary>
    ProductLength1DimensionInMeters2 = 3112,
    /// <summary>
    /// Product length or first dimension, meters (variable measure trade item)
    /// </summary>
    ProductLength1DimensionInMeters3 = 3113,
    /// <summary>
    /// Product length or first dimension, meters (variable measure trade item)
    /// </summary>
    ProductLength1DimensionInMeters4 = 3114,
    /// <summary>
    /// Product length or first dimension, meters (variable measure trade item)
    /// </summary>
    ProductLength1DimensionInMeters5 = 3115,
    /// <summary>
    /// Product length or first dimension, meters (variable measure trade item)
    /// </summary>
    ProductLength1DimensionInMeters6 = 3116,
    /// <summary>
    /// Net weight, pounds (variable measure trade item)
    /// </summary>
    NetWeightPound0 = 3200,
    /// <summary>
    /// Net weight, pounds (variable measure trade item)
    /// </summary>
    NetWeightPound1 = 3201,
    /// <summary>
    /// Net weight, pounds (variable measure trade item)
    /// </summary>
    NetWeightPound2 = 3202,
    /// <summary>
    /// Net weight, pounds (variable measure trade item)
    /// </summary>
    NetWeightPound3 = 3203,
    /// <summary>
    /// Net weight, pounds (variable measure trade item)
    /// </summary>
    NetWeightPound4 = 3204,
    /// <summary>
    /// Net weight, pounds (variable measure trade item)
    /// </summary>
    NetWeightPound5 = 3205,
    /// <summary>
    /// Net weight, pounds (variable measure trade item)
    /// </summary>
    NetWeightPound6 = 3206,
    /// <summary>
    /// GROSS WEIGHT(kg)
    /// </summary>
    GrossWeightKilo0 = 3300,
    /// <summary>
    /// GROSS WEIGHT(kg)
    /// </summary>
    GrossWeightKilo1 = 3301,
    /// <summary>
    /// GROSS WEIGHT(kg)
    /// </summary>
    GrossWeightKilo2 = 3302,
    /// <summary>
    /// GROSS WEIGHT(kg)
    /// </summary>
    GrossWeightKilo3 = 3303,
    /// <summary>
    /// GROSS WEIGHT(kg)
    /// </summary>
    GrossWeightKilo4 = 3304,
    /// <summary>
    /// GROSS WEIGHT(kg)
    /// </summary>
    GrossWeightKilo5 = 3305,
    /// <summary>
    /// GROSS WEIGHT(kg)
    /// </summary>
    GrossWeightKilo6 = 3306,
    /// <summary>
    /// GROSS WEIGHT(lb)
    /// </summary>
    GrossWeightPound0 = 3400,
    /// <summary>
    /// GROSS WEIGHT(lb)
    /// </summary>
    GrossWeightPound1 = 3401,
    /// <summary>
    /// GROSS WEIGHT(lb)
    /// </summary>
    GrossWeightPound2 = 3402,
    /// <summary>
    /// GROSS WEIGHT(lb)
    /// </summary>
    GrossWeightPound3 = 3403,
    /// <summary>
    /// GROSS WEIGHT(lb)
    /// </summary>
    GrossWeightPound4 = 3404,
    /// <summary>
    /// GROSS WEIGHT(lb)
    /// </summary>
    GrossWeightPound5 = 3405,
    /// <summary>
    /// GROSS WEIGHT(lb)
    /// </summary>
    GrossWeightPound6 = 3406,
    /// <summary>
    /// Net weight, troy ounces (variable measure trade item)
    /// </summary>
    NetWeightTroyOunce0 = 3560,
    /// <summary>
    /// Net weight, troy ounces (variable measure trade item)
    /// </summary>
    NetWeightTroyOunce1 = 3561,
    /// <summary>
    /// Net weight, troy ounces (variable measure trade item)
    /// </summary>
    NetWeightTroyOunce2 = 3562,
    /// <summary>
    /// Net weight, troy ounces (variable measure trade item)
    /// </summary>
    NetWeightTroyOunce3 = 3563,
    /// <summary>
    /// Net weight, troy ounces (variable measure trade item)
    /// </summary>
    NetWeightTroyOunce4 = 3564,
    /// <summary>
    /// Net weight, troy ounces (variable measure trade item)
    /// </summary>
    NetWeightTroyOunce5 = 3565,
    /// <summary>
    /// Net weight, troy ounces (variable measure trade item)
    /// </summary>
    NetWeightTroyOunce6 = 3566,

    /// <summary>
    /// Amount payable, single monetary unit
    /// </summary>
    AmountPayableVariableMeasureSingleMonetaryUnit0 = 3920,
    /// <summary>
    /// Amount payable, single monetary unit
    /// </summary>
    AmountPayableVariableMeasureSingleMonetaryUnit1 = 3921,
    /// <summary>
    /// Amount payable, single monetary unit
    /// </summary>
    AmountPayableVariableMeasureSingleMonetaryUnit2 = 3922,
    /// <summary>
    /// Amount payable, single monetary unit
    /// </summary>
    AmountPayableVariableMeasureSingleMonetaryUnit3 = 3923,
    /// <summary>
    /// Amount payable, single monetary unit
    /// </summary>
    AmountPayableVariableMeasureSingleMonetaryUnit4 = 3924,
    /// <summary>
    /// Amount payable, single monetary unit
    /// </summary>
    AmountPayableVariableMeasureSingleMonetaryUnit5 = 3925,
    /// <summary>
    /// Amount payable, ISO currency
    /// </summary>
    AmountPayableVariableMeasureISOCurrency0 = 3930,
    /// <summary>
    /// Amount payable, ISO currency
    /// </summary>
    AmountPayableVariableMeasureISOCurrency1 = 3931,
    /// <summary>
    /// Amount payable, ISO currency
    /// </summary>
    AmountPayableVariableMeasureISOCurrency2 = 3932,
    /// <summary>
    /// Amount payable, ISO currency
    /// </summary>
    AmountPayableVariableMeasureISOCurrency3 = 3933,
    /// <summary>
    /// Amount payable, ISO currency
    /// </summary>
    AmountPayableVariableMeasureISOCurrency4 = 3934,
    /// <summary>
    /// Amount payable, ISO currency
    /// </summary>
    AmountPayableVariableMeasureISOCurrency5 = 3935,

    /// <summary>
    /// Count of items
    /// </summary>
    Count = 37,

    /// <summary>
    /// Customer's purchase order number
    /// </summary>
    CustomerPurchaseOrderNumber = 400,
    /// <summary>
    /// GLOBAL LOCATION NUMBER OF THE SHIP TO - DELIVER TO - POINT
    /// </summary>
    ShipToGLN = 410,
    /// <summary>
    /// Global Location Number of the Invoice Payer
    /// </summary>
    BillToGLN = 411,
    /// <summary>
    /// GLOBAL LOCATION NUMBER OF THE PARTY FROM WHOM THE PRODUCT WAS PURCHASED
    /// </summary>
    PurchaseFromGLN = 412,
    /// <summary>
    /// GLOBAL LOCATION NUMBER OF THE ULTIMATE CONSIGNEE FOR WHOM THE SHIPMENT IS INTENDED
    /// </summary>
    ShipForGLN = 413,
    /// <summary>
    /// Physical location-GLN
    /// </summary>
    PhysicalLocationGLN = 414,
    /// <summary>
    /// Country of origin
    /// </summary>
    CountryOfOrigin = 422,
    /// <summary>
    /// Country of initial processing
    /// </summary>
    CountriesOfInitialProcessing = 423,
    /// <summary>
    /// Country of processing
    /// </summary>
    CountryOfProcessing = 424,
    /// <summary>
    /// Country of disassembly
    /// </summary>
    CountryOfDisassembly = 425,
    /// <summary>
    /// Country covering full process chain
    /// </summary>
    CountryOfFullProcessChain = 426,

    /// <summary>
    /// NATO stock number (NSN) (76 or Germany)
    /// </summary>
    NatoStockNumber = 7001,
    /// <summary>
    /// Butchers meat cut (Denmark)
    /// </summary>
    MeatCut = 7002,
    /// <summary>
    /// Expiration date and time (76)
    /// </summary>
    ExpirationDateTime = 7003,
    /// <summary>
    /// Active potency (76)
    /// </summary>
    ActivePotency = 7004,
    /// <summary>
    /// Approval number of slaughterhouse â€“ ISO Country Code Appx (Denmark, Sweden or Norway)
    /// </summary>
    ApprovalNumberOfSlaughterhouseISOCountry = 7030,
    /// <summary>
    /// Approval number of processor 1 â€“ ISO Country Code Appx (Denmark, Sweden or Norway)
    /// Mancode of the first person who caused major changes in the
    /// meat or Manufacturer of the item excluding the additional
    /// ingredients of an item containing several ingredients
    /// </summary>
    ApprovalNumberOfProcessor1ISOCountry = 7031,
    /// <summary>
    /// Approval number of processor 2 â€“ ISO Country Code Appx (Denmark, Sweden or Norway)
    /// </summary>
    ApprovalNumberOfProcessor2ISOCountry = 7032,
    /// <summary>
    /// Approval number of processor 3 â€“ ISO Country Code Appx (Denmark, Sweden or Norway)
    /// </summary>
    ApprovalNumberOfProcessor3ISOCountry = 7033,
    /// <summary>
    /// Approval number of processor 4 â€“ ISO Country Code Appx (Denmark, Sweden or Norway)
    /// </summary>
    ApprovalNumberOfProcessor4ISOCountry = 7034,
    /// <summary>
    /// Approval number of processor 5 â€“ ISO Country Code Appx (Denmark, Sweden or Norway)
    /// </summary>
    ApprovalNumberOfProcessor5ISOCountry = 7035,
    /// <summary>
    /// Approval number of processor 6 â€“ ISO Country Code Appx (Denmark, Sweden or Norway)
    /// </summary>
    ApprovalNumberOfProcessor6ISOCountry = 7036,
    /// <summary>
    /// Approval number of processor 7 â€“ ISO Country Code Appx (Denmark, Sweden or Norway)
    /// </summary>
    ApprovalNumberOfProcessor7ISOCountry = 7037,
    /// <summary>
    /// Approval number of slaughterhouse 2 â€“ ISO Country Code Appx (Denmark)
    /// </summary>
    ApprovalNumberOfSlaughterhouse2ISOCountry = 7038,
    /// <summary>
    /// Approval number of slaughterhouse 3 â€“ ISO Country Code Appx (Denmark)
    /// </summary>
    ApprovalNumberOfSlaughterhouse3ISOCountry = 7039,

    /// <summary>
    /// Price per unit of measure (Denmark)
    /// </summary>
    PricePerUom = 8005,
    /// <summary>
    /// Production date and time (76)
    /// </summary>
    ProductionDateTime = 8008,

    /// <summary>
    /// Mutually agreed between trading partners for the definition and processing of additional
    /// data elements
    /// </summary>
    MutuallyAgreedItem = 90,

    /// <summary>
    /// COMPANY INTERNAL INFORMATION - INFORMATION MUTUALLY AGREED BETWEEN TRADING
    /// PARTNERS
    /// </summary>
    CompanyInternalInformation1 = 91,
    /// <summary>
    /// COMPANY INTERNAL INFORMATION - INFORMATION MUTUALLY AGREED BETWEEN TRADING
    /// PARTNERS
    /// </summary>
    CompanyInternalInformation2 = 92,
    /// <summary>
    /// COMPANY INTERNAL INFORMATION - INFORMATION MUTUALLY AGREED BETWEEN TRADING
    /// PARTNERS
    /// </summary>
    CompanyInternalInformation3 = 93,
    /// <summary>
    /// COMPANY INTERNAL INFORMATION - INFORMATION MUTUALLY AGREED BETWEEN TRADING
    /// PARTNERS
    /// </summary>
    CompanyInternalInformation4 = 94,
    /// <summary>
    /// COMPANY INTERNAL INFORMATION - INFORMATION MUTUALLY AGREED BETWEEN TRADING
    /// PARTNERS
    /// </summary>
    CompanyInternalInformation5 = 95,
    /// <summary>
    /// COMPANY INTERNAL INFORMATION - INFORMATION MUTUALLY AGREED BETWEEN TRADING
    /// PARTNERS
    /// </summary>
    CompanyInternalInformation6 = 96,
    /// <summary>
    /// COMPANY INTERNAL INFORMATION - INFORMATION MUTUALLY AGREED BETWEEN TRADING
    /// PARTNERS
    /// </summary>
    CompanyInternalInformation7 = 97,
    /// <summary>
    /// COMPANY INTERNAL INFORMATION - INFORMATION MUTUALLY AGREED BETWEEN TRADING
    /// PARTNERS
    /// </summary>
    CompanyInternalInformation8 = 98,
    /// <summary>
    /// COMPANY INTERNAL INFORMATION - INFORMATION MUTUALLY AGREED BETWEEN TRADING
    /// PARTNERS
    /// </summary>
    CompanyInternalInformation9 = 99
  }

}
