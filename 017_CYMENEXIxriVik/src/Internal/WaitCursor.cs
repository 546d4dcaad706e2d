/*
 * Switches the platform cursor to the wait cursor on construction and puts back the earlier cursor
 * on Dispose.
 */
using System;
using CYMENEX.Portable.Input;
using CYMENEX.Data.Platform.Compatibility;
using CYMENEX.IxriVik.Utils;

namespace CYMENEX.IxriVik.Internal {
	internal class WaitCursor : IDisposable {
		readonly IPortableCursor oldCursor;
		public WaitCursor() {
			// Captured before switching so that Dispose can restore it.
			oldCursor = PlatformServices.Instance.Cursors.Current;
			PlatformServices.Instance.Cursors.Current = RichEditCursors.WaitCursor;
		}
		public void Dispose() {
			PlatformServices.Instance.Cursors.Current = oldCursor;
		}
	}
}
