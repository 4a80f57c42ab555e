/*
 * Checks that a canvas made through the COM class draws black onto its white surface only between
 * BeginPaint and EndPaint, and that measured text grows wider with longer text while keeping its
 * height.
 */
namespace ImageFx.Tests {
	using System;
	using ImageFxServer;
	using Xunit;

	public class CanvasTests {
		public CanvasTests() => ComRegistry.Register();

		[Fact]
		public void DrawingLeavesBlackWhereItRunsAndNeedsBeginPaint() {
			var canvas = new CCanvasObj();
			// Unwrap reaches the CanvasObj behind the COM object, so the test can read its Surface
			// pixels directly.
			var surface = ImageTests.Unwrap<CanvasObj>(canvas).Surface;
			Assert.ThrowsAny<Exception>(() => canvas.DrawLine(10, 10, 100, 10));
			canvas.BeginPaint();
			canvas.DrawLine(10, 10, 100, 10);
			canvas.DrawRectangle(200, 200, 300, 250);
			canvas.EndPaint();
			// Masking with 0xFFFFFF drops alpha. (50,10) lies on the line, and (200,220) lies on
			// the rectangle's left edge. (50,20) is off the line, and (250,225) is inside the
			// rectangle, which is only outlined, so both stay white.
			Assert.Equal(0, surface.GetPixel(50, 10).ToArgb() & 0xFFFFFF);
			Assert.Equal(0, surface.GetPixel(200, 220).ToArgb() & 0xFFFFFF);
			Assert.Equal(0xFFFFFF, surface.GetPixel(50, 20).ToArgb() & 0xFFFFFF);
			Assert.Equal(0xFFFFFF, surface.GetPixel(250, 225).ToArgb() & 0xFFFFFF);
		}

		[Fact]
		public void TextExtentGrowsWithTheText() {
			var canvas = new CCanvasObj();
			// GetTextExtent returns object, so dynamic reads Width and Height. Both strings are
			// one line in the same font, so only the width should differ.
			dynamic shorter = canvas.GetTextExtent("a"), longer = canvas.GetTextExtent("a longer text");
			Assert.True(longer.Width > shorter.Width);
			Assert.Equal(shorter.Height, longer.Height);
		}
	}
}
