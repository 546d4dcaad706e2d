/*
 * Declares the delegate type for handlers receiving a sender and PageFormattedEventArgs.
 */
using System.Diagnostics.CodeAnalysis;
using CYMENEX.IxriVik.Layout;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.API.Layout {
	#region PageFormattedEventHandler
	public delegate void PageFormattedEventHandler(object sender, PageFormattedEventArgs e);
	#endregion

}
