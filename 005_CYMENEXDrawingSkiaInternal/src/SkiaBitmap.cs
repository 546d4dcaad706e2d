/*
 * Wraps a SkiaSharp SKBitmap behind IDXBitmap. It decodes streams, using a separate TIFF reader
 * and Skia for other formats, and takes resolution and orientation from the original bytes. It
 * converts, crops, rotates and flips, and encodes to PNG, JPEG, BMP, GIF, ICO and TIFF. Decoding
 * rewinds the stream several times, so the stream must be seekable. Derived bitmaps go through
 * CopyWithNewBitmap, which carries palette, format options and resolution over. Most encoders
 * write to a memory buffer first and add resolution data before copying to the caller's stream.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using CYMENEX.Drawing.Internal;
using CYMENEX.Drawing.Internal.Images;
using CYMENEX.Drawing.Internal.Images.Bmp;
using CYMENEX.Drawing.Internal.Images.Gif;
using CYMENEX.Drawing.Internal.Images.Ico;
using CYMENEX.Drawing.Internal.Images.Jpeg;
using CYMENEX.Drawing.Internal.Images.Png;
using CYMENEX.Drawing.Internal.Images.Tiff;
using CYMENEX.Drawing.Internal.Images.Tiff.Interop;
using CYMENEX.Utils.Helpers;
using SkiaSharp;

namespace CYMENEX.Drawing.Skia.Internal
{
	[CLSCompliant(false)]
	public class SkiaBitmap : IDXBitmap
	{
		/// <summary>
		/// Not readonly because RotateFlip can replace it with a bitmap of swapped dimensions.
		/// </summary>
		private SKBitmap bitmap;
		/// <summary>
		/// Every constructor sets this to true, so Dispose always releases the wrapped bitmap.
		/// </summary>
		private readonly bool ownsBitmap;
		/// <summary>
		/// Stored as given; the property getters pass it through DXGraphicsDpi.GetSafeResolution
		/// before returning it.
		/// </summary>
		private float horizontalResolution = 96f;
		private float verticalResolution = 96f;
		/// <summary>
		/// Decode fills this with an EXIF Orientation entry; the pixels themselves are not
		/// reoriented.
		/// </summary>
		private readonly DXImageProperties imageProperties = new DXImageProperties();

		public static DXBitmap Wrap(SKBitmap skBitmap) => new DXBitmap(new SkiaBitmap(skBitmap));

		private static DXPixelFormat GetPixelFormat(SKBitmap bitmap) => GetPixelFormat(bitmap.ColorType, bitmap.AlphaType);

		/// <summary>
		/// Only Bgra8888 and Gray8 get a known bit depth; for example, Rgba8888 from DecodeTiff
		/// maps to Unknown. Opaque and unknown alpha types both map to DXAlpha.NotSpecified.
		/// </summary>
		private static DXPixelFormat GetPixelFormat(SKColorType colorType, SKAlphaType alphaType)
		{
			DXBitsPerPixel bitsPerPixel;
			DXColorSpace colorSpace;
			switch (colorType)
			{
				case SKColorType.Bgra8888:
					bitsPerPixel = DXBitsPerPixel.Bpp32;
					colorSpace = DXColorSpace.Rgb;
					break;
				case SKColorType.Gray8:
					bitsPerPixel = DXBitsPerPixel.Bpp8;
					colorSpace = DXColorSpace.Grayscale;
					break;
				default:
					bitsPerPixel = DXBitsPerPixel.Unknown;
					colorSpace = DXColorSpace.Rgb;
					break;
			}

			var alpha = DXAlpha.NotSpecified;
			if (alphaType == SKAlphaType.Unpremul)
				alpha = DXAlpha.FullColors;
			else if (alphaType == SKAlphaType.Premul)
				alpha = DXAlpha.Premultiplied;

			return new DXPixelFormat(bitsPerPixel, colorSpace, alpha, false);
		}

		/// <summary>
		/// Returns Bgra8888 for any requested format, so only the alpha type varies between
		/// conversions.
		/// </summary>
		private static SKColorType ColorTypeFromPixelFormat(DXPixelFormat pixelFormat) => SKColorType.Bgra8888;

		/// <summary>
		/// NotSpecified and any other alpha value map to Opaque.
		/// </summary>
		private static SKAlphaType AlphaTypeFromPixelFormat(DXPixelFormat pixelFormat)
		{
			switch (pixelFormat.Alpha)
			{
				case DXAlpha.FullColors:
					return SKAlphaType.Unpremul;
				case DXAlpha.Premultiplied:
					return SKAlphaType.Premul;
				default:
					return SKAlphaType.Opaque; // 32bpp image without alpha channel: bgrX
			}
		}

		public SizeF PhysicalDimension => new SizeF(Width, Height);

		public int Width => this.bitmap.Width;

		public int Height => this.bitmap.Height;
		public DXImageFormatOptions ImageFormatOptions { get; }
		public DXPixelFormat PixelFormat { get; }
		public DXPalette Palette { get; }
		public bool CanGetPixels => true;
		public int NumberOfFrames => 1; // Can be possible multiple frame only for GIF and TIFF

		public object NativeImage => this.bitmap;

		public float HorizontalResolution
		{
			get => DXGraphicsDpi.GetSafeResolution(this.horizontalResolution);
			set => this.horizontalResolution = value;
		}

		public float VerticalResolution
		{
			get => DXGraphicsDpi.GetSafeResolution(this.verticalResolution);
			set => this.verticalResolution = value;
		}

		public DXImageProperties ImageProperties => this.imageProperties;

		// Takes ownership over bitmap, so it can be disposed
		private SkiaBitmap(SKBitmap bitmap, DXPixelFormat pixelFormat, DXPalette palette, DXImageFormatOptions formatOptions)
		{
			this.bitmap = bitmap;
			this.ownsBitmap = true;
			PixelFormat = pixelFormat;
			Palette = palette;
			ImageFormatOptions = formatOptions;
		}

		// Takes ownership over bitmap, so it can be disposed
		public SkiaBitmap(SKBitmap bitmap, DXImageFormatOptions formatOptions)
			: this(bitmap, GetPixelFormat(bitmap), null, formatOptions) { }

		// Takes ownership over bitmap, so it can be disposed
		public SkiaBitmap(SKBitmap bitmap)
			: this(bitmap, DXImageFormatOptions.Png) { }

		/// <summary>
		/// New blank bitmaps are 32-bit BGRA with straight alpha and default to PNG options.
		/// </summary>
		internal SkiaBitmap(int width, int height)
			: this(new SKBitmap(width, height, SKColorType.Bgra8888, SKAlphaType.Unpremul), DXImageFormatOptions.Png) { }

		internal SkiaBitmap(int width, int height, DXPixelFormat pixelFormat)
			: this(new SKBitmap(width, height, ColorTypeFromPixelFormat(pixelFormat), AlphaTypeFromPixelFormat(pixelFormat)), DXImageFormatOptions.Png) { }

		/// <summary>
		/// Skia-decoded images are normalized to Bgra8888 with unpremultiplied alpha, the layout
		/// that the BMP and GIF writers read directly. If the TIFF reader cannot open the stream,
		/// this returns null instead of throwing. Any other exception, including a failed Skia
		/// decode, reaches the caller as ArgumentException.
		/// </summary>
		public static SkiaBitmap Decode(Stream stream)
		{
			try
			{
				if (TiffHelper.IsTiffStream(stream))
					return DecodeTiff(stream);

				// We cannot use stream disposing because SkiaSharp leaves some handles in stream
				// and tries to continue using it after. msg218706
				var info = LoadImageInfo(stream);
				if (info.AlphaType == SKAlphaType.Premul)
					info = info.WithAlphaType(SKAlphaType.Unpremul);

				if (info.ColorType == SKColorType.Rgba8888)
					info = info.WithColorType(SKColorType.Bgra8888);

				using (var skStream = new SKManagedStream(stream))
				{
					var bitmap = SKBitmap.Decode(skStream, info);
					if (bitmap == null)
						throw new InvalidOperationException("Skia cant parse image data.");

					return PostprocessSkiaDecode(stream, bitmap);
				}
			}
			catch (Exception e)
			{
				throw new ArgumentException("Image data cannot be parsed.", e);
			}
		}

		private static SKImageInfo LoadImageInfo(Stream stream)
		{
			SKImageInfo info;
			// DecodeBounds reads only the header, and the rewind afterwards lets the full decode
			// start at byte zero.
			using (var skStream = new SKManagedStream(stream))
				info = SKBitmap.DecodeBounds(skStream);

			stream.Position = 0;
			return info;
		}

		public IDXBitmap Clone() => Copy();

		public SkiaBitmap Copy() => CopyWithNewBitmap(bitmap.Copy());

		/// <summary>
		/// PixelFormat is recomputed from the new bitmap, and palette, format options and current
		/// resolution are copied from this instance.
		/// </summary>
		public SkiaBitmap CopyWithNewBitmap(SKBitmap newBitmap) => new SkiaBitmap(newBitmap, GetPixelFormat(newBitmap), Palette, ImageFormatOptions)
		{
			HorizontalResolution = HorizontalResolution,
			VerticalResolution = VerticalResolution,
		};

		/// <summary>
		/// The result's PixelFormat reflects the bitmap actually created, which is always Bgra8888,
		/// not necessarily the requested format.
		/// </summary>
		public IDXBitmap Convert(DXPixelFormat pixelFormat)
		{
			var colorType = ColorTypeFromPixelFormat(pixelFormat);
			var alphaType = AlphaTypeFromPixelFormat(pixelFormat);

			var bitmap = new SKBitmap(this.bitmap.Width, this.bitmap.Height, colorType, alphaType);
			if (!this.bitmap.CanCopyTo(colorType))
				throw new ArgumentException($"Can't copy bitmap content to specified format {pixelFormat}");

			this.bitmap.CopyTo(bitmap, colorType);
			return CopyWithNewBitmap(bitmap);
		}

		public void ConvertToJpeg(Stream stream, long jpegQuality)
		{
			// The quality is narrowed to int for the JPEG options.
			Save(stream, new DXJpegImageFormatOptions((int)jpegQuality));
		}

		public IDXBitmapData GetBitmapData(Rectangle rect, DXImageLockMode lockMode, DXPixelFormat pixelFormat)
		{
			// The data object points at this bitmap's live pixel memory, so writes through its
			// pointer change this image directly.
			return new SkiaBitmapData(this.bitmap, lockMode);
		}

		public void Save(Stream stream, DXImageFormatOptions imageFormatOptions)
		{
			try
			{
				// SaveCore returns false when Skia encoding fails, and throws
				// NotSupportedException for formats it does not handle.
				var result = SaveCore(stream, imageFormatOptions); //-V3008
				if (!result)
					throw new Exception("error while saving image");
			}
			catch (ExternalException)
			{
				// SkiaBitmap currently doesn't thrown ExternalException
			}
		}


		public void Save(Stream stream, DXImageFormat imageFormat)
		{
			Save(stream, new DXImageFormatOptions(imageFormat));
		}


		public void Dispose()
		{
			if (this.ownsBitmap)
				this.bitmap.Dispose();
		}

		/// <summary>
		/// The original is drawn over a canvas cleared to the background colour, so transparent and
		/// semi-transparent pixels blend onto that colour.
		/// </summary>
		public IDXBitmap CopyWithBackgroundColor(Color backgroundColor)
		{
			var skBitmap = new SKBitmap(this.bitmap.Info);
			this.bitmap.CopyTo(skBitmap);

			using (var canvas = new SKCanvas(skBitmap))
			{
				canvas.Clear(backgroundColor.ToSkColor());
				canvas.DrawBitmap(this.bitmap, 0, 0);
			}

			return CopyWithNewBitmap(skBitmap);
		}

		public IDXBitmap Crop(Rectangle rectangle)
		{
			// The rectangle must lie wholly inside the image and be at least 1x1. For example, on
			// a 10x10 image, (5,5,6,6) has Right 11 and is rejected.
			if (rectangle.X < 0 || rectangle.Y < 0 || rectangle.Right > Width || rectangle.Bottom > Height ||
				rectangle.Width < 1 || rectangle.Height < 1)
				throw new ArgumentException("Wrong crop rectangle specified", nameof(rectangle));

			var uncropedSkBitmap = this.bitmap;
			var skBitmap = new SKBitmap(rectangle.Width, rectangle.Height, this.bitmap.ColorType, this.bitmap.AlphaType);

			// The Src, unfiltered paint copies source pixels exactly into the new bitmap.
			using (var canvas = new SKCanvas(skBitmap))
			using (var paint = CreateBitmapDrawingPaint())
			{
				canvas.DrawBitmap(uncropedSkBitmap, rectangle.ToSkRect(), new SKRect(0, 0, rectangle.Width, rectangle.Height), paint);
			}

			return CopyWithNewBitmap(skBitmap);
		}

		/// <summary>
		/// Each edge is rounded away from zero, then the integer overload validates the result. For
		/// example, (1.5, 2.5, 3.5, 0.4) becomes (2, 3, 4, 0) and fails on zero height.
		/// </summary>
		public IDXBitmap Crop(RectangleF rectangle)
		{
			int left = (int)Math.Round(rectangle.Left, MidpointRounding.AwayFromZero);
			int top = (int)Math.Round(rectangle.Top, MidpointRounding.AwayFromZero);
			int width = (int)Math.Round(rectangle.Width, MidpointRounding.AwayFromZero);
			int height = (int)Math.Round(rectangle.Height, MidpointRounding.AwayFromZero);

			var crop = new Rectangle(left, top, width, height);
			return Crop(crop);
		}

		/// <summary>
		/// With cloneImage false, the caller gets the internal bitmap, which this wrapper still
		/// owns and disposes.
		/// </summary>
		internal SKBitmap Unwrap(bool cloneImage)
		{
			if (cloneImage)
				return this.bitmap.Copy(); //-V3008
			return bitmap;
		}

		public bool Equals(IDXBitmap other) => Equals((object)other);

		public bool Equals(IDXImage other) => Equals((object)other);

		/// <summary>
		/// Equality and hash code follow the identity of the wrapped SKBitmap, so a Copy is never
		/// equal to its source.
		/// </summary>
		public override int GetHashCode() => this.bitmap.GetHashCode();

		public override bool Equals(object obj)
		{
			var anotherSkiaBitmap = obj as SkiaBitmap;
			return anotherSkiaBitmap != null && ReferenceEquals(bitmap, anotherSkiaBitmap.bitmap);
		}

		/// <summary>
		/// Rotations of 90 or 270 degrees need swapped dimensions, so they replace the bitmap. Any
		/// reference taken earlier from NativeImage or Unwrap(false) then points at the disposed
		/// original. Flips and 180 degrees keep the size and redraw in place.
		/// </summary>
		public void RotateFlip(DXRotateFlipType rotateFlipType)
		{
			var matrix = DXMatrix.CreateRotateFlipMatrix(rotateFlipType, bitmap.Width, bitmap.Height);
			if (matrix.IsIdentity)
				return;

			// A zero A element means the transform has no horizontal scale term, which is the case
			// for quarter turns.
			bool rotateImage = DXMathUtils.NearlyZero(matrix.A);
			if (rotateImage)
			{
				var newBitmap = new SKBitmap(bitmap.Height, bitmap.Width, bitmap.ColorType, bitmap.AlphaType);
				using (var canvas = new SKCanvas(newBitmap))
				{
					using (var paint = CreateBitmapDrawingPaint())
					{
						canvas.SetMatrix(matrix.ToSkMatrix());
						canvas.DrawBitmap(bitmap, new SKPoint(0, 0), paint);
					}
				}

				bitmap.Dispose();
				bitmap = newBitmap;
			}
			else
			{
				// The copy is the draw source because the canvas writes into the same bitmap it
				// would otherwise read from.
				using (var tmp = bitmap.Copy())
				using (var canvas = new SKCanvas(bitmap))
				{
					using (var paint = CreateBitmapDrawingPaint())
					{
						canvas.SetMatrix(matrix.ToSkMatrix());
						canvas.DrawBitmap(tmp, new SKPoint(0, 0), paint);
					}
				}
			}
		}

		/// <summary>
		/// Callers dispose the returned paint.
		/// </summary>
		private static SKPaint CreateBitmapDrawingPaint() => new SKPaint
		{
			FilterQuality = SKFilterQuality.None, // don't use filters that can mix pixels
			BlendMode = SKBlendMode.Src, // just replace pixels
			IsAntialias = false // no antialiasing
		};

		public void SetResolution(float horizontalResolution, float verticalResolution)
		{
			HorizontalResolution = horizontalResolution;
			VerticalResolution = verticalResolution;
		}

		public Color GetPixel(int x, int y) => this.bitmap.GetPixel(x, y).ToColor();

		/// <summary>
		/// The graphics draws directly into this bitmap's pixels using the current resolutions.
		/// </summary>
		public IDXGraphics CreateGraphics() => new SkiaGraphics(bitmap, HorizontalResolution, VerticalResolution);

		/// <summary>
		/// Option subclasses matter only for JPEG quality and TIFF; a base options object yields
		/// default JPEG options or uncompressed TIFF.
		/// </summary>
		private bool SaveCore(Stream stream, DXImageFormatOptions options)
		{
			if (options.ImageFormat == DXImageFormat.Png)
			{
				return SavePng(stream);
			}
			if (options.ImageFormat == DXImageFormat.Jpeg)
			{
				var jpegOptions = options as DXJpegImageFormatOptions ?? new DXJpegImageFormatOptions();
				return SaveJpeg(stream, jpegOptions);
			}
			if (options.ImageFormat == DXImageFormat.Bmp)
			{
				SaveBmp(stream);
				return true;
			}
			if (options.ImageFormat == DXImageFormat.Gif)
			{
				SaveGif(stream);
				return true;
			}
			if (options.ImageFormat == DXImageFormat.Icon)
			{
				SaveIco(stream);
				return true;
			}
			if (options.ImageFormat == DXImageFormat.Tiff)
			{
				return SaveTiff(stream, options as DXTiffImageFormatOptions ?? new DXTiffImageFormatOptions(DXTiffCompression.None));
			}
			throw new NotSupportedException("Specific image format is not supported");
		}

		/// <summary>
		/// Reopens the stream with SKCodec to learn the encoded format and EXIF origin, then parses
		/// resolution with a format-specific helper. GIF and unrecognized formats keep the default
		/// resolution, and unrecognized formats are labelled as PNG.
		/// </summary>
		private static SkiaBitmap PostprocessSkiaDecode(Stream stream, SKBitmap bitmap)
		{
			stream.Position = 0;
			SKCodec codec;
			using (var skStream = new SKManagedStream(stream))
				codec = SKCodec.Create(skStream);

			var resultResolution = DXGraphicsDpi.DefaultImageResolutionSize;

			var imageFromat = DXImageFormatOptions.Png;
			// Each resolution parser reads from the start of the original bytes.
			stream.Position = 0;
			switch (codec.EncodedFormat)
			{
				case SKEncodedImageFormat.Bmp:
					resultResolution = BmpHelper.ParseResolution(stream);
					imageFromat = DXImageFormatOptions.Bmp;
					break;
				case SKEncodedImageFormat.Png:
					resultResolution = PngHelper.ParseResolution(stream);
					imageFromat = DXImageFormatOptions.Png;
					break;
				case SKEncodedImageFormat.Jpeg:
					resultResolution = JpegHelper.ParseResolution(stream);
					imageFromat = DXImageFormatOptions.Jpeg;
					break;
				case SKEncodedImageFormat.Ico:
					resultResolution = IcoHelper.ParseResolution(stream);
					imageFromat = new DXImageFormatOptions(DXImageFormat.Icon);
					break;
				case SKEncodedImageFormat.Gif:
					imageFromat = DXImageFormatOptions.Gif;
					break;
			}

			var resultBitmap = new SkiaBitmap(bitmap, imageFromat)
			{
				HorizontalResolution = resultResolution.Width,
				VerticalResolution = resultResolution.Height,
			};

			resultBitmap.imageProperties.Add(new DXImageProperty(DXImageExifProperty.Orientation, SkiaBitmapHelper.MapSkiaImageOrienationToDXRotateFlipType(codec.EncodedOrigin)));
			return resultBitmap;
		}

		/// <summary>
		/// The TIFF reader produces a tightly packed RGBA byte buffer, four bytes per pixel, that
		/// is copied straight into an Rgba8888 bitmap.
		/// </summary>
		[System.Security.SecuritySafeCritical]
		internal static SkiaBitmap DecodeTiff(Stream stream)
		{
			byte[] rgba;
			Size size;
			SizeF resolution;
			using (var tiffDecoder = Tiff.OpenStreamRead(stream))
			{
				if (!tiffDecoder.IsOpened)
					return null;

				size = tiffDecoder.GetSize();
				resolution = tiffDecoder.GetResolution();
				rgba = tiffDecoder.ReadRgba();
			}

			// Check that alpha is fully opaque in all pixels
			bool notOpaque = false;
			// Any alpha byte other than 255 selects a non-opaque alpha type; for example, one
			// pixel with alpha 128 is enough.
			for (int y = 0; y < size.Height; ++y)
				for (int x = 0; x < size.Width; ++x)
				{
					int offset = y * size.Width + x;
					if (rgba[offset * 4 + 3] != 255)
						notOpaque = true;
				}
			var alphaType = notOpaque ? SKAlphaType.Premul : SKAlphaType.Opaque;

			var skBitmap = new SKBitmap(size.Width, size.Height, SKColorType.Rgba8888, alphaType);
			// The copy length is limited to the smaller of the two buffers, so neither the source
			// nor the bitmap memory is overrun.
			Marshal.Copy(rgba, 0, skBitmap.GetPixels(), Math.Min(rgba.Length, skBitmap.ByteCount));

			return new SkiaBitmap(skBitmap, new DXTiffImageFormatOptions(DXTiffCompression.None))
			{
				HorizontalResolution = resolution.Width,
				VerticalResolution = resolution.Height,
			};
		}

		/// <summary>
		/// Encodes with no PNG row filtering at compression level 5 over the bitmap's current
		/// pixels.
		/// </summary>
		internal static bool SaveToPngStream(Stream stream, SKBitmap bitmap)
		{
			using (SKPixmap pixels = bitmap.PeekPixels())
			{
				var encodeOptions = new SKPngEncoderOptions(SKPngEncoderFilterFlags.None, 5);
				using (var skStream = new SKManagedWStream(stream))
					return pixels.Encode(skStream, encodeOptions);
			}
		}

		/// <summary>
		/// Skia's PNG output is buffered, then PngHelper produces a second stream with the
		/// resolution added, and that stream is what reaches outStream.
		/// </summary>
		private bool SavePng(Stream outStream)
		{
			using (var pngStream = new MemoryStream())
			{
				if (!SaveToPngStream(pngStream, bitmap))
					return false;

				pngStream.Position = 0;

				using (var pngWithResolution = PngHelper.AppendResolution(pngStream, new SizeF(HorizontalResolution, VerticalResolution)))
				{
					pngWithResolution.Position = 0;
					StreamHelper.CopyStream(pngWithResolution, outStream);
					return true;
				}
			}
		}

		private bool SaveJpeg(Stream outStream, DXJpegImageFormatOptions options)
		{
			using (var jpegStream = new MemoryStream())
			{
				using (var skStream = new SKManagedWStream(jpegStream))
				{
					bool encodeSuccess;
					// Premultiplied pixels are converted to straight-alpha BGRA before JPEG
					// encoding.
					if (bitmap.AlphaType == SKAlphaType.Premul)
					{
						using (var bitmapWithoutAlpha = SkiaBitmapHelper.ConvertToBgra32bppUnpremul(bitmap))
							encodeSuccess = bitmapWithoutAlpha.Encode(skStream, SKEncodedImageFormat.Jpeg, options.Quality);
					}
					else
					{
						encodeSuccess = bitmap.Encode(skStream, SKEncodedImageFormat.Jpeg, options.Quality);
					}
					if (!encodeSuccess)
						return false;
				}

				// The Skia write stream is disposed before the buffer is rewound, and only then is
				// resolution added and the result copied out.
				jpegStream.Position = 0;
				using (var jpegWithResolution = JpegHelper.AppendResolution(jpegStream, new SizeF(HorizontalResolution, VerticalResolution)))
				{
					jpegWithResolution.Position = 0;
					StreamHelper.CopyStream(jpegWithResolution, outStream);
					return true;
				}
			}
		}

		/// <summary>
		/// Returns true whenever no exception escapes; encoding errors surface as exceptions.
		/// </summary>
		private bool SaveTiff(Stream stream, DXTiffImageFormatOptions options)
		{
			using (var tiffEncoder = Tiff.OpenStreamWrite(stream))
			{
				SkiaBitmapHelper.WriteBitmapToTiff(tiffEncoder, bitmap, HorizontalResolution, VerticalResolution);
			}
			return true;
		}

		/// <summary>
		/// The icon holds one PNG-encoded image. The PNG is produced through the public Save so it
		/// carries resolution, and its length is written into the ICO header before the PNG bytes.
		/// </summary>
		private void SaveIco(Stream stream)
		{
			using (var pngStream = new MemoryStream())
			{
				Save(pngStream, DXImageFormat.Png);
				IcoHelper.WriteSingleImageIcoHeader(stream, bitmap.Width, bitmap.Height, bitmap.BytesPerPixel * 4, (uint)pngStream.Length);
				pngStream.Position = 0;
				pngStream.CopyTo(stream);
			}
		}

		/// <summary>
		/// WriteGifPixels reads four bytes per pixel, so other colour types are converted first.
		/// </summary>
		private void SaveGif(Stream stream)
		{
			if (bitmap.ColorType == SKColorType.Bgra8888)
				WriteGif(bitmap, stream);
			else
			{
				using (var convertedBitmap = SkiaBitmapHelper.ConvertToBgra32bpp(bitmap))
					WriteGif(convertedBitmap, stream);
			}
		}
		/// <summary>
		/// GIF blocks are written in the order the format requires: header, screen descriptor,
		/// global colour table, transparency control, image descriptor, pixel data and trailer.
		/// </summary>
		private static void WriteGif(SKBitmap bitmap, Stream stream)
		{
			var writer = new GifBinaryWriter(stream);

			writer.WriteHeader();
			writer.WriteLogicalScreenDescriptor(bitmap.Width, bitmap.Height);

			var colorTable = new GifColorTable();
			writer.WriteColorTable(colorTable.Colors);
			writer.WriteGraphicControlExtension(colorTable.TransparentIndex);
			writer.WriteImageDescriptor(0, 0, bitmap.Width, bitmap.Height);

			WriteGifPixels(bitmap, colorTable, writer);
			writer.WriteTrailer();
		}

		/// <summary>
		/// Rows advance by RowBytes, not Width*4, so any row padding is skipped. Each pixel is
		/// unpremultiplied when needed, dithered with a 16x16 Bayer matrix, mapped to a
		/// colour-table index and passed to the LZW encoder.
		/// </summary>
		private static void WriteGifPixels(SKBitmap bitmap, GifColorTable colorTable, GifBinaryWriter writer)
		{
			Debug.Assert(bitmap.ColorType == SKColorType.Bgra8888);
			writer.WriteStartImageData(colorTable.LzwMinimumCodeSize);

			var lzwEncoder = new GifLzwEncoder(writer, colorTable.LzwMinimumCodeSize);
			lzwEncoder.ClearCode();

			var pixels = bitmap.GetPixels();
			int rowStart = 0;
			for (var y = 0; y < bitmap.Height; ++y)
			{
				int curr = rowStart;

				for (var x = 0; x < bitmap.Width; ++x)
				{
					// Reading pixels as they are stored in memory. That is Bgra8888
					byte r = System.Runtime.InteropServices.Marshal.ReadByte(pixels, curr);
					byte g = System.Runtime.InteropServices.Marshal.ReadByte(pixels, curr + 1);
					byte b = System.Runtime.InteropServices.Marshal.ReadByte(pixels, curr + 2);
					byte a = System.Runtime.InteropServices.Marshal.ReadByte(pixels, curr + 3);
					curr += 4;

					if (bitmap.AlphaType == SKAlphaType.Premul)
					{
						b = DXColorsHelper.PremulComponentToUnpremul(b, a);
						g = DXColorsHelper.PremulComponentToUnpremul(g, a);
						r = DXColorsHelper.PremulComponentToUnpremul(r, a);
					}

					b = GifDither.DitherComponentBayer16x16(b, x, y, colorTable.RSpread);
					g = GifDither.DitherComponentBayer16x16(g, x, y, colorTable.GSpread);
					r = GifDither.DitherComponentBayer16x16(r, x, y, colorTable.BSpread);

					var indexVal = colorTable.GetColorIndex(b, g, r);
					lzwEncoder.WriteIndex(indexVal);
				}
				rowStart += bitmap.RowBytes;
			}

			// End flushes the remaining LZW codes before the sub-block terminator.
			lzwEncoder.End();
			writer.WriteBlockTerminator();
		}

		/// <summary>
		/// BMP output needs straight-alpha Bgra8888, so other types or premultiplied pixels are
		/// converted into a temporary bitmap.
		/// </summary>
		private void SaveBmp(Stream stream)
		{
			if (bitmap.ColorType != SKColorType.Bgra8888 || bitmap.AlphaType == SKAlphaType.Premul)
			{
				using (var convertedBitmap = bitmap.AlphaType == SKAlphaType.Premul
					? SkiaBitmapHelper.ConvertToBgra32bppUnpremul(bitmap)
					: SkiaBitmapHelper.ConvertToBgra32bpp(bitmap))
					WriteBmp(convertedBitmap, stream, HorizontalResolution, VerticalResolution);
			}
			else
				WriteBmp(bitmap, stream, HorizontalResolution, VerticalResolution);
		}

		private static void WriteBmp(SKBitmap bitmap, Stream stream, float hRes, float vRes)
		{
			var infoHeader = new BitmapInfoHeader();
			infoHeader.Width = bitmap.Width;
			// A negative height marks a top-down BMP, so rows are written in memory order without
			// flipping.
			infoHeader.Height = -bitmap.Height;
			infoHeader.BitsPerPixels = 32;
			infoHeader.Compression = BitmapCompressionMethod.None;
			infoHeader.ImageSize = infoHeader.GetActualImageSize();
			// Resolution is converted from pixels per inch to pixels per metre; 96 dpi is roughly
			// 3780.
			infoHeader.HorizontalResolutionPpm = (int)UnitConverterHelper.PpiToPpm(hRes);
			infoHeader.VerticalResolutionPpm = (int)UnitConverterHelper.PpiToPpm(vRes);

			var writer = new BinaryWriter(stream);
			BmpHelper.WriteBmpHeader(writer, infoHeader);

			// Support only 32bpp images for now
			Debug.Assert(bitmap.RowBytes == bitmap.Width * 4);
			Debug.Assert(bitmap.ColorType == SKColorType.Bgra8888);
			// One block copy works only because rows have no padding, so the image size equals
			// Width*Height*4 bytes.
			StreamHelper.CopyUnmanagedMemoryToStream(bitmap.GetPixels(), stream, infoHeader.GetActualImageSize());
		}

		/// <summary>
		/// Reads SkiaSharp's non-public IsDisposed property through reflection.
		/// </summary>
		public bool IsDisposedOrInvalid()
		{
			var propertyInfo = bitmap.GetType().GetProperty("IsDisposed", BindingFlags.Instance | BindingFlags.NonPublic);
			return (bool)propertyInfo.GetValue(bitmap, null);
		}
	}
}
