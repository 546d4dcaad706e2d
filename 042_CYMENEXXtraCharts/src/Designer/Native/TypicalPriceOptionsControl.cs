/*
 * Options panel for a model bound via ModelBinding to TypicalPriceModel; its designer layout links
 * editors to the Visible, ShowInLegend and Name properties.
 */
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
namespace CYMENEX.XtraCharts.Designer.Native {
	[ModelBinding(typeof(TypicalPriceModel))]
	[DesignerSerializer("CYMENEX.XtraCharts.Design.ChartItemSerializer,CYMENEX.XtraCharts", "System.ComponentModel.Design.Serialization.CodeDomSerializer, System.Design, Version=4.0.0.0, Culture=neutral")]
	[ToolboxItem(false)]
	public partial class TypicalPriceOptionsControl : ElementsOptionsControlBase {
		public TypicalPriceOptionsControl() {
			// Builds the BEHAVIOR and MISC groups and registers their three property links and two
			// titles.
			InitializeComponent();
		}
	}
}
