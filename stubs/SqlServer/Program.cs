// Stands in for SQL Server at localhost:1433: speaks enough TDS (no encryption) for the SqlClient that Mono
// ships, and runs what it receives on SQLite databases (Mono.Data.Sqlite), printing each statement.
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
	class Program
	{
		// mono SqlServerStandIn.exe [port] [--load file.sql]: the file is run on Northwind before the first client.
		static void Main(string[] args)
		{
			int port = 1433;
			for (int i = 0; i < args.Length; i++)
			{
				if (args[i] != "--load") { port = int.Parse(args[i]); continue; }
				SqliteConnection db = Session.Open("Northwind");
				Console.WriteLine("[Northwind] load " + args[++i]);
				using (SqliteCommand cmd = new SqliteCommand(File.ReadAllText(args[i]), db)) cmd.ExecuteNonQuery();
				db.Close();
			}
			TcpListener listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			Thread accept = new Thread(delegate()
			{
				for (;;) new Thread(new Session(listener.AcceptTcpClient()).Serve) { IsBackground = true }.Start();
			});
			accept.IsBackground = true;
			accept.Start();
			Console.WriteLine("Listening on localhost:" + port + "; press Enter to stop.");
			if (Console.ReadLine() == null) Thread.Sleep(Timeout.Infinite); // no console: run until killed
		}
	}

	// One client connection: TDS messages in, token streams out, SQL run on the database named at login.
	class Session
	{
		static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 }; // Latin1_General_CI_AS
		static readonly string Dir = AppDomain.CurrentDomain.BaseDirectory;
		TcpClient client;
		Stream stream;
		SqliteConnection db;
		string name;

		public Session(TcpClient client) { this.client = client; stream = client.GetStream(); }

		// A database is the file <name>.db beside the program, made from <name>.sql there when absent.
		public static SqliteConnection Open(string name)
		{
			string file = Path.Combine(Dir, name);
			bool absent = !File.Exists(file + ".db");
			if (absent && !File.Exists(file + ".sql")) return null;
			SqliteConnection db = new SqliteConnection("Data Source=" + file + ".db");
			db.Open();
			if (absent)
				using (SqliteCommand cmd = new SqliteCommand(File.ReadAllText(file + ".sql"), db))
					cmd.ExecuteNonQuery();
			return db;
		}

		public void Serve()
		{
			try
			{
				byte type;
				byte[] msg;
				while ((msg = Read(out type)) != null)
				{
					MemoryStream o = new MemoryStream();
					BinaryWriter w = new BinaryWriter(o, Encoding.Unicode);
					if (type == 0x12) w.Write(new byte[] { 0, 0, 11, 0, 6, 1, 0, 17, 0, 1, 0xFF, 11, 0, 0, 0, 0, 0, 2 }); // version, encryption not supported
					else if (type == 0x10) Login(w, msg);
					else if (type == 0x01) Execute(w, Encoding.Unicode.GetString(msg, Headers(msg), msg.Length - Headers(msg)), null, null, false);
					else if (type == 0x03) Rpc(w, msg);
					// Other message types, such as transaction manager requests and attentions,
					// get an empty reply with no tokens here, whereas a real server acts on them.
					Send(o.ToArray());
				}
			}
			catch (Exception e) { Console.WriteLine("[" + name + "] connection dropped: " + e.Message); }
			if (db != null) db.Close();
			client.Close();
		}

		// Reads one message (its packets up to end-of-message); null when the client has gone.
		byte[] Read(out byte type)
		{
			MemoryStream msg = new MemoryStream();
			byte[] h = new byte[8];
			do
			{
				if (!Fill(h, 8)) { type = 0; return null; }
				byte[] data = new byte[(h[2] << 8 | h[3]) - 8];
				if (!Fill(data, data.Length)) { type = 0; return null; }
				msg.Write(data, 0, data.Length);
			} while ((h[1] & 1) == 0);
			type = h[0];
			return msg.ToArray();
		}

		bool Fill(byte[] b, int n)
		{
			for (int got = 0, r; got < n; got += r) if ((r = stream.Read(b, got, n - got)) <= 0) return false;
			return true;
		}

		void Send(byte[] data)
		{
			int pos = 0;
			byte id = 1;
			do
			{
				int n = Math.Min(4088, data.Length - pos);
				byte last = (byte)(pos + n == data.Length ? 1 : 0);
				stream.Write(new byte[] { 4, last, (byte)((n + 8) >> 8), (byte)(n + 8), 0, 0, id++, 0 }, 0, 8);
				stream.Write(data, pos, n);
				pos += n;
			} while (pos < data.Length);
		}

		static int Headers(byte[] msg) { return BitConverter.ToInt32(msg, 0); } // length of ALL_HEADERS

		static string Text(byte[] b, int at, int chars) { return Encoding.Unicode.GetString(b, at, chars * 2); }

		void Login(BinaryWriter w, byte[] msg)
		{
			name = Text(msg, BitConverter.ToUInt16(msg, 68), BitConverter.ToUInt16(msg, 70));
			string user = Text(msg, BitConverter.ToUInt16(msg, 40), BitConverter.ToUInt16(msg, 42));
			Console.WriteLine("[" + name + "] login " + user);
			// Any login is let in without a password check; a real server refuses one it cannot
			// authenticate.
			db = Open(name);
			if (db == null) { Error(w, 4060, "Cannot open database \"" + name + "\" requested by the login."); return; }
			w.Write((byte)0xE3); w.Write((ushort)(3 + 2 * name.Length)); w.Write((byte)1); BVarChar(w, name); w.Write((byte)0);
			w.Write((byte)0xE3); w.Write((ushort)8); w.Write((byte)7); w.Write((byte)5); w.Write(Collation); w.Write((byte)0);
			string prog = "SqlServerStandIn";
			w.Write((byte)0xAD); w.Write((ushort)(10 + 2 * prog.Length)); w.Write((byte)1);
			w.Write(new byte[] { 0x74, 0, 0, 4 }); BVarChar(w, prog); w.Write(new byte[] { 11, 0, 0, 0 });
			Done(w, 0xFD, 0, 0, 0);
		}

		// sp_executesql: statement, parameter declarations, then the parameters (int and nvarchar) by name.
		void Rpc(BinaryWriter w, byte[] msg)
		{
			int p = Headers(msg);
			// Only sp_executesql is served; a real server runs any procedure the request names.
			if (BitConverter.ToUInt16(msg, p) != 0xFFFF || BitConverter.ToUInt16(msg, p + 2) != 10)
			{
				Error(w, 2812, "Only sp_executesql is supported.", 0xFE);
				return;
			}
			p += 6;
			ArrayList names = new ArrayList(), values = new ArrayList();
			while (p < msg.Length)
			{
				int n = msg[p++];
				names.Add(Text(msg, p, n));
				p += 2 * n + 1;
				object value = DBNull.Value;
				byte type = msg[p++];
				if (type == 0x26)
				{
					int len = msg[p + 1];
					if (len == 4) value = BitConverter.ToInt32(msg, p + 2);
					else if (len == 8) value = BitConverter.ToInt64(msg, p + 2);
					p += 2 + len;
				}
				else if (type == 0xE7 && BitConverter.ToUInt16(msg, p) == 0xFFFF) // nvarchar(max): chunks
				{
					bool isNull = BitConverter.ToUInt64(msg, p + 7) == ulong.MaxValue;
					StringBuilder s = new StringBuilder();
					int len;
					for (p += 15; !isNull && (len = BitConverter.ToInt32(msg, p)) != 0; p += 4 + len) s.Append(Text(msg, p + 4, len / 2));
					if (!isNull) { value = s.ToString(); p += 4; }
				}
				else if (type == 0xE7)
				{
					int len = BitConverter.ToUInt16(msg, p + 7);
					if (len != 0xFFFF) value = Text(msg, p + 9, len / 2);
					p += 9 + (len == 0xFFFF ? 0 : len);
				}
				else
				{
					// Only int and nvarchar parameters are read; a real server takes the other TDS
					// types too.
					Error(w, 50000, "Parameter type 0x" + type.ToString("X2") + " is not supported.", 0xFE);
					return;
				}
				values.Add(value);
			}
			names.RemoveRange(0, 2);
			string sql = (string)values[0];
			values.RemoveRange(0, 2);
			Execute(w, sql, names, values, true);
		}

		void Execute(BinaryWriter w, string sql, ArrayList names, ArrayList values, bool rpc)
		{
			StringBuilder line = new StringBuilder("[" + name + "] " + sql);
			// Both SCOPE_IDENTITY() and @@IDENTITY become SQLite's last_insert_rowid(), so they
			// always agree here, which on a real server they need not.
			sql = Regex.Replace(sql, @"SCOPE_IDENTITY\(\)|@@IDENTITY", "last_insert_rowid()", RegexOptions.IgnoreCase);
			try
			{
				int count;
				using (SqliteCommand cmd = new SqliteCommand(sql, db))
				{
					for (int i = 0; names != null && i < names.Count; i++)
					{
						object value = values[i];
						cmd.Parameters.AddWithValue((string)names[i], value);
						line.Append(i == 0 ? "  -- " : ", ").Append(names[i]).Append(" = ").Append(value is string ? "'" + value + "'" : value is DBNull ? "NULL" : value);
					}
					Console.WriteLine(line);
					using (SqliteDataReader r = cmd.ExecuteReader())
					{
						do if (r.FieldCount > 0) Rows(w, r, rpc); while (r.NextResult());
						r.Close();
						count = r.RecordsAffected;
					}
				}
				Done(w, rpc ? 0xFE : 0xFD, count >= 0 ? 0x10 : 0, 0, count);
			}
			catch (SqliteException e)
			{
				string message = e.Message.Substring(e.Message.LastIndexOf('\n') + 1); // the line after "SQLite error"
				Console.WriteLine("[" + name + "] error: " + message);
				w.BaseStream.SetLength(0);
				// Every SQLite error goes out as number 50000 with SQLite's text, not the number
				// and message a real server gives for that failure.
				Error(w, 50000, message, rpc ? 0xFE : 0xFD);
			}
		}

		// One result set: int and string columns (the kind taken from the values, else the declared type).
		void Rows(BinaryWriter w, SqliteDataReader r, bool rpc)
		{
			int n = r.FieldCount;
			char[] kinds = new char[n];
			for (int i = 0; i < n; i++) kinds[i] = Kind(r.GetFieldType(i));
			ArrayList rows = new ArrayList();
			while (r.Read())
			{
				object[] row = new object[n];
				r.GetValues(row);
				rows.Add(row);
			}
			for (int i = 0; i < n; i++)
				foreach (object[] row in rows) if (row[i] != DBNull.Value) { kinds[i] = Kind(row[i].GetType()); break; }
			w.Write((byte)0x81); w.Write((ushort)n);
			for (int i = 0; i < n; i++)
			{
				w.Write(0); w.Write((ushort)1); // user type, nullable
				// Columns go out only as int or nvarchar, so any other value is sent as its string
				// form, while a real server sends each column in its own type.
				if (kinds[i] == 'i') w.Write(new byte[] { 0x26, 4 });
				else { w.Write((byte)0xE7); w.Write((ushort)8000); w.Write(Collation); }
				BVarChar(w, r.GetName(i));
			}
			foreach (object[] row in rows)
			{
				w.Write((byte)0xD1);
				for (int i = 0; i < n; i++)
				{
					bool isNull = row[i] == DBNull.Value;
					if (kinds[i] == 'i') { w.Write((byte)(isNull ? 0 : 4)); if (!isNull) w.Write(Convert.ToInt32(row[i])); }
					else if (isNull) w.Write((ushort)0xFFFF);
					else { string s = Convert.ToString(row[i]); w.Write((ushort)(2 * s.Length)); w.Write(Encoding.Unicode.GetBytes(s)); }
				}
			}
			Done(w, rpc ? 0xFF : 0xFD, 0x11, 0xC1, rows.Count);
		}

		static char Kind(Type t) { return t == typeof(long) || t == typeof(int) ? 'i' : 's'; }

		void Error(BinaryWriter w, int number, string message, int done = 0xFD)
		{
			string server = "localhost";
			w.Write((byte)0xAA); w.Write((ushort)(14 + 2 * (message.Length + server.Length)));
			w.Write(number); w.Write((byte)1); w.Write((byte)16);
			w.Write((ushort)message.Length); w.Write(Encoding.Unicode.GetBytes(message));
			BVarChar(w, server); w.Write((byte)0); w.Write(1);
			Done(w, done, 0x02, 0, 0);
		}

		static void Done(BinaryWriter w, int token, int status, int command, long count)
		{
			w.Write((byte)token); w.Write((ushort)status); w.Write((ushort)command); w.Write(count);
		}

		static void BVarChar(BinaryWriter w, string s) { w.Write((byte)s.Length); w.Write(Encoding.Unicode.GetBytes(s)); }
	}
}
