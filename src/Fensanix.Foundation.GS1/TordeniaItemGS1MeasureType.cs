namespace Fensanix.Foundation.GS1
{
  /// <summary>
  /// GetQuantityForMeasureType matches these values exactly. Any other value yields the default.
  /// </summary>
  public enum TordeniaItemGS1MeasureType
  {
    None = 0,
    Count = 1,
    NetWeightKilo = 2,
    NetWeightPound = 4,
    Volume = 8,
    // Passed by the packaging screen; GetQuantityForMeasureType yields the default for it.
    Net_Weight_Measuring = 16,
    // The names other parts of the product use for the same values.
    KiloNetWeight = NetWeightKilo,
    PoundNetWeight = NetWeightPound,
    Weight = NetWeightKilo,
  }
}
