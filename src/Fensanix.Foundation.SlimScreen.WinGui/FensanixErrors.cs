using Fensanix.Foundation.Diagnostics;

namespace Fensanix.Foundation.SlimScreen.WinGui {
  public static class FensanixErrors {
    /// <summary>
    /// The screen tried to send a reply to the back end while a previous reply had not yet been processed.
    /// </summary>
    public static FensanixError PrepareToSendReplyCalledTwice(ILog log) {
      // Error number 31999 identifies this condition; the same text as the summary is passed as
      // the message.
      return Fensanix.Foundation.FensanixErrors.CreateError(log, 31999, "The screen tried to send a reply to the back end while a previous reply had not yet been processed.");
    }
  }
}
