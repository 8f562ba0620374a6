namespace Fensanix.Sbo.Logex.SelvoRix.Providers
{
  /// <summary>
  /// Interface type codes this extension writes to the interface monitor. No part of the tree gives
  /// the conversion's number, so it keeps the enum's first value; the monitor's retry switch has no
  /// case for it, as it has none for any other code of this extension.
  /// </summary>
  public enum InterfaceTypeDefinition
  {
    PelsaliaTntConversion
  }
}
