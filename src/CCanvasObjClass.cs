/*
 * Binds a managed type to a COM class by its CLSID. Constructing it, directly or through the
 * CCanvasObj interface, asks COM to create the object. Each extern method has no managed body, so
 * the runtime forwards the call to that object through ICanvasObj.
 */
namespace ImageFx {
	using System;
	using System.Runtime.InteropServices;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices.ComTypes;

	/// <summary>
	/// ClassInterfaceType.None exposes no extra class interface, so callers reach the object
	/// through ICanvasObj.
	/// </summary>
	[TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None), Guid("3C8C20A1-D631-4646-B0BB-FC5D9FBDDA99")]
	[ComImport]
	public class CCanvasObjClass : ICanvasObj, CCanvasObj {
		[DispId(1)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void BeginPaint();

		[DispId(2)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void EndPaint();

		[DispId(3)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void DrawArc([In] int nX, [In] int nY, [In] int nRadius, [In] int nStartAngle, [In] int nEndAngle);

		[DispId(4)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void DrawRectangle([In] int nLeft, [In] int nTop, [In] int nRight, [In] int nBottom);

		[DispId(5)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void DrawEllipse([In] int nLeft, [In] int nTop, [In] int nRight, [In] int nBottom);

		[DispId(6)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void DrawLine([In] int nLeft, [In] int nTop, [In] int nRight, [In] int nBottom);

		/// <summary>
		/// The text goes across as a BSTR, so a C# string is passed as is and a null string becomes
		/// a null BSTR.
		/// </summary>
		[DispId(7)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void DrawTextW([In] int nX, [In] int nY, [In, MarshalAs(UnmanagedType.BStr)] string strText);

		/// <summary>
		/// The result comes back as a late-bound IDispatch object with no managed type, so its
		/// members must be reached through dynamic or reflection.
		/// </summary>
		[DispId(11)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		public extern virtual object GetTextExtent([In, MarshalAs(UnmanagedType.BStr)] string strText);
	}
}
