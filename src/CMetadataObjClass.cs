/*
 * Binds a managed type to a COM class by CLSID, so constructing it creates the COM object;
 * ParseFile is an extern stub that the runtime forwards with the path as a BSTR.
 */
namespace ImageFx {
	using System;
	using System.Runtime.InteropServices;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices.ComTypes;

	[TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None), Guid("335C1FDA-2FCA-406A-8BD4-967D58994AEF")]
	[ComImport]
	public class CMetadataObjClass : IMetadataObj, CMetadataObj {
		[DispId(1)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void ParseFile([In, MarshalAs(UnmanagedType.BStr)] string strFile);
	}
}
