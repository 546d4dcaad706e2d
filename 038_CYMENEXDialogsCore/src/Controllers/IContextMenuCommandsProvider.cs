/*
 * Actions the context menu can ask of its host: rename, new folder, paste check, and processing
 * the selection.
 */
using CYMENEX.Dialogs.Core.Items;
using CYMENEX.Dialogs.Core.View;

namespace CYMENEX.Dialogs.Core.Controllers
{
    public interface IContextMenuCommandsProvider
	{
		void RaiseBeforeExecuteItemCommand(BeforeExecuteItemCommandEventArgs args);
		/// <summary>
		/// The bool result reports the rename outcome.
		/// </summary>
		bool DoRename();
		void CreateSubFolder();
		bool GetCanPaste();
		ProcessResultInfo ProcessItemsFromSelection();
		ProcessResultInfo ProcessItem(ShellItemLink itemLink);
	}
}
