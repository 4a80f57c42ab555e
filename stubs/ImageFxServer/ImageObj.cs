// Stand-in for the native ImageFx image object: holds one 32-bit ARGB Bitmap and does its work with
// Mono's System.Drawing (libgdiplus); multipage TIFFs are written with LibTiff.NET.
namespace ImageFxServer {
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Drawing.Imaging;
	using System.IO;
	using System.Linq;
	using System.Runtime.InteropServices;
	using BitMiracle.LibTiff.Classic;
	using ImageFx;

	[ComVisible(true)]
	public class ImageObj : IImageObj {
		/// <summary>The copies that GetHBitmap hands out; a handle is the 1-based index.</summary>
		static readonly List<Bitmap> hBitmaps = new List<Bitmap>();
		static readonly Random random = new Random();
		public Bitmap Image;
		Tiff tiff;

		Bitmap Held => Image ?? throw new InvalidOperationException("No image is held.");

		void Set(Bitmap bitmap) {
			Image?.Dispose();
			Image = bitmap;
		}

		static Color ToColor(int color) => Color.FromArgb(color & 0xFF, color >> 8 & 0xFF, color >> 16 & 0xFF);

		static int ToColorRef(Color color) => color.R | color.G << 8 | color.B << 16;

		static int Clamp(double value) => (int)Math.Max(0, Math.Min(255, Math.Round(value)));

		static int Clamp(int value, int size) => Math.Max(0, Math.Min(size - 1, value));

		/// <summary>Hands f the image's pixels as ARGB ints, row by row, and keeps what it leaves there.</summary>
		void Pixels(Action<int[], int, int> f) {
			var bitmap = Held;
			var data = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
			var pixels = new int[bitmap.Width * bitmap.Height];
			Marshal.Copy(data.Scan0, pixels, 0, pixels.Length);
			f(pixels, bitmap.Width, bitmap.Height);
			Marshal.Copy(pixels, 0, data.Scan0, pixels.Length);
			bitmap.UnlockBits(data);
		}

		/// <summary>Maps each pixel's R, G, B to new values, clamped; alpha stays.</summary>
		void Map(Func<int, int, int, double[]> f) => Pixels((pixels, width, height) => {
			for (int i = 0; i < pixels.Length; i++) {
				var c = Color.FromArgb(pixels[i]);
				var v = f(c.R, c.G, c.B);
				pixels[i] = Color.FromArgb(c.A, Clamp(v[0]), Clamp(v[1]), Clamp(v[2])).ToArgb();
			}
		});

		/// <summary>Sets each channel to f of its kSize×kSize window; beyond the border the nearest pixel is read.</summary>
		void Window(int kSize, Func<int[], double> f) => Pixels((pixels, width, height) => {
			var source = (int[])pixels.Clone();
			var window = new int[kSize * kSize];
			for (int y = 0; y < height; y++)
				for (int x = 0; x < width; x++) {
					int argb = source[y * width + x] & unchecked((int)0xFF000000);
					for (int shift = 0; shift < 24; shift += 8) {
						for (int n = 0; n < window.Length; n++)
							window[n] = source[Clamp(y - kSize / 2 + n / kSize, height) * width + Clamp(x - kSize / 2 + n % kSize, width)] >> shift & 0xFF;
						argb |= Clamp(f(window)) << shift;
					}
					pixels[y * width + x] = argb;
				}
		});

		/// <summary>Maps each channel of each pixel through f.</summary>
		void MapEach(Func<int, double> f) => Map((r, g, b) => new[] { f(r), f(g), f(b) });

		static bool Near(Color color, Color other, int threshold) => Math.Abs(color.R - other.R) <= threshold && Math.Abs(color.G - other.G) <= threshold && Math.Abs(color.B - other.B) <= threshold;

		static Func<int[], double> Kernel(double offset, params int[] kernel) => window => offset + window.Select((v, n) => v * kernel[n]).Sum();

		static int Gray(int r, int g, int b) => (299 * r + 587 * g + 114 * b) / 1000;

		static ImageFormat Format(string file) {
			switch (Path.GetExtension(file).ToLowerInvariant()) {
				case ".bmp": return ImageFormat.Bmp;
				case ".png": return ImageFormat.Png;
				case ".jpg": case ".jpeg": return ImageFormat.Jpeg;
				case ".gif": return ImageFormat.Gif;
				case ".tif": case ".tiff": return ImageFormat.Tiff;
				default: throw new ArgumentException("No image format has the extension of " + file);
			}
		}

		/// <summary>Draws the image scaled into dest on a new width×height image of fillColor.</summary>
		void Draw(int width, int height, Color fillColor, Rectangle dest) {
			var bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb);
			using (var graphics = Graphics.FromImage(bitmap))
			using (var attributes = new ImageAttributes()) {
				attributes.SetWrapMode(WrapMode.TileFlipXY);
				graphics.Clear(fillColor);
				graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
				graphics.DrawImage(Held, dest, 0, 0, Held.Width, Held.Height, GraphicsUnit.Pixel, attributes);
			}
			Set(bitmap);
		}

		/// <summary>libgdiplus skips an in-place flip of a bitmap that a Graphics has drawn on, so a copy turns.</summary>
		void RotateFlip(RotateFlipType type) {
			var bitmap = Held.Clone(new Rectangle(Point.Empty, Held.Size), PixelFormat.Format32bppArgb);
			bitmap.RotateFlip(type);
			Set(bitmap);
		}

		public void Load(string strFile) {
			using (var image = System.Drawing.Image.FromFile(strFile)) Set(new Bitmap(image));
		}

		public void Save(string strFile) => Held.Save(strFile, Format(strFile));

		public object SaveBinary(string strFile) {
			using (var stream = new MemoryStream()) {
				Held.Save(stream, Format(strFile));
				return stream.ToArray();
			}
		}

		public void LoadBinary(string strFile, object Blob) {
			using (var stream = new MemoryStream((byte[])Blob))
			using (var image = System.Drawing.Image.FromStream(stream)) Set(new Bitmap(image));
		}

		public void Clear() => Set(null);

		public void newImage(int nWidth, int nHeight, int nColor) {
			Set(new Bitmap(nWidth, nHeight, PixelFormat.Format32bppArgb));
			Fill(nColor);
		}

		public void Fill(int nColor) {
			using (var graphics = Graphics.FromImage(Held)) graphics.Clear(ToColor(nColor));
		}

		public int MakeColor(int Red, int Green, int Blue) => Red | Green << 8 | Blue << 16;

		public int GetPixelColor(int X, int Y) => ToColorRef(Held.GetPixel(X, Y));

		public int Mean() {
			long sum = 0, count = 0;
			Pixels((pixels, width, height) => {
				foreach (var pixel in pixels) sum += (pixel >> 16 & 0xFF) + (pixel >> 8 & 0xFF) + (pixel & 0xFF);
				count = pixels.Length;
			});
			return (int)(sum / (3 * count));
		}

		public void FlipH() => RotateFlip(RotateFlipType.RotateNoneFlipX);

		public void FlipV() => RotateFlip(RotateFlipType.RotateNoneFlipY);

		public void RotateL() => RotateFlip(RotateFlipType.Rotate270FlipNone);

		public void RotateR() => RotateFlip(RotateFlipType.Rotate90FlipNone);

		public void Crop(int left, int top, int right, int bottom) {
			if (left < 0 || top < 0 || right > Held.Width || bottom > Held.Height || left >= right || top >= bottom)
				throw new ArgumentOutOfRangeException(nameof(left), "The rectangle is empty or leaves the image.");
			Set(Held.Clone(Rectangle.FromLTRB(left, top, right, bottom), PixelFormat.Format32bppArgb));
		}

		public void Resize(int newWidth, int newHeight) => Draw(newWidth, newHeight, Color.Transparent, new Rectangle(0, 0, newWidth, newHeight));

		public void Thumbnail(int newWidth, int newHeight, int fillColor) {
			double scale = Math.Min((double)newWidth / Held.Width, (double)newHeight / Held.Height);
			int width = (int)Math.Round(Held.Width * scale), height = (int)Math.Round(Held.Height * scale);
			Draw(newWidth, newHeight, ToColor(fillColor), new Rectangle((newWidth - width) / 2, (newHeight - height) / 2, width, height));
		}

		public object Clone() => new ImageObj { Image = new Bitmap(Held) };

		public void DrawImage(int X, int Y, object pImage, int nOpacity, int nTransColor, int nTransThreshold) {
			var trans = ToColor(nTransColor);
			((ImageObj)pImage).Pixels((source, sourceWidth, sourceHeight) => Pixels((pixels, width, height) => {
				for (int y = Math.Max(0, -Y); y < sourceHeight && Y + y < height; y++)
					for (int x = Math.Max(0, -X); x < sourceWidth && X + x < width; x++) {
						Color s = Color.FromArgb(source[y * sourceWidth + x]), d = Color.FromArgb(pixels[(Y + y) * width + X + x]);
						if (nTransColor == -1 || !Near(s, trans, nTransThreshold))
							pixels[(Y + y) * width + X + x] = Color.FromArgb(d.A, d.R + (s.R - d.R) * nOpacity / 100, d.G + (s.G - d.G) * nOpacity / 100, d.B + (s.B - d.B) * nOpacity / 100).ToArgb();
					}
			}));
		}

		public int GetHBitmap() {
			lock (hBitmaps) {
				hBitmaps.Add(new Bitmap(Held));
				return hBitmaps.Count;
			}
		}

		public void CreateMultipageTiff(string strTiff) {
			tiff?.Close();
			tiff = Tiff.Open(strTiff, "w") ?? throw new IOException("Cannot write " + strTiff);
		}

		public void AddImage(string strImage) {
			if (tiff == null) throw new InvalidOperationException("No multipage TIFF is started.");
			var page = new ImageObj();
			page.Load(strImage);
			page.Pixels((pixels, width, height) => {
				tiff.SetField(TiffTag.IMAGEWIDTH, width);
				tiff.SetField(TiffTag.IMAGELENGTH, height);
				tiff.SetField(TiffTag.SAMPLESPERPIXEL, 3);
				tiff.SetField(TiffTag.BITSPERSAMPLE, 8);
				tiff.SetField(TiffTag.PHOTOMETRIC, Photometric.RGB);
				tiff.SetField(TiffTag.PLANARCONFIG, PlanarConfig.CONTIG);
				tiff.SetField(TiffTag.ROWSPERSTRIP, height);
				var row = new byte[width * 3];
				for (int y = 0; y < height; y++) {
					for (int x = 0; x < width; x++) {
						var c = Color.FromArgb(pixels[y * width + x]);
						row[x * 3] = c.R;
						row[x * 3 + 1] = c.G;
						row[x * 3 + 2] = c.B;
					}
					tiff.WriteScanline(row, y);
				}
				tiff.WriteDirectory();
			});
			page.Clear();
		}

		public void CloseMultipageTiff() {
			if (tiff == null) throw new InvalidOperationException("No multipage TIFF is started.");
			tiff.Close();
			tiff = null;
		}

		public void GrayScale() => Map((r, g, b) => Enumerable.Repeat((double)Gray(r, g, b), 3).ToArray());

		public void Negative() => MapEach(v => 255 - v);

		public void Sepia(int nParam1, int nParam2) => Map((r, g, b) => {
			int gray = Gray(r, g, b);
			return new double[] { gray + 2 * nParam1, gray + nParam1, gray - nParam2 };
		});

		public void ReplaceColor(int oldColor, int nThreshold, int newColor) {
			Color old = ToColor(oldColor), replacement = ToColor(newColor);
			Map((r, g, b) => Near(Color.FromArgb(r, g, b), old, nThreshold) ? new double[] { replacement.R, replacement.G, replacement.B } : new double[] { r, g, b });
		}

		public void Colorize(int Hue, int Sat, float fBlend) {
			double h = Hue / 255.0, s = Sat / 255.0;
			Map((r, g, b) => {
				double l = (Math.Max(r, Math.Max(g, b)) + Math.Min(r, Math.Min(g, b))) / 510.0;
				double q = l < 0.5 ? l * (1 + s) : l + s - l * s, p = 2 * l - q;
				Func<double, double> channel = t => {
					t -= Math.Floor(t);
					return 255 * (t < 1 / 6.0 ? p + (q - p) * 6 * t : t < 0.5 ? q : t < 2 / 3.0 ? p + (q - p) * (2 / 3.0 - t) * 6 : p);
				};
				return new[] { r + (channel(h + 1 / 3.0) - r) * fBlend, g + (channel(h) - g) * fBlend, b + (channel(h - 1 / 3.0) - b) * fBlend };
			});
		}

		public void Light(int bright, int contrast) => MapEach(v => (v - 128) * (100 + contrast) / 100.0 + 128 + bright);

		public void Gamma(float fGamma) => MapEach(v => 255 * Math.Pow(v / 255.0, 1 / fGamma));

		public void Threshold(int nLevel) => Map((r, g, b) => Enumerable.Repeat(Gray(r, g, b) >= nLevel ? 255.0 : 0, 3).ToArray());

		public void DecreaseBpp(int nBit, int errordiffusion) => Pixels((pixels, width, height) => {
			double step = 255.0 / ((1 << nBit) - 1);
			for (int shift = 0; shift < 24; shift += 8) {
				var values = pixels.Select(p => (double)(p >> shift & 0xFF)).ToArray();
				for (int i = 0; i < values.Length; i++) {
					double level = Math.Round(Clamp(values[i]) / step) * step, error = errordiffusion != 0 ? (values[i] - level) / 16 : 0;
					pixels[i] = pixels[i] & ~(0xFF << shift) | Clamp(level) << shift;
					foreach (var (dx, dy, weight) in new[] { (1, 0, 7), (-1, 1, 3), (0, 1, 5), (1, 1, 1) })
						if (i % width + dx >= 0 && i % width + dx < width && i / width + dy < height)
							values[i + dy * width + dx] += weight * error;
				}
			}
		});

		public void Sharpen() => Window(3, Kernel(0, 0, -1, 0, -1, 5, -1, 0, -1, 0));

		public void Soften() => Window(3, window => window.Sum() / 9.0);

		public void Emboss() => Window(3, Kernel(128, -1, -1, 0, -1, 0, 1, 0, 1, 1));

		public void Erode(int kSize) => Window(kSize, window => window.Min());

		public void Dilate(int kSize) => Window(kSize, window => window.Max());

		public void Edge(int kSize) => Window(kSize, window => window.Max() - window.Min());

		public void Median(int kSize) => Window(kSize, window => window.OrderBy(v => v).ElementAt(window.Length / 2));

		public void Jitter(int radius) => Pixels((pixels, width, height) => {
			var source = (int[])pixels.Clone();
			for (int i = 0; i < pixels.Length; i++)
				pixels[i] = source[Clamp(i / width + random.Next(-radius, radius + 1), height) * width + Clamp(i % width + random.Next(-radius, radius + 1), width)];
		});

		public void Noise(int level) => MapEach(v => v + random.Next(-level, level + 1));
	}
}
