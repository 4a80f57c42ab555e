namespace ImageFx {
	using System.Runtime.InteropServices;
	using System.Runtime.InteropServices.ComTypes;
	using System.Runtime.CompilerServices;

	/// <summary>
	/// The coclass interface: <c>new CCanvasObj()</c> creates a <see cref="CCanvasObjClass"/>.
	/// </summary>
	[ComImport, Guid("8D4459D6-ABE3-45C4-B870-FF39C3C7E63D"), CoClass(typeof(CCanvasObjClass))]
	public interface CCanvasObj : ICanvasObj {
	}
}
