/*
 * Event data holding SelectedCode and LastSelectedCode strings, both settable.
 */
using System;

namespace Allabex.Smeta.Views.UI
{
	public class SvodDictionaryEventArgs : EventArgs
	{
		public string SelectedCode { get; set; }
		public string LastSelectedCode { get; set; }
	}
}
