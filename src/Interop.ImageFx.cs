/*
 * Declares two COM interfaces through which managed code drives a native image-processing object
 * and a native metadata object. Nothing here has a managed body; each call goes through the
 * runtime's COM wrapper into the native object. Strings cross as BSTRs, while VARIANT and
 * IDispatch values cross as object. A failing HRESULT from any method is turned into a managed
 * exception, because no method sets PreserveSig.
 */
namespace ImageFx
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// TypeLibType marks the interface dual and dispatchable, so callers can bind early
    /// through the vtable or late through IDispatch. Members must stay in this order, because the
    /// runtime maps each declared method to the next vtable slot and reordering shifts every call
    /// onto the wrong native method.
    /// </summary>
    [ComImport, Guid("9B1046D5-47AA-4291-9E8E-83AEF58E5F42"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IImageObj
    {
        /// <summary>
        /// The DispIds are not contiguous, for example 12 is followed by 21. They must match the
        /// native object's IDs exactly, because late-bound callers invoke by these numbers, so
        /// don't renumber them to close the gaps.
        /// </summary>
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
        void Load([In, MarshalAs(UnmanagedType.BStr)] string strFile);
        [DispId(2), MethodImpl(MethodImplOptions.InternalCall)]
        void Save([In, MarshalAs(UnmanagedType.BStr)] string strFile);
        [DispId(3), MethodImpl(MethodImplOptions.InternalCall)]
        void GrayScale();
        [DispId(4), MethodImpl(MethodImplOptions.InternalCall)]
        void FlipH();
        [DispId(5), MethodImpl(MethodImplOptions.InternalCall)]
        void FlipV();
        [DispId(6), MethodImpl(MethodImplOptions.InternalCall)]
        void RotateL();
        [DispId(7), MethodImpl(MethodImplOptions.InternalCall)]
        void RotateR();
        [DispId(8), MethodImpl(MethodImplOptions.InternalCall)]
        void Negative();
        [DispId(9), MethodImpl(MethodImplOptions.InternalCall)]
        void Sharpen();
        [DispId(10), MethodImpl(MethodImplOptions.InternalCall)]
        void Soften();
        [DispId(11), MethodImpl(MethodImplOptions.InternalCall)]
        void Sepia([In] int nParam1, [In] int nParam2);
        [DispId(12), MethodImpl(MethodImplOptions.InternalCall)]
        void Crop([In] int left, [In] int top, [In] int right, [In] int bottom);
        [DispId(21), MethodImpl(MethodImplOptions.InternalCall)]
        void ReplaceColor([In] int oldColor, [In] int nThreshold, [In] int newColor);
        [DispId(22), MethodImpl(MethodImplOptions.InternalCall)]
        void Resize([In] int newWidth, [In] int newHeight);
        [DispId(23), MethodImpl(MethodImplOptions.InternalCall)]
        void Thumbnail([In] int newWidth, [In] int newHeight, [In] int fillColor);
        [DispId(26), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object SaveBinary([In, MarshalAs(UnmanagedType.BStr)] string strFile);
        [DispId(27), MethodImpl(MethodImplOptions.InternalCall)]
        void LoadBinary([In, MarshalAs(UnmanagedType.BStr)] string strFile, [In, MarshalAs(UnmanagedType.Struct)] object Blob);
        [DispId(28), MethodImpl(MethodImplOptions.InternalCall)]
        void Clear();
        [DispId(30), MethodImpl(MethodImplOptions.InternalCall)]
        int MakeColor([In] int Red, [In] int Green, [In] int Blue);
        [DispId(31), MethodImpl(MethodImplOptions.InternalCall)]
        void DrawImage([In] int X, [In] int Y, [In, MarshalAs(UnmanagedType.IDispatch)] object pImage, [In] int nOpacity, [In] int nTransColor, [In] int nTransThreshold);
        [DispId(33), MethodImpl(MethodImplOptions.InternalCall)]
        void Colorize([In] int Hue, [In] int Sat, [In] float fBlend);
        [DispId(34), MethodImpl(MethodImplOptions.InternalCall)]
        void Light([In] int bright, [In] int contrast);
        [DispId(35), MethodImpl(MethodImplOptions.InternalCall)]
        void Gamma([In] float fGamma);
        [DispId(36), MethodImpl(MethodImplOptions.InternalCall)]
        void Threshold([In] int nLevel);
        [DispId(37), MethodImpl(MethodImplOptions.InternalCall)]
        void Erode([In] int kSize);
        [DispId(38), MethodImpl(MethodImplOptions.InternalCall)]
        void Dilate([In] int kSize);
        [DispId(39), MethodImpl(MethodImplOptions.InternalCall)]
        void Edge([In] int kSize);
        [DispId(40), MethodImpl(MethodImplOptions.InternalCall)]
        void Jitter([In] int radius);
        [DispId(41), MethodImpl(MethodImplOptions.InternalCall)]
        void Noise([In] int level);
        [DispId(42), MethodImpl(MethodImplOptions.InternalCall)]
        void Median([In] int kSize);
        [DispId(43), MethodImpl(MethodImplOptions.InternalCall)]
        void Emboss();
        [DispId(44), MethodImpl(MethodImplOptions.InternalCall)]
        void DecreaseBpp([In] int nBit, [In] int errordiffusion);
        [DispId(45), MethodImpl(MethodImplOptions.InternalCall)]
        int GetPixelColor([In] int X, [In] int Y);
        [DispId(46), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Clone();
        [DispId(47), MethodImpl(MethodImplOptions.InternalCall)]
        int GetHBitmap();
        [DispId(50), MethodImpl(MethodImplOptions.InternalCall)]
        void newImage([In] int nWidth, [In] int nHeight, [In] int nColor);
        [DispId(51), MethodImpl(MethodImplOptions.InternalCall)]
        void Fill([In] int nColor);
        [DispId(52), MethodImpl(MethodImplOptions.InternalCall)]
        int Mean();
        [DispId(53), MethodImpl(MethodImplOptions.InternalCall)]
        void CreateMultipageTiff([In, MarshalAs(UnmanagedType.BStr)] string strTiff);
        [DispId(54), MethodImpl(MethodImplOptions.InternalCall)]
        void AddImage([In, MarshalAs(UnmanagedType.BStr)] string strImage);
        [DispId(55), MethodImpl(MethodImplOptions.InternalCall)]
        void CloseMultipageTiff();
    }

    /// <summary>
    /// This is a separate dual interface with its own GUID. The runtime asks the native object for
    /// it by that GUID, so it is not reachable through IImageObj.
    /// </summary>
    [ComImport, TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), Guid("B1CB35DC-CA61-48D9-BE69-4BD87490ED52")]
    public interface IMetadataObj
    {
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
        void ParseFile([In, MarshalAs(UnmanagedType.BStr)] string strFile);
    }
}
