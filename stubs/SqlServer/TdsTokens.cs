// Part of the SQL Server stand-in (see TdsServer.cs): the TDS tokens it writes and the RPC
// parameters it reads.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace SqlServer
{
    public class TokenWriter
    {
        private readonly MemoryStream stream = new MemoryStream();

        public TokenWriter Bytes(params byte[] bytes)
        {
            stream.Write(bytes, 0, bytes.Length);
            return this;
        }

        public TokenWriter UShort(int value) { return Bytes((byte)value, (byte)(value >> 8)); }

        private TokenWriter ByteText(string text) { return Bytes((byte)text.Length).Bytes(Encoding.Unicode.GetBytes(text)); }

        public byte[] ToArray() { return stream.ToArray(); }

        public void EnvChange(byte type, byte[] value, bool unicode)
        {
            int length = unicode ? value.Length / 2 : value.Length;
            Bytes(0xE3).UShort(1 + 1 + value.Length + 1).Bytes(type, (byte)length).Bytes(value).Bytes(0);
        }

        public void Done(int status, int command, long rowCount, byte token = 0xFD)
        {
            Bytes(token).UShort(status).UShort(command).Bytes(BitConverter.GetBytes(Math.Max(rowCount, 0)));
        }

        /// <summary>An ERROR token of class 16; a doneStatus other than 0 closes the answer with a DONE.</summary>
        public void Error(int number, string message, int doneStatus)
        {
            string server = "127.0.0.1";
            TokenWriter body = new TokenWriter();
            body.Bytes(BitConverter.GetBytes(number)).Bytes(1, 16).UShort(message.Length).Bytes(Encoding.Unicode.GetBytes(message))
                .ByteText(server).ByteText("").Bytes(BitConverter.GetBytes(1));
            byte[] bytes = body.ToArray();
            Bytes(0xAA).UShort(bytes.Length).Bytes(bytes);
            if (doneStatus != 0) Done(doneStatus, 0, 0);
        }

        /// <summary>
        /// COLMETADATA and ROW tokens. Each column takes the type that all its values share:
        /// int, bigint, float, datetime, else nvarchar (nvarchar(max) past 4000 characters).
        /// </summary>
        public void Results(List<string> names, List<object[]> rows)
        {
            char[] kinds = new char[names.Count];
            for (int c = 0; c < kinds.Length; c++)
            {
                List<object> values = rows.Select(r => r[c]).Where(v => v != null && v != DBNull.Value).ToList();
                // Column types come from the values returned, not from the declared column types
                // that SQL Server sends, so a column that is empty or all null comes out as
                // nvarchar.
                if (values.Count > 0 && values.All(v => v is long)) kinds[c] = values.All(v => (long)v >= int.MinValue && (long)v <= int.MaxValue) ? 'i' : 'l';
                else if (values.Count > 0 && values.All(v => v is long || v is double)) kinds[c] = 'f';
                else if (values.Count > 0 && values.All(v => v is DateTime)) kinds[c] = 'd';
                else kinds[c] = values.Any(v => Text(v).Length > 4000) ? 'm' : 's';
            }

            Bytes(0x81).UShort(names.Count);
            for (int c = 0; c < kinds.Length; c++)
            {
                // Every column gets user type 0 and the nullable flag, whatever its declaration
                // says.
                Bytes(0, 0, 0, 0).UShort(0x0001);
                switch (kinds[c])
                {
                    case 'i': Bytes(0x26, 4); break;
                    case 'l': Bytes(0x26, 8); break;
                    case 'f': Bytes(0x6D, 8); break;
                    case 'd': Bytes(0x6F, 8); break;
                    default: Bytes(0xE7).UShort(kinds[c] == 'm' ? 0xFFFF : 8000).Bytes(0x09, 0x04, 0xD0, 0x00, 0x34); break;
                }
                ByteText(names[c]);
            }

            foreach (object[] row in rows)
            {
                Bytes(0xD1);
                for (int c = 0; c < kinds.Length; c++)
                {
                    object v = row[c];
                    bool isNull = v == null || v == DBNull.Value;
                    switch (kinds[c])
                    {
                        case 'i': if (isNull) Bytes(0); else Bytes(4).Bytes(BitConverter.GetBytes((int)(long)v)); break;
                        case 'l': if (isNull) Bytes(0); else Bytes(8).Bytes(BitConverter.GetBytes((long)v)); break;
                        case 'f': if (isNull) Bytes(0); else Bytes(8).Bytes(BitConverter.GetBytes(Convert.ToDouble(v))); break;
                        case 'd':
                            if (isNull) { Bytes(0); break; }
                            DateTime date = (DateTime)v;
                            Bytes(8).Bytes(BitConverter.GetBytes((int)(date.Date - new DateTime(1900, 1, 1)).TotalDays))
                                .Bytes(BitConverter.GetBytes((uint)Math.Round(date.TimeOfDay.TotalMilliseconds * 0.3)));
                            break;
                        case 'm':
                            if (isNull) { Bytes(BitConverter.GetBytes(ulong.MaxValue)); break; }
                            byte[] big = Encoding.Unicode.GetBytes(Text(v));
                            Bytes(BitConverter.GetBytes((ulong)big.Length)).Bytes(BitConverter.GetBytes(big.Length)).Bytes(big).Bytes(0, 0, 0, 0);
                            break;
                        default:
                            if (isNull) { UShort(0xFFFF); break; }
                            byte[] text = Encoding.Unicode.GetBytes(Text(v));
                            UShort(text.Length).Bytes(text);
                            break;
                    }
                }
            }
        }

        private static string Text(object value)
        {
            if (value is DateTime) return ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            if (value is byte[]) return BitConverter.ToString((byte[])value).Replace("-", "");
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }

    /// <summary>Reads an RPC request: little-endian numbers, UTF-16 names, typed parameter values.</summary>
    public class TdsReader
    {
        private readonly byte[] data;
        private int position;

        public TdsReader(byte[] data, int position)
        {
            this.data = data;
            this.position = position;
        }

        public bool End { get { return position >= data.Length; } }

        public byte Byte() { return data[position++]; }

        public ushort UShort() { position += 2; return BitConverter.ToUInt16(data, position - 2); }

        private int Int() { position += 4; return BitConverter.ToInt32(data, position - 4); }

        private byte[] Take(int count) { position += count; return data.Skip(position - count).Take(count).ToArray(); }

        public string Text(int characters) { return Encoding.Unicode.GetString(Take(characters * 2)); }

        /// <summary>One parameter: its name, status flags, TYPE_INFO, and value.</summary>
        public KeyValuePair<string, object> Parameter()
        {
            string name = Text(Byte());
            Byte();
            byte type = Byte();
            object value;
            switch (type)
            {
                case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F: case 0x24:
                    Byte();
                    value = Fixed(type, Byte());
                    break;
                case 0x30: value = Fixed(0x26, 1); break;
                case 0x32: value = Fixed(0x68, 1); break;
                case 0x34: value = Fixed(0x26, 2); break;
                case 0x38: value = Fixed(0x26, 4); break;
                case 0x7F: value = Fixed(0x26, 8); break;
                case 0x3E: value = Fixed(0x6D, 8); break;
                case 0x3D: value = Fixed(0x6F, 8); break;
                case 0x6A: case 0x6C:
                    Byte(); Byte();
                    int scale = Byte(), length = Byte();
                    if (length == 0) { value = null; break; }
                    bool positive = Byte() == 1;
                    byte[] magnitude = Take(length - 1).Concat(new byte[1]).ToArray();
                    decimal number = (decimal)new System.Numerics.BigInteger(magnitude) / (decimal)Math.Pow(10, scale);
                    value = positive ? number : -number;
                    break;
                case 0xE7: case 0xEF: case 0xA7: case 0xAF: case 0xA5: case 0xAD:
                    ushort maxLength = UShort();
                    bool binary = type == 0xA5 || type == 0xAD;
                    if (!binary) Take(5);
                    byte[] bytes = maxLength == 0xFFFF ? Plp() : VarBytes();
                    // varchar and text values are decoded as code page 1252, with the collation
                    // bytes skipped, whereas SQL Server uses the code page of the collation sent.
                    value = bytes == null ? null : binary ? (object)bytes : type == 0xE7 || type == 0xEF ? Encoding.Unicode.GetString(bytes) : Encoding.GetEncoding(1252).GetString(bytes);
                    break;
                case 0x63: case 0x23:
                    Int(); Take(5);
                    int textLength = Int();
                    value = textLength == -1 ? null : type == 0x63 ? Encoding.Unicode.GetString(Take(textLength)) : Encoding.GetEncoding(1252).GetString(Take(textLength));
                    break;
                default:
                    // Any other type, such as xml or datetime2, throws here, and Serve then drops
                    // the connection, where SQL Server would accept the value.
                    throw new NotSupportedException("Parametre türü desteklenmiyor: 0x" + type.ToString("X2"));
            }
            return new KeyValuePair<string, object>(name, value);
        }

        private byte[] VarBytes()
        {
            ushort length = UShort();
            return length == 0xFFFF ? null : Take(length);
        }

        private byte[] Plp()
        {
            ulong total = BitConverter.ToUInt64(Take(8), 0);
            if (total == ulong.MaxValue) return null;
            List<byte> bytes = new List<byte>();
            int chunk;
            while ((chunk = Int()) != 0) bytes.AddRange(Take(chunk));
            return bytes.ToArray();
        }

        private object Fixed(byte type, int length)
        {
            if (length == 0) return null;
            byte[] v = Take(length);
            switch (type)
            {
                case 0x26: return length == 1 ? v[0] : length == 2 ? BitConverter.ToInt16(v, 0) : length == 4 ? BitConverter.ToInt32(v, 0) : BitConverter.ToInt64(v, 0);
                case 0x68: return v[0] != 0 ? 1L : 0L;
                case 0x6D: return length == 4 ? BitConverter.ToSingle(v, 0) : BitConverter.ToDouble(v, 0);
                case 0x6E: return length == 4 ? BitConverter.ToInt32(v, 0) / 10000m : ((long)BitConverter.ToInt32(v, 0) << 32 | BitConverter.ToUInt32(v, 4)) / 10000m;
                case 0x24: return new Guid(v).ToString();
                default:
                    return length == 4
                        ? new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt16(v, 0)).AddMinutes(BitConverter.ToUInt16(v, 2))
                        : new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(v, 0)).AddMilliseconds(BitConverter.ToUInt32(v, 4) / 0.3);
            }
        }
    }
}
