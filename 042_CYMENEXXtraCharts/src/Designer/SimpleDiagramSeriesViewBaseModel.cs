/*
 * Abstract base model for series views on a simple diagram that adds a titles collection model to
 * the child tree. Update wraps the view's Titles in a new SeriesTitleCollectionModel. It then
 * clears and refills Children before calling the base Update.
 */
using System.Drawing.Design;
using System.ComponentModel;
using CYMENEX.Data;
using CYMENEX.Charts;
using CYMENEX.XtraCharts;
using CYMENEX.XtraCharts.DataProcessing;
using CYMENEX.XtraCharts.DataAnalytics;
using CYMENEX.XtraCharts.Native;
using CYMENEX.XtraCharts.Localization;
using CYMENEX.XtraCharts.Printing;
using CYMENEX.XtraCharts.Drawing;
using CYMENEX.XtraCharts.Printing.Native;
using CYMENEX.Drawing;
using CYMENEX.Utils.Serializing;
using CYMENEX.XtraCharts.Serializing;
using CYMENEX.Charts.JsonSerialization;
using CYMENEX.XtraCharts.Designer.Native;
using CYMENEX.XtraCharts.Designer.Localization;

namespace CYMENEX.XtraCharts.Designer {
	[ModelOf(typeof(SimpleDiagramSeriesViewBase))]
	public abstract class SimpleDiagramSeriesViewBaseModel : SeriesViewBaseModel {
		SeriesTitleCollectionModel titlesCollectionModel;

		protected SimpleDiagramSeriesViewBase SeriesView {
			get { return (SimpleDiagramSeriesViewBase)base.SeriesView; }
		}

		[Browsable(false)]
		public SeriesTitleCollectionModel Titles {
			get {
				return titlesCollectionModel;
			}
		}

		protected internal SimpleDiagramSeriesViewBaseModel(SimpleDiagramSeriesViewBase seriesView, CustomModelProvider customModelProvider)
			: base(seriesView, customModelProvider) {
		}


		/// <summary>
		/// Puts the titles model ahead of the base's children, and skips it while it is still null
		/// before the first Update.
		/// </summary>
		internal override void AddChildren() {
			if (titlesCollectionModel != null)
				Children.Add(titlesCollectionModel);
			base.AddChildren();
		}


		internal override void Update() {
			// Created before ClearChildren and AddChildren so that AddChildren sees the current
			// titles model rather than the previous one.
			titlesCollectionModel = new SeriesTitleCollectionModel(SeriesView.Titles, null);
			ClearChildren();
			AddChildren();
			base.Update();
		}
	}
}
