/*
 * Supplies the chart designer's user-interface strings, keyed by ChartDesignerStringId.
 * ChartDesignerLocalizer holds the built-in English texts in its string table and offers static
 * GetString and GetDefaultString helpers that read the shared Active localizer.
 * ChartDesignerResLocalizer is the resource-backed localizer: it wraps a ChartDesignerLocalizer,
 * and the static constructor installs it as the default. Because GetString reads Active on every
 * call, assigning a different localizer to Active changes what every later lookup returns.
 */
using CYMENEX.Utils.Localization;
using CYMENEX.Utils.Localization.Internal;
using System.Resources;
using System;
using System.Windows.Forms;

namespace CYMENEX.XtraCharts.Designer.Localization {
    /// <summary>
    /// Localizer backed by a .NET ResourceManager; the ChartDesignerLocalizer handed to the base
    /// constructor carries the English string table defined further down.
    /// </summary>
    public class ChartDesignerResLocalizer : XtraResXLocalizer<ChartDesignerStringId> {
        public ChartDesignerResLocalizer()
            : base(new ChartDesignerLocalizer()) {
        }
        /// <summary>
        /// The base name must match the manifest name of the embedded LocalizationRes resources,
        /// and typeof(ChartDesignerResLocalizer) identifies the assembly that holds them, so moving
        /// the resources or this class without updating both breaks the match.
        /// </summary>
        protected override ResourceManager CreateResourceManagerCore() {
            return XtraLocalizer.CreateResourceManager<ChartDesignerStringId>(this, "CYMENEX.XtraCharts.Wizard.ChartDesigner.Localization.LocalizationRes", typeof(ChartDesignerResLocalizer));
        }
    }
    /// <summary>
    /// Built-in English localizer and the static entry point for designer strings; Active,
    /// GetString and GetDefaultString all go through the generic Active slot shared with
    /// XtraLocalizer&lt;ChartDesignerStringId&gt;.
    /// </summary>
    public class ChartDesignerLocalizer : XtraLocalizer<ChartDesignerStringId> {
        /// <summary>
        /// Reads and writes the same static slot as
        /// XtraLocalizer&lt;ChartDesignerStringId&gt;.Active, so a localizer assigned here is the
        /// one GetString uses next.
        /// </summary>
        [System.ComponentModel.Description("")]
        public static XtraLocalizer<ChartDesignerStringId> Active { get { return XtraLocalizer<ChartDesignerStringId>.Active; } set { XtraLocalizer<ChartDesignerStringId>.Active = value; } }
        /// <summary>
        /// Runs once, before the first instance is created or a static member of this class is
        /// used; reading XtraLocalizer&lt;ChartDesignerStringId&gt;.Active directly does not
        /// trigger it. The new ChartDesignerResLocalizer constructs a ChartDesignerLocalizer while
        /// this constructor is still running, and C# does not re-enter a static constructor already
        /// in progress on the same thread.
        /// </summary>
        static ChartDesignerLocalizer() {
            SetActiveLocalizerProvider(new DefaultActiveLocalizerProvider<ChartDesignerStringId>(CreateDefaultLocalizer()));
        }
        /// <summary>
        /// Returns a new ChartDesignerResLocalizer on each call; GetDefaultString casts this result
        /// to that type, so returning any other type here makes that cast throw
        /// InvalidCastException.
        /// </summary>
        public static XtraLocalizer<ChartDesignerStringId> CreateDefaultLocalizer() {
            return new ChartDesignerResLocalizer();
        }
        /// <summary>
        /// Asks whichever localizer is active at call time, which may be a resource-backed one
        /// returning a translated text.
        /// </summary>
        public static string GetString(ChartDesignerStringId id) {
            return Active.GetLocalizedString(id);
        }
        public static string GetDefaultString(ChartDesignerStringId id) {
            // Invariant texts come only from resource-backed localizers. If Active is a plain
            // ChartDesignerLocalizer, some other custom localizer or null, the as-cast yields null
            // and the fallback below runs.
            XtraResXLocalizer<ChartDesignerStringId> xtraResXLocalizer = Active as XtraResXLocalizer<ChartDesignerStringId>;
            if (xtraResXLocalizer != null)
                return xtraResXLocalizer.GetInvariantString(id);
            // Builds a throwaway default localizer just to read the invariant text, so each call
            // that reaches this line allocates a new instance.
            return ((ChartDesignerResLocalizer)CreateDefaultLocalizer()).GetInvariantString(id);
        }

        /// <summary>
        /// Pairs each id with its English text; an id without an AddString entry has no text in
        /// this table. Several ids share identical texts, such as the two "None" entries and the
        /// three "Title" entries, yet they remain distinct keys and are looked up separately.
        /// </summary>
        protected override void PopulateStringTable() {
            // Group captions for the add-series gallery, one per family of series views.
            AddString(ChartDesignerStringId.AddSeriesGallery_BarSeriesGroup, "Bar Series");
            AddString(ChartDesignerStringId.AddSeriesGallery_BarSeries3DGroup, "Bar Series 3D");
            AddString(ChartDesignerStringId.AddSeriesGallery_PointAndBubbleSeriesGroup, "Point And Bubble Series");
            AddString(ChartDesignerStringId.AddSeriesGallery_LineSeriesGroup, "Line Series");
            AddString(ChartDesignerStringId.AddSeriesGallery_LineSeries3DGroup, "Line Series 3D");
            AddString(ChartDesignerStringId.AddSeriesGallery_AreaSeriesGroup, "Area Series");
            AddString(ChartDesignerStringId.AddSeriesGallery_AreaSeries3DGroup, "Area Series 3D");
            AddString(ChartDesignerStringId.AddSeriesGallery_RangeSeriesGroup, "Range Series");
            AddString(ChartDesignerStringId.AddSeriesGallery_PieAndDoughnutSeriesGroup, "Pie and Doughnut Series");
            AddString(ChartDesignerStringId.AddSeriesGallery_FunnelSeriesGroup, "Funnel Series");
            AddString(ChartDesignerStringId.AddSeriesGallery_RadarSeriesGroup, "Radar Series");
            AddString(ChartDesignerStringId.AddSeriesGallery_PolarSeriesGroup, "Polar Series");
            AddString(ChartDesignerStringId.AddSeriesGallery_FinancialSeriesGroup, "Financial Series");
            AddString(ChartDesignerStringId.AddSeriesGallery_GanttSeriesGroup, "Gantt Series");
            AddString(ChartDesignerStringId.AddSeriesGallery_BoxPlotSeriesGroup, "Box Plot Series");
            // Message text for a collection editor that cannot create a new item.
            AddString(ChartDesignerStringId.CollectionEditor_ImpossibleToCreateInstanceMessage, "Impossible to create instance.");
            AddString(ChartDesignerStringId.UITypeEditor_NoneItem, "None");
            AddString(ChartDesignerStringId.ChartDataControl_SelectedDataMemberNone, "None");
            // Caption and body of the large-data confirmation; the \r\n in the body puts the
            // question on its own line.
            AddString(ChartDesignerStringId.ChartDataControl_LargeDataCaption, "Warning");
            AddString(ChartDesignerStringId.ChartDataControl_LargeDataText, "The DataSet contains a large amount of data. If a data member is specified, a long process of series initialization will be started.\r\nDo you want to continue?");
            // Prompt and caption shown when the designer form closes.
            AddString(ChartDesignerStringId.DesignerFormBase_OnCloseMsgBoxText, "Do you want to save the changes?");
            AddString(ChartDesignerStringId.DesignerFormBase_OnCloseMsgBoxCaption, "Close chart designer");
            // Captions for nodes of the designer's element tree, covering diagram kinds,
            // collections and single elements.
            AddString(ChartDesignerStringId.Tree_Chart, "Chart");
            AddString(ChartDesignerStringId.Tree_SimpleDiagram3D, "3D Simple Diagram");
            AddString(ChartDesignerStringId.Tree_FunnelDiagram3D, "3D Funnel Diagram");
            AddString(ChartDesignerStringId.Tree_XYDiagram3D, "3D XY-Diagram");
            AddString(ChartDesignerStringId.Tree_XYDiagram, "XY-Diagram");
            AddString(ChartDesignerStringId.Tree_GanttDiagram, "Gantt Diagram");
            AddString(ChartDesignerStringId.Tree_RadarDiagram, "Radar Diagram");
            AddString(ChartDesignerStringId.Tree_PolarDiagram, "Polar Diagram");
            AddString(ChartDesignerStringId.Tree_SimpleDiagram, "Simple Diagram");
            AddString(ChartDesignerStringId.Tree_SwiftPlotDiagram, "Swift Plot Diagram");
            AddString(ChartDesignerStringId.Tree_Legend, "Legend");
            AddString(ChartDesignerStringId.Tree_TotalLabel, "Total Label");
            AddString(ChartDesignerStringId.Tree_StackedBarTotalLabel, "Stacked Bar Total Label");
            AddString(ChartDesignerStringId.Tree_PaneTitle, "Title");
            AddString(ChartDesignerStringId.Tree_ChartTitleCollection, "Titles");
            AddString(ChartDesignerStringId.Tree_SeriesTitleCollection, "Titles");
            AddString(ChartDesignerStringId.Tree_AdditionalLegendCollection, "Additional Legends");
            AddString(ChartDesignerStringId.Tree_SeriesCollection, "Series");
            AddString(ChartDesignerStringId.Tree_IndicatorCollection, "Indicators");
            AddString(ChartDesignerStringId.Tree_SwiftPlotSecondaryAxisXCollection, "Secondary X-Axes");
            AddString(ChartDesignerStringId.Tree_SwiftPlotSecondaryAxisYCollection, "Secondary Y-Axes");
            AddString(ChartDesignerStringId.Tree_XYDiagramSecondaryAxisXCollection, "Secondary X-Axes");
            AddString(ChartDesignerStringId.Tree_XYDiagramSecondaryAxisYCollection, "Secondary Y-Axes");
            AddString(ChartDesignerStringId.Tree_AdditionalPaneCollection, "Additional Panes");
            AddString(ChartDesignerStringId.Tree_StripCollection, "Strips");
            AddString(ChartDesignerStringId.Tree_ConstantLineCollection, "Constant Lines");
            AddString(ChartDesignerStringId.Tree_ScaleBreakCollection, "Scale Breaks");
            AddString(ChartDesignerStringId.Tree_AnnotationCollection, "Annotations");
            AddString(ChartDesignerStringId.Tree_SeriesPointCollection, "Points");
            AddString(ChartDesignerStringId.Tree_SeriesTitle, "Title");
            AddString(ChartDesignerStringId.Tree_ChartTitle, "Title");
            AddString(ChartDesignerStringId.Tree_SeriesLabel, "Label");
            AddString(ChartDesignerStringId.Tree_SeriesTemplate, "Auto-created Series");
            // Property grid category names in title case; the options-control categories that
            // follow use upper case.
            AddString(ChartDesignerStringId.PropertyGridCategory_Appearance, "Appearance");
            AddString(ChartDesignerStringId.PropertyGridCategory_Layout, "Layout");
            AddString(ChartDesignerStringId.PropertyGridCategory_Behavior, "Behavior");
            AddString(ChartDesignerStringId.PropertyGridCategory_General, "General");
            AddString(ChartDesignerStringId.PropertyGridCategory_Misc, "Misc");
            AddString(ChartDesignerStringId.PropertyGridCategory_Elements, "Elements");
            AddString(ChartDesignerStringId.PropertyGridCategory_Data, "Data");
            AddString(ChartDesignerStringId.OptionsControlCategory_General, "GENERAL");
            AddString(ChartDesignerStringId.OptionsControlCategory_Layout, "LAYOUT");
            AddString(ChartDesignerStringId.OptionsControlCategory_Appearance, "APPEARANCE");
            AddString(ChartDesignerStringId.OptionsControlCategory_Behavior, "BEHAVIOR");
            AddString(ChartDesignerStringId.OptionsControlCategory_Misc, "MISC");
            AddString(ChartDesignerStringId.OptionsControlCategory_View, "VIEW");
            AddString(ChartDesignerStringId.OptionsControlCategory_Marker1Options, "MARKER 1  OPTIONS");
            AddString(ChartDesignerStringId.OptionsControlCategory_Marker2Options, "MARKER 2  OPTIONS");
            AddString(ChartDesignerStringId.OptionsControlCategory_VisualRange, "VISUAL RANGE");
            AddString(ChartDesignerStringId.OptionsControlCategory_WholeRange, "WHOLE RANGE");
            AddString(ChartDesignerStringId.OptionsControlCategory_MinLimit, "MIN LIMIT");
            AddString(ChartDesignerStringId.OptionsControlCategory_MaxLimit, "MAX LIMIT");
            AddString(ChartDesignerStringId.OptionsControlCategory_Navigation, "NAVIGATION");
            AddString(ChartDesignerStringId.OptionsControlCategory_Title, "TITLE");
            AddString(ChartDesignerStringId.OptionsControlCategory_Point1, "POINT 1");
            AddString(ChartDesignerStringId.OptionsControlCategory_Point2, "POINT 2");
            AddString(ChartDesignerStringId.OptionsControlCategory_Label, "LABEL");
            AddString(ChartDesignerStringId.OptionsControlCategory_ScrollBarOptions, "SCROLL BAR OPTIONS");
            AddString(ChartDesignerStringId.OptionsControlCategory_Border, "BORDER");
            AddString(ChartDesignerStringId.OptionsControlCategory_TextOptions, "TEXT OPTIONS");
            AddString(ChartDesignerStringId.OptionsControlCategory_MarkerOptions, "MARKER OPTIONS");
            AddString(ChartDesignerStringId.OptionsControlCategory_LinkOptions, "LINK OPTIONS");
            AddString(ChartDesignerStringId.OptionsControlCategory_LineStyle, "LINE STYLE");
            AddString(ChartDesignerStringId.OptionsControlCategory_GridLines, "GRID LINES");
            AddString(ChartDesignerStringId.OptionsControlCategory_Tickmarks, "TICKMARKS");
            // Caption of the key collection editor form.
            AddString(ChartDesignerStringId.KeyCollectionEditorForm_Caption, "Key Collection Editor");
            // Labels for the drag-and-drop data member slots, covering argument, value, financial
            // open/high/low/close, weight and error values.
            AddString(ChartDesignerStringId.DragDropDataMembers_Argument, "Argument");
            AddString(ChartDesignerStringId.DragDropDataMembers_Close, "Close");
            AddString(ChartDesignerStringId.DragDropDataMembers_Color, "Color");
            AddString(ChartDesignerStringId.DragDropDataMembers_High, "High");
            AddString(ChartDesignerStringId.DragDropDataMembers_Low, "Low");
            AddString(ChartDesignerStringId.DragDropDataMembers_Open, "Open");
            AddString(ChartDesignerStringId.DragDropDataMembers_Series, "Series");
            AddString(ChartDesignerStringId.DragDropDataMembers_ToolTipHint, "ToolTip Hint");
            AddString(ChartDesignerStringId.DragDropDataMembers_Value, "Value");
            AddString(ChartDesignerStringId.DragDropDataMembers_Value1, "Value 1");
            AddString(ChartDesignerStringId.DragDropDataMembers_Value2, "Value 2");
            AddString(ChartDesignerStringId.DragDropDataMembers_Weight, "Weight");
            AddString(ChartDesignerStringId.DragDropDataMembers_PositiveError, "Positive Error");
            AddString(ChartDesignerStringId.DragDropDataMembers_NegativeError, "Negative Error");
        }
        /// <summary>
        /// Lets the base class obtain a resource-backed counterpart; like CreateDefaultLocalizer,
        /// it returns a fresh ChartDesignerResLocalizer on each call.
        /// </summary>
        public override XtraLocalizer<ChartDesignerStringId> CreateResXLocalizer() {
            return new ChartDesignerResLocalizer();
        }
    }
}
