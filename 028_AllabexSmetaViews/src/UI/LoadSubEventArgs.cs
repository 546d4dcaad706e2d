/*
 * Event data whose constructor sets only Link. TableName, SubDiv, NodeType, RightLink, IsSelecting
 * and LinkProv keep their defaults unless they are set afterwards.
 */
using System;
using System.Diagnostics;

namespace Allabex.Smeta.Views.UI
{
	[Serializable]
	public class LoadSubEventArgs : EventArgs
	{
		[DebuggerStepThrough]
		public LoadSubEventArgs(string link)
		{
			Link = link;
		}
		public string TableName { get; set; }
		public string Link { get; set; }
		public bool SubDiv { get; set; }
		public int NodeType { get; set; }
		public string RightLink { get; set; }
		public bool IsSelecting { get; set; }
		public string LinkProv { get; set; }
	}
}
