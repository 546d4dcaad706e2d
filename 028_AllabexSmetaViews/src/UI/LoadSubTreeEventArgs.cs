/*
 * Event data built from an active tree node of TreeItem, a list of int links, RightLink and
 * IsSelecting. The constructor stores the list reference as given, so later changes to that list
 * show through Links, and every property stays settable.
 */
using Allabex.Core.Tree;
using Allabex.Smeta.DomainObjects.Items;
using System;
using System.Diagnostics;

namespace Allabex.Smeta.Views.UI
{
	[Serializable]
	public class LoadSubTreeEventArgs : EventArgs
	{
		[DebuggerStepThrough]
		public LoadSubTreeEventArgs(INode<TreeItem> activeItem, System.Collections.Generic.List<int> links, string rightLink, bool isSelecting)
		{
			ActiveItem = activeItem;
			Links = links;
			RightLink = rightLink;
			IsSelecting = isSelecting;
		}
		public bool IsSelecting { get; set; }
		public INode<TreeItem> ActiveItem { get; set; }
		public System.Collections.Generic.List<int> Links { get; set; }
		public string RightLink { get; set; }
	}
}
