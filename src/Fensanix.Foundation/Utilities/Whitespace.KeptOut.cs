using System;

namespace Fensanix.Foundation.Utilities
{
  /// <summary>
  /// Enum for unifying whitespace removal specifics.
  /// </summary>
  [Flags]
  public enum Whitespace
  {
    /// <summary>
    /// No whitespace to delete
    /// </summary>
    None = 0,
    /// <summary>
    /// Remove whitespace ' '
    /// </summary>
    Space = 1,
    /// <summary>
    /// Remove tab '\t'
    /// </summary>
    Tab = 2,
    /// <summary>
    /// Remove carriage return '\r'
    /// </summary>
    CarriageReturn = 4,
    /// <summary>
    /// Remove newline '\n'
    /// </summary>
    NewLine = 8,
    /// <summary>
    /// Remove hardspace (Alt + 0160)
    /// </summary>
    HardSpace = 16,
    /// <summary>
    /// Removes all supported whitespace
    /// </summary>
    All = 255,
  }
}
