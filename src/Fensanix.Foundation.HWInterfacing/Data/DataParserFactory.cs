/*
 * Maps a parser type name to a new parser; only "XmlDataParser" is recognised, and any other name,
 * including null, yields null.
 */
namespace Fensanix.Foundation.HWInterfacing.Data
{
	public class DataParserFactory
	{
        public static IDataParser Create(string type)
        {
            switch (type)
            {
                case "XmlDataParser":
                    return new XmlDataParser();
                default:
                    return null;
            }
        }
    }
}
