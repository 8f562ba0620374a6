/*
 * Expands an address template in which '$' followed by a code is replaced by one address part, and
 * all other text is copied through unchanged. The loop alternates between copying the literal run
 * before each '$' and consuming the code after it, with lastPos marking where the next literal run
 * starts. Example: format "$1$N$3 $2[U]" with street "S", postal code "P" and city "c" yields
 * "S\r\nP C".
 */
using System.Text;

namespace Fensanix.Foundation.Data.Sbo.Utilities
{
    public class SboAddressHelper
    {
        public static string FormatAddress(string format, string street, string postalCode, string city, string countryCode, string country)
        {

            StringBuilder sb = new StringBuilder();
            int lastPos = 0;
            // pos is the index of the next '$' at or after lastPos; -1 ends the loop.
            int pos = format.IndexOf('$', lastPos);
            while (pos >= 0)
            {
                if (lastPos < pos)
                    sb.Append(format, lastPos, pos - lastPos);
                pos = pos + 1;
                // A '$' as the last character has no code: lastPos becomes format.Length and the
                // '$' produces no output.
                if (pos < format.Length)
                {
                    switch (format[pos])
                    {
                        case '1':
                            sb.Append(street);
                            pos++;
                            break;
                        case '2':
                            // A case-insensitive match of the four characters "2[U]" gives the
                            // upper-cased city and skips the whole suffix; a bare "$2" inserts the
                            // city as given.
                            if (string.Compare(format, pos, "2[U]", 0, 4, true) == 0)
                            {
                                sb.Append(city.ToUpper()); // Convert to upper
                                pos = pos + 4;
                            }
                            else
                            {
                                sb.Append(city);
                                pos++;
                            }
                            break;
                        case '3':
                            sb.Append(postalCode);
                            pos++;
                            break;
                        case '4':
                            // Codes 4, 5 and 7 are consumed but insert nothing.
                            sb.Append("");
                            pos++;
                            break;
                        case '5':
                            sb.Append("");
                            pos++;
                            break;
                        case '6':
                            // "$6[UD]" inserts the upper-cased country name, while a bare "$6"
                            // inserts the country code instead.
                            if (string.Compare(format, pos, "6[UD]", 0, 5, true) == 0)
                            {
                                sb.Append(country.ToUpper()); // Convert to upper
                                pos = pos + 5;
                            }
                            else
                            {
                                sb.Append(countryCode);
                                pos++;
                            }
                            break;
                        case '7':
                            sb.Append("");
                            pos++;
                            break;
                        case 'N':
                            sb.Append("\r\n");
                            pos++;
                            break;
                        // An unknown code leaves pos on that character, so the '$' is dropped and
                        // the character is copied as literal text with the next run.
                        default:
                            break;
                    }
                }
                lastPos = pos;
                pos = format.IndexOf('$', lastPos);
            }
            if (lastPos < format.Length)
                sb.Append(format, lastPos, format.Length - lastPos);
            return sb.ToString();
        }
    }
}
