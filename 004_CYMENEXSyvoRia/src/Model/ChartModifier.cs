/*
 * Loads a chart template from a stream, either to build a new chart on a given worksheet or to
 * restyle an existing chart. Both paths go through LoadCore. It imports the stream into a
 * throwaway document model that uses the invariant culture and a SpreadsheetEmptyHistory, then
 * copies the imported chart into the target. The creator then applies new-drawing-object
 * properties for the sheet. The modifier instead runs ModifyChartFromTemplateCommand against the
 * existing chart, passing on the error handler it was built with.
 */
using System.IO;
using System.Globalization;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Model.History;
using CYMENEX.SyvoRia.Import;
using CYMENEX.SyvoRia.Import.OpenXml;
using CYMENEX.SyvoRia.Services;
using CYMENEX.SyvoRia.Model;
namespace CYMENEX.SyvoRia.Model {
	public abstract class ChartTemplateLoaderBase {
		protected Chart LoadCore(Stream stream, Chart chart) {
			// The temporary model is disposed when this block ends, so only the state that
			// CopyFrom places in chart outlives it.
			using (DocumentModel documentModel = new DocumentModel()) {
				documentModel.Culture = CultureInfo.InvariantCulture;
				documentModel.DocumentPropertiesOnly = false;
				documentModel.ReplaceHistory(new SpreadsheetEmptyHistory(documentModel));
				int sheetIndex = documentModel.Sheets.Add(documentModel.CreateWorksheet());
				Chart newChart = new Chart(new DrawingObject(documentModel.Sheets[sheetIndex]));
				CrtxImporter importer = new CrtxImporter(documentModel, newChart, new OpenXmlDocumentImporterOptions { CreateEmptyDocumentOnLoadError = false });
				importer.Import(stream);
				chart.CopyFrom(newChart);
			}
			return chart;
		}
	}
	public class ChartCreatorFromTemplate : ChartTemplateLoaderBase {
		public Chart CreateChart(Stream stream, Worksheet sheet) {
			Guard.ArgumentNotNull(stream, "stream");
			Chart newChart = new Chart(new DrawingObject(sheet));
			LoadCore(stream, newChart);
			CreateEmptyChartCommand.ApplyNewDrawingObjectPropertiesToChart(newChart, sheet);
			return newChart;
		}
	}
	public class ChartModifierFromTemplate : ChartTemplateLoaderBase {
		readonly IErrorHandler errorHandler;
		public ChartModifierFromTemplate(IErrorHandler errorHandler) {
			this.errorHandler = errorHandler;
		}
		public void ModifyChart(Stream stream, Chart chart) {
			Guard.ArgumentNotNull(stream, "stream");
			Worksheet sheet = chart.Worksheet;
			Chart newChart = new Chart(new DrawingObject(sheet));
			// The template is loaded into a fresh chart on the same worksheet first. The existing
			// chart is changed only afterwards, by the command.
			LoadCore(stream, newChart);
			Apply(chart, newChart);
		}
		void Apply(Chart chart, Chart templateChart) {
			ModifyChartFromTemplateCommand command = new ModifyChartFromTemplateCommand(chart, templateChart, errorHandler);
			command.Execute();
		}
	}
}
