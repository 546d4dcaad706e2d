/*
 * Loads a chart style from XML into the ChartExStyle given to the constructor. Each stream load
 * builds a throwaway DocumentModel with invariant culture, an empty history, one worksheet and a
 * chart. It parses the chartStyle root into a fresh style through an OpenXml importer, then copies
 * that style into Style and disposes the model. The file overload opens the file and passes its
 * stream on. The layout/id overload picks an XML entry from an embedded zip and feeds it to the
 * same stream overload.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;

using CYMENEX.Office;
using CYMENEX.Office.History;
using CYMENEX.Office.Utils;
using CYMENEX.Utils;
using CYMENEX.Utils.Zip;
using CYMENEX.SyvoRia.Import;
using CYMENEX.SyvoRia.Import.OpenXml;
using CYMENEX.SyvoRia.Model.History;

namespace CYMENEX.SyvoRia.Model {
	public class ChartExStyleLoader {
		/// <summary>
		/// Manifest resource name of the zip of built-in styles, looked up in this class's
		/// assembly.
		/// </summary>
		const string resourcePath = "CYMENEX.SyvoRia.Res.styles.zip";

		public ChartExStyleLoader(ChartExStyle style) {
			Guard.ArgumentNotNull(style, "style");
			Style = style;
		}

		ChartExStyle Style { get; }

		public void Load(string fileName) {
			// FileShare.ReadWrite lets a file that another handle has open for writing still be
			// read; the stream is disposed once loading ends.
			using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
				Load(stream, fileName);

		}
		public void Load(Stream stream, string contentFileName) {
			Guard.ArgumentNotNull(stream, "stream");
			using (DocumentModel documentModel = new DocumentModel()) {
				documentModel.Culture = System.Globalization.CultureInfo.InvariantCulture;
				DocumentHistory history = new SpreadsheetEmptyHistory(documentModel);
				documentModel.ReplaceHistory(history);
				OpenXmlImporter importer = new OpenXmlImporter(documentModel, new OpenXmlDocumentImporterOptions() { CreateEmptyDocumentOnLoadError = false });
				// The worksheet must exist before the DrawingObject below is built on Sheets[0].
				documentModel.Sheets.Add(documentModel.CreateWorksheet());
				ChartEx chart = new ChartEx(new DrawingObject(documentModel.Sheets[0]));
				// Parsing goes into this separate style, so Style changes only at the final copy;
				// if the import throws, Style keeps its old values.
				ChartExStyle customStyle = new ChartExStyle(chart);
				XmlReader reader = SafeXml.CreateReader(stream, settings => {
					settings.CheckCharacters = false;
					settings.IgnoreComments = true;
					settings.IgnoreWhitespace = true;
				});
				// A missing root and malformed XML both end here as false, so both raise the same
				// InvalidOperationException.
				bool found = ReadToRootElement(reader, "chartStyle", importer.OfficeDrawingChartStyleNamespace);
				if (!found)
					throw new InvalidOperationException("Invalid format. Unable to load chart style.");
				ChartStyleDestination destination = new ChartStyleDestination(importer, customStyle);
				destination.ProcessElementOpen(reader);
				importer.ImportContent(reader, destination, contentFileName);
				Style.CopyFromCore(customStyle);
			}
		}
		/// <summary>
		/// Returns true only when an element with this name and namespace is found, leaving the
		/// reader on it; any reader exception becomes false.
		/// </summary>
		bool ReadToRootElement(XmlReader reader, string name, string ns) {
			try {
				return reader.ReadToFollowing(name, ns);
			} catch {
				return false;
			}
		}
		public void Load(SeriesExLayout layout, int id) {
			Stream theme1Stream = GetType().Assembly.GetManifestResourceStream(resourcePath);
			PackageFileCollection packageFiles = GetPackageFiles(theme1Stream);
			// Example: Funnel with id 3 gives "chartex/funnel/style3.xml".
			string fileName = String.Format("chartex/{0}/style{1}.xml", GetFolderName(layout), id);
			// Names match case-insensitively under the current culture, the first match wins, and
			// no match yields null.
			Stream styleStream = packageFiles?.Where(x => String.Compare(x.FileName, fileName, StringComparison.CurrentCultureIgnoreCase) == 0).FirstOrDefault()?.Stream;
			if (styleStream == null)
				throw new InvalidOperationException("Unable to load specified style");
			Load(styleStream, fileName);
		}
		/// <summary>
		/// Backslashes in entry names become forward slashes so they match the names built in Load.
		/// </summary>
		PackageFileCollection GetPackageFiles(Stream stream) {
			PackageFileCollection result = new PackageFileCollection();
			InternalZipFileCollection files = InternalZipArchive.Open(stream);
			foreach (InternalZipFile file in files)
				result.Add(new PackageFile(file.FileName.Replace('\\', '/'), file.FileDataStream, (int)file.UncompressedSize));
			return result;
		}
		/// <summary>
		/// ClusteredColumn and ParetoLine share the histogram folder; other layouts throw
		/// ArgumentException.
		/// </summary>
		string GetFolderName(SeriesExLayout layout) {
			switch (layout) {
				case SeriesExLayout.BoxWhisker:
					return "boxwhisker";
				case SeriesExLayout.ClusteredColumn:
				case SeriesExLayout.ParetoLine:
					return "histogram";
				case SeriesExLayout.Funnel:
					return "funnel";
				case SeriesExLayout.Sunburst:
					return "sunburst";
				case SeriesExLayout.TreeMap:
					return "treemap";
				case SeriesExLayout.Waterfall:
					return "waterfall";
				default:
					throw new ArgumentException(null, "layout");
			}
		}
	}
}
