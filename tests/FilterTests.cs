/*
 * Checks each colour and neighbourhood filter against values worked out by hand from the filters'
 * formulas. Colour filters run on one-row images, and neighbourhood filters run on a 5×5 black
 * image with one white pixel in its centre.
 */
namespace ImageFx.Tests {
	using System;
	using System.Linq;
	using ImageFxServer;
	using Xunit;
	using static ImageTests;

	public class FilterTests {
		public FilterTests() => ComRegistry.Register();

		/// <summary>
		/// Builds a width×1 image of one colour, applies the filter and reads the last pixel.
		/// Colours keep red in the low byte.
		/// </summary>
		static int After(int color, Action<CImageObj> filter, int width = 1) {
			var image = NewImage(width, 1, color);
			filter(image);
			return image.GetPixelColor(width - 1, 0);
		}

		[Fact]
		public void ColourFiltersFollowTheirRules() {
			// Pure red gives gray 299·255/1000 = 76 = 0x4C in each channel.
			Assert.Equal(0x4C4C4C, After(0x0000FF, image => image.GrayScale()));
			// 0x1E140A is R 10, G 20, B 30, which negate to 245, 235 and 225.
			Assert.Equal(0xE1EBF5, After(0x1E140A, image => image.Negative()));
			// Gray 100 gives R 100+20 = 0x78, G 110 = 0x6E and B 100−20 = 0x50.
			Assert.Equal(0x506E78, After(0x646464, image => image.Sepia(10, 20)));
			// 0x606468 is R 104, G 100, B 96, each at most 4 from 100, so threshold 4 replaces the
			// colour and 3 does not.
			Assert.Equal(0x00FF00, After(0x646464, image => image.ReplaceColor(0x606468, 4, 0x00FF00)));
			Assert.Equal(0x646464, After(0x646464, image => image.ReplaceColor(0x606468, 3, 0x00FF00)));
			// For gray 128, l = 256/510 and s = 1, so q = 1 and p = 2/510. Red takes q·255 = 255,
			// while green and blue land on p·255 = 1.
			Assert.Equal(0x0101FF, After(0x808080, image => image.Colorize(0, 255, 1)));
			// (100−128)·200/100 + 128 + 10 = 82 = 0x52.
			Assert.Equal(0x525252, After(0x646464, image => image.Light(10, 100)));
			// 255·√(64/255) ≈ 127.7, which rounds to 0x80.
			Assert.Equal(0x808080, After(0x404040, image => image.Gamma(2)));
			Assert.Equal(0xFFFFFF, After(0x808080, image => image.Threshold(128)));
			Assert.Equal(0, After(0x7F7F7F, image => image.Threshold(128)));
			// With one bit the step is 255, so 100 rounds to 0. Diffusion adds 7·100/16 = 43.75 to
			// the second pixel, whose 143.75 rounds up to 255. That is why the row has two pixels
			// and the last one is read.
			Assert.Equal(0, After(0x646464, image => image.DecreaseBpp(1, 0), 2));
			Assert.Equal(0xFFFFFF, After(0x646464, image => image.DecreaseBpp(1, 1), 2));
		}

		[Fact]
		public void NeighbourhoodFiltersReadTheirWindow() {
			// Puts a white pixel at (2,2) and returns the red byte of row 1, the row just above
			// it.
			Func<Action<CImageObj>, int[]> row = filter => {
				var image = NewImage(5, 5, 0);
				image.DrawImage(2, 2, NewImage(1, 1, 0xFFFFFF), 100, -1, 0);
				filter(image);
				return Enumerable.Range(0, 5).Select(x => image.GetPixelColor(x, 1) & 0xFF).ToArray();
			};
			Assert.Equal(new[] { 0, 255, 255, 255, 0 }, row(image => image.Dilate(3)));
			Assert.Equal(new[] { 0, 255, 255, 255, 0 }, row(image => image.Edge(3)));
			Assert.Equal(new int[5], row(image => image.Erode(3)));
			Assert.Equal(new int[5], row(image => image.Median(3)));
			// For x = 2 the white pixel meets kernel weight −1, which clamps to 0; elsewhere it
			// meets weight 0 or lies outside the window.
			Assert.Equal(new[] { 0, 0, 0, 0, 0 }, row(image => image.Sharpen()));
			// 255/9 ≈ 28.3, which rounds to 28.
			Assert.Equal(new[] { 0, 28, 28, 28, 0 }, row(image => image.Soften()));
			// Below-right and below carry Emboss weight 1, giving 128+255, which clamps to 255 at
			// x = 1 and 2. Below-left carries weight 0, giving 128.
			Assert.Equal(new[] { 128, 255, 255, 128, 128 }, row(image => image.Emboss()));
			// Jitter only copies existing pixels, so every value stays 0 or 255.
			Assert.All(row(image => image.Jitter(2)), v => Assert.Contains(v, new[] { 0, 255 }));
			Assert.All(row(image => { image.Fill(0x646464); image.Noise(5); }), v => Assert.InRange(v, 95, 105));
		}
	}
}
