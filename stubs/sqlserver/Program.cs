// Stand-in for the SQL Server machines (the database server and the time machines): a small
// TDS 7.4 server on 127.0.0.1:1433 that hands each login and each SQL batch on to this
// machine's PostgreSQL, which does the real work. Only what the library's callers need:
// PRELOGIN without TLS, LOGIN7, and SQLBatch answering int/bigint and timestamp columns.
using System.Net;
using System.Net.Sockets;
using System.Text;
using Npgsql;

TcpListener listener = new TcpListener(IPAddress.Loopback, 1433);
listener.Start();
while (true)
{
    TcpClient client = listener.AcceptTcpClient();
    _ = Task.Run(() => Serve(client));
}

static void Serve(TcpClient client)
{
    NpgsqlConnection pg = null;
    try
    {
        using NetworkStream stream = client.GetStream();
        while (true)
        {
            byte[] data = Read(stream, out byte type);
            BinaryWriter w = new BinaryWriter(new MemoryStream(), Encoding.Unicode);
            if (type == 0x12) // PRELOGIN: VERSION 15.0, ENCRYPTION NOT_SUP
                w.Write(new byte[] { 0, 0, 11, 0, 6, 1, 0, 17, 0, 1, 0xFF, 15, 0, 0, 0, 0, 0, 2 });
            else if (type == 0x10)
                pg = Login(data, w);
            else if (type == 0x01) // the ALL_HEADERS block starts with its own length
                Batch(pg, Encoding.Unicode.GetString(data, BitConverter.ToInt32(data), data.Length - BitConverter.ToInt32(data)), w);
            Send(stream, ((MemoryStream)w.BaseStream).ToArray());
            if (type == 0x10 && pg == null)
                return;
        }
    }
    catch (IOException) { } // the client went away
    finally
    {
        pg?.Dispose();
        client.Dispose();
    }
}

static NpgsqlConnection Login(byte[] d, BinaryWriter w)
{
    // Each field is an offset and a length in characters, at fixed places of the LOGIN7 record.
    string Field(int at, bool password)
    {
        byte[] b = d.AsSpan(BitConverter.ToUInt16(d, at), BitConverter.ToUInt16(d, at + 2) * 2).ToArray();
        for (int i = 0; password && i < b.Length; i++)
        {
            int x = b[i] ^ 0xA5;
            b[i] = (byte)(x << 4 | x >> 4);
        }
        return Encoding.Unicode.GetString(b);
    }
    string database = Field(68, false);
    NpgsqlConnection pg = new NpgsqlConnection(new NpgsqlConnectionStringBuilder { Host = "127.0.0.1", Username = Field(40, false), Password = Field(44, true), Database = database, Pooling = false }.ConnectionString);
    try
    {
        pg.Open();
    }
    catch (NpgsqlException e)
    {
        pg.Dispose();
        Error(w, 18456, 14, e.Message);
        return null;
    }
    w.Write((byte)0xE3); // ENVCHANGE: database
    w.Write((ushort)(3 + database.Length * 2));
    w.Write((byte)1);
    Text(w, database);
    Text(w, "");
    w.Write((byte)0xAD); // LOGINACK
    w.Write((ushort)(10 + 2 * "PostgreSQL".Length));
    w.Write(new byte[] { 1, 0x74, 0, 0, 4 });
    Text(w, "PostgreSQL");
    w.Write(new byte[] { 15, 0, 0, 0 });
    Done(w, 0, 0);
    return pg;
}

static void Batch(NpgsqlConnection pg, string sql, BinaryWriter w)
{
    try
    {
        using NpgsqlCommand cmd = new NpgsqlCommand(sql, pg);
        using NpgsqlDataReader r = cmd.ExecuteReader();
        long rows = 0;
        if (r.FieldCount > 0)
        {
            w.Write((byte)0x81); // COLMETADATA
            w.Write((ushort)r.FieldCount);
            for (int i = 0; i < r.FieldCount; i++)
            {
                Type t = r.GetFieldType(i);
                w.Write(0); // user type
                w.Write((ushort)1); // nullable
                w.Write(t == typeof(DateTime) ? new byte[] { 0x6F, 8 } : t == typeof(long) ? new byte[] { 0x26, 8 } : t == typeof(int) ? new byte[] { 0x26, 4 } : throw new NotSupportedException("column type " + t));
                Text(w, r.GetName(i));
            }
            while (r.Read())
            {
                rows++;
                w.Write((byte)0xD1); // ROW
                for (int i = 0; i < r.FieldCount; i++)
                {
                    object v = r.GetValue(i);
                    w.Write((byte)(v is DBNull ? 0 : v is int ? 4 : 8));
                    if (v is DateTime time)
                    {
                        // days since 1900-01-01, then the time of day in 1/300 s
                        long ticks = ((time - new DateTime(1900, 1, 1)).Ticks * 3 + 50000) / 100000;
                        w.Write((int)(ticks / 25920000));
                        w.Write((int)(ticks % 25920000));
                    }
                    else if (v is int n)
                        w.Write(n);
                    else if (v is long l)
                        w.Write(l);
                }
            }
        }
        Done(w, 0x10, rows);
    }
    catch (Exception e) when (e is NpgsqlException || e is NotSupportedException)
    {
        w.BaseStream.SetLength(0);
        Error(w, 50000, 16, e.Message);
    }
}

static void Error(BinaryWriter w, int number, byte severity, string message)
{
    w.Write((byte)0xAA);
    w.Write((ushort)(14 + message.Length * 2));
    w.Write(number);
    w.Write((byte)1);
    w.Write(severity);
    w.Write((ushort)message.Length);
    w.Write(Encoding.Unicode.GetBytes(message));
    w.Write(new byte[6]); // no server or procedure name, line 0
    Done(w, 2, 0);
}

static void Done(BinaryWriter w, ushort status, long rows)
{
    w.Write((byte)0xFD);
    w.Write(status);
    w.Write((ushort)0);
    w.Write(rows);
}

static void Text(BinaryWriter w, string s)
{
    w.Write((byte)s.Length);
    w.Write(Encoding.Unicode.GetBytes(s));
}

// A message may span packets; the last one has bit 0 of its status set.
static byte[] Read(Stream s, out byte type)
{
    MemoryStream message = new MemoryStream();
    byte[] header = new byte[8];
    do
    {
        s.ReadExactly(header);
        type = header[0];
        byte[] body = new byte[(header[2] << 8 | header[3]) - 8];
        s.ReadExactly(body);
        message.Write(body);
    } while ((header[1] & 1) == 0);
    return message.ToArray();
}

static void Send(Stream s, byte[] body)
{
    for (int at = 0; ; at += 4088)
    {
        int n = Math.Min(4088, body.Length - at);
        bool last = at + n == body.Length;
        s.Write(new byte[] { 4, (byte)(last ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), 0, 0, 0, 0 });
        s.Write(body, at, n);
        if (last)
            return;
    }
}
