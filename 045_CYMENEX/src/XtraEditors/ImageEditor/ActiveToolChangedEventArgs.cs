/*
 * Carries the newly active settings control and the tool panel hosting it; both are set once in
 * the constructor.
 */
namespace CYMENEX.XtraEditors.ImageEditor {
	using System;

	public class ActiveToolChangedEventArgs : EventArgs {
		public IToolSettingsControl ActiveTool { get; private set; }
		public BaseToolControl ToolPanel { get; private set; }

		public ActiveToolChangedEventArgs(BaseToolControl toolPanel, IToolSettingsControl activeTool) {
			this.ActiveTool = activeTool;
			this.ToolPanel = toolPanel;
		}
	}

}
