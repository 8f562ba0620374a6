using System.Data;
using Fensanix.Foundation.SlimScreen;

namespace Fensanix.Foundation.SlimScreen.Interfaces
{
    /// <summary>
    ///             Select a printer currently connected to user's station
    ///             ============================================================================
    ///             Initialization data:
    ///             - titlle key (string)
    ///             - printer data set (DataSet)
    ///             - printer code (string)
    ///
    ///             Reply channel:
    ///             -printer selected (string, string)
    ///             -back is requested
    ///</summary>
    [Screen]
    public interface ISelectPrinterScreen : IBaseScreen
    {
        /// <summary>
        /// Printer data set
        /// </summary>
        [ScreenInitialization]
        DataSet PrinterDS
        {
            // Printers the user may choose from.
            set;
        }

        /// <summary>
        /// Current printer code
        /// </summary>
        [ScreenInitialization]
        string CurrentPrinterCode
        {
            // Code of the printer already in use, handed in with the list.
            set;
        }

        /// <summary>
        /// Title key
        /// </summary>
        [ScreenInitialization]
        string TitleKey
        {
            // Key of the title text.
            set;
        }

        /// <summary>
        /// reply channel
        /// </summary>
        [ScreenReplyInterface]
        ISelectPrinterScreenReply ReplyChannel
        {
            // User actions come back through this channel.
            set;
        }

    }

    /// <summary>
    /// Reply channel for the printer screen; it offers Canceled rather than BackRequested.
    /// </summary>
    public interface ISelectPrinterScreenReply
    {
        /// <summary>
        /// Printer is selected
        /// </summary>
        /// <param name="printerCode">Printer code</param>
        /// <param name="printerName">Printer name</param>
        void PrinterSelected(string printerCode, string printerName);

        /// <summary>
        /// User wants to give up
        /// </summary>
        void Canceled();

    }

}
