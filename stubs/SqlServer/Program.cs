// A stand-in for SQL Server, written for the hospital registration page in src/. It listens on
// 127.0.0.1 and speaks as much TDS 7.4 as System.Data.SqlClient needs for the page's SQL batches
// and sp_executesql calls; Microsoft.Data.Sqlite stores and queries the data in a SQLite file.
// A new file is made from the schema file it is given.
// Usage: dotnet SqlServer.dll [--port 1433] [--db hospital.db] [--schema db/schema.sql]
using System.Buffers.Binary;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Microsoft.Data.Sqlite;

var settings = new Dictionary<string, string> { ["--port"] = "1433", ["--db"] = "hospital.db", ["--schema"] = "" };
for (int i = 0; i + 1 < args.Length; i += 2)
    settings[args[i]] = args[i + 1];
string connectionString = new SqliteConnectionStringBuilder { DataSource = settings["--db"] }.ToString();
if (!File.Exists(settings["--db"]) && settings["--schema"] != "")
{
    using var con = new SqliteConnection(connectionString);
    con.Open();
    new SqliteCommand(File.ReadAllText(settings["--schema"]), con).ExecuteNonQuery();
}
var listener = new TcpListener(IPAddress.Loopback, int.Parse(settings["--port"]));
listener.Start();
Console.WriteLine($"SQL Server stand-in on 127.0.0.1:{settings["--port"]}, data in {settings["--db"]}");
var gate = new object();
while (true)
{
    TcpClient client = await listener.AcceptTcpClientAsync();
    _ = Task.Run(() => Serve(client));
}

void Serve(TcpClient client)
{
    using var db = new SqliteConnection(connectionString);
    using (client)
    {
        db.Open();
        NetworkStream net = client.GetStream();
        try
        {
            while (Read(net, out byte type) is byte[] data)
            {
                Write(net, type switch
                {
                    0x12 => PreLoginReply(),
                    0x10 => LoginReply(),
                    0x01 => Execute(db, Encoding.Unicode.GetString(data.AsSpan(BitConverter.ToInt32(data))), [], false),
                    0x03 => Rpc(db, data),
                    _ => Tokens(w => Done(w, 0xFD, 0x20, 0, 0)), // an attention, acknowledged
                });
            }
        }
        catch (IOException)
        {
        }
    }
}

// sp_executesql (procedure id 10): its statement, its declaration, then the named values.
byte[] Rpc(SqliteConnection db, byte[] data)
{
    var r = new BinaryReader(new MemoryStream(data));
    r.BaseStream.Position = r.ReadInt32(); // past ALL_HEADERS
    if (r.ReadUInt16() != 0xFFFF || r.ReadUInt16() != 10)
        return Error("Only sp_executesql is served here.", 0xFE);
    r.ReadUInt16(); // option flags
    var values = new List<(string Name, object? Value)>();
    while (r.BaseStream.Position < data.Length)
    {
        string name = Encoding.Unicode.GetString(r.ReadBytes(r.ReadByte() * 2));
        r.ReadByte(); // status flags
        values.Add((name, ReadValue(r)));
    }
    return Execute(db, (string)values[0].Value!, values.Skip(2), true);
}

byte[] Execute(SqliteConnection db, string sql, IEnumerable<(string Name, object? Value)> parameters, bool rpc)
{
    byte done = rpc ? (byte)0xFE : (byte)0xFD;
    lock (gate)
    {
        try
        {
            using var cmd = new SqliteCommand(sql, db);
            foreach (var (name, value) in parameters)
                cmd.Parameters.AddWithValue(name, value ?? DBNull.Value);
            using var reader = cmd.ExecuteReader();
            return Tokens(w =>
            {
                do
                {
                    if (reader.FieldCount > 0)
                        WriteResult(w, reader, rpc ? (byte)0xFF : (byte)0xFD);
                } while (reader.NextResult());
                int affected = reader.RecordsAffected;
                Done(w, done, (ushort)(affected >= 0 ? 0x10 : 0), 0, Math.Max(affected, 0));
            });
        }
        catch (Exception ex)
        {
            return Error(ex.Message, done);
        }
    }
}

// A result set: COLMETADATA, a ROW for each row, and a DONE with the row count. Columns whose
// declared type names an integer, a float or a date go as int, float and datetime; the rest as
// nvarchar(4000).
static void WriteResult(BinaryWriter w, SqliteDataReader reader, byte done)
{
    var kinds = new char[reader.FieldCount];
    w.Write((byte)0x81);
    w.Write((ushort)reader.FieldCount);
    for (int i = 0; i < kinds.Length; i++)
    {
        string declared = reader.GetDataTypeName(i).ToUpperInvariant();
        kinds[i] = declared.Contains("INT") ? 'i' : declared.Contains("REAL") || declared.Contains("FLOAT") ? 'f' : declared.Contains("DATE") ? 'd' : 's';
        w.Write(0); // user type
        w.Write((ushort)1); // nullable
        w.Write(kinds[i] switch { 'i' => [0x26, 4], 'f' => [0x6D, 8], 'd' => [0x6F, 8], _ => (byte[])[0xE7, 0x40, 0x1F, .. Collation] });
        w.Write(BVarChar(reader.GetName(i)));
    }
    long rows = 0;
    while (reader.Read())
    {
        rows++;
        w.Write((byte)0xD1);
        for (int i = 0; i < kinds.Length; i++)
        {
            if (reader.IsDBNull(i))
            {
                if (kinds[i] == 's')
                    w.Write((ushort)0xFFFF);
                else
                    w.Write((byte)0);
                continue;
            }
            switch (kinds[i])
            {
                case 'i': w.Write((byte)4); w.Write(reader.GetInt32(i)); break;
                case 'f': w.Write((byte)8); w.Write(reader.GetDouble(i)); break;
                case 'd':
                    DateTime t = reader.GetDateTime(i);
                    w.Write((byte)8);
                    w.Write((t.Date - new DateTime(1900, 1, 1)).Days);
                    w.Write((uint)Math.Round(t.TimeOfDay.TotalMilliseconds * 0.3));
                    break;
                default:
                    byte[] text = Encoding.Unicode.GetBytes(reader.GetString(i));
                    w.Write((ushort)text.Length);
                    w.Write(text);
                    break;
            }
        }
    }
    Done(w, done, 0x11, 0xC1, rows); // more, with a count, of a SELECT
}

// A parameter's TYPE_INFO and value: nvarchar (also as PLP), intn, fltn and datetimn.
static object? ReadValue(BinaryReader r)
{
    byte type = r.ReadByte();
    if (type == 0xE7)
    {
        ushort max = r.ReadUInt16();
        r.ReadBytes(5); // collation
        if (max != 0xFFFF)
        {
            ushort length = r.ReadUInt16();
            return length == 0xFFFF ? null : Encoding.Unicode.GetString(r.ReadBytes(length));
        }
        if (r.ReadUInt64() == ulong.MaxValue)
            return null;
        var text = new MemoryStream();
        for (int chunk; (chunk = r.ReadInt32()) != 0;)
            text.Write(r.ReadBytes(chunk));
        return Encoding.Unicode.GetString(text.ToArray());
    }
    r.ReadByte(); // the type's size
    byte[] v = r.ReadBytes(r.ReadByte());
    if (v.Length == 0)
        return null;
    return type switch
    {
        0x26 => v.Length switch { 1 => v[0], 2 => BitConverter.ToInt16(v), 4 => BitConverter.ToInt32(v), _ => BitConverter.ToInt64(v) },
        0x6D => v.Length == 4 ? BitConverter.ToSingle(v) : BitConverter.ToDouble(v),
        0x6F => new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(v)).AddMilliseconds(BitConverter.ToUInt32(v, 4) / 0.3).ToString("yyyy-MM-dd HH:mm:ss.fff"),
        _ => throw new NotSupportedException($"TDS type 0x{type:X2} is not served here."),
    };
}

// PRELOGIN: version 15.0, encryption not supported, no instance, no MARS.
static byte[] PreLoginReply() =>
    [0, 0, 21, 0, 6, 1, 0, 27, 0, 1, 2, 0, 28, 0, 1, 4, 0, 29, 0, 1, 0xFF, 15, 0, 0, 0, 0, 0, 2, 0, 0];

// Any login is taken: database and collation ENVCHANGEs, LOGINACK for TDS 7.4, DONE.
static byte[] LoginReply() => Tokens(w =>
{
    EnvChange(w, 1, BVarChar("hospital"), BVarChar("master"));
    EnvChange(w, 7, [5, .. Collation], [0]);
    byte[] name = BVarChar("SQL Server stand-in");
    w.Write((byte)0xAD);
    w.Write((ushort)(1 + 4 + name.Length + 4));
    w.Write((byte)1);
    w.Write(new byte[] { 0x74, 0, 0, 4 });
    w.Write(name);
    w.Write(new byte[] { 15, 0, 0, 0 });
    Done(w, 0xFD, 0, 0, 0);
});

static byte[] Error(string message, byte done) => Tokens(w =>
{
    byte[] text = Encoding.Unicode.GetBytes(message);
    byte[] server = BVarChar("stand-in");
    w.Write((byte)0xAA);
    w.Write((ushort)(4 + 1 + 1 + 2 + text.Length + server.Length + 1 + 4));
    w.Write(50000); // number
    w.Write((byte)1); // state
    w.Write((byte)16); // class: an error the client throws as SqlException
    w.Write((ushort)message.Length);
    w.Write(text);
    w.Write(server);
    w.Write((byte)0); // procedure
    w.Write(1); // line
    Done(w, done, 2, 0, 0); // with an error
});

static void EnvChange(BinaryWriter w, byte type, byte[] newValue, byte[] oldValue)
{
    w.Write((byte)0xE3);
    w.Write((ushort)(1 + newValue.Length + oldValue.Length));
    w.Write(type);
    w.Write(newValue);
    w.Write(oldValue);
}

static void Done(BinaryWriter w, byte token, ushort status, ushort command, long count)
{
    w.Write(token);
    w.Write(status);
    w.Write(command);
    w.Write(count);
}

static byte[] Tokens(Action<BinaryWriter> write)
{
    var stream = new MemoryStream();
    using (var w = new BinaryWriter(stream))
        write(w);
    return stream.ToArray();
}

static byte[] BVarChar(string s) => [(byte)s.Length, .. Encoding.Unicode.GetBytes(s)];

// A message: packets up to the one whose status has EOM; null when the client has gone.
static byte[]? Read(Stream s, out byte type)
{
    var message = new MemoryStream();
    byte[] header = new byte[8];
    do
    {
        type = 0;
        if (s.ReadAtLeast(header, 8, false) < 8)
            return null;
        type = header[0];
        byte[] body = new byte[BinaryPrimitives.ReadUInt16BigEndian(header.AsSpan(2)) - 8];
        if (s.ReadAtLeast(body, body.Length, false) < body.Length)
            return null;
        message.Write(body);
    } while ((header[1] & 1) == 0);
    return message.ToArray();
}

// A reply in packets of at most 4096 bytes, the last with EOM.
static void Write(Stream s, byte[] payload)
{
    int offset = 0;
    do
    {
        int n = Math.Min(4088, payload.Length - offset);
        byte[] packet = new byte[n + 8];
        packet[0] = 4;
        packet[1] = (byte)(offset + n == payload.Length ? 1 : 0);
        BinaryPrimitives.WriteUInt16BigEndian(packet.AsSpan(2), (ushort)(n + 8));
        packet[6] = 1;
        payload.AsSpan(offset, n).CopyTo(packet.AsSpan(8));
        s.Write(packet);
        offset += n;
    } while (offset < payload.Length);
}

partial class Program
{
    // SQL_Latin1_General_CP1_CI_AS
    static readonly byte[] Collation = [0x09, 0x04, 0xD0, 0x00, 0x34];
}
