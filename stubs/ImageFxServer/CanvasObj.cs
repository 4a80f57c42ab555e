// Stand-in for the native ImageFx canvas, which draws on a GDI device: ICanvasObj names no target,
// so this one draws on its own in-memory surface.
namespace ImageFxServer {
	using System;
	using System.Drawing;
	using System.Drawing.Imaging;
	using System.Runtime.InteropServices;
	using ImageFx;

	[ComVisible(true)]
	public class CanvasObj : ICanvasObj {
		public readonly Bitmap Surface = new Bitmap(640, 480, PixelFormat.Format32bppArgb);
		readonly Pen pen = new Pen(Color.Black, 1);
		readonly Font font = new Font(FontFamily.GenericSansSerif, 10);
		Graphics graphics;

		public CanvasObj() {
			using (var g = Graphics.FromImage(Surface)) g.Clear(Color.White);
		}

		Graphics Painting => graphics ?? throw new InvalidOperationException("Call BeginPaint first.");

		public void BeginPaint() => graphics = graphics ?? Graphics.FromImage(Surface);

		public void EndPaint() {
			Painting.Dispose();
			graphics = null;
		}

		public void DrawArc(int nX, int nY, int nRadius, int nStartAngle, int nEndAngle) => Painting.DrawArc(pen, nX - nRadius, nY - nRadius, 2 * nRadius, 2 * nRadius, nStartAngle, nEndAngle - nStartAngle);

		public void DrawRectangle(int nLeft, int nTop, int nRight, int nBottom) => Painting.DrawRectangle(pen, Rectangle.FromLTRB(nLeft, nTop, nRight, nBottom));

		public void DrawEllipse(int nLeft, int nTop, int nRight, int nBottom) => Painting.DrawEllipse(pen, Rectangle.FromLTRB(nLeft, nTop, nRight, nBottom));

		public void DrawLine(int nLeft, int nTop, int nRight, int nBottom) => Painting.DrawLine(pen, nLeft, nTop, nRight, nBottom);

		public void DrawTextW(int nX, int nY, string strText) => Painting.DrawString(strText, font, Brushes.Black, nX, nY);

		public object GetTextExtent(string strText) {
			using (var g = Graphics.FromImage(Surface)) {
				var size = g.MeasureString(strText, font);
				return new TextExtent { Width = (int)Math.Ceiling(size.Width), Height = (int)Math.Ceiling(size.Height) };
			}
		}
	}

	/// <summary>What GetTextExtent returns: the text's size in pixels.</summary>
	[ComVisible(true)]
	public class TextExtent {
		public int Width { get; set; }
		public int Height { get; set; }
	}
}
