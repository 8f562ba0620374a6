using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Fensanix.Foundation.Utilities
{
    /// <summary>
    /// String helpers shared by the whole product: blank checks, CSV splitting, file names.
    /// </summary>
    public static class StringHelper
    {
        /// <summary>
        /// Characters a file name may not hold on any of the supported platforms.
        /// </summary>
        private static readonly char[] s_invalidFileNameChars = BuildInvalidFileNameChars();

        /// <summary>
        /// True when value is null, empty, or holds only whitespace of the kinds given.
        /// </summary>
        public static bool IsNullOrEmptyOrWhitespace(Whitespace whitespace, string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return true;
            }
            foreach (char c in value)
            {
                if (!IsWhitespace(whitespace, c))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// True when value is null, empty, or holds only whitespace of any supported kind.
        /// </summary>
        public static bool IsNullOrEmptyOrWhitespace(string value)
        {
            return IsNullOrEmptyOrWhitespace(Whitespace.All, value);
        }

        /// <summary>
        /// The first value that is not null, empty or whitespace of the kinds given; null if there is none.
        /// </summary>
        public static string Coalesce(Whitespace whitespace, params string[] values)
        {
            foreach (string value in values)
            {
                if (!IsNullOrEmptyOrWhitespace(whitespace, value))
                {
                    return value;
                }
            }
            return null;
        }

        /// <summary>
        /// True when both strings are equal (ordinal), or both are null or empty.
        /// </summary>
        public static bool EqualsOrBothNullOrEmpty(string a, string b)
        {
            if (string.IsNullOrEmpty(a) && string.IsNullOrEmpty(b))
            {
                return true;
            }
            return string.Equals(a, b, StringComparison.Ordinal);
        }

        /// <summary>
        /// The value cut to at most maxLength characters; null stays null.
        /// </summary>
        public static string Truncate(string value, int maxLength)
        {
            if (value == null || value.Length <= maxLength)
            {
                return value;
            }
            return value.Substring(0, maxLength);
        }

        /// <summary>
        /// The name with each character that may not stand in a file name replaced by '_'.
        /// </summary>
        public static string MakeValidFileName(string name)
        {
            Validate.IsNotNullOrEmpty(name, "name");

            StringBuilder result = new StringBuilder(name);
            for (int i = 0; i < result.Length; i++)
            {
                if (Array.IndexOf(s_invalidFileNameChars, result[i]) >= 0)
                {
                    result[i] = '_';
                }
            }
            return result.ToString();
        }

        /// <summary>
        /// The full path of the directory, ending with a directory separator, so that two spellings
        /// of one directory give the same string and a file name can be appended directly.
        /// </summary>
        public static string NormalizeDirectoryName(string directory)
        {
            Validate.IsNotNullOrEmpty(directory, "directory");

            string result = Path.GetFullPath(directory);
            if (result[result.Length - 1] != Path.DirectorySeparatorChar && result[result.Length - 1] != Path.AltDirectorySeparatorChar)
            {
                result += Path.DirectorySeparatorChar;
            }
            return result;
        }

        /// <summary>
        /// Splits one CSV line on the separator. A field may be enclosed in double quotes, and then
        /// holds separators as text and "" for one quote.
        /// </summary>
        public static string[] SplitCsvLine(string line, char separator)
        {
            return SplitCsvLine(line, new[] { separator });
        }

        /// <summary>
        /// Splits one CSV line whose fields are separated by commas or by semicolons (see
        /// <see cref="SplitCsvLine(string,char)"/> for quoting).
        /// </summary>
        public static string[] SplitCSV(string line)
        {
            return SplitCsvLine(line, new[] { ',', ';' });
        }

        private static string[] SplitCsvLine(string line, char[] separators)
        {
            Validate.IsNotNull(line, "line");

            List<string> fields = new List<string>();
            StringBuilder field = new StringBuilder();
            bool inQuotes = false;
            for (int i = 0; i < line.Length; i++)
            {
                char c = line[i];
                if (inQuotes)
                {
                    if (c != '"')
                    {
                        field.Append(c);
                    }
                    else if (i + 1 < line.Length && line[i + 1] == '"')
                    {
                        field.Append('"');
                        i++;
                    }
                    else
                    {
                        inQuotes = false;
                    }
                }
                else if (c == '"')
                {
                    inQuotes = true;
                }
                else if (Array.IndexOf(separators, c) >= 0)
                {
                    fields.Add(field.ToString());
                    field.Length = 0;
                }
                else
                {
                    field.Append(c);
                }
            }
            fields.Add(field.ToString());
            return fields.ToArray();
        }

        private static bool IsWhitespace(Whitespace whitespace, char c)
        {
            switch (c)
            {
                case ' ':
                    return (whitespace & Whitespace.Space) != 0;
                case '\t':
                    return (whitespace & Whitespace.Tab) != 0;
                case '\r':
                    return (whitespace & Whitespace.CarriageReturn) != 0;
                case '\n':
                    return (whitespace & Whitespace.NewLine) != 0;
                case '\u00A0':
                    return (whitespace & Whitespace.HardSpace) != 0;
                default:
                    return false;
            }
        }

        private static char[] BuildInvalidFileNameChars()
        {
            List<char> chars = new List<char>(Path.GetInvalidFileNameChars());
            foreach (char c in "\"<>|:*?\\/")
            {
                if (!chars.Contains(c))
                {
                    chars.Add(c);
                }
            }
            for (char c = '\0'; c < ' '; c++)
            {
                if (!chars.Contains(c))
                {
                    chars.Add(c);
                }
            }
            return chars.ToArray();
        }
    }
}
