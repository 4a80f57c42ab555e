/*
 * Checks that ParseFile reports the PNG header's width and height for each file it reads and
 * throws for a missing file.
 */
namespace ImageFx.Tests {
	using System.Drawing;
	using System.IO;
	using ImageFxServer;
	using Xunit;

	public class MetadataTests {
		public MetadataTests() => ComRegistry.Register();

		[Fact]
		public void ParseFileReadsEachFilesSizeAndFailsOnAMissingFile() {
			var metadata = new CMetadataObj();
			var server = ImageTests.Unwrap<MetadataObj>(metadata);
			// Two different sizes make sure the second parse replaces the first file's tags rather
			// than keeping them.
			foreach (var size in new[] { new Size(40, 30), new Size(7, 90) }) {
				var path = Path.GetTempFileName() + ".png";
				using (var bitmap = new Bitmap(size.Width, size.Height)) bitmap.Save(path);
				metadata.ParseFile(path);
				Assert.Equal(size.Width.ToString(), server.Tags["PNG-IHDR/Image Width"]);
				Assert.Equal(size.Height.ToString(), server.Tags["PNG-IHDR/Image Height"]);
			}
			Assert.Throws<FileNotFoundException>(() => metadata.ParseFile(Path.Combine(Path.GetTempPath(), "no-such-file.png")));
		}
	}
}
