// Stand-in for the ERP host's SQL Server (see Program.cs): one reply to the client as TDS packets, its tokens
// and the values of its columns in SQL Server's types.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Numerics;
using System.Text;

namespace SqlServerStandIn
{
    /// <summary>A result column: its name and SQL Server type (TDS type, value size, precision and scale).</summary>
    internal sealed class Col
    {
        public const byte IntN = 0x26, BitN = 0x68, FltN = 0x6D, DecimalN = 0x6A, DateTimeN = 0x6F, Guid = 0x24,
            NVarChar = 0xE7, VarBinary = 0xA5;
        /// <summary>The size of nvarchar(max) and varbinary(max), whose values go in chunks.</summary>
        public const int Max = 0xFFFF;

        public string Name;
        public byte Type;
        public int Size;
        public byte Precision, Scale;
    }

    /// <summary>
    /// Collects a reply's tokens and sends them in packets of the session's size: full packets as they fill,
    /// the last one marked as the end of the message by End.
    /// </summary>
    internal sealed class TdsOut
    {
        public const byte Done = 0xFD, DoneProc = 0xFE, DoneInProc = 0xFF;
        public const ushort More = 0x01, Error = 0x02, Count = 0x10, Attention = 0x20;
        public const ushort SelectCommand = 0xC1, InsertCommand = 0xC3, DeleteCommand = 0xC4, UpdateCommand = 0xC5;
        /// <summary>SQL_Latin1_General_CP1_CI_AS.</summary>
        public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
        static readonly DateTime s_1900 = new DateTime(1900, 1, 1);

        readonly Stream m_stream;
        readonly int m_packetSize, m_spid;
        readonly MemoryStream m_buffer = new MemoryStream();
        byte m_packetId = 1;

        public TdsOut(Stream stream, int packetSize, int spid)
        {
            m_stream = stream;
            m_packetSize = packetSize;
            m_spid = spid;
        }

        public void Byte(int b) { m_buffer.WriteByte((byte)b); }
        public void Bytes(byte[] b) { m_buffer.Write(b, 0, b.Length); }
        public void UShort(int v) { Byte(v); Byte(v >> 8); }
        public void Int(int v) { UShort(v); UShort(v >> 16); }
        public void Long(long v) { Int((int)v); Int((int)(v >> 32)); }
        public void BVarChar(string s) { Byte(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
        public void UsVarChar(string s) { UShort(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }

        /// <summary>Sends the full packets collected so far.</summary>
        public void Spill()
        {
            int room = m_packetSize - 8;
            if (m_buffer.Length <= room)
            {
                return;
            }
            byte[] all = m_buffer.GetBuffer();
            int length = (int)m_buffer.Length, sent = 0;
            for (; length - sent > room; sent += room)
            {
                Packet(all, sent, room, false);
            }
            var rest = new byte[length - sent];
            Array.Copy(all, sent, rest, 0, rest.Length);
            m_buffer.SetLength(0);
            Bytes(rest);
        }

        /// <summary>Sends the rest as the message's last packet.</summary>
        public void End()
        {
            Spill();
            Packet(m_buffer.GetBuffer(), 0, (int)m_buffer.Length, true);
            m_buffer.SetLength(0);
            m_stream.Flush();
        }

        void Packet(byte[] data, int offset, int count, bool last)
        {
            int length = count + 8;
            var header = new byte[] { 0x04, (byte)(last ? 1 : 0), (byte)(length >> 8), (byte)length, (byte)(m_spid >> 8), (byte)m_spid, m_packetId++, 0 };
            m_stream.Write(header, 0, 8);
            m_stream.Write(data, offset, count);
        }

        public void EnvChange(int type, string newValue, string oldValue)
        {
            Byte(0xE3);
            UShort(3 + 2 * (newValue.Length + oldValue.Length));
            Byte(type);
            BVarChar(newValue);
            BVarChar(oldValue);
        }

        public void EnvChange(int type, byte[] newValue, byte[] oldValue)
        {
            Byte(0xE3);
            UShort(3 + newValue.Length + oldValue.Length);
            Byte(type);
            Byte(newValue.Length);
            Bytes(newValue);
            Byte(oldValue.Length);
            Bytes(oldValue);
        }

        /// <summary>An ERROR token (class 11 and above) or an INFO token (class 10 and below).</summary>
        public void Message(int number, int state, int severity, string text)
        {
            string server = Environment.MachineName;
            Byte(severity > 10 ? 0xAA : 0xAB);
            UShort(4 + 1 + 1 + 2 + 2 * text.Length + 1 + 2 * server.Length + 1 + 4);
            Int(number);
            Byte(state);
            Byte(severity);
            UsVarChar(text);
            BVarChar(server);
            // The procedure name is always empty and the line number that follows is always 1,
            // whereas SQL Server reports the procedure and the batch line where the message arose.
            BVarChar("");
            Int(1);
        }

        public void DoneToken(byte token, ushort status, ushort command, long rows)
        {
            Byte(token);
            UShort(status);
            UShort(command);
            Long(rows);
        }

        public void ReturnStatus(int value)
        {
            Byte(0x79);
            Int(value);
        }

        /// <summary>An output parameter, with its type and value as the client sent them (a batch that failed).</summary>
        public void ReturnValue(int ordinal, string name, byte[] typeAndValue)
        {
            Byte(0xAC);
            UShort(ordinal);
            BVarChar(name);
            Byte(0x01);
            Int(0);
            UShort(0x0001);
            Bytes(typeAndValue);
        }

        /// <summary>An output parameter with the value the batch or procedure set, in the type of a result column.</summary>
        public void ReturnValue(int ordinal, string name, Col type, object value)
        {
            Byte(0xAC);
            UShort(ordinal);
            BVarChar(name);
            Byte(0x01);
            Int(0);
            UShort(0x0001);
            TypeInfo(type);
            Value(type, value);
        }

        public void ColMetadata(IList<Col> cols)
        {
            Byte(0x81);
            UShort(cols.Count);
            foreach (Col c in cols)
            {
                Int(0);
                // Every column gets user type 0 and the nullable flag, whereas SQL Server reports
                // each column's actual nullability in these flags.
                UShort(0x0001);
                TypeInfo(c);
                BVarChar(c.Name.Length > 128 ? c.Name.Substring(0, 128) : c.Name);
            }
        }

        void TypeInfo(Col c)
        {
            Byte(c.Type);
            switch (c.Type)
            {
                case Col.DecimalN:
                    Byte(c.Size);
                    Byte(c.Precision);
                    Byte(c.Scale);
                    break;
                case Col.NVarChar:
                    UShort(c.Size);
                    // Every nvarchar column and output parameter is reported with this one fixed
                    // collation, whatever the database's collation is, whereas SQL Server reports
                    // each column's own collation.
                    Bytes(Collation);
                    break;
                case Col.VarBinary:
                    UShort(c.Size);
                    break;
                default:
                    Byte(c.Size);
                    break;
            }
        }

        public void Row(IList<Col> cols, object[] values)
        {
            Byte(0xD1);
            for (int i = 0; i < cols.Count; i++)
            {
                Value(cols[i], values[i]);
            }
        }

        void Value(Col c, object v)
        {
            if (v == null || v is DBNull)
            {
                if (c.Size == Col.Max)
                {
                    Long(-1);
                }
                else if (c.Type == Col.NVarChar)
                {
                    UShort(0xFFFF);
                }
                else
                {
                    Byte(0);
                }
                return;
            }
            switch (c.Type)
            {
                case Col.IntN:
                    Byte(c.Size);
                    long n = Convert.ToInt64(v, CultureInfo.InvariantCulture);
                    for (int i = 0; i < c.Size; i++)
                    {
                        Byte((int)(n >> (8 * i)));
                    }
                    break;
                case Col.BitN:
                    Byte(1);
                    Byte((bool)v ? 1 : 0);
                    break;
                case Col.FltN:
                    Byte(c.Size);
                    Bytes(c.Size == 4 ? BitConverter.GetBytes(Convert.ToSingle(v, CultureInfo.InvariantCulture)) : BitConverter.GetBytes(Convert.ToDouble(v, CultureInfo.InvariantCulture)));
                    break;
                case Col.DecimalN:
                    decimal d = Math.Round(Convert.ToDecimal(v, CultureInfo.InvariantCulture), Math.Min((int)c.Scale, 28), MidpointRounding.AwayFromZero);
                    int[] bits = decimal.GetBits(d);
                    BigInteger magnitude = new BigInteger((uint)bits[0]) | new BigInteger((uint)bits[1]) << 32 | new BigInteger((uint)bits[2]) << 64;
                    byte[] digits = (magnitude * BigInteger.Pow(10, c.Scale - ((bits[3] >> 16) & 0xFF))).ToByteArray();
                    Byte(c.Size);
                    Byte(d < 0 ? 0 : 1);
                    for (int i = 0; i < c.Size - 1; i++)
                    {
                        Byte(i < digits.Length ? digits[i] : 0);
                    }
                    break;
                case Col.DateTimeN:
                    DateTime t = v is DateTimeOffset ? ((DateTimeOffset)v).DateTime : (DateTime)v;
                    int days = (t.Date - s_1900).Days;
                    long ticks = (long)Math.Round(t.TimeOfDay.Ticks * 3 / 100000.0);
                    if (ticks >= 300L * 86400)
                    {
                        days++;
                        ticks = 0;
                    }
                    Byte(8);
                    Int(days);
                    Int((int)ticks);
                    break;
                case Col.Guid:
                    Byte(16);
                    Bytes(((Guid)v).ToByteArray());
                    break;
                case Col.NVarChar:
                    byte[] text = Encoding.Unicode.GetBytes(v as string ?? Convert.ToString(v, CultureInfo.InvariantCulture));
                    if (c.Size == Col.Max)
                    {
                        Chunked(text);
                    }
                    else
                    {
                        UShort(text.Length);
                        Bytes(text);
                    }
                    break;
                case Col.VarBinary:
                    Chunked((byte[])v);
                    break;
            }
        }

        /// <summary>A (max) value: its length, one chunk and the terminator.</summary>
        void Chunked(byte[] data)
        {
            Long(data.Length);
            if (data.Length > 0)
            {
                Int(data.Length);
                Bytes(data);
            }
            Int(0);
        }
    }
}
