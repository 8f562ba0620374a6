/*
 * Declares one method that takes form XML as a string and returns a string.
 */
namespace Fensanix.Foundation.SboGui.Forms
{
    public interface IFormXmlProcessor
    {
        string ProcessFormXml(string formXml);
    }
}
