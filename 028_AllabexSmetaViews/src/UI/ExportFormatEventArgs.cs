/*
 * Event data holding only an export format string, kept in a public field.
 */
using System;

namespace Allabex.Smeta.Views.UI
{
	public class ExportFormatEventArgs : EventArgs
	{
		public string ExportFormat;
	}
}
