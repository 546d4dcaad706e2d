/*
 * Event data for a search request. The constructor sets all six properties: the search text,
 * whether to search in this tree, a right object code, and the IsSelecting, ShowError and
 * ActivateRightLink flags. All of them remain settable, and DebuggerStepThrough makes the debugger
 * step over the constructor.
 */
using System;
using System.Diagnostics;

namespace Allabex.Smeta.Views.UI
{
	[Serializable]
	public class ServerSearchEventArgs : EventArgs
	{
		[DebuggerStepThrough]
		public ServerSearchEventArgs(string searchText,
									bool searchInThisTree,
									string rightObjectCode,
									bool isSelecting,
									bool showError,
									bool activateRightLink)
		{
			SearchText = searchText;
			SearchInThisTree = searchInThisTree;
			RightObjectCode = rightObjectCode;
			IsSelecting = isSelecting;
			ShowError = showError;
			ActivateRightLink = activateRightLink;
		}
		public bool IsSelecting { get; set; }
		public bool ActivateRightLink { get; set; }
		public bool ShowError { get; set; }
		public string SearchText { get; set; }
		public bool SearchInThisTree { get; set; }
		public string RightObjectCode { get; set; }
	}
}
