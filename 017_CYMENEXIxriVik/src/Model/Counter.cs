/*
 * Assigns running numbers to note runs in a piece table, caching each number with its run position
 * so repeated lookups return the same value. Counter appends items as new positions are numbered,
 * finds them with a binary search driven by CounterItemComparable, and can roll numbering back
 * from a position. ExplicitCounter always returns one fixed value and ignores every reset call.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using CYMENEX.Utils;

namespace CYMENEX.IxriVik.Model;
public class Counter : INoteCounter {
	public const int DefaultValue = 1;
	private readonly NoteCollection notes;
	readonly List<CounterItem> items = new ();
	int nextValue;
	public Counter (NoteCollection notes) {
		this.notes = notes;
	}
	public void Reset () {
		items.Clear();
		this.nextValue = DefaultValue;
	}
	/// <summary>
	/// Drops the found item and every item after it, then resumes numbering from the first dropped
	/// item's value. If the search lands past the end, nothing changes.
	/// </summary>
	public void ResetFrom (RunIndex position) {
		int index = Algorithms.BinarySearchReverseOrder(items, new CounterItemComparable(position));
		if (index < 0)
			index = ~index;
		if (index >= items.Count)
			return;
		CounterItem item = items[index];
		items.RemoveRange(index, items.Count - index);
		this.nextValue = item.Value;
	}
	protected internal List<CounterItem> InnerItems { get { return items; } }
	protected internal bool HasItems { get { return items.Count > 0; } }
	/// <summary>
	/// Runs without a note get DefaultValue and are not recorded. A cached position returns its
	/// stored value. Otherwise the assert expects the position to fall after every stored item, and
	/// earlier hidden notes are numbered first so they take their values before this run.
	/// </summary>
	public int GetValue (PieceTable pieceTable, RunIndex position) {
		TextRunBase run = pieceTable.Runs[position];
		if (run.GetNote() == null)
			return DefaultValue;
		int index = Algorithms.BinarySearchReverseOrder(items, new CounterItemComparable(position));
		if (index >= 0)
			return items[index].Value;
		Debug.Assert(~index >= items.Count);
		ProcessHiddenNotes(position);
		CounterItem item = AddItem(position);
		return item.Value;
	}
	CounterItem AddItem (RunIndex position) {
		CounterItem item = new CounterItem(position, this.nextValue);
		items.Add(item);
		this.nextValue++;
		return item;
	}
	/// <summary>
	/// Walks notes backward from the one before position while their referenced runs are hidden,
	/// collecting note runs the visible filter does not show. They are added in reverse, earliest
	/// first, to keep item order.
	/// </summary>
	void ProcessHiddenNotes (RunIndex position) {
		int noteIndex = notes.FindIndex(position);
		Debug.Assert(noteIndex >= 0);
		int i = noteIndex - 1;
		List<RunIndex> indices = new ();
		while (i >= 0) {
			TextRunBase referencedRun = notes[i].GetReferencedRun();
			if (!referencedRun.Hidden)
				break;
			if (referencedRun is NoteRun) {
				RunIndex referencedRunIndex = referencedRun.GetRunIndex();
				var vim = referencedRun.PieceTable.VisibleTextFilter;
				if (vim.IsRunVisible(referencedRunIndex))
					break;
				indices.Add(referencedRunIndex);
			}
			i--;
		}
		for (int j = indices.Count - 1; j >= 0; j--)
			AddItem(indices[j]);
	}
	/// <summary>
	/// The next value becomes the item count plus value, so 3 items and a value of 1 give 4.
	/// </summary>
	public void IncreaseNextValue (int value) {
		this.nextValue = items.Count + value;
	}
	public void ResetNextValue () {
		this.nextValue = DefaultValue;
	}
}
public class ExplicitCounter : INoteCounter {
	readonly int value;
	public ExplicitCounter (int value) {
		this.value = value;
	}
	public int GetValue (PieceTable pieceTable, RunIndex position) {
		return this.value;
	}
	public void Reset () {
	}
	public void ResetFrom (RunIndex position) {
	}
	public void IncreaseNextValue (int value) {
	}
	public void ResetNextValue () {
	}
}
public class CounterItem {
	readonly RunIndex position;
	readonly int value;
	public CounterItem (RunIndex position, int value) {
		this.position = position;
		this.value = value;
	}
	public RunIndex Position { get { return position; } }
	public int Value { get { return this.value; } }
}
public class CounterItemComparable : IComparable<CounterItem> {
	readonly RunIndex position;
	public CounterItemComparable (RunIndex position) {
		this.position = position;
	}
	public RunIndex Position { get { return position; } }
	/// <summary>
	/// The result is inverted: a search position before the item's position compares as greater.
	/// </summary>
	public int CompareTo (CounterItem item) {
		RunIndex itemPosition = item.Position;
		if (position < itemPosition)
			return 1;
		if (position > itemPosition)
			return -1;
		return 0;
	}
}
