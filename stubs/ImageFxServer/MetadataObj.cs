// Stand-in for the native ImageFx metadata object: reads a file's metadata with MetadataExtractor.
namespace ImageFxServer {
	using System.Collections.Generic;
	using System.Runtime.InteropServices;
	using ImageFx;
	using MetadataExtractor;

	[ComVisible(true)]
	public class MetadataObj : IMetadataObj {
		/// <summary>"Directory/Tag" → description, of the file that ParseFile read last.</summary>
		public Dictionary<string, string> Tags = new Dictionary<string, string>();

		public void ParseFile(string strFile) {
			var tags = new Dictionary<string, string>();
			foreach (var directory in ImageMetadataReader.ReadMetadata(strFile))
				foreach (var tag in directory.Tags)
					tags[directory.Name + "/" + tag.Name] = tag.Description;
			Tags = tags;
		}
	}
}
