/*
 * Event payloads that report a range going from an old value to a new one. A generic base holds
 * both ranges, and two subclasses fix the range type to CellRange or to the wider CellRangeBase.
 */
namespace CYMENEX.SyvoRia.Model {
	using System;

	#region CellRangeChangedEventArgsBase<T>
	public abstract class CellRangeChangedEventArgsBase<T> : EventArgs
	where T : CellRangeBase {
		/// <summary>
		/// Nothing is checked here, so either range may be null.
		/// </summary>
		protected CellRangeChangedEventArgsBase(T oldRange, T newRange) {
			this.OldRange = oldRange;
			this.NewRange = newRange;
		}
		public T OldRange { get; }
		public T NewRange { get; }
	}
	#endregion
	#region CellRangeChangedEventArgs
	public class CellRangeChangedEventArgs : CellRangeChangedEventArgsBase<CellRange> {
		public CellRangeChangedEventArgs(CellRange oldRange, CellRange newRange) : base(oldRange, newRange) {
		}
	}
	#endregion
	#region CellRangeBaseChangedEventArgs
	public class CellRangeBaseChangedEventArgs : CellRangeChangedEventArgsBase<CellRangeBase> {
		public CellRangeBaseChangedEventArgs(CellRangeBase oldRange, CellRangeBase newRange) : base(oldRange, newRange) {
		}
	}
	#endregion
}
