/*
 * Designer model over the series point filter collection that exposes typed filter models and the
 * conjunction mode as an option property. It forwards add and delete requests unchanged to filter
 * commands created in InitializeCommandManager.
 */
using System.ComponentModel;
using CYMENEX.XtraCharts;
using CYMENEX.XtraCharts.Designer.Native;
namespace CYMENEX.XtraCharts.Designer {
	[
	ModelOf(typeof(SeriesPointFilterCollection)),
	DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.SeriesPointFilterCollection"),
	]
	public class SeriesPointFilterCollectionModel : ChartCollectionBaseModel {
		AddSeriesPointFilterCommand addCommand;
		DeleteSeriesPointFilterCommand deleteCommand;
		SeriesPointFilterCollection Filters { get { return (SeriesPointFilterCollection)ChartCollection; } }
		public new SeriesPointFilterModel this[int index] { get { return (SeriesPointFilterModel)base[index]; } }
		protected SeriesPointFilterCollection SeriesPointFilterCollection { get { return (SeriesPointFilterCollection)ChartCollection; } }
		[
		PropertyForOptions,
		DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.SeriesPointFilterCollection.ConjunctionMode"),
		]
		public ConjunctionTypes ConjunctionMode {
			get { return SeriesPointFilterCollection.ConjunctionMode; }
			set { SetProperty("ConjunctionMode", value); }
		}
		/// <summary>
		/// The base receives null as the custom model provider.
		/// </summary>
		protected internal SeriesPointFilterCollectionModel(SeriesPointFilterCollection collection) : base(collection, null) {
		}
		internal override void InitializeCommandManager(CommandManager commandManager) {
			base.InitializeCommandManager(commandManager);
			addCommand = new AddSeriesPointFilterCommand(commandManager, Filters);
			deleteCommand = new DeleteSeriesPointFilterCommand(commandManager, Filters);
		}
		public override void AddNewElement(object parameter) {
			// Parameters pass to the commands as given, without unwrapping a model.
			addCommand.Execute(parameter);
		}
		public override void DeleteElement(object parameter) {
			deleteCommand.Execute(parameter);
		}
	}
}
