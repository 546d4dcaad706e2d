/*
 * Base for collection editors on designer models. Value must be a ChartCollectionBaseModel, and a
 * derived class builds the form for it. The base then gives that form the chart's look and feel
 * and initializes it with the chart.
 */
namespace CYMENEX.XtraCharts.Designer.Native {
	using System.Windows.Forms;

	using CYMENEX.XtraCharts;
	using CYMENEX.XtraCharts.Design;

	public abstract class ModelCollectionEditorBase : ChartEditorBase {
		protected abstract DesignerCollectionEditorForm CreateForm(ChartCollectionBaseModel collection);

		protected override bool ShouldCreateTransaction {
			get { return false; }
		}

		protected override Form CreateForm() {
			ChartCollectionBaseModel collection = (ChartCollectionBaseModel)Value;
			XtraCharts.Native.Chart chart = collection.ChartCollection.ChartContainer.Chart;
			DesignerCollectionEditorForm form = CreateForm(collection);
			form.LookAndFeel.ParentLookAndFeel = chart.Container.RenderProvider.LookAndFeel;
			form.Initialize(chart);
			return form;
		}
	}
}
