// Stand-in for the outside EXIF.EXIFextractor class, which no package registry serves. It hands the
// reading on to the MetadataExtractor package and lists the tags of the file's EXIF directories.
using System.Collections;
using System.Collections.Generic;
using System.Web.UI;
using MetadataExtractor;
using MetadataExtractor.Formats.Exif;

namespace EXIF
{
	/// <summary>
	/// The EXIF fields of an image file as Pairs of tag name and readable value; none for a file
	/// without EXIF. An unreadable file throws.
	/// </summary>
	public class EXIFextractor : IEnumerable
	{
		private readonly List<Pair> fields = new List<Pair>();

		public EXIFextractor(string file, string sep, string sep2)
		{
			foreach (Directory d in ImageMetadataReader.ReadMetadata(file))
				if (d is ExifDirectoryBase)
					foreach (Tag t in d.Tags)
						fields.Add(new Pair(t.Name, t.Description ?? string.Empty));
		}

		public IEnumerator GetEnumerator()
		{
			return fields.GetEnumerator();
		}
	}
}
