// Stand-in for Microsoft SQL Server, which can't be had on these machines.
// It speaks just enough of the TDS wire protocol on 127.0.0.1 for Mono's System.Data.SqlClient
// (PRELOGIN without TLS, LOGIN7, SQL batches, RPC) and hands the SQL to SQLite through
// Mono.Data.Sqlite. Only the T-SQL forms that the site's pages and db/ use are rewritten.
// Usage: mono TdsServer.exe <port> <database file> <T-SQL script to run on a new database>
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Mono.Data.Sqlite;

class TdsServer
{
    const int PacketSize = 4096;
    // Chinese_PRC_CI_AS: LCID 0x0804, ignore case, kana and width; code page 936.
    static readonly byte[] Collation = { 0x04, 0x08, 0xD0, 0x00, 0x00 };
    static readonly Encoding Gbk = Encoding.GetEncoding(936);
    static SqliteConnection db;
    static readonly object dbLock = new object();

    static void Main(string[] args)
    {
        int port = int.Parse(args[0]);
        bool fresh = !File.Exists(args[1]);
        SqliteFunction.RegisterFunction(typeof(ChinesePrcCiAs));
        db = new SqliteConnection("Data Source=" + args[1]);
        db.Open();
        if (fresh)
        {
            Exec("create table sys_procedures (name text primary key, body text)");
            RunScript(File.ReadAllText(args[2]));
        }
        TcpListener listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:" + port);
        while (true)
        {
            TcpClient client = listener.AcceptTcpClient();
            Thread t = new Thread(() => Serve(client));
            t.IsBackground = true;
            t.Start();
        }
    }

    static void RunScript(string script)
    {
        foreach (string batch in Regex.Split(script, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
        {
            if (batch.Trim() != "")
                Exec(batch);
        }
    }

    // ---- connection ----

    static void Serve(TcpClient client)
    {
        using (client)
        {
            NetworkStream stream = client.GetStream();
            try
            {
                while (true)
                {
                    byte type;
                    byte[] msg = ReadMessage(stream, out type);
                    if (msg == null)
                        return;
                    Reply reply = new Reply();
                    switch (type)
                    {
                        case 0x12: Send(stream, PreloginReply(), 0x04); continue;
                        case 0x10: LoginReply(reply); break;
                        case 0x01: Batch(msg, reply); break;
                        case 0x03: Rpc(msg, reply); break;
                        case 0x06: reply.Done(0xFD, 0x20, 0, 0); break;
                        default: reply.Error("Unsupported TDS packet type " + type); reply.Done(0xFD, 0x02, 0, 0); break;
                    }
                    Send(stream, reply.Bytes(), 0x04);
                }
            }
            catch (IOException)
            {
            }
        }
    }

    static byte[] ReadMessage(Stream s, out byte type)
    {
        MemoryStream msg = new MemoryStream();
        type = 0;
        while (true)
        {
            byte[] head = ReadExact(s, 8);
            if (head == null)
                return null;
            type = head[0];
            int len = (head[2] << 8) | head[3];
            byte[] body = ReadExact(s, len - 8);
            if (body == null)
                return null;
            msg.Write(body, 0, body.Length);
            if ((head[1] & 0x01) != 0)
                return msg.ToArray();
        }
    }

    static byte[] ReadExact(Stream s, int n)
    {
        byte[] buf = new byte[n];
        int got = 0;
        while (got < n)
        {
            int r = s.Read(buf, got, n - got);
            if (r <= 0)
                return null;
            got += r;
        }
        return buf;
    }

    static void Send(Stream s, byte[] data, byte type)
    {
        int pos = 0;
        byte id = 1;
        do
        {
            int chunk = Math.Min(PacketSize - 8, data.Length - pos);
            bool last = pos + chunk >= data.Length;
            byte[] packet = new byte[chunk + 8];
            packet[0] = type;
            packet[1] = (byte)(last ? 1 : 0);
            packet[2] = (byte)((chunk + 8) >> 8);
            packet[3] = (byte)(chunk + 8);
            packet[6] = id++;
            Buffer.BlockCopy(data, pos, packet, 8, chunk);
            s.Write(packet, 0, packet.Length);
            pos += chunk;
        } while (pos < data.Length);
        s.Flush();
    }

    static byte[] PreloginReply()
    {
        // VERSION and ENCRYPTION (2: not supported), then the terminator.
        return new byte[] { 0x00, 0, 11, 0, 6, 0x01, 0, 17, 0, 1, 0xFF, 10, 0, 0x06, 0x40, 0, 0, 0x02 };
    }

    static void LoginReply(Reply r)
    {
        r.EnvChange(1, r.BVarChar("master"), r.BVarChar("master"));
        r.EnvChange(7, new byte[] { 5, Collation[0], Collation[1], Collation[2], Collation[3], Collation[4] }, new byte[] { 0 });
        r.EnvChange(4, r.BVarChar(PacketSize.ToString()), r.BVarChar(PacketSize.ToString()));
        MemoryStream ack = new MemoryStream();
        ack.WriteByte(1);
        ack.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 }, 0, 4);
        byte[] name = r.BVarChar("Microsoft SQL Server");
        ack.Write(name, 0, name.Length);
        ack.Write(new byte[] { 10, 0, 0, 0 }, 0, 4);
        r.Token(0xAD, ack.ToArray());
        r.Done(0xFD, 0, 0, 0);
    }

    // ---- requests ----

    static int SkipAllHeaders(byte[] msg)
    {
        int total = BitConverter.ToInt32(msg, 0);
        return (total >= 4 && total <= msg.Length && total < 1024) ? total : 0;
    }

    static void Batch(byte[] msg, Reply r)
    {
        int start = SkipAllHeaders(msg);
        string sql = Encoding.Unicode.GetString(msg, start, msg.Length - start);
        // Without parameters, a command that wants results comes wrapped as sp_executesql N'...'.
        Match m = Regex.Match(sql, @"^\s*(?:exec\s+)?sp_executesql\s+N'((?:[^']|'')*)'\s*$", RegexOptions.Singleline | RegexOptions.IgnoreCase);
        if (m.Success)
            sql = m.Groups[1].Value.Replace("''", "'");
        if (Regex.IsMatch(sql, @"^\s*(exec\s+)?sp_reset_connection\s*$", RegexOptions.IgnoreCase))
        {
            r.Done(0xFD, 0, 0, 0);
            return;
        }
        Run(sql, null, r, 0xFD);
    }

    static void Rpc(byte[] msg, Reply r)
    {
        int pos = SkipAllHeaders(msg);
        int nameLen = BitConverter.ToUInt16(msg, pos);
        pos += 2;
        string proc;
        if (nameLen == 0xFFFF)
        {
            int procId = BitConverter.ToUInt16(msg, pos);
            pos += 2;
            proc = procId == 10 ? "sp_executesql" : "procid " + procId;
        }
        else
        {
            proc = Encoding.Unicode.GetString(msg, pos, nameLen * 2);
            pos += nameLen * 2;
        }
        pos += 2;
        List<KeyValuePair<string, object>> args = new List<KeyValuePair<string, object>>();
        while (pos < msg.Length)
        {
            int n = msg[pos++];
            string pname = Encoding.Unicode.GetString(msg, pos, n * 2);
            pos += n * 2 + 1;
            args.Add(new KeyValuePair<string, object>(pname, ReadParam(msg, ref pos)));
        }
        if (proc.ToLower() == "sp_executesql")
        {
            string sql = (string)args[0].Value;
            Dictionary<string, object> named = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            for (int i = 2; i < args.Count; i++)
                named[args[i].Key] = args[i].Value;
            Run(sql, named, r, 0xFD);
            return;
        }
        if (proc.ToLower() == "sp_reset_connection")
        {
            r.Done(0xFD, 0, 0, 0);
            return;
        }
        CallProcedure(proc, args, r);
    }

    static object ReadParam(byte[] msg, ref int pos)
    {
        byte type = msg[pos++];
        int len;
        switch (type)
        {
            case 0x26: case 0x6D: case 0x6F: case 0x68:
                pos++;
                len = msg[pos++];
                if (len == 0)
                    return null;
                object v = FixedValue(type, msg, pos, len);
                pos += len;
                return v;
            case 0x30: v = (long)msg[pos]; pos += 1; return v;
            case 0x34: v = (long)BitConverter.ToInt16(msg, pos); pos += 2; return v;
            case 0x38: v = (long)BitConverter.ToInt32(msg, pos); pos += 4; return v;
            case 0x7F: v = BitConverter.ToInt64(msg, pos); pos += 8; return v;
            case 0x3E: v = BitConverter.ToDouble(msg, pos); pos += 8; return v;
            case 0xA7: case 0xAF: case 0xE7: case 0xEF:
                pos += 2 + 5;
                len = BitConverter.ToUInt16(msg, pos);
                pos += 2;
                if (len == 0xFFFF)
                    return null;
                string s = type >= 0xE7 ? Encoding.Unicode.GetString(msg, pos, len) : Gbk.GetString(msg, pos, len);
                pos += len;
                return s;
            case 0x63: case 0x23:
                pos += 4 + 5;
                len = BitConverter.ToInt32(msg, pos);
                pos += 4;
                if (len < 0)
                    return null;
                s = type == 0x63 ? Encoding.Unicode.GetString(msg, pos, len) : Gbk.GetString(msg, pos, len);
                pos += len;
                return s;
            default:
                throw new NotSupportedException("Unsupported parameter type 0x" + type.ToString("X2"));
        }
    }

    static object FixedValue(byte type, byte[] msg, int pos, int len)
    {
        if (type == 0x6D)
            return len == 4 ? (double)BitConverter.ToSingle(msg, pos) : BitConverter.ToDouble(msg, pos);
        if (type == 0x6F)
            return new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(msg, pos)).AddMilliseconds(BitConverter.ToInt32(msg, pos + 4) * 10 / 3.0).ToString("yyyy-MM-dd HH:mm:ss");
        if (len == 1)
            return (long)msg[pos];
        if (len == 2)
            return (long)BitConverter.ToInt16(msg, pos);
        if (len == 4)
            return (long)BitConverter.ToInt32(msg, pos);
        return BitConverter.ToInt64(msg, pos);
    }

    static void CallProcedure(string proc, List<KeyValuePair<string, object>> args, Reply r)
    {
        string body = null;
        lock (dbLock)
        {
            using (SqliteCommand cmd = new SqliteCommand("select body from sys_procedures where name=@name", db))
            {
                cmd.Parameters.AddWithValue("@name", proc.ToLower());
                body = cmd.ExecuteScalar() as string;
            }
        }
        if (body == null)
        {
            r.Error("Could not find stored procedure '" + proc + "'.");
            r.Done(0xFE, 0x02, 0, 0);
            return;
        }
        Dictionary<string, object> named = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        foreach (KeyValuePair<string, object> a in args)
            named[a.Key] = a.Value;
        if (Run(body, named, r, 0xFF))
        {
            r.ReturnStatus(0);
            r.Done(0xFE, 0, 0, 0);
        }
        else
        {
            r.Done(0xFE, 0x02, 0, 0);
        }
    }

    // ---- SQL ----

    static string Rewrite(string sql)
    {
        sql = Regex.Replace(sql, @"getdate\(\)", "(datetime('now','localtime'))", RegexOptions.IgnoreCase);
        if (Regex.IsMatch(sql, @"^\s*create\s+table\b", RegexOptions.IgnoreCase))
            sql = Regex.Replace(sql, @"\b(n?varchar\s*\(\s*\w+\s*\)|n?char\s*\(\s*\d+\s*\)|n?text)(?=\s*[,)\s])", "$1 collate nocase", RegexOptions.IgnoreCase);
        sql = Regex.Replace(sql, @"\bint\s+identity\s*\(\s*1\s*,\s*1\s*\)(\s+(not\s+null|primary\s+key))*", "integer primary key autoincrement", RegexOptions.IgnoreCase);
        Match top = Regex.Match(sql, @"^(\s*select\s+(?:distinct\s+)?)top\s+(\d+)\s+", RegexOptions.IgnoreCase);
        if (top.Success)
            sql = top.Groups[1].Value + sql.Substring(top.Length).TrimEnd().TrimEnd(';') + " limit " + top.Groups[2].Value;
        return sql;
    }

    static void Exec(string sql)
    {
        Match proc = Regex.Match(sql, @"^\s*create\s+proc(?:edure)?\s+(\w+).*?\bas\b(.*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        if (proc.Success)
        {
            using (SqliteCommand cmd = new SqliteCommand("insert into sys_procedures (name,body) values (@n,@b)", db))
            {
                cmd.Parameters.AddWithValue("@n", proc.Groups[1].Value.ToLower());
                cmd.Parameters.AddWithValue("@b", proc.Groups[2].Value.Trim());
                cmd.ExecuteNonQuery();
            }
            return;
        }
        using (SqliteCommand cmd = new SqliteCommand(Rewrite(sql), db))
            cmd.ExecuteNonQuery();
    }

    // Runs the SQL and writes its result sets and a closing DONE token; false when it failed.
    static bool Run(string sql, Dictionary<string, object> args, Reply r, byte doneToken)
    {
        lock (dbLock)
        {
            try
            {
                using (SqliteCommand cmd = new SqliteCommand(Rewrite(sql), db))
                {
                    if (args != null)
                    {
                        foreach (KeyValuePair<string, object> a in args)
                        {
                            if (sql.IndexOf(a.Key, StringComparison.OrdinalIgnoreCase) >= 0)
                                cmd.Parameters.AddWithValue(a.Key, a.Value ?? DBNull.Value);
                        }
                    }
                    using (SqliteDataReader reader = cmd.ExecuteReader())
                    {
                        int rows = -1;
                        do
                        {
                            if (reader.FieldCount > 0)
                            {
                                if (rows >= 0)
                                    r.Done(doneToken, 0x11, 0xC1, rows);
                                rows = r.ResultSet(reader);
                            }
                        } while (reader.NextResult());
                        if (rows >= 0)
                            r.Done(doneToken, 0x10, 0xC1, rows);
                        else if (doneToken == 0xFD)
                            r.Done(0xFD, 0x10, 0, Math.Max(reader.RecordsAffected, 0));
                        return true;
                    }
                }
            }
            catch (Exception e)
            {
                r.Error(e.Message);
                if (doneToken == 0xFD)
                    r.Done(0xFD, 0x02, 0, 0);
                return false;
            }
        }
    }

    // Text columns are declared "collate nocase" (so that the sqlite3 tool still reads them), and
    // here nocase compares as the announced Chinese_PRC_CI_AS does: case, kana and width ignored,
    // and trailing blanks ignored, as SQL Server's = does.
    [SqliteFunction(Name = "NOCASE", FuncType = FunctionType.Collation)]
    class ChinesePrcCiAs : SqliteFunction
    {
        public override int Compare(string a, string b)
        {
            return CultureInfo.InvariantCulture.CompareInfo.Compare(a.TrimEnd(' '), b.TrimEnd(' '), CompareOptions.IgnoreCase | CompareOptions.IgnoreKanaType | CompareOptions.IgnoreWidth);
        }
    }

    // ---- tokens ----

    class Reply
    {
        MemoryStream ms = new MemoryStream();

        public byte[] Bytes() { return ms.ToArray(); }

        void W(byte[] b) { ms.Write(b, 0, b.Length); }
        void W(byte b) { ms.WriteByte(b); }
        void W16(int v) { W(BitConverter.GetBytes((ushort)v)); }
        void W32(int v) { W(BitConverter.GetBytes(v)); }

        public byte[] BVarChar(string s)
        {
            byte[] b = new byte[1 + s.Length * 2];
            b[0] = (byte)s.Length;
            Encoding.Unicode.GetBytes(s, 0, s.Length, b, 1);
            return b;
        }

        public void Token(byte token, byte[] data)
        {
            W(token);
            W16(data.Length);
            W(data);
        }

        public void ReturnStatus(int status)
        {
            W(0x79);
            W32(status);
        }

        public void EnvChange(byte type, byte[] newValue, byte[] oldValue)
        {
            W(0xE3);
            W16(1 + newValue.Length + oldValue.Length);
            W(type);
            W(newValue);
            W(oldValue);
        }

        public void Done(byte token, int status, int cmd, int count)
        {
            W(token);
            W16(status);
            W16(cmd);
            W(BitConverter.GetBytes((long)count));
        }

        public void Error(string message)
        {
            MemoryStream e = new MemoryStream();
            e.Write(BitConverter.GetBytes(50000), 0, 4);
            e.WriteByte(1);
            e.WriteByte(16);
            e.Write(BitConverter.GetBytes((ushort)message.Length), 0, 2);
            byte[] text = Encoding.Unicode.GetBytes(message);
            e.Write(text, 0, text.Length);
            byte[] server = BVarChar("127.0.0.1");
            e.Write(server, 0, server.Length);
            e.WriteByte(0);
            e.Write(BitConverter.GetBytes(1), 0, 4);
            Token(0xAA, e.ToArray());
        }

        // Column kinds: 'i' int, 'l' bigint, 'f' float, 'd' datetime, 's' nvarchar, 't' ntext.
        public int ResultSet(SqliteDataReader reader)
        {
            int n = reader.FieldCount;
            List<object[]> rows = new List<object[]>();
            while (reader.Read())
            {
                object[] row = new object[n];
                for (int i = 0; i < n; i++)
                {
                    try { row[i] = reader.GetValue(i); }
                    catch (Exception) { row[i] = reader.GetString(i); }
                }
                rows.Add(row);
            }
            char[] kinds = new char[n];
            for (int i = 0; i < n; i++)
                kinds[i] = Kind(reader.GetDataTypeName(i), rows, i);
            W(0x81);
            W16(n);
            for (int i = 0; i < n; i++)
            {
                W(new byte[] { 0, 0, 0, 0, 0x09, 0 });
                switch (kinds[i])
                {
                    case 'i': W(0x26); W(4); break;
                    case 'l': W(0x26); W(8); break;
                    case 'f': W(0x6D); W(8); break;
                    case 'd': W(0x6F); W(8); break;
                    case 's': W(0xE7); W16(8000); W(Collation); break;
                    case 't': W(0x63); W32(0x7FFFFFFF); W(Collation); W(0); break;
                }
                W(BVarChar(reader.GetName(i)));
            }
            foreach (object[] row in rows)
            {
                W(0xD1);
                for (int i = 0; i < n; i++)
                    Value(kinds[i], row[i]);
            }
            return rows.Count;
        }

        static char Kind(string declared, List<object[]> rows, int col)
        {
            string t = (declared ?? "").ToLower();
            bool allInt = true, allNum = true, big = false, longText = false;
            foreach (object[] row in rows)
            {
                object v = row[col];
                if (v == null || v is DBNull)
                    continue;
                if (v is long || v is int || v is short || v is byte)
                {
                    long l = Convert.ToInt64(v);
                    big |= l > int.MaxValue || l < int.MinValue;
                }
                else if (v is double || v is float || v is decimal)
                    allInt = false;
                else
                {
                    allInt = allNum = false;
                    longText |= Text(v).Length > 4000;
                }
            }
            if (t.Contains("date") || t.Contains("time"))
                return 'd';
            if (t.Contains("int") && allInt)
                return big || t.Contains("bigint") ? 'l' : 'i';
            if ((t.Contains("float") || t.Contains("real") || t.Contains("double") || t.Contains("dec") || t.Contains("num") || t.Contains("money")) && allNum)
                return 'f';
            if (t == "" && allNum && rows.Count > 0)
                return allInt ? (big ? 'l' : 'i') : 'f';
            return longText ? 't' : 's';
        }

        static string Text(object v)
        {
            if (v is DateTime)
                return ((DateTime)v).ToString("yyyy-MM-dd HH:mm:ss");
            if (v is byte[])
                return Encoding.UTF8.GetString((byte[])v);
            return Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture);
        }

        void Value(char kind, object v)
        {
            bool isNull = v == null || v is DBNull;
            switch (kind)
            {
                case 'i':
                    if (isNull) { W(0); break; }
                    W(4); W32(Convert.ToInt32(v));
                    break;
                case 'l':
                    if (isNull) { W(0); break; }
                    W(8); W(BitConverter.GetBytes(Convert.ToInt64(v)));
                    break;
                case 'f':
                    if (isNull) { W(0); break; }
                    W(8); W(BitConverter.GetBytes(Convert.ToDouble(v)));
                    break;
                case 'd':
                    DateTime d;
                    if (isNull || !(v is DateTime || DateTime.TryParse(Text(v), out d)))
                    {
                        W(0);
                        break;
                    }
                    d = v is DateTime ? (DateTime)v : DateTime.Parse(Text(v));
                    TimeSpan span = d - new DateTime(1900, 1, 1);
                    W(8);
                    W32((int)Math.Floor(span.TotalDays));
                    W32((int)Math.Round((span.TotalMilliseconds - Math.Floor(span.TotalDays) * 86400000.0) * 0.3));
                    break;
                case 's':
                    if (isNull) { W16(0xFFFF); break; }
                    byte[] b = Encoding.Unicode.GetBytes(Text(v));
                    W16(b.Length); W(b);
                    break;
                case 't':
                    if (isNull) { W(0); break; }
                    b = Encoding.Unicode.GetBytes(Text(v));
                    W(16); W(new byte[24]); W32(b.Length); W(b);
                    break;
            }
        }
    }
}
