/*
 * Represents a chart shown as a picture whose content is an opaque chart instance handled by the
 * ISpreadsheetChartModelService obtained from the document model. Creation, loading, saving and
 * rendering all go through that service, and several methods return null when the service is
 * absent or a step fails. The static members convert in both directions: they render the chart to
 * an image, export it as an OLE object or a metro blob stream according to the serialization hint,
 * and build a new ModelChart from an OLE payload or a metro blob stream. The serialization hint is
 * refreshed from the service whenever an instance is created or loaded here.
 */
using System;
using System.Drawing;
using System.IO;
using CYMENEX.Drawing;
using CYMENEX.IxriVik.Export;
using CYMENEX.IxriVik.Export.OpenXml;
using CYMENEX.IxriVik.Import;
using CYMENEX.IxriVik.Import.Implementation;
using CYMENEX.IxriVik.Import.OpenXml;
using CYMENEX.IxriVik.Layout;
using CYMENEX.IxriVik.Model;
using CYMENEX.SyvoRia.Model;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Model;
using CYMENEX.Office.Services;
using CYMENEX.Office.Services.Implementation;
using CYMENEX.Office.Utils;
using CYMENEX.Utils;
using CYMENEX.Office;

namespace CYMENEX.IxriVik.Model {
    public class ModelChart : ModelPicture {
        /// <summary>
        /// Assigned as the Type of the OLE object built by CreateChartOleObject.
        /// </summary>
        public const string OleObjectTypeExcelChart8 = "Excel.Chart.8";
        /// <summary>
        /// Stretch is enabled between the unsubscribe and resubscribe calls, so this initial
        /// setting is made while the property-change subscriptions are detached.
        /// </summary>
        public ModelChart(PieceTable pieceTable) {
            Initialize(pieceTable);
            UnsubscribeFromPropertyChanged();
            BlipFill.Stretch = true;
            SubscribeToPropertyChanged();
        }
        #region Props
        public override DrawingObjectType Type { get { return DrawingObjectType.Chart; } }
        public object ChartInstance { get; set; }
        public ChartSerializationHint SerializationHint { get; set; }
        internal OleObject OleObject { get; set; }
        internal int OleObjectId { get; set; }
        #endregion

        public override void Accept(IDrawingObjectVisitor visitor) {
            visitor.Visit(this);
        }

        public override IDrawingObject Clone(DocumentModelCopyManager copyManager) {
            ModelChart result = new ModelChart(copyManager.TargetPieceTable);
            result.CopyFrom(this);
            return result;
        }

        /// <summary>
        /// The chart instance reference is shared rather than duplicated, so the source and the
        /// copy point at the same instance object; OleObject and OleObjectId are not set here.
        /// </summary>
        internal void CopyFrom(ModelChart chart) {
            CopyFrom(chart, false);
            ChartInstance = chart.ChartInstance;
            SerializationHint = chart.SerializationHint;
        }

        /// <summary>
        /// Returns null when the service is missing, when Create yields null, or when CreateChart
        /// fails; in that last case the unused instance is disposed. ChartInstance and
        /// SerializationHint are replaced only on success.
        /// </summary>
        internal object CreateChart(ChartType chartType) {
            ISpreadsheetChartModelService chartService = DocumentModel.GetService<ISpreadsheetChartModelService>();
            if (chartService == null)
                return null;
            object chartInstance = chartService.Create();
            if (chartInstance == null)
                return null;
            if (!chartService.CreateChart(chartInstance, chartType)) {
                chartService.Dispose(chartInstance);
                return null;
            }
            ChartInstance = chartInstance;
            SerializationHint = chartService.GetSerializationHint(chartInstance);
            return chartInstance;
        }
        /// <summary>
        /// Both getters return null without an instance or a service, and otherwise let the service
        /// map the stored instance to its chart or worksheet object.
        /// </summary>
        internal object GetExternalChart() {
            if (ChartInstance == null)
                return null;
            ISpreadsheetChartModelService chartService = DocumentModel.GetService<ISpreadsheetChartModelService>();
            if (chartService == null)
                return null;
            return chartService.GetChartInstance(ChartInstance);
        }
        internal object GetExternalWorksheet() {
            if (ChartInstance == null)
                return null;
            ISpreadsheetChartModelService chartService = DocumentModel.GetService<ISpreadsheetChartModelService>();
            if (chartService == null)
                return null;
            return chartService.GetWorksheetInstance(ChartInstance);
        }

        #region static
        /// <summary>
        /// A failed render yields a 16 by 16 placeholder rather than null. With convertEmfToPng, an
        /// EMF or WMF result is re-encoded: the PNG stream is taken first, then the vector image is
        /// disposed and replaced by an image built from that stream.
        /// </summary>
        public static OfficeImage RenderChartImage(ModelChart chart, bool convertEmfToPng) {
            DXImage chartImage = RenderChartImageCore(chart);
            OfficeImage result;
            if (chartImage != null)
                result = OfficeImage.CreateImage(chartImage);
            else
                result = UriBasedOfficeImageBase.CreatePlaceHolder((IDocumentModel)null, 16, 16);
            if (convertEmfToPng && (result.RawFormat == OfficeImageFormat.Emf || result.RawFormat == OfficeImageFormat.Wmf)) {
                Stream stream = result.GetImageBytesStreamSafe(OfficeImageFormat.Png);
                result.Dispose();
                result = OfficeImage.CreateImage(stream);
            }
            return result;
        }
        static DXImage RenderChartImageCore(ModelChart chart) {
            DocumentModel documentModel = chart.PieceTable.DocumentModel;
            ISpreadsheetChartModelService chartService = documentModel.GetService<ISpreadsheetChartModelService>();
            if (chartService == null)
                return null;
            // The container size is rounded to whole model units and converted to pixels at the
            // document DPI, and the target rectangle sits at the origin. The chart must have a
            // Container for this to work.
            Size size = Size.Round(chart.Container.Size);
            int width = documentModel.UnitConverter.ModelUnitsToPixels(size.Width, DocumentModelBase<DocumentFormat>.DpiX);
            int height = documentModel.UnitConverter.ModelUnitsToPixels(size.Height, DocumentModelBase<DocumentFormat>.DpiY);
            Rectangle targetBounds = new Rectangle(0, 0, width, height);
            DXImage chartImage = chartService.RenderAsImage(chart.ChartInstance, targetBounds);
            return chartImage;
        }
        public static OleObject CreateChartOleObject(ModelChart chart) {
            // Runs only when there is no hint or the hint asks for OLE storage. The flat save must
            // produce a non-empty package with an all entry, and that entry's content becomes the
            // embedded OLE data.
            if (chart.SerializationHint != null && chart.SerializationHint.RtfStorageType != "ole")
                return null;
            ISpreadsheetChartModelService chartService = chart.PieceTable.DocumentModel.GetService<ISpreadsheetChartModelService>();
            if (chartService == null)
                return null;
            ChartModelPackage chartModelPackage = chartService.Save(chart.ChartInstance, ChartModelPackageFormat.Flat, null);
            if (chartModelPackage == null || chartModelPackage.Count <= 0 || !chartModelPackage.ContainsKey("all"))
                return null;
            EmbeddedOleObjectContent embeddedContent = new EmbeddedOleObjectContent(String.Empty, chartModelPackage["all"], false);
            OleObject oleObject = new OleObject();
            oleObject.Content = embeddedContent;
            oleObject.Type = OleObjectTypeExcelChart8;
            return oleObject;
        }
        public static MemoryStream CreateChartMetroBlobContent(ModelChart chart) {
            // Uses the same hint gate as the OLE export, here for metro blob storage. The stream
            // is rewound after export so readers start at the beginning, and it is returned
            // undisposed.
            if (chart.SerializationHint != null && chart.SerializationHint.RtfStorageType != "metroBlob")
                return null;
            DocumentModel documentModel = chart.PieceTable.DocumentModel;
            MemoryStream ms = new MemoryStream();
            ChartMetroBlobExporter exporter = new ChartMetroBlobExporter(documentModel, documentModel.DocumentExportOptions.OpenXml);
            exporter.Export(ms, chart);
            ms.Seek(0, SeekOrigin.Begin);
            return ms;
        }
        /// <summary>
        /// Accepts only an OleObject with embedded OLE content; the raw bytes are wrapped in a
        /// memory stream that is disposed once the chart has been built from it.
        /// </summary>
        public static ModelChart CreateModelChartFromXl8EmbeddedContent(PieceTable pieceTable, IEmbeddedObjectContent embeddedContent) {
            OleObject oleObject = embeddedContent as OleObject;
            if (oleObject == null)
                return null;
            EmbeddedOleObjectContent oleContent = oleObject.Content as EmbeddedOleObjectContent;
            if (oleContent == null)
                return null;
            using (MemoryStream ms = new System.IO.MemoryStream(oleContent.RawData)) {
                return CreateModelChartFromXl8Stream(pieceTable, ms);
            }
        }
        public static ModelChart CreateModelChartFromXl8Stream(PieceTable pieceTable, Stream stream) {
            return CreateModelChartFromStream(pieceTable, stream, CreateOleObjectChartInstance);
        }
        public static ModelChart CreateModelChartFromMetroBlobStream(PieceTable pieceTable, Stream stream) {
            return CreateModelChartFromStream(pieceTable, stream, CreateMetroBlobChartInstance);
        }
        /// <summary>
        /// Returns null for a null stream or factory, when the document disallows charts, or when
        /// no service is registered. The stream is rewound before the factory reads it, so it must
        /// support seeking.
        /// </summary>
        static ModelChart CreateModelChartFromStream(PieceTable pieceTable, Stream stream, Func<DocumentModel, ISpreadsheetChartModelService, Stream, object> chartInstanceFactory) {
            if (stream == null)
                return null;
            if (chartInstanceFactory == null)
                return null;
            if (!pieceTable.DocumentModel.DocumentCapabilities.ChartsAllowed)
                return null;
            ISpreadsheetChartModelService chartService = pieceTable.DocumentModel.GetService<ISpreadsheetChartModelService>();
            if (chartService == null)
                return null;
            stream.Seek(0, SeekOrigin.Begin);
            object chartInstance = chartInstanceFactory(pieceTable.DocumentModel, chartService, stream);
            if (chartInstance == null)
                return null;
            // The new chart receives the loaded instance and the service's hint for it, and that
            // hint later decides between OLE and metro blob export.
            ModelChart result = new ModelChart(pieceTable);
            result.ChartInstance = chartInstance;
            result.SerializationHint = chartService.GetSerializationHint(chartInstance);
            return result;
        }
        /// <summary>
        /// The whole stream goes under the all key of a flat package, the same key
        /// CreateChartOleObject reads when saving.
        /// </summary>
        static object CreateOleObjectChartInstance(DocumentModel documentModel, ISpreadsheetChartModelService chartService, Stream stream) {
            ChartModelPackage chartPackage = new ChartModelPackage();
            chartPackage.Format = ChartModelPackageFormat.Flat;
            chartPackage["all"] = stream;
            return CreateChartInstance(chartService, chartPackage, documentModel.OfficeTheme);
        }
        static object CreateMetroBlobChartInstance(DocumentModel documentModel, ISpreadsheetChartModelService chartService, Stream stream) {
            ChartModelPackage chartPackage = new ChartModelPackage();
            chartPackage.Format = ChartModelPackageFormat.MetroBlob;
            // The importer fills the package from the stream, and loading happens inside the using
            // block, before the importer is disposed.
            using (OpenXmlMetroBlobImporter importer = new OpenXmlMetroBlobImporter(documentModel, documentModel.DocumentImportOptions.OpenXml, chartPackage)) {
                importer.Import(stream);
                return CreateChartInstance(chartService, chartPackage, documentModel.OfficeTheme);
            }
        }
        /// <summary>
        /// An empty package returns null before any instance is created, and a failed Load also
        /// returns null.
        /// </summary>
        static object CreateChartInstance(ISpreadsheetChartModelService chartService, ChartModelPackage chartPackage, IOfficeTheme officeTheme) {
            if (chartPackage == null || !(chartPackage.Count > 0))
                return null;
            object chartInstance = chartService.Create();
            if (chartService.Load(chartInstance, chartPackage, officeTheme))
                return chartInstance;
            return null;
        }
        #endregion
    }

}
