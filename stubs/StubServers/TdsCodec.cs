// Stand-in for SQL Server: reading and writing TDS tokens and values, and the SQL Server column
// types that the SQLite declared types map to.
using System.Globalization;
using System.Text;

namespace StubServers;

/// <summary>
/// Encodes TDS tokens and values for replies, decodes RPC parameter values, and chooses the SQL
/// Server column type sent for each result column. TdsServer.cs uses TdsWriter to build responses,
/// TdsReader to parse RPC parameters and SqlType to describe and encode result columns.
/// </summary>
internal class TdsWriter
{
    private readonly MemoryStream _s = new MemoryStream();

    public byte[] ToArray() => _s.ToArray();
    public TdsWriter Byte(byte b) { _s.WriteByte(b); return this; }
    public TdsWriter Bytes(byte[] b) { _s.Write(b); return this; }
    public TdsWriter UShort(ushort v) => Bytes(BitConverter.GetBytes(v));
    public TdsWriter UShortBE(ushort v) => Byte((byte)(v >> 8)).Byte((byte)v);
    public TdsWriter Int(int v) => Bytes(BitConverter.GetBytes(v));
    public TdsWriter Long(long v) => Bytes(BitConverter.GetBytes(v));
    public TdsWriter BText(string s) => Byte((byte)s.Length).Bytes(Encoding.Unicode.GetBytes(s));
    public TdsWriter UsText(string s) => UShort((ushort)s.Length).Bytes(Encoding.Unicode.GetBytes(s));

    public TdsWriter Done(byte token, ushort status, long count, ushort command = 0) => Byte(token).UShort(status).UShort(command).Long(count);

    public TdsWriter Error(int number, byte state, byte severity, string message)
    {
        var body = new TdsWriter().Int(number).Byte(state).Byte(severity).UsText(message)
            .BText("StubServers").BText("").Int(1).ToArray();
        return Byte(0xAA).UShort((ushort)body.Length).Bytes(body);
    }

    public TdsWriter EnvChange(byte type, string newValue, string oldValue)
    {
        var body = new TdsWriter().Byte(type).BText(newValue).BText(oldValue).ToArray();
        return Byte(0xE3).UShort((ushort)body.Length).Bytes(body);
    }

    public TdsWriter EnvChangeBytes(byte type, byte[] newValue, byte[] oldValue)
    {
        var body = new TdsWriter().Byte(type).Byte((byte)newValue.Length).Bytes(newValue)
            .Byte((byte)oldValue.Length).Bytes(oldValue).ToArray();
        return Byte(0xE3).UShort((ushort)body.Length).Bytes(body);
    }

    public TdsWriter Plp(byte[] data)
    {
        if (data == null)
            return Long(-1);
        Long(data.Length);
        if (data.Length > 0)
            Int(data.Length).Bytes(data);
        return Int(0);
    }
}

internal class TdsReader
{
    private static readonly DateTime Epoch1900 = new DateTime(1900, 1, 1);
    private readonly byte[] _data;
    private int _pos;

    public TdsReader(byte[] data, int pos)
    {
        _data = data;
        _pos = pos;
    }

    public bool End => _pos >= _data.Length;
    public byte Peek() => _data[_pos];
    public byte Byte() => _data[_pos++];
    public ushort UShort() { var v = BitConverter.ToUInt16(_data, _pos); _pos += 2; return v; }
    public byte[] Take(int n) { var b = _data.AsSpan(_pos, n).ToArray(); _pos += n; return b; }
    public string Text(int chars) => Encoding.Unicode.GetString(Take(chars * 2));

    private ulong Unsigned(int bytes)
    {
        ulong v = 0;
        for (int i = 0; i < bytes; i++)
            v |= (ulong)Byte() << (8 * i);
        return v;
    }

    private byte[] PlpBytes()
    {
        var total = BitConverter.ToUInt64(Take(8));
        if (total == ulong.MaxValue)
            return null;
        var s = new MemoryStream();
        for (uint chunk; (chunk = (uint)Unsigned(4)) != 0;)
            s.Write(Take((int)chunk));
        return s.ToArray();
    }

    private byte[] VarBytes(ushort maxLength)
    {
        if (maxLength == 0xFFFF)
            return PlpBytes();
        var length = UShort();
        return length == 0xFFFF ? null : Take(length);
    }

    /// <summary>Reads a parameter's TYPE_INFO and value.</summary>
    public object Value()
    {
        var type = Byte();
        switch (type)
        {
            case 0x26: // INTN
            {
                Byte();
                var length = Byte();
                return length switch { 0 => null, 1 => (long)Byte(), 2 => (long)(short)Unsigned(2), 4 => (long)(int)Unsigned(4), _ => (long)Unsigned(8) };
            }
            case 0x68: // BITN
                Byte();
                return Byte() == 0 ? null : (object)(Byte() != 0);
            case 0x6D: // FLTN
            {
                Byte();
                var length = Byte();
                return length == 0 ? null : length == 4 ? BitConverter.ToSingle(Take(4)) : (object)BitConverter.ToDouble(Take(8));
            }
            case 0x6F: // DATETIMN
            {
                Byte();
                var length = Byte();
                if (length == 0)
                    return null;
                if (length == 4)
                    return Epoch1900.AddDays(Unsigned(2)).AddMinutes(Unsigned(2));
                var days = (int)Unsigned(4);
                return Epoch1900.AddDays(days).AddMilliseconds(Math.Round(Unsigned(4) * 10 / 3.0));
            }
            case 0x2A: // DATETIME2N
            {
                var scale = Byte();
                var length = Byte();
                if (length == 0)
                    return null;
                var time = Unsigned(length - 3);
                var days = (int)Unsigned(3);
                return new DateTime(1, 1, 1).AddDays(days).AddTicks((long)(time * Math.Pow(10, 7 - scale)));
            }
            case 0xE7: // NVARCHAR
            {
                var maxLength = UShort();
                Take(5);
                var bytes = VarBytes(maxLength);
                return bytes == null ? null : Encoding.Unicode.GetString(bytes);
            }
            case 0xA5: // VARBINARY
                return VarBytes(UShort());
            default:
                // Parameter types other than these seven, such as decimal, date or
                // uniqueidentifier, throw here. SQL Server accepts them.
                throw new NotSupportedException($"TDS parameter type 0x{type:X2}");
        }
    }
}

internal class SqlType
{
    private static readonly DateTime Epoch1900 = new DateTime(1900, 1, 1);
    private readonly byte _type;
    private readonly byte _length;

    private SqlType(byte type, byte length)
    {
        _type = type;
        _length = length;
    }

    private static readonly SqlType Int = new(0x26, 4), BigInt = new(0x26, 8), SmallInt = new(0x26, 2), TinyInt = new(0x26, 1),
        Bit = new(0x68, 1), Float = new(0x6D, 8), DateTime = new(0x6F, 8), NVarChar = new(0xE7, 0), VarBinary = new(0xA5, 0);

    /// <summary>SQL Server's type for a SQLite declared type; for an expression, from the select item and the values.</summary>
    public static SqlType For(string declared, string selectItem, IEnumerable<object> values)
    {
        var d = (declared ?? "").ToLowerInvariant();
        if (d.Contains("bigint")) return BigInt;
        if (d.Contains("smallint")) return SmallInt;
        if (d.Contains("tinyint")) return TinyInt;
        if (d.Contains("int")) return Int;
        if (d == "bit") return Bit;
        // Decimal, numeric and money columns go out as float, and any date or time column goes out
        // as datetime. This differs from the types SQL Server would report for such columns.
        if (d.Contains("float") || d.Contains("real") || d.Contains("double") || d.Contains("decimal") || d.Contains("numeric") || d.Contains("money")) return Float;
        if (d.Contains("date") || d.Contains("time")) return DateTime;
        if (d.Contains("binary") || d.Contains("blob") || d.Contains("image")) return VarBinary;
        if (d.Contains("char") || d.Contains("text")) return NVarChar;
        if (System.Text.RegularExpressions.Regex.IsMatch(selectItem, @"\bas\s+bit\s*\)", System.Text.RegularExpressions.RegexOptions.IgnoreCase))
            return Bit;
        var present = values.Where(v => v != null).ToList();
        if (present.Count > 0 && present.All(v => v is long))
            return present.All(v => (long)v >= int.MinValue && (long)v <= int.MaxValue) ? Int : BigInt;
        if (present.Count > 0 && present.All(v => v is long || v is double)) return Float;
        if (present.Count > 0 && present.All(v => v is byte[])) return VarBinary;
        return NVarChar;
    }

    public void WriteInfo(TdsWriter w, byte[] collation)
    {
        w.Byte(_type);
        // Strings and binaries are always described as max-length types and sent in PLP chunks.
        // SQL Server reports the declared length of these columns instead.
        if (_type == 0xE7)
            w.UShort(0xFFFF).Bytes(collation);
        else if (_type == 0xA5)
            w.UShort(0xFFFF);
        else
            w.Byte(_length);
    }

    public void WriteValue(TdsWriter w, object value)
    {
        if (_type == 0xE7)
        {
            w.Plp(value == null ? null : Encoding.Unicode.GetBytes(value is byte[] b ? Encoding.UTF8.GetString(b) : Convert.ToString(value, CultureInfo.InvariantCulture)));
            return;
        }
        if (_type == 0xA5)
        {
            w.Plp(value == null ? null : value as byte[] ?? Encoding.UTF8.GetBytes(Convert.ToString(value, CultureInfo.InvariantCulture)));
            return;
        }
        if (value == null)
        {
            w.Byte(0);
            return;
        }
        w.Byte(_length);
        switch (_type)
        {
            case 0x26:
                var n = Convert.ToInt64(value, CultureInfo.InvariantCulture);
                w.Bytes(BitConverter.GetBytes(n).AsSpan(0, _length).ToArray());
                break;
            case 0x68:
                w.Byte((byte)(Convert.ToDouble(value, CultureInfo.InvariantCulture) != 0 ? 1 : 0));
                break;
            case 0x6D:
                w.Bytes(BitConverter.GetBytes(Convert.ToDouble(value, CultureInfo.InvariantCulture)));
                break;
            case 0x6F:
                var date = value is string s ? System.DateTime.Parse(s, CultureInfo.InvariantCulture) : Convert.ToDateTime(value, CultureInfo.InvariantCulture);
                var ticks = (int)Math.Min(Math.Round(date.TimeOfDay.TotalMilliseconds * 0.3), 25919999);
                w.Int((date.Date - Epoch1900).Days).Int(ticks);
                break;
        }
    }
}
