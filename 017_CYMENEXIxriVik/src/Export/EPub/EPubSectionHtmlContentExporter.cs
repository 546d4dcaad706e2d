/*
 * Exports a single section of a document model as HTML content for EPub output; it reuses the base
 * HTML content exporter and takes the section to write from CurrentSection.
 */
using System.Runtime.CompilerServices;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.SkiaWrapperProvider;
using CYMENEX.IxriVik.Export.Html;
using CYMENEX.IxriVik.Model;
using SD = CYMENEX.Drawing;
using LD = CYMENEX.Drawing.Drawing2D;
using CD = CYMENEX.Drawing.Imaging;
using CYMENEX.Office.Export.Html;
using CYMENEX.XtraPrinting.Export.Web;
namespace CYMENEX.IxriVik.Export.EPub
{
	public class EPubSectionHtmlContentExporter : HtmlContentExporter
	{
		Section currentSection;
		public EPubSectionHtmlContentExporter(DocumentModel documentModel, IScriptContainer scriptContainer, IOfficeImageRepository imageRepository, HtmlNumberingListExportFormat numberingListExportFormat, bool isExportInlineStyle) : base(documentModel, scriptContainer, imageRepository, numberingListExportFormat, isExportInlineStyle) { }
		public EPubSectionHtmlContentExporter(DocumentModel documentModel, IScriptContainer scriptContainer, IOfficeImageRepository imageRepository, HtmlDocumentExporterOptions options) : base(documentModel, scriptContainer, imageRepository, options) { }
		#region Properties
		/// <summary>
		/// Must be assigned before Export is called, because Export passes it straight to
		/// ExportSection.
		/// </summary>
		public Section CurrentSection
		{
			get
			{
				return this.currentSection;
			}
			set
			{
				this.currentSection = value;
			}
		}
		#endregion
		public override void Export()
		{
			// Numbering list counters are calculated only between Begin and End. The finally block
			// ends the calculation even if exporting the section throws, so the counters are not
			// left in calculation mode.
			PieceTableNumberingListCounters.BeginCalculateCounters();
			try
			{
				ExportSection(CurrentSection);
			}
			finally
			{
				PieceTableNumberingListCounters.EndCalculateCounters();
			}
		}
	}
}
