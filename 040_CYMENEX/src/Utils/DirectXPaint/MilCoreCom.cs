/*
 * Declares Windows Imaging Component COM interfaces, plus a few Win32 value structs, for use from
 * managed code. A bitmap comes from IWICImagingFactory (for example through CreateBitmap or
 * CreateBitmapFromMemory). Its pixels are then read with CopyPixels, or reached directly by
 * calling IWICBitmap.Lock and reading through the returned IWICBitmapLock. Every interface here is
 * IUnknown-based without PreserveSig, so member order must match the native vtable and a failing
 * HRESULT is thrown as an exception.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace CYMENEX.Utils.DirectXPaint
{
	public enum ImageHashFunctionType
	{
		Fast,
		Standard
	}
	/// <summary>
	/// QuadPart overlaps the two halves. On little-endian Windows, QuadPart 0x100000002 reads as
	/// LowPart 2 and HighPart 1.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 8)]
	[System.CLSCompliant(false)]
	public struct LARGE_INTEGER
	{
		[FieldOffset(0)]
		public long QuadPart;
		[FieldOffset(0)]
		public uint LowPart;
		[FieldOffset(4)]
		public Int32 HighPart;
	}

	/// <summary>
	/// Two 32-bit fields laid out in sequence make 8 bytes. Two LUIDs are equal only if both parts
	/// match.
	/// </summary>
	[System.CLSCompliant(false)]
	public struct LUID
	{
		public uint LowPart;
		public Int32 HighPart;
	}

	/// <summary>
	/// Base WIC interface: IWICBitmap repeats these five methods as its first slots, in this order.
	/// </summary>
	[ComImport, Guid("00000120-a8f2-4877-ba0a-fd2b6645fb94"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[System.CLSCompliant(false)]
	public interface IWICBitmapSource
	{
		void GetSize([Out] out uint puiWidth, [Out] out uint puiHeight);

		void GetPixelFormat([Out] out System.Guid pPixelFormat);

		void GetResolution([Out] out double pDpiX, [Out] out double pDpiY);

		void CopyPalette([In] IWICPalette pIPalette);

		/// <summary>
		/// SizeParamIndex 2 ties pbBuffer's length to cbBufferSize. For example, copying a 100x50
		/// region at 4 bytes per pixel needs a cbStride of 400 and a buffer of 20000 bytes.
		/// </summary>
		void CopyPixels(ref WICRect prc, [In] uint cbStride, [In] uint cbBufferSize, [Out, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 2)] Byte[] pbBuffer);
	}

	/// <summary>
	/// Every member takes one vtable slot whatever its parameter types, so the number and order of
	/// entries before CreateBitmap decide which native method each later call reaches.
	/// </summary>
	[System.CLSCompliant(false), ComImport, System.Runtime.InteropServices.Guid("EC5EC8A9-C395-4314-9C77-54D7A935FF70"), System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
	public interface IWICImagingFactory
	{
		void CreateDecoderFromFilename([In] string wzFileName, [In] System.Guid pguidVendor, [In] uint dwDesiredAccess, [In] System.IntPtr metadataOptions, [Out] System.IntPtr ppIDecoder);

		void CreateDecoderFromStream([In] System.IntPtr pIStream, [In] System.Guid pguidVendor, [In] System.IntPtr metadataOptions, [Out] System.IntPtr ppIDecoder);

		void CreateDecoderFromFileHandle([In] System.IntPtr hFile, [In] System.Guid pguidVendor, [In] System.IntPtr matadataOptions, [Out] System.IntPtr ppIDecoder);

		void CreateComponentInfo([In] System.IntPtr clsidComponent, [Out] System.IntPtr ppIInfo);

		void CreateDecoder([In] ref System.Guid guidContainerFormat, [In] System.Guid pguidVendor, [Out] System.IntPtr ppIDecoder);

		void CreateEncoder([In] ref System.Guid guidContainerFormat, [In] System.Guid pguidVendor, [Out] System.IntPtr ppIEncoder);

		void CreatePalette([Out] System.IntPtr ppIPalette);

		void CreateFormatConverter([Out] System.IntPtr ppIFormatConverter);

		void CreateBitmapScaler([Out] System.IntPtr ppIBitmapScaler);

		void CreateBitmapClipper([Out] System.IntPtr ppIBitmapClipper);

		void CreateBitmapFlipRotator([Out] System.IntPtr ppIBitmapFlipRotator);

		void CreateStream([Out] System.IntPtr ppIWICStream);

		void CreateColorContext([Out] System.IntPtr ppIWICColorContext);

		void CreateColorTransformer([Out] System.IntPtr ppIWICColorTransform);

		/// <summary>
		/// The native out parameter becomes the return value here; the cache option controls when
		/// pixel memory is allocated.
		/// </summary>
		IWICBitmap CreateBitmap([In] uint uiWidth, [In] uint uiHeight, [In] ref Guid pixelFormat, [In] WICBitmapCreateCacheOption option);

		void CreateBitmapFromSource([In] System.IntPtr pIBitmapSource, [In] WICBitmapCreateCacheOption option, [Out] out IWICBitmap ppIBitmap);

		void CreateBitmapFromSourceRect([In] System.IntPtr pIBitmapSource, [In] uint x, [In] uint y, [In] uint width, [In] uint height, out IWICBitmap ppIBitmap);

		/// <summary>
		/// pbBuffer must hold at least cbBufferSize bytes, which is cbStride times uHeight for a
		/// whole image.
		/// </summary>
		IWICBitmap CreateBitmapFromMemory(uint uWidth, uint uHeight, ref Guid pixelFormat, uint cbStride, uint cbBufferSize, IntPtr pbBuffer);

		/// <summary>
		/// The alpha option controls whether the HBITMAP's alpha channel is used, premultiplied or
		/// ignored.
		/// </summary>
		IWICBitmap CreateBitmapFromHBITMAP(IntPtr hBitmap, IntPtr hPalette, WICBitmapAlphaChannelOption options);

		void CreateBitmapFromHICON([In] IntPtr hIcon, [Out] out IWICBitmap ppIBitmap);

		void CreateComponentEnumerator([In] uint componentTypes, [In] uint options, [Out] IntPtr ppIEnumUnknown);

		void CreateFastMetadataEncoderFromDecoder([In] System.IntPtr pIDecoder, [Out] System.IntPtr ppIFastEncoder);

		void CreateFastMetadataEncoderFromFrameDecode([In] System.IntPtr pIFrameDecoder, [Out] System.IntPtr ppIFastEncoder);

		void CreateQueryWriter([In] ref Guid guidMetadataFormat, [In] Guid pquidVendor, [Out] System.IntPtr ppIQueryWriter);

		void CreateQueryWriterFromReader([In] System.IntPtr pIQueryReader, [In] System.Guid pguidVendor, [Out] System.IntPtr ppIQueryWriter);
	}

	[System.CLSCompliant(false), ComImport, System.Runtime.InteropServices.Guid("00000040-a8f2-4877-ba0a-fd2b6645fb94"), System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
	public interface IWICPalette
	{
		void InitializePredefined(WICBitmapPaletteType ePaletteType, bool fAddTransparentColor);

		void InitializeCustom([In, MarshalAs(UnmanagedType.LPArray)] uint[] pColors, uint cCount);

		void InitializeFromBitmap(IWICBitmapSource pISurface, uint cCount, bool fAddTransparentColor);

		void InitializeFromPalette(IWICPalette pIPalette);

		void GetType(out WICBitmapPaletteType pePaletteType);

		void GetColorCount(out uint pcCount);

		/// <summary>
		/// cCount is the array's capacity; pcActualColors reports how many entries were actually
		/// written.
		/// </summary>
		void GetColors(uint cCount, [Out, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)] uint[] pColors, [Out] out uint pcActualColors);

		void IsBlackWhite(out bool pfIsBlackWhite);

		void IsGrayscale(out bool pfIsGrayscale);

		void HasAlpha(out bool pfHasAlpha);
	}

	/// <summary>
	/// IWICBitmapSource's five methods come first, then Lock, SetPalette and SetResolution.
	/// </summary>
	[System.CLSCompliant(false), System.Runtime.InteropServices.ComImport, System.Runtime.InteropServices.Guid("00000121-a8f2-4877-ba0a-fd2b6645fb94"), System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
	public interface IWICBitmap
	{
		void GetSize(out uint puiWidth, out uint puiHeight);

		void GetPixelFormat(out System.Guid pPixelFormat);

		void GetResolution(out double pDpiX, out double pDpiY);

		void CopyPalette(IWICPalette pIPalette);

		void CopyPixels(ref WICRect rect, uint cbStride, uint cbBufferSize, System.IntPtr pbBuffer);

		/// <summary>
		/// The lock stays in force until the IWICBitmapLock object is released. Under .NET that
		/// waits for garbage collection unless Marshal.ReleaseComObject is called on it.
		/// </summary>
		void Lock(ref WICRect prcLock, uint flags, out IWICBitmapLock ppILock);

		void SetPalette(IWICPalette pIPalette);

		void SetResolution(double dpiX, double dpiY);
	}

	[ComImport, Guid("00000123-a8f2-4877-ba0a-fd2b6645fb94"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[CLSCompliant(false)]
	public interface IWICBitmapLock
	{
		void GetSize([Out] out uint puiWidth, [Out] out uint puiHeight);

		void GetStride([Out] out uint pcbStride);

		/// <summary>
		/// The pointer is valid only while the lock is held. Rows are GetStride bytes apart, which
		/// can be more than the width times the bytes per pixel.
		/// </summary>
		void GetDataPointer([Out] out uint pcbBufferSize, [Out] out IntPtr ppbData);

		void GetPixelFormat([Out] out Guid pPixelFormat);
	}
}
