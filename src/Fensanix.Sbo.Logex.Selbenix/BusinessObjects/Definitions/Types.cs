/*
 * Constant codes used by the Selbenix code: the process status values written to the shipping
 * table, and the extension and extension-parameter codes that the setup program registers and the
 * delivery controller reads back.
 */
using System;

using Fensanix.Sbo.Logex;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables;
using Fensanix.Sbo.Logex.Selbenix.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Selbenix.BusinessObjects.Definitions
{
	#region Custom status codes
    /// <summary>
    /// Values of the shipping table's U_EVBERA_PROCESS column.
    /// </summary>
    public static class SelbenixV33ShippingProcessStatusCode
    {
        public const String NotProcessed = "N";
        public const String Processed = "Y";
        public const String Failed = "F";
    }
	#endregion Custom status codes
	
    #region TordeniaExtensionCodes
    /// <summary>
    /// Must equal the controller's IDs.ExtCode. The parameter code is formed as this code, a dot
    /// and the parameter code, for example G-CDCTRL.CD-PSDLV.
    /// </summary>
    public static class TordeniaExtensionCodesSelbenix
    {
        public const String CREATE_DELIVERY_CONTROLLER = "G-CDCTRL";
    }
    #endregion TordeniaExtensionCodes

    #region TordeniaExtensionParameterCodes
    public static class TordeniaExtensionParameterCodesSelbenix
    {
        public const String CREATE_SAP_DELIVERY_FROM_TORDENIA_DELIVERY_VIEW_NAME = "CD-PSDLV";
    }
    #endregion TordeniaExtensionParameterCodes
}
