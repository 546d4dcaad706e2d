/*
 * Designer model for a 3D funnel diagram that takes all of its editing behavior from the simple 3D
 * diagram model. It changes only the localized label and the image key shown for the diagram in
 * the chart tree.
 */
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using CYMENEX.Data;
using CYMENEX.XtraCharts.Design;
using CYMENEX.XtraCharts.Designer.Localization;
using CYMENEX.XtraCharts.Designer.Native;
using CYMENEX.XtraCharts.Native;

namespace CYMENEX.XtraCharts.Designer
{
    [ModelOf(typeof(FunnelDiagram3D)), TypeConverter(typeof(FunnelDiagram3DTypeConverter)), DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.FunnelDiagram3D")]
    public class FunnelDiagram3DModel : SimpleDiagram3DModel
    {       
        protected internal override string ChartTreeText { get { return ChartDesignerLocalizer.GetString(ChartDesignerStringId.Tree_FunnelDiagram3D); } }
        protected internal override string ChartTreeImageKey { get { return "FunnelDiagram3D"; } }

        /// <summary>
        /// The funnel diagram goes to the simple 3D base constructor, so the inherited
        /// LayoutDirection and Dimension properties read and write this funnel diagram.
        /// </summary>
        protected internal FunnelDiagram3DModel(FunnelDiagram3D diagram, CustomModelProvider customModelProvider) : base(diagram, customModelProvider)
        {
        }
    }
}
