/*
 * Wraps a StripCollection for the chart designer and sends add and delete requests through
 * commands made in InitializeCommandManager, which must therefore be called first. Deletion
 * expects a StripModel and hands its chart element to the command. The tree shows a localized
 * caption with the count and uses its own collection tree element. ToString gives an English
 * label.
 */
using System.Text;
using System.Drawing.Design;
using CYMENEX.XtraCharts;
using CYMENEX.XtraCharts.Designer.Native;
using CYMENEX.XtraCharts.Designer.Language;
using CYMENEX.XtraCharts.Native;
using CYMENEX.XtraCharts.Designer.Localization;
using System.Windows.Forms;
using CYMENEX.Data;
using CYMENEX.Drawing;
using System.ComponentModel;

namespace CYMENEX.XtraCharts.Designer {
	[ModelOf(typeof(StripCollection))]
	[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.StripCollection")]
	public class StripCollectionModel : ChartElementNamedCollectionModel {
		/// <summary>
		/// Both commands are created in InitializeCommandManager against Strips and stay null
		/// before that.
		/// </summary>
		AddStripCommand addCommand;
		DeleteStripCommand deleteCommand;
		StripCollection Strips { get { return (StripCollection)ChartCollection; } }
		/// <summary>
		/// For six strips this becomes the localized caption followed by " (6)".
		/// </summary>
		protected internal override string ChartTreeText { get { return ChartDesignerLocalizer.GetString(ChartDesignerStringId.Tree_StripCollection) + " (" + Count + ")"; } }
		protected internal override string ChartTreeImageKey { get { return "Strip"; } }
		public new StripModel this[int index] {
			get {
				return (StripModel)base[index];
			}
		}
		protected internal StripCollectionModel(StripCollection collection, CustomModelProvider customModelProvider)
			: base(collection, customModelProvider) {
		}
		internal override void InitializeCommandManager(CommandManager commandManager) {
			base.InitializeCommandManager(commandManager);
			addCommand = new AddStripCommand(commandManager, Strips);
			deleteCommand = new DeleteStripCommand(commandManager, Strips);
		}
		/// <summary>
		/// The parentCollection argument is not used. A strip-specific tree element is always
		/// returned.
		/// </summary>
		internal override ChartTreeElement GetTreeElement(ChartTreeCollectionElement parentCollection) {
			return new ChartTreeStripCollectionElement(this);
		}
		public override void AddNewElement(object parameter) {
			addCommand.Execute(parameter);
		}
		public override void DeleteElement(object parameter) {
			// Null and non-StripModel parameters are skipped silently. Otherwise the wrapped chart
			// element is deleted through the command.
			StripModel strip = parameter as StripModel;
			if (strip != null)
				deleteCommand.Execute(strip.ChartElement);
		}
		public override string ToString() {
			// Fixed English label such as "Strips (3)".
			return "Strips (" + Count.ToString() + ")";
		}
	}
}
