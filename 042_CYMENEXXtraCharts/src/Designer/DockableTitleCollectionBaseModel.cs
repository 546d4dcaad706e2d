/*
 * Abstract base for dockable title collection models. Its protected indexer casts each element
 * model to DockableTitleModel, and subclasses hide it with public indexers of narrower title
 * types.
 */
using System.ComponentModel;
using CYMENEX.XtraCharts;
using CYMENEX.XtraCharts.Designer.Native;
using CYMENEX.XtraCharts.Designer.Localization;
using CYMENEX.XtraCharts.Native;
namespace CYMENEX.XtraCharts.Designer {
	[
	ModelOf(typeof(DockableTitleCollectionBase)),
	]
	public abstract class DockableTitleCollectionBaseModel : ChartCollectionBaseModel {
		protected new DockableTitleModel this[int index] { get { return (DockableTitleModel)base[index]; } }
		protected internal DockableTitleCollectionBaseModel(DockableTitleCollectionBase collection, CustomModelProvider customModelProvider) : base(collection, customModelProvider) {
		}
	}
}
