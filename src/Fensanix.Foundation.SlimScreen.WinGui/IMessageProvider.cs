using System;

namespace Fensanix.Foundation.SlimScreen.WinGui {
  /// <summary>
  /// An extension of the MessageProvider: gives the text of a screen message key, or null when it
  /// does not know the key.
  /// </summary>
  public interface IMessageProvider {
    String GetMessage(String key);
  }
}
