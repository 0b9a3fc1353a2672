// SQL Server stand-in for the example site and the tests: SQL Server can't be had here.
// A small TDS server on localhost (port 1433, or the first argument) for System.Data.SqlClient:
// pre-login (it offers no encryption), login (any user, any password) and SQL batches, which it
// runs on SQLite, filled at start from Dravinix.sql, answering with the real columns and rows,
// the row count or the error.
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Microsoft.Data.Sqlite;

// All connections share this one in-memory SQLite database, so a write from one client is seen by
// the others and is lost when the process stops, whereas SQL Server keeps its data on disk.
var database = new SqliteConnection("Data Source=:memory:");
database.Open();
using (var setup = database.CreateCommand())
{
    setup.CommandText = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Dravinix.sql"));
    setup.ExecuteNonQuery();
}
int port = args.Length > 0 ? int.Parse(args[0]) : 1433;
var listener = new TcpListener(IPAddress.Loopback, port);
listener.Start();
Console.WriteLine($"SQL Server stand-in on localhost:{port}");
while (true)
{
    var client = await listener.AcceptTcpClientAsync();
    _ = Task.Run(() => Serve(client));
}

void Serve(TcpClient client)
{
    using (client)
    {
        var stream = client.GetStream();
        try
        {
            while (true)
            {
                var (type, data) = ReadMessage(stream);
                switch (type)
                {
                    case 0x12: Send(stream, PreLogin()); break;
                    // Any login gets LOGINACK and DONE at once, while SQL Server checks the
                    // credentials and also sends ENVCHANGE tokens for the database, language and
                    // packet size.
                    case 0x10: Send(stream, Tokens(LoginAck, w => Done(w, 0, 0))); break;
                    case 0x01:
                        int headers = BitConverter.ToInt32(data, 0);
                        Send(stream, Batch(Encoding.Unicode.GetString(data, headers, data.Length - headers)));
                        break;
                    // Other requests are not run here, such as the RPC calls SqlClient makes for
                    // commands with parameters: they get only a DONE with status 0x20, where SQL
                    // Server would execute them.
                    default: Send(stream, Tokens(w => Done(w, 0x20, 0))); break;
                }
            }
        }
        catch (IOException) { }
    }
}

// A message is one or more packets: an 8-byte header (type, status with 1 on the last, length)
// and the payload.
static (byte, byte[]) ReadMessage(Stream stream)
{
    var data = new MemoryStream();
    var header = new byte[8];
    do
    {
        stream.ReadExactly(header);
        var payload = new byte[(header[2] << 8 | header[3]) - 8];
        stream.ReadExactly(payload);
        data.Write(payload);
    } while ((header[1] & 1) == 0);
    return (header[0], data.ToArray());
}

static void Send(Stream stream, byte[] reply)
{
    int offset = 0;
    for (byte id = 1; ; id++)
    {
        int size = Math.Min(4088, reply.Length - offset);
        bool last = offset + size == reply.Length;
        stream.Write([0x04, (byte)(last ? 1 : 0), (byte)((size + 8) >> 8), (byte)(size + 8), 0, 0, id, 0]);
        stream.Write(reply, offset, size);
        offset += size;
        if (last) return;
    }
}

static byte[] Tokens(params Action<BinaryWriter>[] writers)
{
    var buffer = new MemoryStream();
    var writer = new BinaryWriter(buffer, Encoding.Unicode);
    foreach (var write in writers)
        write(writer);
    return buffer.ToArray();
}

// Options VERSION and ENCRYPTION (2: not supported), then the terminator and their data.
static byte[] PreLogin() => [0x00, 0, 11, 0, 6, 0x01, 0, 17, 0, 1, 0xFF, 11, 0, 0, 0, 0, 0, 0x02];

static void LoginAck(BinaryWriter w)
{
    var name = Encoding.Unicode.GetBytes("SQL Server stand-in");
    w.Write((byte)0xAD);
    w.Write((ushort)(1 + 4 + 1 + name.Length + 4));
    w.Write((byte)1);
    w.Write(new byte[] { 0x74, 0, 0, 4 });
    w.Write((byte)(name.Length / 2));
    w.Write(name);
    w.Write(new byte[] { 11, 0, 0, 0 });
}

// SqlClient counts the rows of a DONE as affected only when its command is not a select (0xC1).
static void Done(BinaryWriter w, ushort status, long count, ushort command = 0)
{
    w.Write((byte)0xFD);
    w.Write(status);
    w.Write(command);
    w.Write(count);
}

static void Text(BinaryWriter w, string text, bool shortLength)
{
    if (shortLength) w.Write((byte)text.Length); else w.Write((ushort)text.Length);
    w.Write(Encoding.Unicode.GetBytes(text));
}

byte[] Batch(string sql) => Tokens(w =>
{
    lock (database)
    {
        try
        {
            using var command = database.CreateCommand();
            command.CommandText = sql;
            using var reader = command.ExecuteReader();
            do
            {
                if (reader.FieldCount == 0) continue;
                var kinds = new char[reader.FieldCount];
                w.Write((byte)0x81);
                w.Write((ushort)reader.FieldCount);
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    string type = reader.GetDataTypeName(i).ToUpperInvariant();
                    kinds[i] = type.Contains("INT") ? (type.StartsWith("BIGINT") || type == "INTEGER" ? 'L' : 'I')
                        : type.Contains("REAL") || type.Contains("FLOA") || type.Contains("DOUB") || type.Contains("DEC") || type.Contains("NUM") ? 'F' : 'S';
                    w.Write(0);
                    w.Write((ushort)1);
                    switch (kinds[i])
                    {
                        case 'I': w.Write(new byte[] { 0x26, 4 }); break;
                        case 'L': w.Write(new byte[] { 0x26, 8 }); break;
                        case 'F': w.Write(new byte[] { 0x6D, 8 }); break;
                        default: w.Write(new byte[] { 0xE7, 0x40, 0x1F, 0x09, 0x04, 0xD0, 0x00, 0x34 }); break;
                    }
                    Text(w, reader.GetName(i), true);
                }
                long rows = 0;
                for (; reader.Read(); rows++)
                {
                    w.Write((byte)0xD1);
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        object value = reader.GetValue(i);
                        if (value is DBNull)
                        {
                            if (kinds[i] == 'S') w.Write(ushort.MaxValue); else w.Write((byte)0);
                            continue;
                        }
                        switch (kinds[i])
                        {
                            case 'I': w.Write((byte)4); w.Write(Convert.ToInt32(value)); break;
                            case 'L': w.Write((byte)8); w.Write(Convert.ToInt64(value)); break;
                            case 'F': w.Write((byte)8); w.Write(Convert.ToDouble(value)); break;
                            default:
                                var text = Encoding.Unicode.GetBytes(Convert.ToString(value, CultureInfo.InvariantCulture));
                                w.Write((ushort)text.Length);
                                w.Write(text);
                                break;
                        }
                    }
                }
                Done(w, 0x11, rows, 0xC1);
            } while (reader.NextResult());
            Done(w, (ushort)(reader.RecordsAffected >= 0 ? 0x10 : 0), Math.Max(0, reader.RecordsAffected));
        }
        catch (SqliteException e)
        {
            var error = Tokens(e2 =>
            {
                e2.Write(50000);
                e2.Write((byte)1);
                e2.Write((byte)16);
                Text(e2, e.Message, false);
                Text(e2, "localhost", true);
                Text(e2, "", true);
                e2.Write(1);
            });
            w.Write((byte)0xAA);
            w.Write((ushort)error.Length);
            w.Write(error);
            Done(w, 0x02, 0);
        }
    }
});
