// Stand-in for System.Data.ObjectSpaces.ObjectReader: streams objects from an open data reader.
using System.Collections;
using System.Data.SqlClient;

namespace System.Data.ObjectSpaces
{
	public class ObjectReader : IEnumerable
	{
		readonly ObjectSpace space;
		readonly Type type;
		readonly SqlDataReader reader;

		internal ObjectReader(ObjectSpace space, Type type, SqlDataReader reader)
		{
			this.space = space;
			this.type = type;
			this.reader = reader;
		}

		public IEnumerator GetEnumerator()
		{
			while (reader.Read())
				yield return space.Read(type, reader);
		}

		public void Close()
		{
			reader.Close();
		}
	}
}
