/*
 * Designer models for series titles and chart titles, both dockable titles that have an options
 * control. Each one supplies its tree image key, its localized tree text and a plain
 * ChartTreeElement for the chart tree, and narrows Title to its own type.
 */
namespace CYMENEX.XtraCharts.Designer {
	using System.Text;
	using System.ComponentModel;
	using CYMENEX.XtraCharts;
	using CYMENEX.XtraCharts.Native;
	using CYMENEX.XtraCharts.Designer.Native;
	using CYMENEX.XtraCharts.Design;
	using CYMENEX.XtraCharts.Designer.Localization;


	[ModelOf(typeof(SeriesTitle))]
	[TypeConverter(typeof(SeriesTitleTypeConverter))]
	[HasOptionsControl]
	public class SeriesTitleModel : DockableTitleModel {
		internal override bool HasOptionsControl { get { return true; } }
		protected SeriesTitle Title { get { return (SeriesTitle)base.Title; } }
		protected internal override string ChartTreeImageKey { get { return "SeriesTitle"; } }
		protected internal override string ChartTreeText { get { return ChartDesignerLocalizer.GetString(ChartDesignerStringId.Tree_SeriesTitle); } }
		protected internal SeriesTitleModel(SeriesTitle title, CustomModelProvider customModelProvider)
			: base(title, customModelProvider) {
		}
		/// <summary>
		/// Builds a generic tree node from this model and its parent collection; no
		/// series-title-specific element type is used.
		/// </summary>
		internal override ChartTreeElement GetTreeElement(ChartTreeCollectionElement parentCollection) {
			return new ChartTreeElement(this, parentCollection);
		}
	}

	[ModelOf(typeof(ChartTitle))]
	[TypeConverter(typeof(ChartTitleTypeConverter))]
	[HasOptionsControl]
	public class ChartTitleModel : DockableTitleModel {
		/// <summary>
		/// This override returns true, in step with the HasOptionsControl attribute on the class.
		/// </summary>
		internal override bool HasOptionsControl { get { return true; } }
		protected ChartTitle Title { get { return (ChartTitle)base.Title; } }
		protected internal override string ChartTreeImageKey { get { return "Title"; } }
		protected internal override string ChartTreeText { get { return ChartDesignerLocalizer.GetString(ChartDesignerStringId.Tree_ChartTitle); } }
		protected internal ChartTitleModel(ChartTitle title, CustomModelProvider customModelProvider)
			: base(title, customModelProvider) {
		}
		/// <summary>
		/// Builds the same generic node as for series titles, from this model and the given parent
		/// collection.
		/// </summary>
		internal override ChartTreeElement GetTreeElement(ChartTreeCollectionElement parentCollection) {
			return new ChartTreeElement(this, parentCollection);
		}
	}
}
