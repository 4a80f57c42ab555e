namespace ImageFx {
	using System.Runtime.InteropServices;
	using System.Runtime.InteropServices.ComTypes;
	using System.Runtime.CompilerServices;

	/// <summary>
	/// The coclass interface: <c>new CImageObj()</c> creates a <see cref="CImageObjClass"/>.
	/// </summary>
	[ComImport, Guid("9B1046D5-47AA-4291-9E8E-83AEF58E5F42"), CoClass(typeof(CImageObjClass))]
	public interface CImageObj : IImageObj, _IImageObjEvents_Event {
	}

	/// <summary>
	/// The events dispinterface that CImageObjClass names as its source; it declares no event.
	/// </summary>
	[ComImport, Guid("19A0E384-2361-40D7-9ED2-49A49D4E1479"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FDispatchable)]
	public interface _IImageObjEvents {
	}

	[ComEventInterface(typeof(_IImageObjEvents), typeof(_IImageObjEvents_EventProvider)), TypeLibType(TypeLibTypeFlags.FHidden)]
	public interface _IImageObjEvents_Event {
	}
}
