/*
 * Turns picture data read during import into a document image, with one load method per picture
 * encoding. Every load path ends in CreateImage, which stores the document model's image in
 * RtfImage. The metafile path first gives the picture a CRC32-based id when none has been set. On
 * Windows it may also compute the metafile's physical size.
 */
using System.Drawing;
using System.Drawing.Imaging;
using CYMENEX.IxriVik.Model;
using System.IO;
using CYMENEX;
using CYMENEX.Data;
using CYMENEX.Data.Utils;
using CYMENEX.Drawing;
using CYMENEX.Office;
using CYMENEX.Office.Model;
using CYMENEX.Office.PInvoke.Win32;
using CYMENEX.Office.Utils;
using CYMENEX.Utils.Zip;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Export.Rtf;
namespace CYMENEX.IxriVik.Import.Rtf {
	/// <summary>
	/// Per-picture state filled in during import. It holds the loaded image, its sizes, its id and
	/// flags. Subclasses supply the decoding.
	/// </summary>
	public abstract class RtfImageInfo {
		readonly DocumentModel documentModel;
		OfficeReferenceImage rtfImage;
		Size sizeInModelUnits;
		bool pseudoInline;
		IUniqueImageId imageId;
		public abstract void LoadMetafileFromStream(MemoryStream stream, MapMode mapMode, int pictureWidth, int pictureHeight);
		public abstract void LoadImageFromStream(Stream stream);
		public abstract void LoadDibFromStream(Stream stream, int width, int height, int bytesInLine);
		public abstract void LoadBitmapFromStream(MemoryStream stream, int width, int height, int colorPlanesCount, int bitsPerPixel, int bytesInLine);
		protected RtfImageInfo(DocumentModel documentModel) {
			Guard.ArgumentNotNull(documentModel, "documentModel");
			this.documentModel = documentModel;
		}
		protected DocumentModel DocumentModel { get { return documentModel; } }
		public OfficeReferenceImage RtfImage { get { return rtfImage; } set { rtfImage = value; } }
		public Size SizeInModelUnits { get { return sizeInModelUnits; } set { sizeInModelUnits = value; } }
		public Size ActualSize { get; set; }
		public bool PseudoInline { get { return pseudoInline; } set { pseudoInline = value; } }
		public IUniqueImageId ImageId { get { return imageId; } set { imageId = value; } }
		public RelativeRect SourceRect { get; set; }
		public int BlipTag { get; set; }
		public bool IsMathImage { get; set; }
	}
	public class RtfImageInfoWin : RtfImageInfo {
		public RtfImageInfoWin(DocumentModel documentModel)
			: base(documentModel) {
		}
		protected internal virtual void CreateImage(MemoryStreamBasedImage nativeImage) {
			this.RtfImage = DocumentModel.CreateImage(nativeImage);
		}
		/// <summary>
		/// Metafile loading. Both the id step and the physical-size step depend on stream positions
		/// and dimensions.
		/// </summary>
		public override void LoadMetafileFromStream(MemoryStream stream, MapMode mapMode, int pictureWidth, int pictureHeight) {
			if (ImageId == null) {
				// The CRC is read from the current position to the end. Seeking back to startPos
				// afterwards lets the metafile reader see the same bytes again.
				long startPos = stream.Position;
				int imageId;
				using (Crc32Stream crc32Stream = new Crc32Stream(stream)) {
					crc32Stream.ReadToEnd();
					imageId = (int)crc32Stream.ReadCheckSum;
				}
				ImageId = new Crc32ImageId(imageId);
				stream.Seek(startPos, SeekOrigin.Begin);
			}
			// On Windows no stream is passed to MemoryStreamBasedImage. On other platforms the
			// source stream is kept with the image.
			DXImage nativeImage = MetafileHelper.CreateDXMetafile(stream, mapMode, pictureWidth, pictureHeight);
			if (PlatformHelpers.IsWindows) {
				CreateImage(new MemoryStreamBasedImage(nativeImage, null, ImageId));
				OfficeMetafileImageWin metafile = this.RtfImage.NativeRootImage as OfficeMetafileImageWin;
				// Measures physical size only when a width or height is missing (zero or
				// negative). Any positive picture dimension then overrides the measured one. For
				// example, width 500 with height 0 keeps 500 and takes the height from the
				// calculator.
				if (metafile != null && (pictureWidth <= 0 || pictureHeight <= 0)) {
					MetafilePhysicalDimensionCalculator dimensionCalc = new MetafilePhysicalDimensionCalculator();
					Size metafileSizePhysical;
					// GetBuffer hands over the stream's whole underlying buffer, not just its
					// unread part.
					metafileSizePhysical = dimensionCalc.Calculate((Metafile)metafile.NativeImage, stream.GetBuffer());
					if (pictureWidth > 0)
						metafileSizePhysical.Width = pictureWidth;
					if (pictureHeight > 0)
						metafileSizePhysical.Height = pictureHeight;
					metafile.MetafileSizeInHundredthsOfMillimeter = metafileSizePhysical;
				}
			} else
				CreateImage(new MemoryStreamBasedImage(nativeImage, stream, ImageId));
		}
		public override void LoadImageFromStream(Stream stream) {
			CreateImage(ImageLoaderHelper.ImageFromStream(stream, ImageId));
		}
		public override void LoadDibFromStream(Stream stream, int width, int height, int bytesInLine) {
			CreateImage(DibHelper.CreateDib(stream, width, height, bytesInLine, ImageId));
		}
		public override void LoadBitmapFromStream(MemoryStream stream, int width, int height, int colorPlanesCount, int bitsPerPixel, int bytesInLine) {
			CreateImage(BitmapHelper.CreateBitmap(stream, width, height, colorPlanesCount, bitsPerPixel, bytesInLine, ImageId));
		}
	}
}
