// Stand-in for System.Data.ObjectSpaces.ObjectSpace: keeps objects in step with mapped tables through the
// SqlConnection it is given. Map file: <map><class name="Ns.Type" table="T"><key name="Id" column="Id"/>
// <member name="Name" column="Name"/>...</class></map>; the key is assigned by the database on insert.
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml;

namespace System.Data.ObjectSpaces
{
	public enum InitialState { New }

	public class ObjectSpace
	{
		class Mapping
		{
			public string Table, KeyMember, KeyColumn;
			public ArrayList Members = new ArrayList(), Columns = new ArrayList();
			public Hashtable ColumnOf = new Hashtable();
		}

		const string Deleted = "Deleted";
		readonly Hashtable maps = new Hashtable();
		readonly Hashtable states = new Hashtable();
		readonly SqlConnection connection;

		public ObjectSpace(string mappingFile, SqlConnection connection)
		{
			this.connection = connection;
			XmlDocument doc = new XmlDocument();
			doc.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, mappingFile));
			foreach (XmlElement c in doc.SelectNodes("/map/class"))
			{
				Mapping m = new Mapping();
				m.Table = c.GetAttribute("table");
				XmlElement key = (XmlElement)c.SelectSingleNode("key");
				m.KeyMember = key.GetAttribute("name");
				m.KeyColumn = key.GetAttribute("column");
				m.ColumnOf[m.KeyMember] = m.KeyColumn;
				foreach (XmlElement e in c.SelectNodes("member"))
				{
					m.Members.Add(e.GetAttribute("name"));
					m.Columns.Add(e.GetAttribute("column"));
					m.ColumnOf[e.GetAttribute("name")] = e.GetAttribute("column");
				}
				maps[c.GetAttribute("name")] = m;
			}
		}

		public void StartTracking(object obj, InitialState state)
		{
			states[obj] = state;
		}

		public void MarkForDeletion(object obj)
		{
			states[obj] = Deleted;
		}

		public void PersistChanges(ObjectSet set)
		{
			foreach (object obj in set)
				PersistChanges(obj);
		}

		public void PersistChanges(object obj)
		{
			object state = states[obj];
			// An object that is neither tracked as New nor marked for deletion is skipped, so
			// changes to objects read from the database are never written back here; ObjectSpaces
			// issues updates for such changes.
			if (state == null)
				return;
			Mapping m = (Mapping)maps[obj.GetType().FullName];
			SqlCommand cmd = Command();
			if (state.Equals(InitialState.New))
			{
				string[] names = new string[m.Columns.Count];
				for (int i = 0; i < names.Length; i++)
				{
					names[i] = "@p" + i;
					object value = Get(obj, (string)m.Members[i]);
					cmd.Parameters.AddWithValue(names[i], value == null ? DBNull.Value : value);
				}
				cmd.CommandText = "INSERT INTO " + m.Table + " (" + string.Join(", ", (string[])m.Columns.ToArray(typeof(string)))
					+ ") VALUES (" + string.Join(", ", names) + "); SELECT SCOPE_IDENTITY()";
				Set(obj, m.KeyMember, Convert.ToInt32(cmd.ExecuteScalar()));
			}
			else
			{
				cmd.CommandText = "DELETE FROM " + m.Table + " WHERE " + m.KeyColumn + " = @key";
				cmd.Parameters.AddWithValue("@key", Get(obj, m.KeyMember));
				cmd.ExecuteNonQuery();
			}
			states.Remove(obj);
		}

		public ObjectSet GetObjectSet(Type type, string filter)
		{
			ObjectSet set = new ObjectSet();
			ObjectReader reader = GetObjectReader(type, filter);
			foreach (object obj in reader)
				set.Add(obj);
			reader.Close();
			return set;
		}

		// The filter names members; each member name outside quotes becomes its column.
		public ObjectReader GetObjectReader(Type type, string filter)
		{
			Mapping m = (Mapping)maps[type.FullName];
			SqlCommand cmd = Command();
			cmd.CommandText = "SELECT " + m.KeyColumn + ", " + string.Join(", ", (string[])m.Columns.ToArray(typeof(string)))
				+ " FROM " + m.Table;
			// The filter is not parsed as an OPath query: words outside quotes that name a mapped
			// member become its column, and all other text reaches SQL as written.
			if (filter != "")
				cmd.CommandText += " WHERE " + Regex.Replace(filter, @"'[^']*'|\w+", delegate(Match w)
				{
					return (string)m.ColumnOf[w.Value] ?? w.Value;
				});
			return new ObjectReader(this, type, cmd.ExecuteReader());
		}

		internal object Read(Type type, IDataRecord row)
		{
			Mapping m = (Mapping)maps[type.FullName];
			object obj = Activator.CreateInstance(type, true);
			Set(obj, m.KeyMember, row[0]);
			for (int i = 0; i < m.Members.Count; i++)
				Set(obj, (string)m.Members[i], row.IsDBNull(i + 1) ? null : row[i + 1]);
			return obj;
		}

		SqlCommand Command()
		{
			if (connection.State == ConnectionState.Closed)
				connection.Open();
			return connection.CreateCommand();
		}

		const System.Reflection.BindingFlags Any = System.Reflection.BindingFlags.Instance
			| System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic;

		static object Get(object obj, string member)
		{
			System.Reflection.FieldInfo f = obj.GetType().GetField(member, Any);
			return f != null ? f.GetValue(obj) : obj.GetType().GetProperty(member, Any).GetValue(obj, null);
		}

		static void Set(object obj, string member, object value)
		{
			System.Reflection.FieldInfo f = obj.GetType().GetField(member, Any);
			if (f != null)
				f.SetValue(obj, Convert.ChangeType(value, f.FieldType));
			else
			{
				System.Reflection.PropertyInfo p = obj.GetType().GetProperty(member, Any);
				p.SetValue(obj, Convert.ChangeType(value, p.PropertyType), null);
			}
		}
	}
}
