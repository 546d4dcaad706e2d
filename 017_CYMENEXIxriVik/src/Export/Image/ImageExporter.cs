/*
 * Renders the document held by the document server into images through a printing system and a
 * printable component link, writing either to a file path or to in-memory streams. The stream
 * overload picks one of two paths: in DifferentFiles mode each selected page is exported into its
 * own MemoryStream, and otherwise one stream receives the whole export. Both paths build a new
 * printing system and link on each call, apply transparency and the optional page back color, and
 * dispose both before returning.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using CYMENEX.Drawing;
using CYMENEX.Utils;
using CYMENEX.XtraPrinting;
using CYMENEX.XtraPrintingLinks;
using CYMENEX.IxriVik.Internal;

namespace CYMENEX.IxriVik.Export.Image {
	class ImageExporter {
		readonly InnerRichEditDocumentServer documentServer;
		internal ImageExporter(InnerRichEditDocumentServer documentServer) {
			this.documentServer = documentServer;
		}
		internal void ExportToImage(string path, RichEditImageExportOptions options) {
			ExportToImageBase(path, null, options);
		}
		internal IReadOnlyList<Stream> ExportToImage(RichEditImageExportOptions options) {
			Stream stream = new MemoryStream();
			if (options.ExportMode == RichEditImageExportMode.DifferentFiles)
				return ExportToImageBaseToStreamMultiple(options);
			else {
				ExportToImageBase(null, stream, options);
				return new List<Stream> { stream };
			}
		}
		void ExportToImageBase(string path, Stream stream, RichEditImageExportOptions options) {
			using (PrintingSystemBase ps = new PrintingSystemBase()) {
				ps.ExportOptions.Image.RetainBackgroundTransparency = options.IsTransparentColor;
				using (PrintableComponentLinkBase link = new PrintableComponentLinkBase(ps)) {
					link.ComponentType = documentServer.DocumentModel.OwnerType;
					link.Component = documentServer;
					// The document must be built before exporting, and before PageCount is read in
					// the multi-page path.
					link.CreateDocument(false);
					ImageExportOptions printingOptions = options.ConvertToPrintingOptions();
					if (options.BackgroundColor != null)
						ps.Graph.PageBackColor = options.BackgroundColor.Value;
					// A non-empty path takes priority; the stream overload passes a null path, so
					// it always reaches the stream branch.
					if (!string.IsNullOrEmpty(path))
						link.ExportToImage(path, printingOptions);
					else
						link.ExportToImage(stream, printingOptions);
				}
			}
		}
		IReadOnlyList<Stream> ExportToImageBaseToStreamMultiple(RichEditImageExportOptions options) {
			using (PrintingSystemBase ps = new PrintingSystemBase()) {
				ps.ExportOptions.Image.RetainBackgroundTransparency = options.IsTransparentColor;
				using (PrintableComponentLinkBase link = new PrintableComponentLinkBase(ps)) {
					link.ComponentType = documentServer.DocumentModel.OwnerType;
					link.Component = documentServer;
					link.CreateDocument(false);
					ImageExportOptions printingOptions = options.ConvertToPrintingOptions();
					// Forcing page-by-page mode with a one-page range makes each export call
					// produce the image of exactly one page.
					printingOptions.ExportMode = ImageExportMode.SingleFilePageByPage;
					// The indices are zero-based while PageRange is one-based, hence the +1 below:
					// index 0 becomes "1".
					int[] indexes = printingOptions.GetPageIndices(ps.PageCount);
					if (options.BackgroundColor != null)
						ps.Graph.PageBackColor = options.BackgroundColor.Value;
					List<Stream> result = new List<Stream>();
					foreach (int index in indexes) {
						printingOptions.PageRange = (index + 1).ToString();
						MemoryStream stream = new MemoryStream();
						link.ExportToImage(stream, printingOptions);
						result.Add(stream);
					}
					return result;
				}
			}
		}
	}
}
