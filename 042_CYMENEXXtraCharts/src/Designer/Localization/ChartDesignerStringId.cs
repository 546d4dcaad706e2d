/*
 * Lists identifiers for designer display strings, one member per string, grouped by name prefix:
 * series gallery groups, editor and dialog messages, tree node captions, property grid categories,
 * options control categories and drag-drop data member captions. Members carry no explicit values,
 * so all 102 entries are numbered from 0 in declaration order.
 */
namespace CYMENEX.XtraCharts.Designer.Localization {
    public enum ChartDesignerStringId {
        /// <summary>
        /// AddSeriesGallery_BarSeriesGroup is 0 and each later member adds one, so Tree_Chart is 22
        /// and DragDropDataMembers_NegativeError is 101; inserting or moving a member renumbers
        /// everything after it, which changes any stored or serialized numeric id.
        /// </summary>
        AddSeriesGallery_BarSeriesGroup,
        AddSeriesGallery_BarSeries3DGroup,
        AddSeriesGallery_PointAndBubbleSeriesGroup,
        AddSeriesGallery_LineSeriesGroup,
        AddSeriesGallery_LineSeries3DGroup,
        AddSeriesGallery_AreaSeriesGroup,
        AddSeriesGallery_AreaSeries3DGroup,
        AddSeriesGallery_RangeSeriesGroup,
        AddSeriesGallery_PieAndDoughnutSeriesGroup,
        AddSeriesGallery_FunnelSeriesGroup,
        AddSeriesGallery_RadarSeriesGroup,
        AddSeriesGallery_PolarSeriesGroup,
        AddSeriesGallery_FinancialSeriesGroup,
        AddSeriesGallery_GanttSeriesGroup,
        AddSeriesGallery_BoxPlotSeriesGroup,
        CollectionEditor_ImpossibleToCreateInstanceMessage,
        UITypeEditor_NoneItem,
        ChartDataControl_SelectedDataMemberNone,
        ChartDataControl_LargeDataCaption,
        ChartDataControl_LargeDataText,
        DesignerFormBase_OnCloseMsgBoxText,
        DesignerFormBase_OnCloseMsgBoxCaption,
        Tree_Chart,
        Tree_SimpleDiagram3D,
        Tree_FunnelDiagram3D,
        Tree_XYDiagram3D,
        Tree_XYDiagram,
        Tree_GanttDiagram,
        Tree_RadarDiagram,
        Tree_PolarDiagram,
        Tree_SimpleDiagram,
        Tree_SwiftPlotDiagram,
        Tree_Legend,
        Tree_TotalLabel,
        Tree_StackedBarTotalLabel,
        Tree_PaneTitle,
        Tree_ChartTitleCollection,
        Tree_SeriesTitleCollection,
        Tree_AdditionalLegendCollection,
        Tree_SeriesCollection,
        Tree_IndicatorCollection,
        Tree_SwiftPlotSecondaryAxisXCollection,
        Tree_SwiftPlotSecondaryAxisYCollection,
        Tree_XYDiagramSecondaryAxisXCollection,
        Tree_XYDiagramSecondaryAxisYCollection,
        Tree_AdditionalPaneCollection,
        Tree_StripCollection,
        Tree_ConstantLineCollection,
        Tree_ScaleBreakCollection,
        Tree_AnnotationCollection,
        Tree_SeriesPointCollection,
        Tree_SeriesTitle,
        Tree_ChartTitle,
        Tree_SeriesLabel,
        Tree_SeriesTemplate,
        /// <summary>
        /// These seven follow the same names and order as DesignerCategories, so a
        /// DesignerCategories value plus 55 lands on the matching entry, for example Data (6) gives
        /// 61, PropertyGridCategory_Data; the offset holds only while both lists keep that order
        /// and this block keeps its position.
        /// </summary>
        PropertyGridCategory_Appearance,
        PropertyGridCategory_Layout,
        PropertyGridCategory_Behavior,
        PropertyGridCategory_General,
        PropertyGridCategory_Misc,
        PropertyGridCategory_Elements,
        PropertyGridCategory_Data,
        OptionsControlCategory_General,
        OptionsControlCategory_Layout,
        OptionsControlCategory_Appearance,
        OptionsControlCategory_Behavior,
        OptionsControlCategory_Misc,
        OptionsControlCategory_View,
        OptionsControlCategory_Marker1Options,
        OptionsControlCategory_Marker2Options,
        OptionsControlCategory_VisualRange,
        OptionsControlCategory_WholeRange,
        OptionsControlCategory_MinLimit,
        OptionsControlCategory_MaxLimit,
        OptionsControlCategory_Navigation,
        OptionsControlCategory_Title,
        OptionsControlCategory_Point1,
        OptionsControlCategory_Point2,
        OptionsControlCategory_Label,
        OptionsControlCategory_ScrollBarOptions,
        OptionsControlCategory_Border,
        OptionsControlCategory_TextOptions,
        OptionsControlCategory_MarkerOptions,
        OptionsControlCategory_LinkOptions,
        OptionsControlCategory_LineStyle,
        OptionsControlCategory_GridLines,
        OptionsControlCategory_Tickmarks,
        KeyCollectionEditorForm_Caption,
        /// <summary>
        /// DragDropDataMembers_Argument is 88; the block runs through value variants, open, high,
        /// low, close, weight, error, color, series and tool tip hint captions.
        /// </summary>
        DragDropDataMembers_Argument,
        DragDropDataMembers_Close,
        DragDropDataMembers_Color,
        DragDropDataMembers_High,
        DragDropDataMembers_Low,
        DragDropDataMembers_Open,
        DragDropDataMembers_Series,
        DragDropDataMembers_ToolTipHint,
        DragDropDataMembers_Value,
        DragDropDataMembers_Value1,
        DragDropDataMembers_Value2,
        DragDropDataMembers_Weight,
        DragDropDataMembers_PositiveError,
        DragDropDataMembers_NegativeError
    }
}
