/*
 * Designer model over the exploded series point collection that exposes typed point models. It
 * forwards add and delete requests to exploded-point commands built in InitializeCommandManager,
 * which must run first.
 */
using System.ComponentModel;
using CYMENEX.XtraCharts;
using CYMENEX.XtraCharts.Designer.Native;
namespace CYMENEX.XtraCharts.Designer {
	[
	ModelOf(typeof(ExplodedSeriesPointCollection)),
	DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.ExplodedSeriesPointCollection"),
	]
	public class ExplodedSeriesPointCollectionModel : ChartCollectionBaseModel {
		AddExplodedPointCommand addCommand;
		DeleteExplodedPointCommand deleteCommand;
		ExplodedSeriesPointCollection ExplodedPoints { get { return (ExplodedSeriesPointCollection)ChartCollection; } }
		public new SeriesPointModel this[int index] { get { return (SeriesPointModel)base[index]; } }
		protected ExplodedSeriesPointCollection ExplodedSeriesPointCollection { get { return (ExplodedSeriesPointCollection)ChartCollection; } }
		/// <summary>
		/// The base receives null as the custom model provider.
		/// </summary>
		protected internal ExplodedSeriesPointCollectionModel(ExplodedSeriesPointCollection collection) : base(collection, null) {
		}
		internal override void InitializeCommandManager(CommandManager commandManager) {
			base.InitializeCommandManager(commandManager);
			addCommand = new AddExplodedPointCommand(commandManager, ExplodedPoints);
			deleteCommand = new DeleteExplodedPointCommand(commandManager, ExplodedPoints);
		}
		/// <summary>
		/// Unlike the title models, this passes the parameter to the command unchanged, without
		/// unwrapping a model; DeleteElement below does the same.
		/// </summary>
		public override void AddNewElement(object parameter) {
			addCommand.Execute(parameter);
		}
		public override void DeleteElement(object parameter) {
			deleteCommand.Execute(parameter);
		}
	}
}
