/*
 * Declares the dual canvas interface, which CCanvasObj shares through the same IID. Calls reach
 * the object through the vtable in declaration order or through IDispatch by DispId.
 */
namespace ImageFx {
	using System;
	using System.Runtime.InteropServices;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices.ComTypes;

	[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), Guid("8D4459D6-ABE3-45C4-B870-FF39C3C7E63D")]
	[ComImport]
	public interface ICanvasObj {
		/// <summary>
		/// Member order sets the vtable slots, so reordering or inserting members breaks
		/// early-bound calls even when the DispIds stay the same.
		/// </summary>
		[DispId(1)]
		void BeginPaint();
		[DispId(2)]
		void EndPaint();
		[DispId(3)]
		void DrawArc([In] int nX, [In] int nY, [In] int nRadius, [In] int nStartAngle, [In] int nEndAngle);
		[DispId(4)]
		void DrawRectangle([In] int nLeft, [In] int nTop, [In] int nRight, [In] int nBottom);
		[DispId(5)]
		void DrawEllipse([In] int nLeft, [In] int nTop, [In] int nRight, [In] int nBottom);
		[DispId(6)]
		void DrawLine([In] int nLeft, [In] int nTop, [In] int nRight, [In] int nBottom);
		[DispId(7)]
		void DrawTextW([In] int nX, [In] int nY, [In, MarshalAs(UnmanagedType.BStr)] string strText);
		[DispId(11)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		object GetTextExtent([In, MarshalAs(UnmanagedType.BStr)] string strText);
	}
}
