/*
 * Stores one local file as a new attachment entry through the company's attachment business
 * object, and returns the new entry key as an integer or null when the add is refused. The
 * provider only works on an SboConnection, which the constructor stores and ValidateConnectionType
 * checks. Each call creates its own COM object and releases it before returning, so calls share no
 * state apart from the connection.
 */
#region UsedNamespaces

using System.Reflection;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Diagnostics;

#endregion UsedNamespaces

namespace Fensanix.Foundation.Data.Sbo.Providers
{
    /// <summary>
    /// Provider class for downloading and uploading attachments.
    /// </summary>
    public class SboAttachmentProvider : SboProvider
    {
        #region logging
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #endregion

        #region constructors
        /// <summary>
        /// Constructor.
        /// </summary>
        public SboAttachmentProvider(SboConnection conn)
        {
            this.Connection = conn;
        }
        #endregion

        #region methods
        /// <summary>
        /// Adds the file as a new attachment entry; returns its entry, or null when the company refuses it.
        /// </summary>
        public int? AddAttachment(string filePath)
        {
            SAPbobsCOM.Attachments2 attachment = (SAPbobsCOM.Attachments2)this.SboConnection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oAttachments2);
            try
            {
                // The path is split into the three parts the attachment line expects. For example,
                // C:\docs\report.pdf gives the source path C:\docs, the file name report and the
                // extension pdf. TrimStart removes the dot that GetExtension returns, and a file
                // without an extension gives an empty extension.
                attachment.Lines.SourcePath = System.IO.Path.GetDirectoryName(filePath);
                attachment.Lines.FileName = System.IO.Path.GetFileNameWithoutExtension(filePath);
                attachment.Lines.FileExtension = System.IO.Path.GetExtension(filePath).TrimStart('.');
                // A non-zero result means the add failed. The company's last error text is logged
                // before null is returned.
                if (attachment.Add() != 0)
                {
                    s_log.Error("Adding attachment " + filePath + " failed: " + this.SboConnection.Company.GetLastErrorDescription());
                    return null;
                }
                // The new key comes back as a string and is parsed with the invariant culture, so
                // the parse does not depend on the thread's culture settings.
                return int.Parse(this.SboConnection.Company.GetNewObjectKey(), System.Globalization.CultureInfo.InvariantCulture);
            }
            finally
            {
                // Runs on success, on refusal and on an exception alike, so the COM object is
                // released on every path out of the method.
                Marshal.ReleaseComObject(attachment);
            }
        }

        /// <summary>
        /// Checks the type of the connection object.
        /// </summary>
        protected override void ValidateConnectionType()
        {
            base.ValidateConnectionType();

            Validate.IsOfType(this.Connection, "Connection", typeof(SboConnection));
        }
        #endregion
    }
}
