/*
 * Event data carrying a DataTable of changes, set by the raiser.
 */
using System;
using System.Data;

namespace Allabex.Smeta.Views.UI.News
{
	public class ActualNewsChangedEventArgs : EventArgs
	{
		public DataTable Changes { get; set; }
	}
}
