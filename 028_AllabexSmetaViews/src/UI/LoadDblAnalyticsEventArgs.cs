/*
 * Event data with settable DepLink, AccLink, Date and Title. No constructor sets them.
 */
using System;

namespace Allabex.Smeta.Views.UI
{
	[Serializable]
	public class LoadDblAnalyticsEventArgs : EventArgs
	{
		public int DepLink { get; set; }
		public int AccLink { get; set; }
		public DateTime Date { get; set; }
		public string Title { get; set; }
	}
}
