/*
 * Exposes an SKBitmap's stride, height and live pixel pointer as IDXBitmapData; Dispose does
 * nothing, so the bitmap keeps owning its pixel memory.
 */
using System;
using CYMENEX.Drawing.Internal;
using SkiaSharp;

namespace CYMENEX.Drawing.Skia.Internal
{
	internal class SkiaBitmapData : IDXBitmapData
	{
		private readonly SKBitmap bitmap;

		public SkiaBitmapData(SKBitmap bitmap, DXImageLockMode lockMode)
		{
			this.bitmap = bitmap;
		}

		public int RowBytes => this.bitmap.RowBytes;

		public IntPtr DataPointer => this.bitmap.GetPixels();

		public int Height => this.bitmap.Height;

		public void Dispose()
		{
		}
	}
}
