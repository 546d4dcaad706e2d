/*
 * Opens the custom axis label collection form; the collection passed in must be a
 * CustomAxisLabelCollectionModel or the cast throws.
 */
namespace CYMENEX.XtraCharts.Designer.Native {
	public class CustomAxisLabelModelCollectionEditor : ModelCollectionEditorBase {
		protected override DesignerCollectionEditorForm CreateForm(ChartCollectionBaseModel collection) {
			return new CustomAxisLabelModelCollectionEditorForm((CustomAxisLabelCollectionModel)collection);
		}
	}
}
