// Stand-in for the outside EXIF.EXIFextractor class, which no package registry serves.
using System.Collections;
using System.Collections.Generic;
using System.Web.UI;

namespace EXIF
{
	public class EXIFextractor : IEnumerable
	{
		private readonly List<Pair> fields = new List<Pair>();

		public EXIFextractor(string file, string sep, string sep2)
		{
		}

		public IEnumerator GetEnumerator()
		{
			return fields.GetEnumerator();
		}
	}
}
