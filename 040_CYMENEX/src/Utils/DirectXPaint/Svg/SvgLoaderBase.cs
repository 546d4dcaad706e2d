/*
 * Checks SVG load requests and passes them as SvgImageData arrays to the subclass's LoadCore; the
 * single-stream overloads wrap one request and expect exactly one image back.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using CYMENEX.Utils.Extensions;
using Bitmap = System.Drawing.Bitmap;

namespace CYMENEX.Utils.DirectXPaint.Svg
{
	public abstract class SvgLoaderBase : ISvgLoader, IDisposable
	{
		public SvgLoaderBase()
		{
		}

		~SvgLoaderBase()
		{
			// Passes false, so overrides should release only unmanaged resources here.
			Dispose( false );
		}

		public Image Load(Stream stream, Size size)
		{
			return Load( stream, size, Color.Empty, Color.Empty );
		}

		public Image Load(Stream stream, Size size, Color oldColor, Color newColor)
		{
			Guard.ArgumentNotNull( stream, "stream" );
			if(size.Width <= 0 || size.Height <= 0)
			{
				throw new ArgumentException( "Size should be positive", "size" );
			}

			var svgData = new SvgImageData(stream, size, oldColor, newColor).YieldArray();
			// Single throws unless LoadCore returns exactly one image.
			return LoadCore(svgData).Single();
		}

		public Image[] Load(SvgImageData[] svgData)
		{
			Guard.ArgumentNotNull( svgData, "svgData" );
			// An empty request returns a shared empty array without calling LoadCore.
			if(svgData.Length == 0)
				return EmptyArray<Image>.Instance;

			return LoadCore( svgData );
		}

		public void Dispose()
		{
			Dispose( true );
			// Once resources are released, the finalizer need not run.
			GC.SuppressFinalize( this );
		}

		protected abstract Image[] LoadCore(SvgImageData[] svgData);

		protected virtual void Dispose(Boolean disposing)
		{
		}
	}
}
