/*
 * Event data naming a table and a row index within it.
 */
using System;

namespace Allabex.Smeta.Views.UI
{
	[Serializable]
	public class DocumentFormingByRestEventArgs : EventArgs
	{
		public string TableName { get; set; }
		public int RowIndex { get; set; }
	}
}
