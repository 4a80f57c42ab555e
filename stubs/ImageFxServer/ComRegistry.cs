// Stand-in for installing the native ImageFx component: these machines have no COM class
// registry, so Register() puts a creation callback for each coclass into the table that Mono's
// COM activation reads before it tries CoCreateInstance.
namespace ImageFxServer {
	using System;
	using System.Collections;
	using System.Reflection;
	using System.Runtime.InteropServices;
	using ImageFx;

	public static class ComRegistry {
		public static void Register() {
			var table = (Hashtable)typeof(ExtensibleClassFactory).GetField("hashtable", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
			lock (table) {
				table[typeof(CMetadataObjClass)] = (ObjectCreationDelegate)(outer => Marshal.GetIUnknownForObject(new MetadataObj()));
				table[typeof(CImageObjClass)] = (ObjectCreationDelegate)(outer => Marshal.GetIUnknownForObject(new ImageObj()));
				table[typeof(CCanvasObjClass)] = (ObjectCreationDelegate)(outer => Marshal.GetIUnknownForObject(new CanvasObj()));
			}
		}
	}
}
