/*
 * Tracks which rows are occupied in each time slot of a group. The constructor sorts all start and
 * end times, and each index of that list gets a sorted list of busy row ranges for the slot
 * beginning there. FindFreePosition and AddPosition place appointments one at a time.
 * CalculateTimeGroup splits slots into runs linked by spanning appointments, which GetScaleFactor
 * and CalculateAvailableSpan then use for widening.
 */
using CYMENEX.XtraScheduler.Drawing;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace CYMENEX.XtraScheduler.Internal
{
	internal class AppointmentPositionCollection
	{
		int maxPosition;
		public AppointmentPositionCollection(DateTimeCollection dateTimeCollection, int startPosition, bool canStretched) {
			DateTimeCollection = dateTimeCollection;
			DateTimeCollection.Sort(Comparer<DateTime>.Default);
			PositionCollection = CreatePositionCollection(startPosition);
			CanStretched = canStretched;
		}
		#region Properties
		bool CanStretched { get; set; }
		public int MaxPosition { get { return maxPosition; } }
		DateTimeCollection DateTimeCollection { get; set; }
		BusyPositionsCollection[] PositionCollection { get; set; }
		#endregion
		/// <summary>
		/// Marks the start slot and every slot before the end time's slot, where the appointment is
		/// over. Covered slots lose IsGroupBoundary, keeping them in the group where the
		/// appointment began.
		/// </summary>
		public void AddPosition(DateTime start, DateTime end, BusyPosition position) {
			int startIndex = DateTimeCollection.BinarySearch(start);
			int endIndex = DateTimeCollection.BinarySearch(end);
			AddPosition(PositionCollection[startIndex], position);
			if(endIndex <= startIndex) return;
			for(int i = startIndex + 1; i < endIndex; i++) {
				BusyPositionsCollection collection = PositionCollection[i];
				AddPosition(collection, new BusyPosition(position.Start, position.End));
				collection.IsGroupBoundary = false;
			}
		}
		public void CalculateTimeGroup() {
			int count = PositionCollection.Length;
			int groupIndex = -1;
			int maxPosition = 0;
			IList<int> groupsMaxPosition = new List<int>();
			for(int i = 0; i < count; i++) {
				BusyPositionsCollection collection = PositionCollection[i];
				// A new group starts only at a boundary slot that has something busy; slots in
				// between inherit the current group index.
				if(collection.IsGroupBoundary && collection.MaxPosition > 0) {
					if(groupIndex >= 0)
						groupsMaxPosition.Add(maxPosition);
					maxPosition = 0;
					groupIndex += 1;
				}
				if(collection.MaxPosition > maxPosition)
					maxPosition = collection.MaxPosition;
				collection.GroupIndex = groupIndex;
			}
			groupsMaxPosition.Add(maxPosition);
			foreach(BusyPositionsCollection item in PositionCollection)
				item.MaxPosition = groupsMaxPosition[item.GroupIndex];
		}
		public int FindFreePosition(DateTime start, DateTime end, int span) {
			int position = 0;
			int startIndex = DateTimeCollection.BinarySearch(start);
			int endIndex = DateTimeCollection.BinarySearch(end);
			if(endIndex > startIndex) endIndex--;
			int index = startIndex;
			while(index <= endIndex) {
				int pos = FindFreePosition(PositionCollection[index], position, span);
				// A later slot pushed the row higher, so earlier slots are rechecked from there.
				// Example: slot A busy 0–1 and slot B busy 0–2 give 1 then 2, and the rescan gives
				// 2 for both.
				if(index > startIndex && position < pos) {
					index = startIndex;
					position = pos;
					continue;
				}
				position = pos;
				index++;
			}
			return position;
		}
		public double GetScaleFactor(DateTime dateTime) {
			int index = DateTimeCollection.BinarySearch(dateTime);
			// Overall row count over the row count of the slot's group: 4 over 2 doubles Position
			// and Span.
			return (double)MaxPosition / PositionCollection[index].MaxPosition;
		}
		/// <summary>
		/// Ranges are sorted by Start, so the first one beginning at or after freePosition + span
		/// leaves a wide enough gap; overlapping ranges are jumped past.
		/// </summary>
		int FindFreePosition(BusyPositionsCollection busyPositionCollection, int position, int span) {
			int freePosition = position;
			for(int i = 0; i < busyPositionCollection.Count; i++) {
				var busyPosition = busyPositionCollection[i];
				if(busyPosition.End <= freePosition) continue;
				if(busyPosition.Start >= freePosition + span) return freePosition;
				freePosition = busyPosition.End;
			}
			return freePosition;
		}
		public int CalculateAvailableSpan(DateTime start, DateTime end, int position) {
			int startIndex = DateTimeCollection.BinarySearch(start);
			int endIndex = DateTimeCollection.BinarySearch(end);
			if(endIndex > startIndex) endIndex -= 1;
			// Room from this row to the top of the group, narrowed in each covered slot by the
			// next range starting above it; group max 3, row 0 and a range at 2 give 2.
			int span = PositionCollection[startIndex].MaxPosition - position;
			while(startIndex <= endIndex && span > 1) {
				var collection = PositionCollection[startIndex];
				for(int i = 0; i < collection.Count; i++) {
					var busyPosition = collection[i];
					if(busyPosition.Start > position) {
						span = Math.Min(span, busyPosition.Start - position);
						break;
					}
				}
				startIndex++;
			}
			return span;
		}
		BusyPositionsCollection[] CreatePositionCollection(int startPosition) {
			int count = DateTimeCollection.Count;
			BusyPositionsCollection[] positionCollection = new BusyPositionsCollection[count];
			for(int i = 0; i < count; i++) {
				positionCollection[i] = new BusyPositionsCollection();
				if(startPosition != 0)
					AddPosition(positionCollection[i], new BusyPosition(0, startPosition));
			}
			return positionCollection;
		}
		void AddPosition(BusyPositionsCollection busyPositionCollection, BusyPosition busyPosition) {
			int count = busyPositionCollection.Count;
			int index = 0;
			for(; index < count; index++) {
				if(busyPositionCollection[index].Start > busyPosition.Start)
					break;
			}
			// Without stretching, a range starting where the previous one ends is merged into it;
			// stretched mode keeps them apart so CalculateAvailableSpan can still see each start.
			if(index > 0 && !CanStretched && busyPositionCollection[index - 1].End == busyPosition.Start)
				busyPositionCollection[index - 1].End = busyPosition.End;
			else
				busyPositionCollection.Insert(index, busyPosition);
			busyPositionCollection.MaxPosition = Math.Max(busyPositionCollection.MaxPosition, busyPosition.End);
			if(busyPosition.End > MaxPosition)
				maxPosition = busyPosition.End;
		}
	}
}
