// The library's example: turns an image right and makes a 160×120 thumbnail of it on white.
using System;
using ImageFx;
using ImageFxServer;

static class Program {
	static int Main(string[] args) {
		if (args.Length != 2) {
			Console.Error.WriteLine("usage: Example.exe <input image> <output image>");
			return 2;
		}
		ComRegistry.Register();
		var image = new CImageObj();
		image.Load(args[0]);
		image.RotateR();
		image.Thumbnail(160, 120, image.MakeColor(255, 255, 255));
		image.Save(args[1]);
		Console.WriteLine($"{args[1]}: mean {image.Mean()}");
		return 0;
	}
}
