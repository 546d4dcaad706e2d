/*
 * Enumerates the tabs of the wizard pages for annotations, axes, the chart, data, diagrams,
 * legends and panes. Each enum is numbered from 0 in declaration order.
 */
using System;
using System.Windows.Forms;

namespace CYMENEX.XtraCharts.Wizard {
    public enum AnnotationPageTab {
        General,
        AnchorPoint,
        ShapePosition,
        Content,
        Padding,
        Appearance,
        Border,
        Shadow
    }
    public enum AxisPageTab {
        General,
        ScaleOptions,
        Appearance,
        Elements,
        Labels,
        Strips,
        ConstantLines,
        ScaleBreaks
    }
    public enum ChartPageTab {
        General,
        Border,
        Padding,
        EmptyChartText,
        SmallChartText
    }
    public enum DataPageTab {
        Points,
        SeriesBinding,
        AutoCreatedSeries,
        PivotGridOptions
    }
    public enum DiagramPageTab {
        XYDiagramGeneral,
        /// <summary>
        /// The obsolete members stay in place so later members keep their numbers: XYDiagramGeneral
        /// is 0, these four are 1 to 4 and XYDiagramElements is 5. Obsolete without the error flag
        /// means references still build but raise a warning pointing to PanePageTab.
        /// </summary>
        [Obsolete("This field is obsolete now. Use the PanePageTab.Appearance field instead.")]
        XYDiagramAppearance,
        [Obsolete("This field is obsolete now. Use the PanePageTab.Appearance field instead.")]
        XYDiagramBackground,
        [Obsolete("This field is obsolete now. Use the PanePageTab.Border field instead.")]
        XYDiagramBorder,
        [Obsolete("This field is obsolete now. Use the PanePageTab.Shadow field instead.")]
        XYDiagramShadow,
        XYDiagramElements,
        SimpleDiagramGeneral,
        XYDiagram3DGeneral,
        XYDiagram3DRotate,
        XYDiagram3DScrollingZooming,
        XYDiagramScrollingZooming,
        XYDiagram3DBackground,
        SimpleDiagram3DGeneral,
        SimpleDiagram3DRotate,
        SimpleDiagram3DScrollingZooming,
        /// <summary>
        /// RadarDiagramGeneral is 15; the trailing comma after RadarDiagramShadow is allowed and
        /// adds no member.
        /// </summary>
        RadarDiagramGeneral,
        RadarDiagramAppearance,
        RadarDiagramBorder,
        RadarDiagramShadow,
    }
    public enum LegendPageTab {
        General,
        Appearance,
        Interior,
        Marker,
        Text,
        Background,
        Border,
        Shadow
    }
    public enum PanePageTab {
        General,
        Appearance,
        Border,
        Shadow,
        ScrollingZooming,
        ScrollBarOptions
    }
}
