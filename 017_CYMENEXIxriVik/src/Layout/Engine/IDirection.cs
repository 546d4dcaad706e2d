/*
 * Declares the direction-dependent operations the layout engine performs on box collections, box
 * ranges and horizontal coordinates, and IsRTL tells which direction an implementation handles.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
namespace CYMENEX.IxriVik.Layout.Engine {
	#region IDirection
	public interface IDirection {
		bool IsRTL { get; }
		int Distance(int end, int start);
		int GetLastBoxIndex(IBoxCollectionVisualOrder collection);
		int GetFirstBoxIndex(IBoxCollectionVisualOrder collection);
		int GetLastBoxIndex(RowBoxRange range);
		int GetFirstBoxIndex(RowBoxRange range);
		Box GetLastBox(IBoxCollectionVisualOrder collection);
		Box GetBoxBeforeLast(IBoxCollectionVisualOrder collection);
		Box GetFirstBox(IBoxCollectionVisualOrder collection);
		bool IsConterminal(Box first, Box second);
		IEnumerable<Box> Iterate(IBoxCollectionVisualOrder collection, int from, int to);
		int IterateReversed(IBoxCollectionVisualOrder collection, int from, int to, Func<int, Box, bool> action);
		int PreviousBoxIndex(int index);
		int NextBoxIndex(int index);
		/// <summary>
		/// Rectangle is a struct, so these parameters are passed by ref; that lets SetStart,
		/// SetWidth and Offset change the caller's rectangle rather than a copy.
		/// </summary>
		int GetStart(ref Rectangle rect);
		int GetEnd(ref Rectangle rect);
		void SetStart(ref Rectangle rect, int start);
		void SetWidth(ref Rectangle rect, int width);
		void Offset(ref Rectangle rect, int dx);
		int Offset(int a, int dx);
		int GetNearest(int a, int b);
		int GetFarest(int a, int b);
		bool CheckAfterOrEqual(int value, int obstacle);
		bool CheckAfter(int value, int obstacle);
	}
	#endregion
}
