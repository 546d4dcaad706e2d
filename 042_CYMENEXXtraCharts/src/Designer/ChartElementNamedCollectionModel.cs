/*
 * Abstract model base for named chart element collections that adds no members and hands the
 * collection and custom model provider to ChartCollectionBaseModel.
 */
using System.ComponentModel;
using CYMENEX.XtraCharts;
using CYMENEX.XtraCharts.Designer.Native;
namespace CYMENEX.XtraCharts.Designer {
	[
	ModelOf(typeof(ChartElementNamedCollection)),
	]
	public abstract class ChartElementNamedCollectionModel : ChartCollectionBaseModel {
		protected internal ChartElementNamedCollectionModel(ChartElementNamedCollection collection, CustomModelProvider customModelProvider) : base(collection, customModelProvider) {
		}
	}
}
