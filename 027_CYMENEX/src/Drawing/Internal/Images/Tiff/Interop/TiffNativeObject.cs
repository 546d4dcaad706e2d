/*
 * Wraps a native TIFF handle whose disposal closes it through LibTiffInterop if it is still open.
 */
using System;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using CYMENEX.Drawing.Internal.Interop;

namespace CYMENEX.Drawing.Internal.Images.Tiff.Interop {
internal class TiffNativeObject : ExternalObject {
	public TiffNativeObject (IntPtr tiff) : base (tiff, true) { }

	protected override void DisposeCore (bool disposing)
	{
		// Any exception from closing is swallowed, so disposal does not throw here.
		try {
			if (IsOpened)
				LibTiffInterop.TiffClose (NativeObject);
		}
		catch {
		}
	}
}
}
