/*
 * Wraps a PolarDiagram for the chart designer on top of the radar diagram model. It re-exposes the
 * inherited X axis with its polar model type, and supplies the localized tree caption and image
 * key.
 */
namespace CYMENEX.XtraCharts.Designer {
    using CYMENEX.Utils.Serializing;
    using CYMENEX.XtraCharts;
    using CYMENEX.XtraCharts.Designer.Localization;
    using CYMENEX.XtraCharts.Designer.Native;
    using CYMENEX.XtraCharts.Design;
    using CYMENEX.XtraCharts.Wizard;
    using System.ComponentModel;

    [ModelOf(typeof(PolarDiagram)), TypeConverter(typeof(PolarDiagramTypeConverter)), DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.PolarDiagram")]
    public class PolarDiagramModel : RadarDiagramModel {
        /// <summary>
        /// Casts the base class's diagram to PolarDiagram; the cast throws if the base holds any
        /// other diagram type.
        /// </summary>
        protected PolarDiagram Diagram { get { return (PolarDiagram)base.Diagram; } }
        /// <summary>
        /// The display name reuses the RadarDiagram AxisX resource key, so the caption is the same
        /// as on radar diagrams.
        /// </summary>
        [LocalizableCategory(DesignerCategories.Elements), DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.RadarDiagram.AxisX")]
        public PolarAxisXModel AxisX { get { return (PolarAxisXModel)base.AxisX; } }
        protected internal override string ChartTreeText { get { return ChartDesignerLocalizer.GetString(ChartDesignerStringId.Tree_PolarDiagram); } }
        protected internal override string ChartTreeImageKey { get { return "PolarDiagram2D"; } }

        /// <summary>
        /// Passes the diagram and provider straight to the radar base, which builds the inherited
        /// members, the X axis model included.
        /// </summary>
        protected internal PolarDiagramModel(PolarDiagram diagram, CustomModelProvider customModelProvider) : base(diagram, customModelProvider) {
        }
    }
}
