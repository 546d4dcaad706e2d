/*
 * Presents a KnownDateCollection to the designer. It derives from ChartCollectionBaseModel rather
 * than the named-collection base used by its sibling models. Add, delete and clear requests are
 * forwarded to three commands built in InitializeCommandManager, which must be called before any
 * of them. Delete passes its parameter through without unwrapping it.
 */
using System.Windows.Forms.Design;
using CYMENEX.XtraCharts.Designer.Language;
using CYMENEX.XtraCharts.Designer.Localization;
using CYMENEX.XtraCharts.Native;
using System.Drawing.Design;
using CYMENEX.XtraCharts.Designer.Native;
using System.Windows.Forms;
using CYMENEX.Data;
using CYMENEX.Drawing;
using System.ComponentModel;

namespace CYMENEX.XtraCharts.Designer {
	[ModelOf(typeof(KnownDateCollection))]
	[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.KnownDateCollection")]
	public class KnownDateCollectionModel : ChartCollectionBaseModel {
		AddKnownDateCommand addCommand;
		DeleteKnownDateCommand deleteCommand;
		/// <summary>
		/// Only ClearElements uses this command. It is bound to the same KnownDates collection as
		/// the other two.
		/// </summary>
		ClearKnownDatesCommand clearCommand;
		KnownDateCollection KnownDates { get { return (KnownDateCollection)ChartCollection; } }
		public new KnownDateModel this[int index] {
			get {
				return (KnownDateModel)base[index];
			}
		}
		protected internal KnownDateCollectionModel(KnownDateCollection collection, CustomModelProvider customModelProvider)
			: base(collection, customModelProvider) {
		}
		internal override void InitializeCommandManager(CommandManager commandManager) {
			base.InitializeCommandManager(commandManager);
			addCommand = new AddKnownDateCommand(commandManager, KnownDates);
			deleteCommand = new DeleteKnownDateCommand(commandManager, KnownDates);
			clearCommand = new ClearKnownDatesCommand(commandManager, KnownDates);
		}

		#region ICanAddChartElementCollection Implementation
		public override void AddNewElement(object parameter) {
			addCommand.Execute(parameter);
		}
		/// <summary>
		/// The parameter goes to the command exactly as received, with no cast to KnownDateModel.
		/// </summary>
		public override void DeleteElement(object parameter) {
			deleteCommand.Execute(parameter);
		}
		/// <summary>
		/// The base clear runs first, and the clear command follows with a null parameter, so the
		/// command needs no argument to know its target collection.
		/// </summary>
		public override void ClearElements() {
			base.ClearElements();
			clearCommand.Execute(null);
		}
		#endregion
	}
}
