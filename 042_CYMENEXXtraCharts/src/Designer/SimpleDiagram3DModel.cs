/*
 * Designer model that exposes a simple 3D diagram's layout direction and dimension as editable
 * options and supplies the label and image key for its chart tree entry. Reads go straight to the
 * wrapped diagram. Writes do not assign the diagram directly; they pass through SetProperty, keyed
 * by the property's name.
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
    [ModelOf(typeof(SimpleDiagram3D)), TypeConverter(typeof(SimpleDiagram3DTypeConverter)), DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.SimpleDiagram3D")]
    public class SimpleDiagram3DModel : Diagram3DModel
    {
        /// <summary>
        /// The cast works for models built through this class's constructor, which accepts only a
        /// SimpleDiagram3D. That includes funnel diagrams passed up from the derived model.
        /// </summary>
        protected SimpleDiagram3D Diagram { get { return (SimpleDiagram3D)base.Diagram; } }

        protected internal override string ChartTreeText { get { return ChartDesignerLocalizer.GetString(ChartDesignerStringId.Tree_SimpleDiagram3D); } }
        protected internal override string ChartTreeImageKey { get { return "SimpleDiagram3D"; } }

        [PropertyForOptions, LocalizableCategory(DesignerCategories.Behavior), DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.SimpleDiagram3D.LayoutDirection")]
        public LayoutDirection LayoutDirection { get { return Diagram.LayoutDirection; } set { SetProperty("LayoutDirection", value); } }
        [PropertyForOptions, LocalizableCategory(DesignerCategories.Misc), DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.SimpleDiagram3D.Dimension")]
        public int Dimension { get { return Diagram.Dimension; } set { SetProperty("Dimension", value); } }

        protected internal SimpleDiagram3DModel(SimpleDiagram3D diagram, CustomModelProvider customModelProvider) : base(diagram, customModelProvider)
        {
        }
    }
}
