/*
 * Designer models for chart notification texts, built on MultilineTitleModel. The abstract base
 * adds only a hidden Visible flag. EmptyChartTextModel and SmallChartTextModel differ just in
 * their Title cast and display name.
 */
namespace CYMENEX.XtraCharts.Designer {
	using CYMENEX.XtraCharts;
	using CYMENEX.XtraCharts.Native;
	using System.ComponentModel;
	using CYMENEX.XtraCharts.Designer.Native;
	using CYMENEX.Utils.Serializing;
	using CYMENEX.Utils;

	[ModelOf(typeof(NotificationBase))]
	public abstract class NotificationBaseModel : MultilineTitleModel {
		protected NotificationBase Title { get { return (NotificationBase)base.Title; } }

		/// <summary>
		/// A plain stored flag that Browsable(false) keeps out of the property grid. Nothing here
		/// reads it or links it to the wrapped title.
		/// </summary>
		[Browsable(false)]
		public bool Visible {
			get ;
			set ;
		}

		protected internal NotificationBaseModel(NotificationBase title, CustomModelProvider customModelProvider)
			: base(title, customModelProvider) {
		}
	}

	[ModelOf(typeof(EmptyChartText))]
	[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.EmptyChartText")]
	public class EmptyChartTextModel : NotificationBaseModel {
		/// <summary>
		/// Casts the inherited Title to EmptyChartText. The constructor accepts only that type.
		/// </summary>
		protected EmptyChartText Title { get { return (EmptyChartText)base.Title; } }

		protected internal EmptyChartTextModel(EmptyChartText title, CustomModelProvider customModelProvider)
			: base(title, customModelProvider) {
		}
	}

	[ModelOf(typeof(SmallChartText))]
	[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.SmallChartText")]
	public class SmallChartTextModel : NotificationBaseModel {
		protected SmallChartText Title { get { return (SmallChartText)base.Title; } }

		protected internal SmallChartTextModel(SmallChartText title, CustomModelProvider customModelProvider)
			: base(title, customModelProvider) {
		}
	}

}
