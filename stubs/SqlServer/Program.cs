// Stands in for Microsoft SQL Server holding the CRM database, as System.Data.SqlClient reaches it over
// TDS 7.4: each SQL batch runs on a SQLite database through Mono.Data.Sqlite.
// Usage: SqlServer.exe <sqlite-db-file> [port]   (listens on 127.0.0.1, port 1433 unless given)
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

namespace SqlServer
{
    /// <summary>
    /// Accepts loopback TCP connections and runs a Session on its own thread for each one, each
    /// with its own SQLite connection to the same file. A Session reads TDS messages and answers
    /// prelogin, login and SQL batch messages, running each batch as SQLite SQL.
    /// </summary>
    public class Program
    {
        public static void Main(string[] args)
        {
            string dbFile = args[0];
            int port = args.Length > 1 ? int.Parse(args[1]) : 1433;
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:" + port + " with " + dbFile);
            Console.Out.Flush();
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                Session session = new Session(client.GetStream(), dbFile);
                new Thread(session.Run).Start();
            }
        }
    }

    // One client connection: reads TDS messages and answers each one.
    public class Session
    {
        static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 }; // Latin1_General_CI_AS
        static readonly Regex Declare = new Regex(@"^\s*DECLARE\s+@(\w+)\s+AS\s+\w+(\s*\([^)]*\))?\s+SELECT\s+@\1\s*=([^;]*);(.*)$",
            RegexOptions.Singleline | RegexOptions.IgnoreCase);

        Stream stream;
        string dbFile;
        SqliteConnection db;
        int packetSize = 4096;

        public Session(Stream stream, string dbFile)
        {
            this.stream = stream;
            this.dbFile = dbFile;
        }

        public void Run()
        {
            try
            {
                db = new SqliteConnection("Data Source=" + dbFile);
                db.Open();
                byte[] message;
                int type;
                // Only prelogin, login and SQL batch messages are answered. Any other message type
                // gets no reply here, including the RPC request SqlClient sends for commands with
                // parameters, where SQL Server would answer it.
                while ((type = Receive(out message)) >= 0)
                {
                    if (type == 0x12)
                        Send(PreLogin());
                    else if (type == 0x10)
                        Send(Login(message));
                    else if (type == 0x01)
                        Send(Batch(message));
                }
            }
            catch (IOException)
            {
            }
            finally
            {
                db.Close();
                stream.Close();
            }
        }

        // Reads packets up to the one marked end of message; returns the message type, or -1 at end of stream.
        int Receive(out byte[] message)
        {
            MemoryStream data = new MemoryStream();
            byte[] header = new byte[8];
            message = null;
            while (true)
            {
                if (!ReadFully(header, 8))
                    return -1;
                byte[] body = new byte[((header[2] << 8) | header[3]) - 8];
                if (!ReadFully(body, body.Length))
                    return -1;
                data.Write(body, 0, body.Length);
                if ((header[1] & 0x01) != 0)
                {
                    message = data.ToArray();
                    return header[0];
                }
            }
        }

        bool ReadFully(byte[] buffer, int count)
        {
            for (int read = 0, n; read < count; read += n)
                if ((n = stream.Read(buffer, read, count - read)) <= 0)
                    return false;
            return true;
        }

        // Sends a tabular result message in packets no larger than the negotiated packet size.
        void Send(byte[] message)
        {
            int chunk = packetSize - 8, id = 1;
            for (int offset = 0; offset == 0 || offset < message.Length; offset += chunk, id++)
            {
                int n = Math.Min(chunk, message.Length - offset);
                byte[] packet = new byte[n + 8];
                packet[0] = 0x04;
                packet[1] = (byte)(offset + n >= message.Length ? 0x01 : 0x00);
                packet[2] = (byte)((n + 8) >> 8);
                packet[3] = (byte)(n + 8);
                packet[5] = 0x33;
                packet[6] = (byte)id;
                Buffer.BlockCopy(message, offset, packet, 8, n);
                stream.Write(packet, 0, packet.Length);
            }
            stream.Flush();
        }

        // Answers with the server version and "encryption not supported", so nothing is encrypted.
        static byte[] PreLogin()
        {
            return new byte[] { 0x00, 0x00, 0x0B, 0x00, 0x06, 0x01, 0x00, 0x11, 0x00, 0x01, 0xFF,
                0x0B, 0x00, 0x0C, 0x38, 0x00, 0x00, 0x02 };
        }

        // Takes the login as it comes (the SSPI token is not checked) and acknowledges it with TDS 7.4.
        byte[] Login(byte[] login)
        {
            packetSize = BitConverter.ToInt32(login, 8);
            string database = Encoding.Unicode.GetString(login, BitConverter.ToUInt16(login, 68), 2 * BitConverter.ToUInt16(login, 70));
            BinaryWriter w = new BinaryWriter(new MemoryStream());
            // Whatever database name the login asks for is reported as the current database, while
            // SQL Server refuses a login to a database that does not exist.
            EnvChange(w, 1, database, "master");
            w.Write((byte)0xE3);
            w.Write((ushort)8);
            w.Write((byte)7);
            w.Write((byte)5);
            w.Write(Collation);
            w.Write((byte)0);
            string name = "Microsoft SQL Server";
            w.Write((byte)0xAD);
            w.Write((ushort)(10 + 2 * name.Length));
            w.Write((byte)1);
            w.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 });
            BVarchar(w, name);
            w.Write(new byte[] { 11, 0, 0x0C, 0x38 });
            EnvChange(w, 4, packetSize.ToString(), packetSize.ToString());
            Done(w, 0, 0, 0);
            return ((MemoryStream)w.BaseStream).ToArray();
        }

        // Runs a batch on the SQLite database and answers its result sets, or an error.
        byte[] Batch(byte[] batch)
        {
            int headers = BitConverter.ToInt32(batch, 0);
            string sql = Encoding.Unicode.GetString(batch, headers, batch.Length - headers);
            BinaryWriter w = new BinaryWriter(new MemoryStream());
            try
            {
                // Batches run as SQLite SQL, so T-SQL that SQLite rejects fails here. The only
                // T-SQL form rewritten is a leading DECLARE followed by SELECT @v = ...: its value
                // is fetched first and pasted into the rest of the batch as a literal. For
                // example, "DECLARE @n AS int SELECT @n = count(*) FROM t; SELECT @n" runs as
                // "SELECT 3" when t has 3 rows.
                Match m = Declare.Match(sql);
                if (m.Success)
                    sql = Regex.Replace(m.Groups[4].Value, "@" + m.Groups[1].Value + @"\b", Literal(Assign(m.Groups[3].Value)), RegexOptions.IgnoreCase);
                using (SqliteCommand cmd = new SqliteCommand(sql, db))
                using (SqliteDataReader r = cmd.ExecuteReader())
                {
                    do
                    {
                        if (r.FieldCount > 0)
                            ResultSet(w, r);
                    }
                    while (r.NextResult());
                    Done(w, r.RecordsAffected > 0 ? 0x10 : 0, 0, Math.Max(r.RecordsAffected, 0));
                }
            }
            catch (SqliteException e)
            {
                string message = e.Message.Replace("\r", "").Replace("\n", " ");
                w.Write((byte)0xAA);
                // Every SQLite error is sent as error number 50000 with state 1 and severity 16,
                // where SQL Server sends the number of the particular error.
                w.Write((ushort)(4 + 1 + 1 + 2 + 2 * message.Length + 1 + 2 * 9 + 1 + 4));
                w.Write(50000);
                w.Write((byte)1);
                w.Write((byte)16);
                w.Write((ushort)message.Length);
                w.Write(Encoding.Unicode.GetBytes(message));
                BVarchar(w, "localhost");
                BVarchar(w, "");
                w.Write(1);
                Done(w, 0x02, 0, 0);
            }
            return ((MemoryStream)w.BaseStream).ToArray();
        }

        // SELECT @v=expr FROM ...: the value of expr in the last row, or null when there is no row.
        object Assign(string selectRest)
        {
            object value = null;
            using (SqliteCommand cmd = new SqliteCommand("SELECT " + selectRest, db))
            using (SqliteDataReader r = cmd.ExecuteReader())
                while (r.Read())
                    value = r.IsDBNull(0) ? null : r.GetValue(0);
            return value;
        }

        static string Literal(object value)
        {
            if (value == null)
                return "NULL";
            char kind = Kind(value);
            if (kind == 's')
                return "'" + value.ToString().Replace("'", "''") + "'";
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        // 'i' whole number, 'f' floating point, 's' anything else (sent as text).
        static char Kind(object value)
        {
            TypeCode code = Type.GetTypeCode(value.GetType());
            if (code >= TypeCode.SByte && code <= TypeCode.UInt64)
                return 'i';
            if (code >= TypeCode.Single && code <= TypeCode.Decimal)
                return 'f';
            return 's';
        }

        // Reads all rows first so that each column's type can be chosen from its values:
        // int where all whole numbers fit, else bigint; float; nvarchar for text, mixed or all-NULL columns.
        static void ResultSet(BinaryWriter w, SqliteDataReader r)
        {
            int count = r.FieldCount;
            List<object[]> rows = new List<object[]>();
            while (r.Read())
            {
                object[] row = new object[count];
                for (int i = 0; i < count; i++)
                    row[i] = r.IsDBNull(i) ? null : r.GetValue(i);
                rows.Add(row);
            }
            char[] types = new char[count];
            for (int i = 0; i < count; i++)
            {
                char type = ' ';
                foreach (object[] row in rows)
                {
                    if (row[i] == null)
                        continue;
                    char kind = Kind(row[i]);
                    if (kind == 'i')
                    {
                        long v = Convert.ToInt64(row[i]);
                        kind = v >= int.MinValue && v <= int.MaxValue ? 'i' : 'l';
                    }
                    if (type == ' ' || type == kind)
                        type = kind;
                    else if ("il".IndexOf(type) >= 0 && "il".IndexOf(kind) >= 0)
                        type = 'l';
                    else if ("ilf".IndexOf(type) >= 0 && "ilf".IndexOf(kind) >= 0)
                        type = 'f';
                    else
                        type = 's';
                }
                types[i] = type == ' ' ? 's' : type;
            }

            w.Write((byte)0x81);
            w.Write((ushort)count);
            for (int i = 0; i < count; i++)
            {
                w.Write(0);
                w.Write((ushort)0x0001);
                if (types[i] == 's')
                {
                    w.Write((byte)0xE7);
                    w.Write((ushort)8000);
                    w.Write(Collation);
                }
                else
                {
                    w.Write((byte)(types[i] == 'f' ? 0x6D : 0x26));
                    w.Write((byte)(types[i] == 'i' ? 4 : 8));
                }
                BVarchar(w, r.GetName(i));
            }
            foreach (object[] row in rows)
            {
                w.Write((byte)0xD1);
                for (int i = 0; i < count; i++)
                {
                    object v = row[i];
                    if (types[i] == 's')
                    {
                        if (v == null)
                            w.Write((ushort)0xFFFF);
                        else
                        {
                            byte[] text = Encoding.Unicode.GetBytes(Convert.ToString(v, CultureInfo.InvariantCulture));
                            w.Write((ushort)text.Length);
                            w.Write(text);
                        }
                    }
                    else if (v == null)
                        w.Write((byte)0);
                    else if (types[i] == 'i')
                    {
                        w.Write((byte)4);
                        w.Write(Convert.ToInt32(v));
                    }
                    else if (types[i] == 'l')
                    {
                        w.Write((byte)8);
                        w.Write(Convert.ToInt64(v));
                    }
                    else
                    {
                        w.Write((byte)8);
                        w.Write(Convert.ToDouble(v));
                    }
                }
            }
            Done(w, 0x11, 0xC1, rows.Count);
        }

        static void EnvChange(BinaryWriter w, byte type, string newValue, string oldValue)
        {
            w.Write((byte)0xE3);
            w.Write((ushort)(3 + 2 * (newValue.Length + oldValue.Length)));
            w.Write(type);
            BVarchar(w, newValue);
            BVarchar(w, oldValue);
        }

        static void Done(BinaryWriter w, int status, int command, long rows)
        {
            w.Write((byte)0xFD);
            w.Write((ushort)status);
            w.Write((ushort)command);
            w.Write(rows);
        }

        static void BVarchar(BinaryWriter w, string value)
        {
            w.Write((byte)value.Length);
            w.Write(Encoding.Unicode.GetBytes(value));
        }
    }
}
