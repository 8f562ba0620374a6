/*
 * Request message with no fields, asking for all licenses.
 */
using System.Xml.Serialization;


namespace Fensanix.Foundation.Licensing.Messages
{
    public class GetAllLicenses
    {
        public GetAllLicenses() { }
    }
}
