namespace ImageFx.Tests {
	using System;
	using System.Drawing;
	using System.Drawing.Imaging;
	using System.IO;
	using System.Runtime.InteropServices;
	using ImageFxServer;
	using Xunit;

	public class ImageTests {
		/// <summary>
		/// Colours pack red in the low byte, as MakeColor does, so red is 0x0000FF.
		/// </summary>
		const int Red = 0x0000FF, Black = 0, White = 0xFFFFFF;

		public ImageTests() => ComRegistry.Register();

		internal static CImageObj NewImage(int width, int height, int color) {
			var image = new CImageObj();
			image.newImage(width, height, color);
			return image;
		}

		/// <summary>The stand-in behind a COM object.</summary>
		internal static T Unwrap<T>(object rcw) => (T)Marshal.GetObjectForIUnknown(Marshal.GetIUnknownForObject(rcw));

		static Bitmap Held(CImageObj image) => Unwrap<ImageObj>(image).Image;

		/// <summary>
		/// A fresh Guid makes each path unused, so loading it fails and saving never collides.
		/// </summary>
		static string TempFile(string extension) => Path.Combine(Path.GetTempPath(), Guid.NewGuid() + extension);

		[Fact]
		public void SaveWritesTheExtensionsFormatAndLoadReadsIt() {
			var image = NewImage(5, 3, Red);
			foreach (var (extension, format) in new[] { (".bmp", ImageFormat.Bmp), (".png", ImageFormat.Png), (".jpg", ImageFormat.Jpeg), (".gif", ImageFormat.Gif), (".tif", ImageFormat.Tiff) }) {
				var path = TempFile(extension);
				image.Save(path);
				using (var saved = Image.FromFile(path)) Assert.Equal(format.Guid, saved.RawFormat.Guid);
				var loaded = new CImageObj();
				loaded.Load(path);
				Assert.Equal(new Size(5, 3), Held(loaded).Size);
			}
			// This path was never written, so the load has no file to read.
			Assert.Throws<FileNotFoundException>(() => image.Load(TempFile(".png")));
		}

		[Fact]
		public void SaveBinaryReturnsTheEncodedBytesThatLoadBinaryReads() {
			var path = TempFile(".png");
			// SaveBinary uses the path only for its extension and writes no file, as the next line
			// checks. The first four bytes are the PNG signature.
			var bytes = (byte[])NewImage(2, 2, Red).SaveBinary(path);
			Assert.False(File.Exists(path));
			Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, new ArraySegment<byte>(bytes, 0, 4));
			var loaded = new CImageObj();
			loaded.LoadBinary(path, bytes);
			Assert.Equal(Red, loaded.GetPixelColor(1, 1));
		}

		[Fact]
		public void NewImageFillMeanAndClear() {
			// MakeColor(10,20,30) is 0x1E140A. Mean averages all channels, (10+20+30)/3 = 20.
			var image = NewImage(3, 2, new CImageObj().MakeColor(10, 20, 30));
			Assert.Equal(0x1E140A, image.GetPixelColor(2, 1));
			Assert.Equal(20, image.Mean());
			image.Fill(White);
			Assert.Equal(255, image.Mean());
			image.Clear();
			// After Clear no bitmap is held, so Mean throws.
			Assert.ThrowsAny<Exception>(() => image.Mean());
		}

		[Fact]
		public void FlipRotateCropResizeAndThumbnail() {
			// Red starts at (0,0) on a 4×2 image. FlipH moves it to (3,0) and FlipV to (3,1).
			// RotateR gives a 2×4 image with red at (0,3), and RotateL brings it back to (3,1).
			var image = NewImage(4, 2, Black);
			image.DrawImage(0, 0, NewImage(1, 1, Red), 100, -1, 0);
			image.FlipH();
			Assert.Equal(Red, image.GetPixelColor(3, 0));
			image.FlipV();
			Assert.Equal(Red, image.GetPixelColor(3, 1));
			image.RotateR();
			Assert.Equal(Red, image.GetPixelColor(0, 3));
			image.RotateL();
			Assert.Equal(Red, image.GetPixelColor(3, 1));
			// Crop keeps columns 1 to 3 of row 1, so red lands at (2,0). The next crop's right
			// edge of 4 passes the new width of 3 and throws.
			image.Crop(1, 1, 4, 2);
			Assert.Equal(new Size(3, 1), Held(image).Size);
			Assert.Equal(Red, image.GetPixelColor(2, 0));
			Assert.ThrowsAny<Exception>(() => image.Crop(0, 0, 4, 1));
			image.Resize(6, 4);
			Assert.Equal(new Size(6, 4), Held(image).Size);
			image.Fill(Red);
			// A 6×4 image scales by min(10/6, 10/4) to 10×7, placed at y = (10−7)/2 = 1. Row 0
			// keeps the white fill and the middle is red.
			image.Thumbnail(10, 10, White);
			Assert.Equal(new Size(10, 10), Held(image).Size);
			Assert.Equal(White, image.GetPixelColor(5, 0));
			Assert.Equal(Red, image.GetPixelColor(5, 5));
		}

		[Fact]
		public void DrawImageBlendsClipsAndLeavesOutTheTransparentColour() {
			var image = NewImage(4, 4, White);
			// Clone copies the bitmap, so filling the copy black leaves the original white.
			var copy = (IImageObj)image.Clone();
			copy.Fill(Black);
			Assert.Equal(White, image.GetPixelColor(0, 0));
			// Only (3,3) of the 2×2 patch falls inside the image. At 50% it becomes 255 +
			// (−255·50)/100 = 128, or 0x80.
			image.DrawImage(3, 3, NewImage(2, 2, Black), 50, -1, 0);
			Assert.Equal(0x808080, image.GetPixelColor(3, 3));
			Assert.Equal(White, image.GetPixelColor(2, 2));
			// Black is 5 from 0x050505 in each channel, within threshold 5, so every pixel of the
			// copy is skipped.
			image.DrawImage(0, 0, copy, 100, 0x050505, 5);
			Assert.Equal(White, image.GetPixelColor(0, 0));
		}

		[Fact]
		public void GetHBitmapHandsOutANewHandleForEachCopy() {
			var image = NewImage(2, 2, Red);
			// A handle is the size of the shared list after the add, so it starts at 1 and grows
			// with each call.
			int first = image.GetHBitmap(), second = image.GetHBitmap();
			Assert.NotEqual(0, first);
			Assert.NotEqual(first, second);
		}

		[Fact]
		public void MultipageTiffHasOnePageForEachAddedImage() {
			var image = new CImageObj();
			// AddImage before CreateMultipageTiff has no open TIFF and throws.
			Assert.ThrowsAny<Exception>(() => image.AddImage(TempFile(".png")));
			string page = TempFile(".png"), tiff = TempFile(".tif");
			NewImage(3, 2, Red).Save(page);
			image.CreateMultipageTiff(tiff);
			image.AddImage(page);
			image.AddImage(page);
			image.CloseMultipageTiff();
			// Each AddImage writes one TIFF directory, so two adds give two pages.
			using (var saved = Image.FromFile(tiff)) Assert.Equal(2, saved.GetFrameCount(FrameDimension.Page));
		}
	}
}
