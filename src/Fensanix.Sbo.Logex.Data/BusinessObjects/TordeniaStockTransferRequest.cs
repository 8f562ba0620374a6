using System;
using Fensanix.Sbo.Logex.Data.Providers;
using SAPbobsCOM;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// Stock transfer request
    /// </summary>
    [SboBusinessObject(typeof(TordeniaStockTransferRequestProvider),false)]
    public class TordeniaStockTransferRequest : SboStockTransferRequest<TordeniaStockTransferRequestLine>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TordeniaStockTransferRequest"/> class.
        /// </summary>
        /// <param name="doc">The stock transfer document.</param>
        /// <param name="isNewDocument">Whether the document is new.</param>
        [CLSCompliant(false)]
        protected internal TordeniaStockTransferRequest(IStockTransfer doc, bool isNewDocument)
            : base (doc, isNewDocument)
        {
        }

        /// <summary>
        /// Gets or sets the name of the driver.
        /// </summary>
        /// <value>
        /// The name of the driver.
        /// </value>
        [SboColumnDefinitionAttribute("U_TORDENIA_DRNA", "The name of the driver", Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldType.Alpha, 100, Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldSubType.None)]
        public string DriverName
        {
            // The getter goes through SboHelper.GetValueCanBeNull, so an unset field is read back
            // as its null form rather than the raw stored value.
            get { return SboHelper.GetValueCanBeNull((string)this["U_TORDENIA_DRNA"]); }
            // Writes pass the value straight to the user field; values must fit within the 100
            // character limit of the column.
            set { this["U_TORDENIA_DRNA"] = value; }
        }

        /// <summary>
        /// Gets or sets the license plate.
        /// </summary>
        /// <value>
        /// The license plate.
        /// </value>
        [SboColumnDefinitionAttribute("U_TORDENIA_LIPL", "The license plate", Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldType.Alpha, 100, Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldSubType.None, CanBeNull = true)]
        public string LicensePlate
        {
            // The column allows null, so a transfer without a license plate reads through the same
            // null handling as the driver name.
            get { return SboHelper.GetValueCanBeNull((string)this["U_TORDENIA_LIPL"]); }
            set { this["U_TORDENIA_LIPL"] = value; }
        }

        /// <summary>
        /// Gets or sets the trailer number.
        /// </summary>
        /// <value>
        /// The trailer number.
        /// </value>
        [SboColumnDefinitionAttribute("U_TORDENIA_TRNR", "The trailer number", Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldType.Alpha, 100, Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldSubType.None, CanBeNull = true)]
        public string TrailerNumber
        {
            // The column allows null, so a missing trailer number reads back as its null form.
            get { return SboHelper.GetValueCanBeNull((string)this["U_TORDENIA_TRNR"]); }
            set { this["U_TORDENIA_TRNR"] = value; }
        }

        /// <summary>
        /// Gets or sets the return date.
        /// </summary>
        /// <value>
        /// The return date.
        /// </value>
        [SboColumnDefinitionAttribute("U_TORDENIA_REDA", "Return date", Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldType.Date, CanBeNull = true)]
        public DateTime? ReturnDate
        {
            // Returns null unless the stored value is a DateTime, so an empty or other-typed field
            // yields no date instead of throwing.
            get { return this["U_TORDENIA_REDA"] is DateTime ? Convert.ToDateTime(this["U_TORDENIA_REDA"]) : new DateTime?(); }
            // Assigning null stores an empty return date, which the getter then reads back as
            // null.
            set { this["U_TORDENIA_REDA"] = value; }
        }
    }
}
