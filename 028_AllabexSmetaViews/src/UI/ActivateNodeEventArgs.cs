/*
 * Event data for activating a node. The constructor sets Links, the ParentGroupLinks lists keyed
 * by int, and SubDiv, whose private setter keeps it fixed. RightLink and IsSelecting stay at their
 * defaults until the raiser sets them.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Allabex.Smeta.Views.UI
{
	[Serializable]
	public class ActivateNodeEventArgs : EventArgs
	{
		[DebuggerStepThrough]
		public ActivateNodeEventArgs(List<string> links, Dictionary<int, List<string>> parentGroupLinks, bool subdiv)
		{
			ParentGroupLinks = parentGroupLinks;
			Links = links;
			SubDiv = subdiv;
		}
		public Dictionary<int, List<string>> ParentGroupLinks { get; set; }
		public List<string> Links { get; set; }

		public bool SubDiv
		{
			get;
			private set;
		}
		public string RightLink { get; set; }
		public bool IsSelecting { get; set; }
	}
}
