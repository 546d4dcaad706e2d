/*
 * Wraps a GanttDiagram for the chart designer as an XY diagram model, and supplies the localized
 * tree caption and image key shown for it in the chart tree.
 */
namespace CYMENEX.XtraCharts.Designer {
    using CYMENEX.Utils.Serializing;
    using CYMENEX.XtraCharts;
    using CYMENEX.XtraCharts.Designer.Localization;
    using CYMENEX.XtraCharts.Designer.Native;
    using CYMENEX.XtraCharts.Design;
    using CYMENEX.XtraCharts.Wizard;
    using System.ComponentModel;

    [ModelOf(typeof(GanttDiagram)), TypeConverter(typeof(GanttDiagramTypeConverter)), DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.GanttDiagram")]
    public class GanttDiagramModel : XYDiagramModel {
        /// <summary>
        /// Casts the base class's diagram to GanttDiagram; the cast throws if the base holds any
        /// other diagram type.
        /// </summary>
        protected GanttDiagram Diagram { get { return (GanttDiagram)base.Diagram; } }
        /// <summary>
        /// A plain auto-property that keeps its own value and is never passed to the wrapped
        /// diagram; Browsable(false) hides it from the property grid.
        /// </summary>
        [Browsable(false)]
        public bool Rotated { get; set; }
        protected internal override string ChartTreeText { get { return ChartDesignerLocalizer.GetString(ChartDesignerStringId.Tree_GanttDiagram); } }
        protected internal override string ChartTreeImageKey { get { return "GanttDiagram"; } }

        /// <summary>
        /// All setup is done by the XY base model, which receives the diagram and the custom model
        /// provider unchanged.
        /// </summary>
        protected internal GanttDiagramModel(GanttDiagram diagram, CustomModelProvider customModelProvider) : base(diagram, customModelProvider) {
        }
    }
}
