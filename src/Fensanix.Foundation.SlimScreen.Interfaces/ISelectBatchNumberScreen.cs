/*
 * Defines a screen for picking a batch from a DataSet, replying with the batch details, Back or a
 * button key.
 */
using System;
using System.Data;
using Fensanix.Foundation.Data.Sbo.Generators.BarcodeController;

namespace Fensanix.Foundation.SlimScreen.Interfaces
{
    [Screen]
    public interface ISelectBatchNumberScreen : IBaseScreen
    {
        [ScreenInitialization]
        string TitleKey { set; }

        [ScreenInitialization]
        DataSet BatchNumberDS { set; }

        [ScreenInitialization]
        string InitialErrorKey { set; }

        [ScreenInitialization]
        string ButtonKey { set; }

        [ScreenReplyInterface]
        ISelectBatchNumberScreenReply ReplyChannel { set; }

        [ScreenInitialization]
        IBarcodeController BarcodeController { set; }
    }

    public interface ISelectBatchNumberScreenReply
    {
        /// <summary>
        /// Besides the named batch fields, including a nullable best-before date and key, the reply
        /// passes the DataRow itself so handlers can read other columns.
        /// </summary>
        void BatchNumberSelected(string batchNumber, string batchNumber2, DateTime? bestBeforeDate, double quantity, 
            string qualityStatusCode, int? itemTransactionalInfoKey, DataRow row);

        void BackRequested();

        void ButtonClicked(string buttonKey);
    }
}
