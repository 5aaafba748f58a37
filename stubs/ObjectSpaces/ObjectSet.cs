// Stand-in for System.Data.ObjectSpaces.ObjectSet: the objects an ObjectSpace read, held in memory.
using System.Collections;

namespace System.Data.ObjectSpaces
{
	public class ObjectSet : IEnumerable
	{
		readonly ArrayList objects = new ArrayList();

		internal void Add(object obj)
		{
			objects.Add(obj);
		}

		public IEnumerator GetEnumerator()
		{
			return objects.GetEnumerator();
		}
	}
}
