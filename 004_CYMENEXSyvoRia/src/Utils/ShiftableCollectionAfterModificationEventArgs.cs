/*
 * Declares a COM-visible handler for after-modification events of a shiftable collection.
 */
namespace CYMENEX.SyvoRia.Utils {
	using System;
	using System.Runtime.InteropServices;

	[ComVisible(true)]
	public delegate void ShiftableCollectionAfterModificationEventHandler(Object sender, ShiftableCollectionAfterModificationEventArgs e);
}
