/*
 * Declares COM interop views of DXGI objects (surfaces, resources, factories and swap chains) so
 * that managed code can call them through runtime-callable wrappers. Each interface is marked
 * InterfaceIsIUnknown and repeats its base interfaces' methods in full rather than inheriting
 * them, because the runtime binds each method to a vtable slot by declaration order after
 * IUnknown's three. A factory's CreateSwapChainForHwnd or CreateSwapChainForComposition yields an
 * IDXGISwapChain1, whose GetBuffer hands out back buffers that Present then shows. A failing
 * HRESULT surfaces as a COMException, except on members marked PreserveSig, which return it raw.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace CYMENEX.Utils.DirectXPaint
{
	/// <summary>
	/// Root DXGI interface: its four methods fill the first slots after IUnknown, and every other
	/// interface here starts by repeating them in this same order.
	/// </summary>
	[ComImport, Guid("aec22fb8-76f3-4639-9be0-28eb43a67a2e")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[CLSCompliant(false)]
	public interface IDXGIObject
	{
		/// <summary>
		/// DataSize must equal pData.Length, since the native side reads exactly that many bytes
		/// from the array.
		/// </summary>
		void SetPrivateData([In] Guid Name, [In] UInt32 DataSize, [In, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)] byte[] pData);

		void SetPrivateDataInterface([In] Guid Name, [In, MarshalAs(UnmanagedType.IUnknown)] object pUnknown);

		/// <summary>
		/// pDataSize goes in as the caller's buffer size and comes back as the number of bytes
		/// stored under Name.
		/// </summary>
		void GetPrivateData([In] Guid Name, [In, Out] ref UInt32 pDataSize, [Out] out Byte[] pData);

		void GetParent([In] System.Guid riid, [Out, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)] out IntPtr ppParent);
	}

	/// <summary>
	/// Slot order is IDXGIObject's four methods, then GetDevice, then the resource methods.
	/// SuppressUnmanagedCodeSecurity skips the per-call security stack walk on these calls.
	/// </summary>
	[ComImport, Guid("035f3ab4-482e-4e50-b41f-8a7f8bd8960b")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[CLSCompliant(false)]
	[SecurityCritical, SuppressUnmanagedCodeSecurity]
	public interface IDXGIResource
	{
		void SetPrivateData([In]ref Guid name, [In]uint dataSize, [In, MarshalAs(UnmanagedType.LPArray, SizeConst = 9)]Byte[] pData);

		void SetPrivateDataInterface([In]ref Guid name, [In, MarshalAs(UnmanagedType.IUnknown)] object pUnknown);

		void GetPrivateData([In]ref Guid name, [In, Out]ref uint pDataSize, [Out, MarshalAs(UnmanagedType.LPArray, SizeConst = 9)]Byte[] pData);

		[return: MarshalAs(UnmanagedType.IUnknown)]
		object GetParent([In] ref Guid riid);

		[return: MarshalAs(UnmanagedType.IUnknown)]
		object GetDevice([In] ref Guid riid);

		/// <summary>
		/// Gives a handle that another device can use to open this same resource.
		/// </summary>
		IntPtr GetSharedHandle();

		DXGI_USAGE GetUsage();

		/// <summary>
		/// Eviction priority controls which resources DXGI pages out first when video memory runs
		/// short.
		/// </summary>
		void SetEvictionPriority([In]uint evictionPriority);

		uint GetEvictionPriority();
	}

	/// <summary>
	/// Slot order is IDXGIObject's four methods, GetDevice, then GetDesc, Map and Unmap; Map must
	/// be paired with Unmap, and the mapped pointer is only valid between them.
	/// </summary>
	[ComImport, Guid("cafcb56c-6ac3-4889-bf47-9e23bbd260ec")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[CLSCompliant(false)]
	public interface IDXGISurface
	{
		void SetPrivateData([In] Guid Name, [In] UInt32 DataSize, [In, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)] byte[] pData);

		void SetPrivateDataInterface([In] Guid Name, [In, MarshalAs(UnmanagedType.IUnknown)] object pUnknown);

		void GetPrivateData([In] Guid Name, [In, Out] ref UInt32 pDataSize, [Out] out Byte[] pData);

		void GetParent([In] Guid riid, [Out, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)] out IntPtr ppParent);

		void GetDevice([In] Guid riid, [Out] out IntPtr ppDevice);

		void GetDesc([Out] out DXGI_SURFACE_DESC pDesc);

		UInt32 Map([Out] out DXGI_MAPPED_RECT pLockedRect, [In] UInt32 MapFlags);

		void Unmap();
	}

	/// <summary>
	/// Same slots as IDXGISurface, followed by GetDC and ReleaseDC.
	/// </summary>
	[ComImport, Guid("4ae63092-6327-4c1b-80ae-bfe12ea32b86")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[CLSCompliant(false)]
	public interface IDXGISurface1
	{
		void SetPrivateData([In] Guid Name, [In] UInt32 DataSize, [In, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)] byte[] pData);

		void SetPrivateDataInterface([In] Guid Name, [In, MarshalAs(UnmanagedType.IUnknown)] object pUnknown);

		void GetPrivateData([In] Guid Name, [In, Out] ref UInt32 pDataSize, [Out] out Byte[] pData);

		void GetParent([In] Guid riid, [Out, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)] out IntPtr ppParent);

		void GetDevice([In] Guid riid, [Out] out IntPtr ppDevice);

		void GetDesc([Out] out DXGI_SURFACE_DESC pDesc);

		UInt32 Map([Out] out DXGI_MAPPED_RECT pLockedRect, [In] UInt32 MapFlags);

		void Unmap();

		/// <summary>
		/// Gives a GDI device context over the surface; ReleaseDC must be called before Direct3D
		/// draws to it again. With discard set to true, the surface's previous contents are not
		/// preserved for GDI.
		/// </summary>
		UInt32 GetDC([In] bool discard, [Out] out IntPtr pHdc);

		/// <summary>
		/// Passing IntPtr.Zero as pDirtyRect marks the whole surface as changed.
		/// </summary>
		UInt32 ReleaseDC([In] IntPtr pDirtyRect);
	}



	[ComImport, Guid("7b7166ec-21c7-44ae-b21a-c9ae321ae369")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[CLSCompliant(false)]
	public interface IDXGIFactory
	{
		void SetPrivateData([In] Guid Name, [In] UInt32 DataSize, [In, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)] byte[] pData);

		void SetPrivateDataInterface([In] Guid Name, [In, MarshalAs(UnmanagedType.IUnknown)] object pUnknown);

		void GetPrivateData([In] Guid Name, [In, Out] ref UInt32 pDataSize, [Out] out Byte[] pData);

		[return: MarshalAs(UnmanagedType.Interface)]
		IDXGIFactory2 GetParent([In] ref Guid riid);

		/// <summary>
		/// Adapters are numbered from 0. An index past the last adapter makes the native call fail
		/// with a not-found HRESULT, which here arrives as a COMException.
		/// </summary>
		void EnumAdapters([In] uint Adapter, [Out] out IDXGIAdapter ppAdapter);

		void MakeWindowAssociation([In] IntPtr WindowHandle, [In] uint Flags);

		void GetWindowAssociation([Out] out IntPtr pWindowHandle);

		/// <summary>
		/// The device and the description go across as raw pointers, so the caller marshals the
		/// description struct itself.
		/// </summary>
		void CreateSwapChain(
			[In] IntPtr pDevice,
			[In] IntPtr pDesc,
			[Out] out IDXGISwapChain ppSwapChain);

		void CreateSoftwareAdapter([In] IntPtr Module, [Out] out IDXGIAdapter ppAdapter);
	}

	/// <summary>
	/// Repeats IDXGIFactory's slots in full, then appends EnumAdapters1 and IsCurrent.
	/// </summary>
	[ComImport, Guid("770aae78-f26f-4dba-a829-253c83d1b387")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[CLSCompliant(false)]
	public interface IDXGIFactory1
	{
		void SetPrivateData([In] Guid Name, [In] UInt32 DataSize, [In, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)] byte[] pData);

		void SetPrivateDataInterface([In] Guid Name, [In, MarshalAs(UnmanagedType.IUnknown)] object pUnknown);

		void GetPrivateData([In] Guid Name, [In, Out] ref UInt32 pDataSize, [Out] out Byte[] pData);

		[return: MarshalAs(UnmanagedType.Interface)]
		IDXGIFactory2 GetParent([In] ref Guid riid);

		void EnumAdapters([In] uint Adapter, [Out] out IDXGIAdapter ppAdapter);

		void MakeWindowAssociation([In] IntPtr WindowHandle, [In] uint Flags);

		void GetWindowAssociation([Out] out IntPtr pWindowHandle);

		void CreateSwapChain(
			[In] IntPtr pDevice,
			[In] IntPtr pDesc,
			[Out] out IDXGISwapChain ppSwapChain);

		void CreateSoftwareAdapter([In] IntPtr Module, [Out] out IDXGIAdapter ppAdapter);

		void EnumAdapters1([In] uint Adapter, [Out] out IntPtr ppAdapter);

		/// <summary>
		/// The bool is marshalled as a 4-byte Win32 BOOL. A false result means the system's adapter
		/// set has changed since this factory was created.
		/// </summary>
		bool IsCurrent();
	}

	/// <summary>
	/// Repeats IDXGIFactory1's slots, then the swap-chain creation and stereo/occlusion
	/// registration methods, in native order.
	/// </summary>
	[ComImport, Guid("50c83a1c-e072-4c48-87b0-3630fa36a6d0")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[CLSCompliant(false)]
	public interface IDXGIFactory2
	{
		void SetPrivateData([In] Guid Name, [In] UInt32 DataSize, [In, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)] byte[] pData);

		void SetPrivateDataInterface([In] Guid Name, [In, MarshalAs(UnmanagedType.IUnknown)] object pUnknown);

		void GetPrivateData([In] Guid Name, [In, Out] ref UInt32 pDataSize, [Out] out Byte[] pData);

		[return: MarshalAs(UnmanagedType.Interface)]
		IDXGIFactory2 GetParent([In] ref Guid riid);

		void EnumAdapters([In] uint Adapter, [Out] out IDXGIAdapter ppAdapter);

		void MakeWindowAssociation([In] IntPtr WindowHandle, [In] uint Flags);

		void GetWindowAssociation([Out] out IntPtr pWindowHandle);

		void CreateSwapChain(
			[In] IntPtr pDevice,
			[In] IntPtr pDesc,
			[Out] out IDXGISwapChain ppSwapChain);

		void CreateSoftwareAdapter([In] IntPtr Module, [Out] out IDXGIAdapter ppAdapter);

		void EnumAdapters1([In] uint Adapter, [Out] out IntPtr ppAdapter);

		bool IsCurrent();

		bool IsWindowedStereoEnabled();

		[return: MarshalAs(UnmanagedType.Interface)]
		IDXGISwapChain1 CreateSwapChainForHwnd([In] ID3D11Device pDevice, [In] IntPtr hWnd, [In] ref DXGI_SWAP_CHAIN_DESC1 pDesc, [In] IntPtr pFullscreenDesc, [In] IntPtr pRestrictToOutput);

		void CreateSwapChainForCoreWindow([In] IntPtr pDevice, [In] IntPtr pWindow, [In] ref DXGI_SWAP_CHAIN_DESC1 pDesc, [In] IntPtr pRestrictToOutput, [Out]  out IDXGISwapChain1 ppSwapChain);

		void GetSharedResourceAdapterLuid([In] IntPtr hResource, out IntPtr pLuid);

		/// <summary>
		/// Each Register call returns a cookie that must later be handed to the matching Unregister
		/// call to stop the notifications.
		/// </summary>
		void RegisterStereoStatusWindow([In] IntPtr WindowHandle, [In] UInt32 wMsg, out UInt64 pdwCookie);

		void RegisterStereoStatusEvent([In] IntPtr hEvent, out UInt64 pdwCookie);

		void UnregisterStereoStatus([In] UInt64 dwCookie);

		void RegisterOcclusionStatusWindow([In] IntPtr WindowHandle, [In] UInt32 wMsg, out UInt64 pdwCookie);

		void RegisterOcclusionStatusEvent([In] IntPtr hEvent, out UInt64 pdwCookie);

		void UnregisterOcclusionStatus([In]  UInt64 dwCookie);

		/// <summary>
		/// Creates a swap chain with no window attached; its output reaches the screen only after
		/// it is bound to a composition visual.
		/// </summary>
		void CreateSwapChainForComposition([In] ID3D11Device pDevice, [In] ref DXGI_SWAP_CHAIN_DESC1 pDesc, [In] IntPtr pRestrictToOutput, [Out] out IDXGISwapChain1 swapChain);
	}

	/// <summary>
	/// Slot order is IDXGIObject's four methods, GetDevice, then the swap-chain methods in native
	/// order.
	/// </summary>
	[ComImport, Guid("310d36a0-d2e7-4c0a-aa04-6a9d23b8886a")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[CLSCompliant(false)]
	public interface IDXGISwapChain
	{
		void SetPrivateData([In] Guid Name, [In] UInt32 DataSize, [In, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)] byte[] pData);

		void SetPrivateDataInterface([In] Guid Name, [In, MarshalAs(UnmanagedType.IUnknown)] object pUnknown);

		void GetPrivateData([In] Guid Name, [In, Out] ref UInt32 pDataSize, [Out] out Byte[] pData);

		void GetParent([In] Guid riid, [Out, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)] out IntPtr ppParent);

		void GetDevice([In] Guid riid, [Out] out IntPtr ppDevice);

		/// <summary>
		/// Without PreserveSig, failures throw, and success status codes (such as an occluded
		/// window) are discarded.
		/// </summary>
		void Present([In] UInt32 SyncInterval, [In] UInt32 Flags);

		[return: MarshalAs(UnmanagedType.Interface)]
		IDXGIDeviceSubObject GetBuffer([In] UInt32 Buffer, [In] ref Guid riid);

		void SetFullscreenState([In] bool Fullscreen, [In] IntPtr pTarget);

		void GetFullscreenState([Out] out bool pFullscreen, [Out] out IntPtr ppTarget);

		void GetDesc([Out] out IntPtr pDesc);

		/// <summary>
		/// Every outstanding reference to the old buffers must be released first, or the call
		/// fails. Zero width and height take the window's client size.
		/// </summary>
		void ResizeBuffers([In] UInt32 BufferCount, [In] UInt32 Width, [In] UInt32 Height, [In] DXGI_FORMAT NewFormat, [In] UInt32 SwapChainFlags);

		void ResizeTarget([In] IntPtr pNewTargetParameters);

		void GetContainingOutput([Out] out IntPtr ppOutput);

		void GetFrameStatistics([Out] out DXGI_FRAME_STATISTICS pStats);

		void GetLastPresentCount([Out] out UInt32 pLastPresentCount);
	}

	/// <summary>
	/// Repeats IDXGISwapChain's slots, then adds the swap-chain-1 methods, ending with the rotation
	/// methods.
	/// </summary>
	[ComImport, Guid("790a45f7-0d42-4876-983a-0a55cfe6f4aa")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[CLSCompliant(false)]
	public interface IDXGISwapChain1
	{
		void SetPrivateData([In] Guid Name, [In] UInt32 DataSize, [In, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)] byte[] pData);

		void SetPrivateDataInterface([In] Guid Name, [In, MarshalAs(UnmanagedType.IUnknown)] object pUnknown);

		void GetPrivateData([In] Guid Name, [In, Out] ref UInt32 pDataSize, [Out] out Byte[] pData);

		void GetParent([In] Guid riid, [Out, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)] out IntPtr ppParent);

		void GetDevice([In] Guid riid, [Out] out IntPtr ppDevice);

		/// <summary>
		/// PreserveSig returns the raw HRESULT, so callers must check it: 0 is success, values of
		/// 0x80000000 and above are failures, and other nonzero values are status codes.
		/// </summary>
		[PreserveSig]
		UInt32 Present([In] UInt32 SyncInterval, [In] UInt32 Flags);

		[return: MarshalAs(UnmanagedType.IUnknown)]
		object GetBuffer([In] UInt32 Buffer, [In] ref Guid riid);

		void SetFullscreenState([In] bool Fullscreen, [In] IntPtr pTarget);

		void GetFullscreenState([Out] out bool pFullscreen, [Out] out IntPtr ppTarget);

		void GetDesc([Out] out IntPtr pDesc);

		/// <summary>
		/// Also returns the raw HRESULT, so a failed resize leaves the old buffers in place and
		/// does not throw.
		/// </summary>
		[PreserveSig]
		UInt32 ResizeBuffers([In] UInt32 BufferCount, [In] UInt32 Width, [In] UInt32 Height, [In] DXGI_FORMAT NewFormat, [In] UInt32 SwapChainFlags);

		void ResizeTarget([In] ref DXGI_MODE_DESC pNewTargetParameters);

		void GetContainingOutput([Out] out IntPtr ppOutput);

		void GetFrameStatistics([Out] out DXGI_FRAME_STATISTICS pStats);

		void GetLastPresentCount([Out] out UInt32 pLastPresentCount);

		void GetDesc1([Out] out DXGI_SWAP_CHAIN_DESC1 pDesc);

		void GetFullscreenDesc(IntPtr pDesc);

		void GetHwnd([Out] out IntPtr pHwnd);

		void GetCoreWindow([In] ref Guid refiid, [Out]  out IntPtr ppUnk);

		UInt32 Present1([In] UInt32 SyncInterval, [In] UInt32 PresentFlags, [In] IntPtr pPresentParameters);

		bool IsTemporaryMonoSupported();

		void GetRestrictToOutput([Out] out IntPtr ppRestrictToOutput);

		/// <summary>
		/// The background colour is what DXGI fills the areas the back buffer does not cover with.
		/// </summary>
		void SetBackgroundColor([In] ref D2D_COLOR_F pColor);

		void GetBackgroundColor([Out] out IntPtr pColor);

		void SetRotation([In] UInt32 Rotation);

		void GetRotation([Out] out UInt32 pRotation);
	}
}
