/*
 * Carries the category id and on-screen bounds that the category commands read in ForceExecute;
 * the ICommandUIState flags are explicit auto-properties.
 */
using System.Drawing;
using CYMENEX.Utils.Commands;
namespace CYMENEX.XtraScheduler.Commands {
	public class ResourceCategoryCommandUIState : ICommandUIState {
		#region Properties
		public object ResourceCategoryId { get; set; }
		bool ICommandUIState.Enabled { get; set; }
		bool ICommandUIState.Visible { get; set; }
		bool ICommandUIState.Checked { get; set; }
		object ICommandUIState.EditValue { get; set; }
		internal Rectangle Bounds { get; set; }
		#endregion
	}
}
