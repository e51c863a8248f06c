// SQL Server stand-in: no SQL Server runs on this machine, so this small console program listens on
// 127.0.0.1:1433, speaks as much TDS as Mono's SqlClient needs for the site's statements, and hands
// the SQL to SQLite. Database NAME is built in memory from DATA_FOLDER/NAME.sql on first use.
// Usage: dotnet SqlServer.dll DATA_FOLDER
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Microsoft.Data.Sqlite;

namespace WeeklyPollDemoWebApps.SqlServer
{
    public class Program
    {
        class Database
        {
            public SqliteConnection Connection;
            public Dictionary<string, string> Procedures = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        }

        static string _dataFolder;
        static readonly Dictionary<string, Database> _databases = new Dictionary<string, Database>(StringComparer.OrdinalIgnoreCase);
        static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

        public static void Main(string[] args)
        {
            _dataFolder = args[0];
            // Listens only on the loopback address at the fixed port 1433, whereas SQL Server
            // takes the addresses and port it listens on from its configuration.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 1433);
            listener.Start();

            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                Task.Run(() => Serve(client));
            }
        }

        #region Messages

        static void Serve(TcpClient client)
        {
            using (client)
            {
                NetworkStream stream = client.GetStream();
                Database database = null;
                try
                {
                    while (true)
                    {
                        byte type;
                        BinaryReader message = ReadMessage(stream, out type);
                        MemoryStream reply = new MemoryStream();
                        BinaryWriter w = new BinaryWriter(reply);

                        if (type == 0x12)
                            PreLogin(w);
                        else if (type == 0x10)
                            database = Login(message, w);
                        else if (type == 0x01 || type == 0x03)
                        {
                            message.ReadBytes(message.ReadInt32() - 4); // ALL_HEADERS
                            // Statements against one database run one at a time under this lock,
                            // while SQL Server runs separate sessions concurrently.
                            lock (database)
                            {
                                if (type == 0x01)
                                    Execute(database, Encoding.Unicode.GetString(message.ReadBytes((int)(message.BaseStream.Length - message.BaseStream.Position))), null, w);
                                else
                                    Rpc(database, message, w);
                            }
                        }
                        WriteMessage(stream, reply.ToArray());
                    }
                }
                catch (Exception ex) when (ex is IOException || ex is SocketException)
                {
                    // The client dropped the connection.
                }
            }
        }

        static BinaryReader ReadMessage(Stream stream, out byte type)
        {
            MemoryStream message = new MemoryStream();
            byte[] header = new byte[8];
            do
            {
                stream.ReadExactly(header);
                byte[] body = new byte[(header[2] << 8 | header[3]) - 8];
                stream.ReadExactly(body);
                message.Write(body);
            } while ((header[1] & 0x01) == 0);

            type = header[0];
            message.Position = 0;
            return new BinaryReader(message);
        }

        static void WriteMessage(Stream stream, byte[] data)
        {
            int offset = 0, packetId = 1;
            do
            {
                int length = Math.Min(4088, data.Length - offset);
                bool last = offset + length == data.Length;
                stream.Write(new byte[] { 0x04, (byte)(last ? 1 : 0), (byte)((length + 8) >> 8), (byte)(length + 8), 0, 0, (byte)packetId++, 0 });
                stream.Write(data, offset, length);
                offset += length;
            } while (offset < data.Length);
        }

        static void PreLogin(BinaryWriter w)
        {
            // VERSION at offset 11 (6 bytes), ENCRYPTION at offset 17: 2, not supported.
            w.Write(new byte[] { 0x00, 0, 11, 0, 6, 0x01, 0, 17, 0, 1, 0xFF, 11, 0, 0, 0, 0, 0, 0x02 });
        }

        static Database Login(BinaryReader message, BinaryWriter w)
        {
            byte[] login = ((MemoryStream)message.BaseStream).ToArray();
            // Only the database name is taken from the login record; the user name and password
            // are never read or checked, unlike SQL Server, which refuses a login it cannot
            // authenticate.
            string name = Encoding.Unicode.GetString(login, BitConverter.ToUInt16(login, 68), 2 * BitConverter.ToUInt16(login, 70));
            Database database = Open(name);

            if (database == null)
            {
                Error(w, 4060, "Cannot open database \"" + name + "\" requested by the login. The login failed.");
                return null;
            }

            Token(w, 0xE3, t => { t.Write((byte)1); BVarChar(t, name); BVarChar(t, "master"); });
            Token(w, 0xE3, t => { t.Write((byte)7); t.Write((byte)5); t.Write(Collation); t.Write((byte)0); });
            Token(w, 0xE3, t => { t.Write((byte)4); BVarChar(t, "4096"); BVarChar(t, "4096"); });
            Token(w, 0xAD, t => { t.Write((byte)1); t.Write(new byte[] { 0x74, 0, 0, 0x04 }); BVarChar(t, "Microsoft SQL Server"); t.Write(new byte[] { 11, 0, 0, 0 }); });
            Done(w, 0, 0);
            return database;
        }

        static void Rpc(Database database, BinaryReader message, BinaryWriter w)
        {
            ushort length = message.ReadUInt16();
            string procedure = length == 0xFFFF ? "#" + message.ReadUInt16() : Encoding.Unicode.GetString(message.ReadBytes(2 * length));
            message.ReadUInt16(); // option flags

            List<KeyValuePair<string, object>> parameters = new List<KeyValuePair<string, object>>();
            while (message.BaseStream.Position < message.BaseStream.Length)
            {
                string name = Encoding.Unicode.GetString(message.ReadBytes(2 * message.ReadByte()));
                message.ReadByte(); // status
                parameters.Add(new KeyValuePair<string, object>(name, ReadValue(message)));
            }

            string sql;
            // Besides sp_executesql, asked for by name or as procedure id 10, only procedures
            // defined in the database script are known here; SQL Server's other system procedures
            // get error 2812.
            if (procedure == "#10" || procedure.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
            {
                // @stmt, @params, then the parameters by name.
                sql = (string)parameters[0].Value;
                parameters.RemoveRange(0, Math.Min(2, parameters.Count));
            }
            else if (!database.Procedures.TryGetValue(procedure, out sql))
            {
                Error(w, 2812, "Could not find stored procedure '" + procedure + "'.");
                return;
            }
            Execute(database, sql, parameters, w);
        }

        static object ReadValue(BinaryReader message)
        {
            byte type = message.ReadByte();
            if (type == 0x26) // INTN
            {
                message.ReadByte();
                byte size = message.ReadByte();
                return size == 0 ? DBNull.Value : size == 8 ? message.ReadInt64() : size == 4 ? message.ReadInt32() : size == 2 ? message.ReadInt16() : message.ReadByte();
            }
            if (type == 0xE7 || type == 0xEF) // NVARCHAR, NCHAR
            {
                ushort maxLength = message.ReadUInt16();
                message.ReadBytes(5); // collation
                if (maxLength != 0xFFFF)
                {
                    ushort size = message.ReadUInt16();
                    return size == 0xFFFF ? DBNull.Value : Encoding.Unicode.GetString(message.ReadBytes(size));
                }
                if (message.ReadUInt64() == ulong.MaxValue)
                    return DBNull.Value;
                MemoryStream text = new MemoryStream(); // PLP chunks
                for (uint chunk; (chunk = message.ReadUInt32()) != 0;)
                    text.Write(message.ReadBytes((int)chunk));
                return Encoding.Unicode.GetString(text.ToArray());
            }
            // Only integer and Unicode string parameters are read; any other TDS parameter type
            // throws here, where SQL Server would accept it.
            throw new NotSupportedException("Parameter type 0x" + type.ToString("X2") + " is not supported.");
        }

        #endregion

        #region SQLite

        static Database Open(string name)
        {
            lock (_databases)
            {
                Database database;
                if (_databases.TryGetValue(name, out database))
                    return database;

                string script = Path.Combine(_dataFolder, name + ".sql");
                if (name.Length == 0 || !File.Exists(script))
                    return null;

                // Each database lives in memory and is built once from its script, so changes last
                // only while this process runs, unlike SQL Server, which keeps them on disk.
                database = new Database { Connection = new SqliteConnection("Data Source=:memory:") };
                database.Connection.Open();

                foreach (string batch in Regex.Split(File.ReadAllText(script), @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
                {
                    // A procedure is recognised only when its name is followed directly by AS, so
                    // no parameter list is allowed; its body is kept as text and later run by
                    // SQLite, not compiled as T-SQL.
                    Match procedure = Regex.Match(batch, @"^\s*CREATE\s+PROC(?:EDURE)?\s+(\w+)\s+AS\s+(.*)$", RegexOptions.Singleline | RegexOptions.IgnoreCase);
                    if (procedure.Success)
                        database.Procedures[procedure.Groups[1].Value] = procedure.Groups[2].Value;
                    else if (batch.Trim().Length > 0)
                        new SqliteCommand(batch, database.Connection).ExecuteNonQuery();
                }
                return _databases[name] = database;
            }
        }

        static void Execute(Database database, string sql, List<KeyValuePair<string, object>> parameters, BinaryWriter w)
        {
            SqliteCommand command = new SqliteCommand(sql, database.Connection);
            if (parameters != null)
            {
                foreach (KeyValuePair<string, object> parameter in parameters)
                    command.Parameters.AddWithValue(parameter.Key, parameter.Value);
            }

            try
            {
                using (SqliteDataReader reader = command.ExecuteReader())
                {
                    do
                    {
                        if (reader.FieldCount > 0)
                            WriteResult(reader, w);
                    } while (reader.NextResult());

                    Done(w, reader.RecordsAffected < 0 ? 0 : 0x10, Math.Max(reader.RecordsAffected, 0));
                }
            }
            catch (SqliteException ex)
            {
                // Every SQLite failure goes back as error 50000 with SQLite's message, where SQL
                // Server sends its own number for each kind of error.
                Error(w, 50000, ex.Message);
            }
        }

        // Integer columns go as 4-byte int, text as nvarchar, money and real as float.
        static void WriteResult(SqliteDataReader reader, BinaryWriter w)
        {
            List<object[]> rows = new List<object[]>();
            while (reader.Read())
            {
                object[] row = new object[reader.FieldCount];
                reader.GetValues(row);
                rows.Add(row);
            }

            char[] types = new char[reader.FieldCount];
            w.Write((byte)0x81);
            w.Write((ushort)reader.FieldCount);
            for (int i = 0; i < reader.FieldCount; i++)
            {
                string declared = reader.GetDataTypeName(i).ToUpperInvariant();
                types[i] = declared.Contains("INT") || declared == "BIT" ? 'i' : declared.Contains("CHAR") || declared.Contains("TEXT") ? 's' : 'f';
                w.Write(0);
                w.Write((ushort)1); // nullable
                if (types[i] == 'i')
                    w.Write(new byte[] { 0x26, 4 });
                else if (types[i] == 'f')
                    w.Write(new byte[] { 0x6D, 8 });
                else
                {
                    w.Write((byte)0xE7);
                    w.Write((ushort)8000);
                    w.Write(Collation);
                }
                BVarChar(w, reader.GetName(i));
            }

            foreach (object[] row in rows)
            {
                w.Write((byte)0xD1);
                for (int i = 0; i < row.Length; i++)
                {
                    if (row[i] is DBNull)
                        w.Write(types[i] == 's' ? new byte[] { 0xFF, 0xFF } : new byte[] { 0 });
                    else if (types[i] == 'i')
                    {
                        w.Write((byte)4);
                        w.Write(Convert.ToInt32(row[i]));
                    }
                    else if (types[i] == 'f')
                    {
                        w.Write((byte)8);
                        w.Write(Convert.ToDouble(row[i]));
                    }
                    else
                    {
                        byte[] text = Encoding.Unicode.GetBytes(Convert.ToString(row[i]));
                        w.Write((ushort)text.Length);
                        w.Write(text);
                    }
                }
            }
            Done(w, 0x11, rows.Count);
        }

        #endregion

        #region Tokens

        static void Token(BinaryWriter w, byte token, Action<BinaryWriter> body)
        {
            MemoryStream data = new MemoryStream();
            body(new BinaryWriter(data));
            w.Write(token);
            w.Write((ushort)data.Length);
            w.Write(data.ToArray());
        }

        static void BVarChar(BinaryWriter w, string text)
        {
            w.Write((byte)text.Length);
            w.Write(Encoding.Unicode.GetBytes(text));
        }

        static void Done(BinaryWriter w, int status, long count)
        {
            w.Write((byte)0xFD);
            w.Write((ushort)status);
            w.Write((ushort)0);
            w.Write(count);
        }

        static void Error(BinaryWriter w, int number, string text)
        {
            Token(w, 0xAA, t =>
            {
                t.Write(number);
                t.Write((byte)1);
                t.Write((byte)16);
                t.Write((ushort)text.Length);
                t.Write(Encoding.Unicode.GetBytes(text));
                BVarChar(t, "localhost");
                BVarChar(t, string.Empty);
                t.Write(1);
            });
            Done(w, 0x02, 0);
        }

        #endregion
    }
}
