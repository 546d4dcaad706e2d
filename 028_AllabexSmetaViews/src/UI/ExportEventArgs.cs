/*
 * Event data with two public fields: the selected rows and an export format string.
 */
using System;
using System.Data;

namespace Allabex.Smeta.Views.UI
{
	public class ExportEventArgs : EventArgs
	{
		public DataRow[] SelectedRows;
		public string ExportFormat;
	}
}
