/*
 * Reads an extended chart's XML into an existing ChartEx model through a tree of destination
 * objects, one per XML element kind. Each destination owns a static table that maps child element
 * names to static handlers. A handler finds its own destination on top of the importer's stack
 * through importer.PeekDestination(), then returns a new destination bound to the matching part of
 * the model. ChartSpaceExDestination is the root and passes the same ChartEx down through the
 * chart and plot area to axes, the plot area region and series, so every level writes into one
 * shared model. Series and axes are added to their collections as their elements open, and the
 * region recomputes the chart layout only when it closes.
 */
using System;
using CYMENEX.Office;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Export.OpenXml;

namespace CYMENEX.SyvoRia.Import.OpenXml {
    #region ChartExTextDataDestination
    /// <summary>
    /// Fills one string reference from its child elements: an f element supplies the formula, and
    /// each v element adds a literal string point.
    /// </summary>
    public class ChartExTextDataDestination : ElementDestination<SpreadsheetMLBaseImporter> {
        /// <summary>
        /// Built once and shared by every instance, so handlers must reach instance state through
        /// GetThis rather than through fields.
        /// </summary>
        static readonly ElementHandlerTable<SpreadsheetMLBaseImporter> handlerTable = CreateElementHandlerTable();

        static ElementHandlerTable<SpreadsheetMLBaseImporter> CreateElementHandlerTable() {
            ElementHandlerTable<SpreadsheetMLBaseImporter> table = new ElementHandlerTable<SpreadsheetMLBaseImporter>();
            table.Add("f", OnFormula);
            table.Add("v", OnValue);
            return table;
        }

        /// <summary>
        /// Handlers are static, so the instance is recovered as the importer's current destination;
        /// this cast holds only while this destination is on top of the stack, which is true when a
        /// child element of this element opens.
        /// </summary>
        static ChartExTextDataDestination GetThis(SpreadsheetMLBaseImporter importer) { return (ChartExTextDataDestination)importer.PeekDestination(); }

        /// <summary>
        /// Asked for UseDefinedNamesInDataReferences at the moment a formula arrives, which decides
        /// how the formula text is converted.
        /// </summary>
        readonly IChartEx parent;
        /// <summary>
        /// The reference object supplied by the caller; this destination only writes into it.
        /// </summary>
        readonly OpenXmlStringReference reference;

        public ChartExTextDataDestination(SpreadsheetMLBaseImporter importer, IChartEx parent, OpenXmlStringReference reference)
            : base(importer) {
            this.parent = parent;
            this.reference = reference;
        }

        protected override ElementHandlerTable<SpreadsheetMLBaseImporter> ElementHandlerTable { get { return handlerTable; } }

        static Destination OnFormula(SpreadsheetMLBaseImporter importer, System.Xml.XmlReader reader) {
            ChartExTextDataDestination destination = GetThis(importer);
            OpenXmlStringReference reference = destination.reference;
            // Reference and destination are captured in locals because the callback runs later
            // from the child destination, when GetThis would return that child instead. A null or
            // empty formula leaves both FormulaBody and FormulaDirection unchanged.
            Action<string, ChartViewSeriesDirection> action = (formula, direction) =>
                {
                    if (!String.IsNullOrEmpty(formula)) {
                        reference.FormulaBody = importer.GetChartExDataReference(formula, destination.parent.UseDefinedNamesInDataReferences);
                        reference.FormulaDirection = direction;
                    }
                };
            // The child destination parses the data reference element and calls action with the
            // formula text and direction it found.
            return new ChartExDataReferenceDestination(importer, action);
        }

        static Destination OnValue(SpreadsheetMLBaseImporter importer, System.Xml.XmlReader reader) {
            // Captured now for the same reason as in OnFormula: the callback runs after a new
            // destination has been pushed.
            OpenXmlStringReference reference = GetThis(importer).reference;
            return new StringValueTagInnerReaderDestination(importer, (value) =>
                {
                    // Each v element appends one point, and the index argument is 0 for every
                    // point. Two v elements therefore give two points, both created with index 0.
                    reference.Points.Add(new StringPoint(0, value));
                });
        }
    }
    #endregion

    #region ChartPlotAreaExRegionDestination
    /// <summary>
    /// Handles the plot area region, whose children are the plot surface and the chart's series. It
    /// holds the whole ChartEx because series and layout belong to the chart.
    /// </summary>
    public class ChartPlotAreaExRegionDestination : ElementDestination<SpreadsheetMLBaseImporter> {
        static readonly ElementHandlerTable<SpreadsheetMLBaseImporter> handlerTable = CreateElementHandlerTable();

        static ElementHandlerTable<SpreadsheetMLBaseImporter> CreateElementHandlerTable() {
            ElementHandlerTable<SpreadsheetMLBaseImporter> table = new ElementHandlerTable<SpreadsheetMLBaseImporter>();
            table.Add("plotSurface", OnPlotSurface);
            table.Add("series", OnSeries);
            return table;
        }

        static ChartPlotAreaExRegionDestination GetThis(SpreadsheetMLBaseImporter importer) { return (ChartPlotAreaExRegionDestination)importer.PeekDestination(); }

        readonly ChartEx chart;

        public ChartPlotAreaExRegionDestination(SpreadsheetMLBaseImporter importer, ChartEx chart)
            : base(importer) {
            this.chart = chart;
        }

        protected override ElementHandlerTable<SpreadsheetMLBaseImporter> ElementHandlerTable { get { return handlerTable; } }

        static Destination OnPlotSurface(SpreadsheetMLBaseImporter importer, System.Xml.XmlReader reader) {
            return new ChartPlotAreaExSurfaceDestination(importer, GetThis(importer).chart.PlotArea);
        }

        static Destination OnSeries(SpreadsheetMLBaseImporter importer, System.Xml.XmlReader reader) {
            return new SeriesExDestination(importer, AddNewSeries(importer));
        }

        /// <summary>
        /// The new series gets the collection's Parent as owner and is added through AddCore before
        /// any of its content is read. The series destination then fills an object that already
        /// sits in the collection, and series keep document order.
        /// </summary>
        static SeriesEx AddNewSeries(SpreadsheetMLBaseImporter importer) {
            SeriesExCollection collection = GetThis(importer).chart.Series;
            SeriesEx result = new SeriesEx(collection.Parent);
            collection.AddCore(result);
            return result;
        }

        /// <summary>
        /// Base close processing runs first, then the layout is computed. At this point every
        /// series element in the region has been read, so DetermineLayout works on the complete
        /// series list.
        /// </summary>
        public override void ProcessElementClose(System.Xml.XmlReader reader) {
            base.ProcessElementClose(reader);
            chart.DetermineLayout(false);
        }
    }
    #endregion

    #region ChartPlotAreaExSurfaceDestination
    /// <summary>
    /// Handles the plot surface, whose only handled child is spPr.
    /// </summary>
    public class ChartPlotAreaExSurfaceDestination : ElementDestination<SpreadsheetMLBaseImporter> {
        static readonly ElementHandlerTable<SpreadsheetMLBaseImporter> handlerTable = CreateElementHandlerTable();

        static ElementHandlerTable<SpreadsheetMLBaseImporter> CreateElementHandlerTable() {
            ElementHandlerTable<SpreadsheetMLBaseImporter> table = new ElementHandlerTable<SpreadsheetMLBaseImporter>();
            table.Add("spPr", OnShapeProperties);
            return table;
        }

        static ChartPlotAreaExSurfaceDestination GetThis(SpreadsheetMLBaseImporter importer) { return (ChartPlotAreaExSurfaceDestination)importer.PeekDestination(); }

        readonly PlotAreaEx plotArea;

        public ChartPlotAreaExSurfaceDestination(SpreadsheetMLBaseImporter importer, PlotAreaEx plotArea)
            : base(importer) {
            this.plotArea = plotArea;
        }

        protected override ElementHandlerTable<SpreadsheetMLBaseImporter> ElementHandlerTable { get { return handlerTable; } }

        /// <summary>
        /// Writes into PlotSurfaceProperties, which is separate from the plot area's own
        /// ShapeProperties that ChartPlotAreaExDestination fills from its spPr.
        /// </summary>
        static Destination OnShapeProperties(SpreadsheetMLBaseImporter importer, System.Xml.XmlReader reader) {
            return new ChartShapePropertiesDestination(importer, GetThis(importer).plotArea.PlotSurfaceProperties);
        }
    }
    #endregion

    #region ChartPlotAreaExDestination
    /// <summary>
    /// Handles the plot area element: axes, the plot area region, and the plot area's own shape
    /// properties.
    /// </summary>
    public class ChartPlotAreaExDestination : ElementDestination<SpreadsheetMLBaseImporter> {
        static readonly ElementHandlerTable<SpreadsheetMLBaseImporter> handlerTable = CreateElementHandlerTable();

        static ElementHandlerTable<SpreadsheetMLBaseImporter> CreateElementHandlerTable() {
            ElementHandlerTable<SpreadsheetMLBaseImporter> table = new ElementHandlerTable<SpreadsheetMLBaseImporter>();
            table.Add("axis", OnAxis);
            table.Add("plotAreaRegion", OnPlotAreaRegion);
            table.Add("spPr", OnShapeProperties);
            return table;
        }

        static ChartPlotAreaExDestination GetThis(SpreadsheetMLBaseImporter importer) { return (ChartPlotAreaExDestination)importer.PeekDestination(); }

        readonly ChartEx chart;

        public ChartPlotAreaExDestination(SpreadsheetMLBaseImporter importer, ChartEx chart)
            : base(importer) {
            this.chart = chart;
        }

        protected override ElementHandlerTable<SpreadsheetMLBaseImporter> ElementHandlerTable { get { return handlerTable; } }

        static Destination OnAxis(SpreadsheetMLBaseImporter importer, System.Xml.XmlReader reader) {
            return new ChartAxisExDestination(importer, AddNewAxis(importer));
        }

        /// <summary>
        /// Same pattern as series: each axis element creates a new AxisEx owned by the collection's
        /// Parent and appends it before its content is parsed. The axes end up in document order.
        /// </summary>
        static AxisEx AddNewAxis(SpreadsheetMLBaseImporter importer) {
            AxisExCollection collection = GetThis(importer).chart.Axes;
            AxisEx result = new AxisEx(collection.Parent);
            collection.AddCore(result);
            return result;
        }

        /// <summary>
        /// Receives the chart rather than the plot area, because the region adds series to
        /// chart.Series and runs chart.DetermineLayout.
        /// </summary>
        static Destination OnPlotAreaRegion(SpreadsheetMLBaseImporter importer, System.Xml.XmlReader reader) {
            return new ChartPlotAreaExRegionDestination(importer, GetThis(importer).chart);
        }

        static Destination OnShapeProperties(SpreadsheetMLBaseImporter importer, System.Xml.XmlReader reader) {
            return new ChartShapePropertiesDestination(importer, GetThis(importer).chart.PlotArea.ShapeProperties);
        }
    }
    #endregion

    #region ChartElementDestinationBase
    /// <summary>
    /// Shared base for chart elements that carry spPr and txPr. Subclasses build their own static
    /// tables and call AddChartElementHandlers to register these two handlers alongside their own.
    /// </summary>
    public abstract class ChartElementDestinationBase : ElementDestination<SpreadsheetMLBaseImporter> {
        readonly ChartExElement element;
        protected static void AddChartElementHandlers(ElementHandlerTable<SpreadsheetMLBaseImporter> table) {
            table.Add("spPr", OnShapeProperties);
            table.Add("txPr", OnTextProperties);
        }

        /// <summary>
        /// Casts to the base type, so the shared handlers work whichever subclass is currently on
        /// top of the importer's stack.
        /// </summary>
        static ChartElementDestinationBase GetThis(SpreadsheetMLBaseImporter importer) { return (ChartElementDestinationBase)importer.PeekDestination(); }

        protected ChartElementDestinationBase(SpreadsheetMLBaseImporter importer, ChartExElement element)
            : base(importer) {
            this.element = element;
        }

        static Destination OnShapeProperties(SpreadsheetMLBaseImporter importer, System.Xml.XmlReader reader) {
            return new ChartShapePropertiesDestination(importer, GetThis(importer).element.ShapeProperties);
        }

        static Destination OnTextProperties(SpreadsheetMLBaseImporter importer, System.Xml.XmlReader reader) {
            return new TextPropertiesDestination(importer, GetThis(importer).element.TextProperties);
        }
    }
    #endregion

    #region ChartPositionedElementDestinationBase
    public abstract class ChartPositionedElementDestinationBase : ChartElementDestinationBase {
        /// <summary>
        /// The same object as the base class's element, kept with the more specific type so the
        /// position, alignment and overlay setters can be called.
        /// </summary>
        readonly ChartExPositionedElement element;

        protected ChartPositionedElementDestinationBase(SpreadsheetMLBaseImporter importer, ChartExPositionedElement element)
            : base(importer, element) {
            this.element = element;
        }

        /// <summary>
        /// Reads attributes as the element opens, before any child is handled. When pos or align is
        /// absent, the element's current Position or Alignment is passed as the default and so
        /// stays as it was. A missing overlay attribute resets overlay to false.
        /// </summary>
        public override void ProcessElementOpen(System.Xml.XmlReader reader) {
            base.ProcessElementOpen(reader);
            // The enum values are found through translation tables that RelationBasedExporter
            // holds. The result is cast to int because the setter takes an int.
            SidePosition sidePosition = Importer.GetWpEnumValue<SidePosition>(reader, "pos", RelationBasedExporter.SidePositionTable.Value, element.Position);
            element.SetPositionCore((int)sidePosition);
            PositionAlign align = Importer.GetWpEnumValue<PositionAlign>(reader, "align", RelationBasedExporter.PositionAlignTable.Value, element.Alignment);
            element.SetAlignmentCore((int)align);
            bool overlay = Importer.GetOnOffValue(reader, "overlay", false);
            element.SetOverlayCore(overlay);
        }
    }
    #endregion

    #region ChartLegendExDestination
    /// <summary>
    /// Handles the legend element using only the shared spPr and txPr handlers.
    /// </summary>
    public class ChartLegendExDestination : ChartPositionedElementDestinationBase {
        static readonly ElementHandlerTable<SpreadsheetMLBaseImporter> handlerTable = CreateElementHandlerTable();

        static ElementHandlerTable<SpreadsheetMLBaseImporter> CreateElementHandlerTable() {
            ElementHandlerTable<SpreadsheetMLBaseImporter> table = new ElementHandlerTable<SpreadsheetMLBaseImporter>();
            AddChartElementHandlers(table);
            return table;
        }

        public ChartLegendExDestination(SpreadsheetMLBaseImporter importer, LegendEx legend)
            : base(importer, legend) {
            // The legend element's presence alone makes the legend visible. This is set in the
            // constructor, before its attributes are read on open.
            legend.SetVisibleCore(true);
        }

        protected override ElementHandlerTable<SpreadsheetMLBaseImporter> ElementHandlerTable { get { return handlerTable; } }
    }
    #endregion

    #region ChartTitleExDestination
    /// <summary>
    /// Handles the title, which adds a tx child to the shared handlers.
    /// </summary>
    public class ChartTitleExDestination : ChartPositionedElementDestinationBase {
        static readonly ElementHandlerTable<SpreadsheetMLBaseImporter> handlerTable = CreateElementHandlerTable();

        static ElementHandlerTable<SpreadsheetMLBaseImporter> CreateElementHandlerTable() {
            ElementHandlerTable<SpreadsheetMLBaseImporter> table = new ElementHandlerTable<SpreadsheetMLBaseImporter>();
            AddChartElementHandlers(table);
            table.Add("tx", OnChartText);
            return table;
        }

        static ChartTitleExDestination GetThis(SpreadsheetMLBaseImporter importer) { return (ChartTitleExDestination)importer.PeekDestination(); }

        readonly TitleEx title;

        public ChartTitleExDestination(SpreadsheetMLBaseImporter importer, TitleEx title)
            : base(importer, title) {
            this.title = title;
        }

        protected override ElementHandlerTable<SpreadsheetMLBaseImporter> ElementHandlerTable { get { return handlerTable; } }

        /// <summary>
        /// The text destination receives the title's parent and the title's SetTextCore as the
        /// callback that stores the parsed text.
        /// </summary>
        static Destination OnChartText(SpreadsheetMLBaseImporter importer, System.Xml.XmlReader reader) {
            TitleEx title = GetThis(importer).title;
            return new ChartExTextDestination(importer, title.Parent, title.SetTextCore);
        }

        /// <summary>
        /// When no tx child set any text, the type is still None, so the title falls back to
        /// automatic text before the base finishes closing. A title element with no tx therefore
        /// ends with ChartText.Auto.
        /// </summary>
        public override void ProcessElementClose(System.Xml.XmlReader reader) {
            if(title.Text.TextType == ChartTextType.None)
                title.Text = ChartText.Auto;
            base.ProcessElementClose(reader);
        }
    }
    #endregion

    #region ChartExDestination
    /// <summary>
    /// Handles the chart element: title, legend and plot area.
    /// </summary>
    public class ChartExDestination : ElementDestination<SpreadsheetMLBaseImporter> {
        static readonly ElementHandlerTable<SpreadsheetMLBaseImporter> handlerTable = CreateElementHandlerTable();

        static ElementHandlerTable<SpreadsheetMLBaseImporter> CreateElementHandlerTable() {
            ElementHandlerTable<SpreadsheetMLBaseImporter> table = new ElementHandlerTable<SpreadsheetMLBaseImporter>();
            table.Add("title", OnTitle);
            table.Add("legend", OnLegend);
            table.Add("plotArea", OnPlotArea);
            return table;
        }

        static ChartExDestination GetThis(SpreadsheetMLBaseImporter importer) { return (ChartExDestination)importer.PeekDestination(); }

        readonly ChartEx chart;

        public ChartExDestination(SpreadsheetMLBaseImporter importer, ChartEx chart)
            : base(importer) {
            this.chart = chart;
        }

        protected override ElementHandlerTable<SpreadsheetMLBaseImporter> ElementHandlerTable { get { return handlerTable; } }

        /// <summary>
        /// Title and Legend are existing objects on the chart and are filled in place; unlike
        /// series and axes, no new object is created here.
        /// </summary>
        static Destination OnTitle(SpreadsheetMLBaseImporter importer, System.Xml.XmlReader reader) {
            return new ChartTitleExDestination(importer, GetThis(importer).chart.Title);
        }

        static Destination OnLegend(SpreadsheetMLBaseImporter importer, System.Xml.XmlReader reader) {
            return new ChartLegendExDestination(importer, GetThis(importer).chart.Legend);
        }

        static Destination OnPlotArea(SpreadsheetMLBaseImporter importer, System.Xml.XmlReader reader) {
            return new ChartPlotAreaExDestination(importer, GetThis(importer).chart);
        }
    }
    #endregion

    #region ChartSpaceExDestination
    /// <summary>
    /// Root destination for the chart space element. It sends data, formatting, color map, format
    /// override, print settings and chart children each to a destination bound to the matching
    /// property of the same ChartEx.
    /// </summary>
    public class ChartSpaceExDestination : ElementDestination<SpreadsheetMLBaseImporter> {
        static readonly ElementHandlerTable<SpreadsheetMLBaseImporter> handlerTable = CreateElementHandlerTable();

        static ElementHandlerTable<SpreadsheetMLBaseImporter> CreateElementHandlerTable() {
            ElementHandlerTable<SpreadsheetMLBaseImporter> table = new ElementHandlerTable<SpreadsheetMLBaseImporter>();
            table.Add("chartData", OnChartData);
            table.Add("spPr", OnShapeProperties);
            table.Add("txPr", OnTextProperties);
            table.Add("clrMapOvr", OnColorMapOverrides);
            table.Add("fmtOvrs", OnFormatOverrides);
            table.Add("printSettings", OnPrintSettings);
            table.Add("chart", OnChart); 
            return table;
        }

        static ChartSpaceExDestination GetThis(SpreadsheetMLBaseImporter importer) { return (ChartSpaceExDestination)importer.PeekDestination(); }

        /// <summary>
        /// The model passed to the constructor; every child destination below writes into this one
        /// instance or into objects it owns.
        /// </summary>
        readonly ChartEx chart;

        public ChartSpaceExDestination(SpreadsheetMLBaseImporter importer, ChartEx chart)
            : base(importer) {
            this.chart = chart;
        }

        protected override ElementHandlerTable<SpreadsheetMLBaseImporter> ElementHandlerTable { get { return handlerTable; } }

        static Destination OnChartData(SpreadsheetMLBaseImporter importer, System.Xml.XmlReader reader) {
            return new ChartDataExDestination(importer, GetThis(importer).chart);
        }

        static Destination OnShapeProperties(SpreadsheetMLBaseImporter importer, System.Xml.XmlReader reader) {
            return new ChartShapePropertiesDestination(importer, GetThis(importer).chart.ShapeProperties);
        }

        static Destination OnTextProperties(SpreadsheetMLBaseImporter importer, System.Xml.XmlReader reader) {
            return new TextPropertiesDestination(importer, GetThis(importer).chart.TextProperties);
        }

        static Destination OnColorMapOverrides(SpreadsheetMLBaseImporter importer, System.Xml.XmlReader reader) {
            return new ColorMapOverrideDestination(importer, GetThis(importer).chart.ColorMapOverride);
        }

        static Destination OnFormatOverrides(SpreadsheetMLBaseImporter importer, System.Xml.XmlReader reader) {
            return new DestinationFormatOverrideCollection(importer, GetThis(importer).chart.FormatOverrides);
        }

        static Destination OnPrintSettings(SpreadsheetMLBaseImporter importer, System.Xml.XmlReader reader) {
            return new PrintSettingsDestination(importer, GetThis(importer).chart.PrintSettings);
        }

        /// <summary>
        /// The chart element gets its own destination over the same ChartEx, which then drives the
        /// title, legend and plot area.
        /// </summary>
        static Destination OnChart(SpreadsheetMLBaseImporter importer, System.Xml.XmlReader reader) {
            return new ChartExDestination(importer, GetThis(importer).chart);
        }
    }
    #endregion

}
