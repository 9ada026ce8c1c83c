// Stand-in for SQL Server: a small TDS 7.4 server on 127.0.0.1 that hands the SQL on to SQLite
// (one database file serves every database name). It speaks what System.Data.SqlClient needs:
// pre-login without encryption, login, SQL batches, sp_executesql RPCs, transactions, attention.
using System.Net;
using System.Net.Sockets;
using System.Text;
using Microsoft.Data.Sqlite;

namespace StubServers;

/// <summary>
/// Listens on loopback and seeds a new or empty SQLite file from the seed script when one is given.
/// It then starts one TdsSession thread per TCP client. Each session opens its own SQLite
/// connection on login, reads TDS messages, and answers with tokens built by TdsWriter from SQL
/// that SqlTranslator splits and translates.
/// </summary>
public class TdsServer
{
    private readonly int _port;
    private readonly string _connectionString;
    private readonly string _user, _password, _seedFile, _dbFile;
    private TcpListener _listener;

    public TdsServer(int port, string dbFile, string user, string password, string seedFile)
    {
        _port = port;
        _dbFile = dbFile;
        _user = user;
        _password = password;
        _seedFile = seedFile;
        _connectionString = new SqliteConnectionStringBuilder { DataSource = dbFile, Pooling = false }.ToString();
    }

    public void Start()
    {
        var isNew = !File.Exists(_dbFile) || new FileInfo(_dbFile).Length == 0;
        using (var db = Open())
        {
            Exec(db, "PRAGMA journal_mode=WAL");
            if (isNew && _seedFile != null)
                Exec(db, File.ReadAllText(_seedFile));
        }
        _listener = new TcpListener(IPAddress.Loopback, _port);
        _listener.Start();
        new Thread(() =>
        {
            while (true)
            {
                var client = _listener.AcceptTcpClient();
                new Thread(() => new TdsSession(this, client).Run()) { IsBackground = true }.Start();
            }
        }) { IsBackground = true }.Start();
    }

    internal SqliteConnection Open()
    {
        var db = new SqliteConnection(_connectionString);
        db.Open();
        return db;
    }

    internal bool CheckLogin(string user, string password) => user == _user && password == _password;

    private static void Exec(SqliteConnection db, string sql)
    {
        using var cmd = db.CreateCommand();
        cmd.CommandText = sql;
        cmd.ExecuteNonQuery();
    }
}

internal class TdsSession
{
    private const byte Done = 0xFD, DoneProc = 0xFE, DoneInProc = 0xFF;
    private const ushort DoneMore = 0x01, DoneError = 0x02, DoneCount = 0x10, DoneAttn = 0x20;
    private static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
    private static int _lastTransaction;

    private readonly TdsServer _server;
    private readonly TcpClient _client;
    private readonly NetworkStream _stream;
    private SqliteConnection _db;
    private SqliteTransaction _transaction;
    private long _transactionId;
    private int _packetSize = 4096;

    public TdsSession(TdsServer server, TcpClient client)
    {
        _server = server;
        _client = client;
        _stream = client.GetStream();
    }

    public void Run()
    {
        try
        {
            using (_client)
            {
                while (ReadMessage(out var type, out var status, out var data))
                {
                    if ((status & 0x18) != 0)
                        ResetConnection();
                    switch (type)
                    {
                        case 0x12: PreLogin(); break;
                        case 0x10: if (!Login(data)) return; break;
                        case 0x01: SqlBatch(data); break;
                        case 0x03: Rpc(data); break;
                        case 0x0E: TransactionManager(data); break;
                        // Attention only gets an acknowledging DONE. Each request is run to
                        // completion before the next message is read, so nothing is cancelled.
                        case 0x06: Send(new TdsWriter().Done(Done, DoneAttn, 0)); break;
                        default: return;
                    }
                }
            }
        }
        catch (IOException) { }
        catch (SocketException) { }
        finally
        {
            _transaction?.Dispose();
            _db?.Dispose();
        }
    }

    private void ResetConnection()
    {
        _transaction?.Rollback();
        _transaction = null;
        _transactionId = 0;
    }

    private bool ReadMessage(out byte type, out byte status, out byte[] data)
    {
        var body = new MemoryStream();
        type = status = 0;
        var first = true;
        while (true)
        {
            var header = ReadExactly(8);
            if (header == null)
            {
                data = null;
                return false;
            }
            if (first)
            {
                type = header[0];
                status = header[1];
                first = false;
            }
            var length = (header[2] << 8) | header[3];
            body.Write(ReadExactly(length - 8));
            if ((header[1] & 0x01) != 0)
                break;
        }
        data = body.ToArray();
        return true;
    }

    private byte[] ReadExactly(int count)
    {
        var buffer = new byte[count];
        for (int read = 0; read < count;)
        {
            var n = _stream.Read(buffer, read, count - read);
            if (n == 0)
                return null;
            read += n;
        }
        return buffer;
    }

    private void Send(TdsWriter writer, byte type = 0x04)
    {
        var payload = writer.ToArray();
        byte packetId = 1;
        var offset = 0;
        do
        {
            var size = Math.Min(_packetSize - 8, payload.Length - offset);
            var last = offset + size >= payload.Length;
            var packet = new byte[size + 8];
            packet[0] = type;
            packet[1] = (byte)(last ? 0x01 : 0x00);
            packet[2] = (byte)((size + 8) >> 8);
            packet[3] = (byte)(size + 8);
            packet[6] = packetId++;
            Array.Copy(payload, offset, packet, 8, size);
            _stream.Write(packet);
            offset += size;
        } while (offset < payload.Length);
    }

    private void PreLogin()
    {
        // VERSION, ENCRYPTION (not supported), INSTOPT, THREADID, MARS, terminator
        var w = new TdsWriter();
        byte[][] values = { new byte[] { 11, 0, 0x0C, 0x38, 0, 0 }, new byte[] { 0x02 }, new byte[] { 0 }, Array.Empty<byte>(), new byte[] { 0 } };
        var offset = values.Length * 5 + 1;
        for (byte i = 0; i < values.Length; i++)
        {
            w.Byte(i).UShortBE((ushort)offset).UShortBE((ushort)values[i].Length);
            offset += values[i].Length;
        }
        w.Byte(0xFF);
        foreach (var v in values)
            w.Bytes(v);
        Send(w);
    }

    private bool Login(byte[] data)
    {
        string Text(int at)
        {
            int offset = BitConverter.ToUInt16(data, at), length = BitConverter.ToUInt16(data, at + 2);
            return Encoding.Unicode.GetString(data, offset, length * 2);
        }
        var packetSize = BitConverter.ToInt32(data, 8);
        var user = Text(40);
        int pwOffset = BitConverter.ToUInt16(data, 44), pwLength = BitConverter.ToUInt16(data, 46) * 2;
        var pw = new byte[pwLength];
        for (int i = 0; i < pwLength; i++)
        {
            var b = (byte)(data[pwOffset + i] ^ 0xA5);
            pw[i] = (byte)((b << 4) | (b >> 4));
        }
        var database = Text(68);
        // An unknown database name never fails the login here, as it would on SQL Server.
        if (string.IsNullOrEmpty(database))
            database = "master";

        var w = new TdsWriter();
        if (!_server.CheckLogin(user, Encoding.Unicode.GetString(pw)))
        {
            w.Error(18456, 1, 14, $"Login failed for user '{user}'.").Done(Done, DoneError, 0);
            Send(w);
            return false;
        }
        _db = _server.Open();
        if (packetSize >= 512 && packetSize <= 32767)
            _packetSize = packetSize;
        w.EnvChange(1, database, "master");
        w.EnvChangeBytes(7, Collation, Array.Empty<byte>());
        var name = Encoding.Unicode.GetBytes("Microsoft SQL Server");
        w.Byte(0xAD).UShort((ushort)(1 + 4 + 1 + name.Length + 4)).Byte(1)
            .Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 }).Byte((byte)(name.Length / 2)).Bytes(name)
            .Bytes(new byte[] { 11, 0, 0x0C, 0x38 });
        w.EnvChange(4, _packetSize.ToString(), "4096");
        w.Done(Done, 0, 0);
        Send(w);
        return true;
    }

    private static int SkipAllHeaders(byte[] data) => BitConverter.ToInt32(data, 0);

    private void SqlBatch(byte[] data)
    {
        var start = SkipAllHeaders(data);
        var sql = Encoding.Unicode.GetString(data, start, data.Length - start);
        Send(Execute(sql, new List<SqliteParameter>(), false));
    }

    private void Rpc(byte[] data)
    {
        var r = new TdsReader(data, SkipAllHeaders(data));
        // Any procedure name or id is run as sp_executesql. The first parameter is the SQL, the
        // second (the parameter declarations) is skipped, and the rest are bound by name.
        var nameLength = r.UShort();
        if (nameLength == 0xFFFF)
            r.UShort(); // procedure id: sp_executesql (10)
        else
            r.Text(nameLength);
        r.UShort(); // option flags
        var parameters = new List<SqliteParameter>();
        string sql = null;
        var index = 0;
        while (!r.End && r.Peek() != 0xFF && r.Peek() != 0x80)
        {
            var name = r.Text(r.Byte());
            r.Byte(); // status flags
            var value = r.Value();
            if (index == 0)
                sql = value as string;
            else if (index > 1)
                parameters.Add(new SqliteParameter(name, value ?? DBNull.Value));
            index++;
        }
        Send(Execute(sql ?? "", parameters, true));
    }

    private void TransactionManager(byte[] data)
    {
        var r = new TdsReader(data, SkipAllHeaders(data));
        var w = new TdsWriter();
        switch (r.UShort())
        {
            // Only begin, commit and rollback requests are acted on. Any other transaction manager
            // request is ignored and still answered with a plain DONE.
            case 5: Begin(w); break;
            case 7: Finish(w, true); break;
            case 8: Finish(w, false); break;
        }
        Send(w.Done(Done, 0, 0));
    }

    private void Begin(TdsWriter w)
    {
        _transaction = _db.BeginTransaction();
        _transactionId = Interlocked.Increment(ref _lastTransaction);
        w.EnvChangeBytes(8, BitConverter.GetBytes(_transactionId), Array.Empty<byte>());
    }

    private void Finish(TdsWriter w, bool commit)
    {
        if (_transaction != null)
        {
            if (commit)
                _transaction.Commit();
            else
                _transaction.Rollback();
            _transaction.Dispose();
        }
        _transaction = null;
        w.EnvChangeBytes((byte)(commit ? 9 : 10), Array.Empty<byte>(), BitConverter.GetBytes(_transactionId));
        _transactionId = 0;
    }

    private TdsWriter Execute(string sql, List<SqliteParameter> parameters, bool rpc)
    {
        var w = new TdsWriter();
        var doneToken = rpc ? DoneInProc : Done;
        Console.WriteLine("SQL> " + sql.Replace("\n", " ").Replace("\r", ""));
        try
        {
            var statements = SqlTranslator.Split(sql);
            for (int i = 0; i < statements.Count; i++)
            {
                var more = rpc || i < statements.Count - 1 ? DoneMore : (ushort)0;
                var translated = SqlTranslator.Translate(statements[i]);
                if (translated == null)
                {
                    w.Done(doneToken, more, 0);
                    continue;
                }
                using var cmd = _db.CreateCommand();
                cmd.Transaction = _transaction;
                cmd.CommandText = translated;
                foreach (var p in parameters)
                    cmd.Parameters.Add(new SqliteParameter(p.ParameterName, p.Value));
                using var reader = cmd.ExecuteReader();
                if (reader.FieldCount == 0)
                {
                    w.Done(doneToken, (ushort)(more | DoneCount), Math.Max(reader.RecordsAffected, 0));
                    continue;
                }
                var rows = WriteResult(w, reader, statements[i]);
                w.Done(doneToken, (ushort)(more | DoneCount), rows, 0xC1);
            }
            if (rpc)
                w.Byte(0x79).Int(0).Done(DoneProc, 0, 0);
        }
        catch (SqliteException e)
        {
            Console.WriteLine("ERR> " + e.Message);
            // Every SQLite failure becomes error 50000, severity 16, carrying SQLite's message
            // rather than SQL Server's specific error numbers.
            w.Error(50000, 1, 16, e.Message.Replace('"', '\'')).Done(rpc ? DoneProc : Done, DoneError, 0);
        }
        return w;
    }

    private static int WriteResult(TdsWriter w, SqliteDataReader reader, string original)
    {
        // SQLite's own storage-class names stand for an undeclared (expression) column
        var declared = Enumerable.Range(0, reader.FieldCount).Select(reader.GetDataTypeName)
            .Select(d => d is "INTEGER" or "REAL" or "TEXT" or "BLOB" ? "" : d).ToList();
        var rows = new List<object[]>();
        while (reader.Read())
        {
            var row = new object[reader.FieldCount];
            for (int i = 0; i < row.Length; i++)
                row[i] = reader.IsDBNull(i) ? null : reader.GetValue(i);
            rows.Add(row);
        }
        var types = new SqlType[reader.FieldCount];
        w.Byte(0x81).UShort((ushort)types.Length);
        var selectItems = SqlTranslator.SelectItems(original);
        for (int i = 0; i < types.Length; i++)
        {
            types[i] = SqlType.For(declared[i], i < selectItems.Count ? selectItems[i] : "", rows.Select(r => r[i]));
            // Every column is sent with user type 0 and flagged nullable, whatever the SQLite
            // schema declares.
            w.Int(0).UShort(0x0001);
            types[i].WriteInfo(w, Collation);
            w.BText(reader.GetName(i));
        }
        foreach (var row in rows)
        {
            w.Byte(0xD1);
            for (int i = 0; i < row.Length; i++)
                types[i].WriteValue(w, row[i]);
        }
        return rows.Count;
    }
}
