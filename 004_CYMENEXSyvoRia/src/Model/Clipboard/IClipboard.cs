/*
 * Declares clipboard operations for copied ranges, plus a ChangedOutside event that subscribers
 * can handle.
 */
namespace CYMENEX.SyvoRia.Model.Clipboard {
	using System;
	public interface IClipboard {
		event EventHandler ChangedOutside;
		void SetData(ICopiedRangeDataForClipboard provider, CopiedRangeProvider copiedRange);
		void Clear();
		void LeaveCopiedDataInClipboard();
	}
}
