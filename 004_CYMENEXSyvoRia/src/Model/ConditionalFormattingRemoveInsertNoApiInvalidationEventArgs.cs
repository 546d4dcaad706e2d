/*
 * Immutable payload recording a move from OldIndex to NewIndex. Both values go through
 * Guard.ArgumentNonNegative, and NewIndex is checked before OldIndex.
 */
using System;
using CYMENEX.Utils;

namespace CYMENEX.SyvoRia.Model {
	public class ConditionalFormattingRemoveInsertNoApiInvalidationEventArgs : EventArgs {
		public ConditionalFormattingRemoveInsertNoApiInvalidationEventArgs(int oldIndex, int newIndex) {
			Guard.ArgumentNonNegative(newIndex, "NewIndex");
			Guard.ArgumentNonNegative(oldIndex, "OldIndex");
			NewIndex = newIndex;
			OldIndex = oldIndex;
		}
		#region Properties
		public int OldIndex { get; }
		public int NewIndex { get; }
		#endregion
	}
}
