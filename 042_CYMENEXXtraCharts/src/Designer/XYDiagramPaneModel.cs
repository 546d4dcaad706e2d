/*
 * Designer model for an XYDiagramPane that narrows the inherited Pane accessor to the concrete
 * pane type and appears in the chart tree as a plain element under a parent collection.
 */
using System.ComponentModel;
using CYMENEX.XtraCharts.Design;
using CYMENEX.XtraCharts.Designer.Native;

namespace CYMENEX.XtraCharts.Designer {
    [ModelOf(typeof(XYDiagramPane))]
    [TypeConverter(typeof(XYDiagramPaneTypeConverter))]
    [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.XYDiagramPane")]
    public class XYDiagramPaneModel : XYDiagramPaneBaseModel {
        /// <summary>
        /// Hides the base property and casts it, so this model's code gets XYDiagramPane members;
        /// the cast throws if the base pane is another type.
        /// </summary>
        protected new XYDiagramPane Pane { get { return (XYDiagramPane)base.Pane; } }
        protected internal XYDiagramPaneModel(XYDiagramPane pane, CustomModelProvider customModelProvider) : base(pane, customModelProvider) {
        }
        /// <summary>
        /// Builds a new element on each call, wrapping this model under the given parent
        /// collection.
        /// </summary>
        internal override ChartTreeElement GetTreeElement(ChartTreeCollectionElement parentCollection) {
            return new ChartTreeElement(this, parentCollection);
        }
    }
}
