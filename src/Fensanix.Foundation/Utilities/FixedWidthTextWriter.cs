/*
 * Writes fixed-width records to a TextWriter field by field while tracking the current column.
 * Every text method pads a field to its exact width and throws when the data is wider. Overloads
 * that take an offset also require it to equal the tracked column. Fields therefore go left to
 * right, and StartNewLine must be called between records so the column resets.
 */
using System;
using System.Globalization;
using System.IO;

namespace Fensanix.Foundation.Utilities
{
    public class FixedWidthTextWriter
    {
        private TextWriter m_textWriter;
        private FixedWidthSettings m_settings;
        /// <summary>
        /// Next column to write. It starts at 1 when the OffsetIsOneBased flag is set, otherwise at
        /// 0, and grows by each field's length.
        /// </summary>
        private int m_lineLength;

        public FixedWidthTextWriter(TextWriter textWriter, FixedWidthSettings settings = FixedWidthSettings.OffsetIsZeroBased)
        {
            m_textWriter = textWriter;
            m_settings = settings;
            m_lineLength = (m_settings & FixedWidthSettings.OffsetIsOneBased) != 0 ? 1 : 0;
        }

        public void StartNewLine()
        {
            m_textWriter.WriteLine();
            m_lineLength = (m_settings & FixedWidthSettings.OffsetIsOneBased) != 0 ? 1 : 0;
        }

        public void WriteSpaces(int offset, int length)
        {
            // Example: on a one-based writer, WriteText(1, 5, "abc") writes "abc  " and moves the
            // column to 6, so the next offset-checked call must pass 6.
            if (m_lineLength != offset)
                throw new ArgumentException("Offset " + offset + " does not match active line offset " + m_lineLength, "offset");

            m_textWriter.Write(new String(' ', length));
            m_lineLength += length;
        }

        /// <summary>
        /// Skips the offset check but still advances the column by length.
        /// </summary>
        public void WriteSpaces(int length)
        {
            m_textWriter.Write(new String(' ', length));
            m_lineLength += length;
        }

        public void WriteTruncatedText(int offset, int length, string data)
        {
            WriteText(offset, length, StringHelper.Truncate(data, length));
        }

        /// <summary>
        /// WriteText still throws if the result of StringHelper.Truncate is longer than length.
        /// </summary>
        public void WriteTruncatedText(int length, string data)
        {
            WriteText(length, StringHelper.Truncate(data, length));
        }

        public void WriteText(int offset, int length, string data)
        {
            if (m_lineLength != offset)
                throw new ArgumentException("Offset " + offset + " does not match active line offset " + m_lineLength, "offset");
            // data must not be null, since its Length is read here.
            if (data.Length > length)
                throw new ArgumentException(String.Format("Offset {0}: Data is longer ({1}) than available length ({2})", offset, data.Length, length), "length, data");

            if (data.Length < length)
                data = data.PadRight(length);

            m_textWriter.Write(data);
            m_lineLength += length;
        }

        public void WriteText(int length, string data)
        {
            if (data.Length > length)
                throw new ArgumentException(String.Format("Offset {0}: Data is longer ({1}) than available length ({2})", m_lineLength, data.Length, length), "length, data");

            if (data.Length < length)
                data = data.PadRight(length);

            m_textWriter.Write(data);
            m_lineLength += length;
        }

        public void WriteFloat(int length, int decimals, double data, string decimalSymbol = ".")
        {
            var textData = data.ToString("F" + decimals, CultureInfo.InvariantCulture).Replace(".", decimalSymbol);

            // Negative values keep the sign in front of the zeros. With length 7 and 2 decimals,
            // -3.5 formats as "-3.50", then "3.50" is padded to 6 to give "-003.50", while 3.5
            // gives "0003.50". The point is formatted invariantly and then swapped for
            // decimalSymbol.
            WriteText(length, data >= 0 ? textData.PadLeft(length, '0') : "-" + textData.Substring(1).PadLeft(length - 1, '0'));
        }

        public void WriteInteger(int length, int data)
        {
            // Example: -42 with length 5 becomes "-" + "0042".
            WriteText(length, data >= 0 ? data.ToString().PadLeft(length, '0') : "-" + (-data).ToString().PadLeft(length - 1, '0'));
        }
    }
}
