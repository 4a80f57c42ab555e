/*
 * Binds a managed type to the COM image class named by its CLSID, so constructing it asks COM for
 * an instance. Every extern method has no managed body, and the runtime forwards each call to the
 * COM object through IImageObj. The image state lives in that object, not in this class, so each
 * call acts on whatever that instance holds at the moment. Strings cross as BSTRs, most numbers as
 * 32-bit ints, and a few members exchange VARIANTs or IDispatch objects.
 */
namespace ImageFx {
	using System;
	using System.Runtime.InteropServices;
	using System.Runtime.InteropServices.ComTypes;
	using System.Runtime.CompilerServices;

	/// <summary>
	/// ComSourceInterfaces names the events dispinterface by its full type name; the list is
	/// NUL-separated and ends with a double NUL.
	/// </summary>
	[TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None), ComSourceInterfaces("ImageFx._IImageObjEvents\0\0"), Guid("2B2AC3EA-D08D-4231-BDB3-84B9D1F9CA8F")]
	[ComImport]
	public class CImageObjClass : IImageObj, CImageObj, _IImageObjEvents_Event {
		/// <summary>
		/// The path crosses as a BSTR, so a null string arrives as a null BSTR and the COM object
		/// decides how to handle it.
		/// </summary>
		[DispId(1)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void Load([In, MarshalAs(UnmanagedType.BStr)] string strFile);

		[DispId(2)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void Save([In, MarshalAs(UnmanagedType.BStr)] string strFile);

		[DispId(3)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void GrayScale();

		[DispId(4)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void FlipH();

		[DispId(5)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void FlipV();

		[DispId(6)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void RotateL();

		[DispId(7)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void RotateR();

		[DispId(8)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void Negative();

		[DispId(9)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void Sharpen();

		[DispId(10)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void Soften();

		[DispId(11)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void Sepia([In] int nParam1, [In] int nParam2);

		[DispId(12)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void Crop([In] int left, [In] int top, [In] int right, [In] int bottom);

		[DispId(21)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void ReplaceColor([In] int oldColor, [In] int nThreshold, [In] int newColor);

		[DispId(22)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void Resize([In] int newWidth, [In] int newHeight);

		[DispId(23)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void Thumbnail([In] int newWidth, [In] int newHeight, [In] int fillColor);

		/// <summary>
		/// MarshalAs Struct returns a VARIANT, so the managed result has whatever type the runtime
		/// maps that VARIANT to; for example, a SAFEARRAY of bytes becomes byte[].
		/// </summary>
		[DispId(26)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Struct)]
		public extern virtual object SaveBinary([In, MarshalAs(UnmanagedType.BStr)] string strFile);

		/// <summary>
		/// Blob also goes in as a VARIANT, so it must be a value the runtime can turn into one; for
		/// example, a byte[] becomes a SAFEARRAY of unsigned bytes.
		/// </summary>
		[DispId(27)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void LoadBinary([In, MarshalAs(UnmanagedType.BStr)] string strFile, [In, MarshalAs(UnmanagedType.Struct)] object Blob);

		[DispId(28)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void Clear();

		/// <summary>
		/// The result is a plain int, and how the three inputs are packed into it happens inside
		/// the COM object, so treat it as an opaque value.
		/// </summary>
		[DispId(30)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual int MakeColor([In] int Red, [In] int Green, [In] int Blue);

		/// <summary>
		/// pImage is marshalled as an IDispatch pointer, so a managed argument must be exposable
		/// through IDispatch, such as another instance of this class.
		/// </summary>
		[DispId(31)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void DrawImage([In] int X, [In] int Y, [In, MarshalAs(UnmanagedType.IDispatch)] object pImage, [In] int nOpacity, [In] int nTransColor, [In] int nTransThreshold);

		/// <summary>
		/// fBlend is a 32-bit float, so a double argument such as 0.5 needs an explicit cast,
		/// (float)0.5, in C#.
		/// </summary>
		[DispId(33)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void Colorize([In] int Hue, [In] int Sat, [In] float fBlend);

		[DispId(34)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void Light([In] int bright, [In] int contrast);

		/// <summary>
		/// fGamma is a float as well, so a double literal like 1.8 must be written 1.8f or cast.
		/// </summary>
		[DispId(35)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void Gamma([In] float fGamma);

		[DispId(36)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void Threshold([In] int nLevel);

		[DispId(37)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void Erode([In] int kSize);

		[DispId(38)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void Dilate([In] int kSize);

		[DispId(39)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void Edge([In] int kSize);

		[DispId(40)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void Jitter([In] int radius);

		[DispId(41)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void Noise([In] int level);

		[DispId(42)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void Median([In] int kSize);

		[DispId(43)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void Emboss();

		[DispId(44)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void DecreaseBpp([In] int nBit, [In] int errordiffusion);

		[DispId(45)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual int GetPixelColor([In] int X, [In] int Y);

		/// <summary>
		/// The result comes back as an IDispatch-marshalled object. It can be cast to IImageObj
		/// when the returned object supports that interface, which gives early-bound calls in place
		/// of late binding.
		/// </summary>
		[DispId(46)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		public extern virtual object Clone();

		/// <summary>
		/// The value is a 32-bit int, so APIs that take an IntPtr need it wrapped as new
		/// IntPtr(value).
		/// </summary>
		[DispId(47)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual int GetHBitmap();

		/// <summary>
		/// C# binds to members by exact name, so this one must be called with its lower-case first
		/// letter.
		/// </summary>
		[DispId(50)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void newImage([In] int nWidth, [In] int nHeight, [In] int nColor);

		[DispId(51)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void Fill([In] int nColor);

		[DispId(52)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual int Mean();

		/// <summary>
		/// CreateMultipageTiff, AddImage and CloseMultipageTiff keep no shared managed state here;
		/// any ordering between these calls is kept inside the COM object.
		/// </summary>
		[DispId(53)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void CreateMultipageTiff([In, MarshalAs(UnmanagedType.BStr)] string strTiff);

		[DispId(54)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void AddImage([In, MarshalAs(UnmanagedType.BStr)] string strImage);

		[DispId(55)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void CloseMultipageTiff();
	}
}
