/*
 * Two stateless singleton strategies implement IDirection, so layout code can be written once in
 * terms of start, end, first, last, next and previous and still run for either text direction.
 * LTRDirection maps start to a rectangle's left edge, the first box to index 0 and "next" to a
 * higher index. RTLDirection mirrors each of these mappings: start is the right edge, the first
 * box is the last index, offsets subtract, and "nearest" and "after" comparisons are reversed. The
 * constructors are private, so callers reach each strategy through its Instance property.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace CYMENEX.IxriVik.Layout.Engine
{
	public class LTRDirection : IDirection
	{
		public static IDirection Instance { get { return instance; } }
		LTRDirection()
		{
		}
		#region IDirection Members
		public bool IsRTL
		{
			get { return false; }
		}
		/// <summary>
		/// The result is positive when end lies after start in reading order: with end 30 and start
		/// 10 this gives 20, and the RTL version gives the same 20 for start 30 and end 10.
		/// </summary>
		public int Distance(int end, int start)
		{
			return end - start;
		}
		public int GetLastBoxIndex(IBoxCollectionVisualOrder collection)
		{
			return collection.Count - 1;
		}
		public int GetFirstBoxIndex(IBoxCollectionVisualOrder collection)
		{
			return 0;
		}
		public int GetLastBoxIndex(RowBoxRange range)
		{
			return range.LastBoxIndex;
		}
		public int GetFirstBoxIndex(RowBoxRange range)
		{
			return range.FirstBoxIndex;
		}
		public Box GetLastBox(IBoxCollectionVisualOrder collection)
		{
			return collection.Last;
		}
		/// <summary>
		/// This needs at least two boxes; with one box the index is -1.
		/// </summary>
		public Box GetBoxBeforeLast(IBoxCollectionVisualOrder collection)
		{
			return collection[collection.Count - 2];
		}
		public Box GetFirstBox(IBoxCollectionVisualOrder collection)
		{
			return collection.First;
		}
		/// <summary>
		/// The result is true when the second box's right edge touches the first box's left edge.
		/// </summary>
		public bool IsConterminal(Box first, Box second)
		{
			return second.Bounds.Right == first.Bounds.Left;
		}
		public IEnumerable<Box> Iterate(IBoxCollectionVisualOrder collection, int from, int to)
		{
			for (int i = from; i <= to; i++)
				yield return collection[i];
		}
		/// <summary>
		/// This walks from to down to from and returns the index of the first box for which action
		/// returns true. If no box matches, it returns from - 1, which lies outside the range.
		/// </summary>
		public int IterateReversed(IBoxCollectionVisualOrder collection, int from, int to, Func<int, Box, bool> action)
		{
			for (int i = to; i >= from; i--)
				if (action.Invoke(i, collection[i]))
					return i;
			return from - 1;
		}
		public int PreviousBoxIndex(int index)
		{
			return index - 1;
		}
		public int NextBoxIndex(int index)
		{
			return index + 1;
		}
		#region Low level methods
		public int GetStart(ref Rectangle rect)
		{
			return rect.Left;
		}
		public int GetEnd(ref Rectangle rect)
		{
			return rect.Right;
		}
		public void SetStart(ref Rectangle rect, int start)
		{
			rect.X = start;
		}
		public void SetWidth(ref Rectangle rect, int width)
		{
			rect.Width = width;
		}
		public void Offset(ref Rectangle rect, int dx)
		{
			rect.X += dx;
		}
		public int Offset(int a, int dx)
		{
			return a + dx;
		}
		public int GetNearest(int a, int b)
		{
			return Math.Min(a, b);
		}
		public int GetFarest(int a, int b)
		{
			return Math.Max(a, b);
		}
		public bool CheckAfterOrEqual(int value, int obstacle)
		{
			return value >= obstacle;
		}
		public bool CheckAfter(int value, int obstacle)
		{
			return value > obstacle;
		}
		#endregion
		#endregion
		/// <summary>
		/// The single shared instance is created when the type is initialised and is returned by
		/// Instance.
		/// </summary>
		static readonly LTRDirection instance = new LTRDirection();
	}
	public class RTLDirection : IDirection
	{
		public static IDirection Instance { get { return instance; } }
		RTLDirection()
		{
		}
		#region IDirection Members
		public bool IsRTL
		{
			get { return true; }
		}
		public int Distance(int end, int start)
		{
			return start - end;
		}
		public int GetLastBoxIndex(IBoxCollectionVisualOrder collection)
		{
			return 0;
		}
		public int GetFirstBoxIndex(IBoxCollectionVisualOrder collection)
		{
			return collection.Count - 1;
		}
		/// <summary>
		/// The range's indices are swapped because in right-to-left order the row's first visual
		/// box is the one with the highest index.
		/// </summary>
		public int GetLastBoxIndex(RowBoxRange range)
		{
			return range.FirstBoxIndex;
		}
		public int GetFirstBoxIndex(RowBoxRange range)
		{
			return range.LastBoxIndex;
		}
		public Box GetLastBox(IBoxCollectionVisualOrder collection)
		{
			return collection.First;
		}
		public Box GetBoxBeforeLast(IBoxCollectionVisualOrder collection)
		{
			return collection[1];
		}
		public Box GetFirstBox(IBoxCollectionVisualOrder collection)
		{
			return collection.Last;
		}
		public bool IsConterminal(Box first, Box second)
		{
			return first.Bounds.Right == second.Bounds.Left;
		}
		public IEnumerable<Box> Iterate(IBoxCollectionVisualOrder collection, int from, int to)
		{
			// Here from is the higher index, so from 4 and to 2 yields the boxes at 4, 3 and 2.
			for (int i = from; i >= to; i--)
				yield return collection[i];
		}
		/// <summary>
		/// This walks upward from to until from. If no box matches, it returns from + 1, the index
		/// just past the range on the RTL side.
		/// </summary>
		public int IterateReversed(IBoxCollectionVisualOrder collection, int from, int to, Func<int, Box, bool> action)
		{
			for (int i = to; i <= from; i++)
				if (action.Invoke(i, collection[i]))
					return i;
			return from + 1;
		}
		public int PreviousBoxIndex(int index)
		{
			return index + 1;
		}
		public int NextBoxIndex(int index)
		{
			return index - 1;
		}
		#region Low level methods
		public int GetStart(ref Rectangle rect)
		{
			return rect.Right;
		}
		public int GetEnd(ref Rectangle rect)
		{
			return rect.Left;
		}
		/// <summary>
		/// The start is the right edge, so with start 100 and width 30, X becomes 70 and Right
		/// stays 100.
		/// </summary>
		public void SetStart(ref Rectangle rect, int start)
		{
			rect.X = start - rect.Width;
		}
		/// <summary>
		/// The right edge is kept fixed: with X 70 and width 30, a new width of 20 moves X to 80,
		/// and Right stays 100.
		/// </summary>
		public void SetWidth(ref Rectangle rect, int width)
		{
			rect.X += rect.Width - width;
			// The width is assigned after X because the line above needs the old width.
			rect.Width = width;
		}
		public void Offset(ref Rectangle rect, int dx)
		{
			rect.X -= dx;
		}
		public int Offset(int a, int dx)
		{
			return a - dx;
		}
		/// <summary>
		/// In right-to-left order the coordinate nearest the start is the larger one.
		/// </summary>
		public int GetNearest(int a, int b)
		{
			return Math.Max(a, b);
		}
		public int GetFarest(int a, int b)
		{
			return Math.Min(a, b);
		}
		public bool CheckAfterOrEqual(int value, int obstacle)
		{
			return value <= obstacle;
		}
		public bool CheckAfter(int value, int obstacle)
		{
			return value < obstacle;
		}
		#endregion
		#endregion
		static readonly RTLDirection instance = new RTLDirection();
	}
}
