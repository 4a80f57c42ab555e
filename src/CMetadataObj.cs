namespace ImageFx {
	using System.Runtime.InteropServices;
	using System.Runtime.InteropServices.ComTypes;
	using System.Runtime.CompilerServices;

	/// <summary>
	/// The coclass interface: <c>new CMetadataObj()</c> creates a <see cref="CMetadataObjClass"/>.
	/// </summary>
	[ComImport, Guid("B1CB35DC-CA61-48D9-BE69-4BD87490ED52"), CoClass(typeof(CMetadataObjClass))]
	public interface CMetadataObj : IMetadataObj {
	}
}
