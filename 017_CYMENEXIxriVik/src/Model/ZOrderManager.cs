/*
 * Moves objects in a stacking list by rewriting only their ZOrder values, treating list position
 * as stacking order with the last element frontmost. Normalize renumbers everything compactly.
 * Front objects with non-negative ZOrder get consecutive values from 10 (or from 0 when the lowest
 * is 0). Behind-document and negative objects are numbered upward from short.MinValue and marked
 * behind the document.
 */
using System;
using System.Collections.Generic;

namespace CYMENEX.IxriVik.Model {
	#region class ZOrderManager
	public class ZOrderManager {
		/// <summary>
		/// Normalize's first value for the front group unless its lowest ZOrder is 0.
		/// </summary>
		private const byte ZOrderStart = 10;
		/// <summary>
		/// Numbering behind-document objects from here keeps them below every front value.
		/// </summary>
		private const int ZOrderStartBackmost = short.MinValue;
		/// <summary>
		/// The object goes one above the last element. The last index itself and out-of-range
		/// indices are ignored.
		/// </summary>
		public virtual void BringToFront(IList<IZOrderedObject> objects, int objectIndex) {
			int maxIndex = objects.Count - 1;
			if (objectIndex >= maxIndex || objectIndex < 0)
				return;
			objects[objectIndex].ZOrder = objects[maxIndex].ZOrder + 1;
		}
		public virtual void BringForward(IList<IZOrderedObject> objects, int objectIndex) {
			int maxIndex = objects.Count - 1;
			if (objectIndex >= maxIndex || objectIndex < 0)
				return;
			if (objectIndex < maxIndex) { 
				// If the two objects above hold adjacent values, the object first swaps values
				// with its upper neighbour. Example: 1,2,3, moving index 0, swaps to 2,1,3, then
				// index 0 becomes 1+1, giving 2,1,3.
				if (objectIndex + 2 <= maxIndex && objects[objectIndex + 2].ZOrder - objects[objectIndex + 1].ZOrder == 1)
					Swap(objects, objectIndex, objectIndex + 1);
				objects[objectIndex].ZOrder = objects[objectIndex + 1].ZOrder + 1;
			}
		}
		/// <summary>
		/// Exchanges ZOrder values only. List positions stay as they are.
		/// </summary>
		void Swap(IList<IZOrderedObject> objects, int objectIndex, int secondIndex) {
			int tmp = objects[objectIndex].ZOrder;
			objects[objectIndex].ZOrder = objects[secondIndex].ZOrder;
			objects[secondIndex].ZOrder = tmp;
		}
		/// <summary>
		/// Bumps objects from from+1 up to to-1 by one, stopping at the first one already at least
		/// one above its predecessor.
		/// </summary>
		void IncrementZOrders(IList<IZOrderedObject> floatingObjectList, int from, int to) {
			for (int i = from + 1; i < to; i++) {
				if (floatingObjectList[i].ZOrder - floatingObjectList[i - 1].ZOrder >= 1)
					break;
				floatingObjectList[i].ZOrder++;
			}
		}
		public virtual void SendBackward(IList<IZOrderedObject> objects, int objectIndex) {
			if (objectIndex <= 0 || objectIndex > objects.Count - 1)
				return;
			// Mirror of BringForward: swap with the lower neighbour when the two objects below
			// hold adjacent values, then drop one below that neighbour.
			if (objectIndex - 2 >= 0 && Math.Abs(objects[objectIndex - 1].ZOrder - objects[objectIndex - 2].ZOrder) == 1)
				Swap(objects, objectIndex, objectIndex - 1);
			objects[objectIndex].ZOrder = objects[objectIndex - 1].ZOrder - 1;
		}
		public virtual void SendToBack(IList<IZOrderedObject> objects, int objectIndex) {
			if (objectIndex < 0 || objectIndex > objects.Count - 1)
				return;
			// With a bottom value of at least 1, the object goes one below it. Otherwise it takes
			// 0, the bottom object rises by one, and the objects in between are pushed up. Index 0
			// only runs the increment pass.
			int tmp = objects[0].ZOrder;
			if (objectIndex == 0)
				IncrementZOrders( objects, 0, objects.Count - 1);
			else if (objects[0].ZOrder >= 1)
				objects[objectIndex].ZOrder = tmp - 1;
			else {
				objects[objectIndex].ZOrder = 0;
				objects[0].ZOrder++;
				IncrementZOrders(objects, 0, objectIndex);
			}
		}
		public void Normalize(IList<IZOrderedObject> objects) {
			List<IZOrderedObject> front = new List<IZOrderedObject>(objects.Count);
			List<IZOrderedObject> back = new List<IZOrderedObject>(objects.Count);
			List<IZOrderedObject> swall = new List<IZOrderedObject>(objects.Count);
			foreach (IZOrderedObject current in objects) {
				if (current.IsBehindDoc)
					swall.Add(current);
				else if (current.ZOrder >= 0)
					front.Add(current);
				else
					back.Add(current);
			}
			Comparison<IZOrderedObject> comparer = (x, y) => Math.Sign(x.ZOrder - y.ZOrder);
			front.Sort(comparer);
			back.Sort(comparer);
			swall.Sort(comparer);
			// Negative front objects are placed after the behind-document ones, and the loop below
			// marks them IsBehindDoc.
			swall.AddRange(back);
			int currentZOrder = ZOrderStart;
			IZOrderedObject lastProcessedObject = null;
			foreach (IZOrderedObject current in front) {
				if (lastProcessedObject == null)
					currentZOrder = current.ZOrder == 0 ? 0 : ZOrderStart;
				else if (current.ZOrder != lastProcessedObject.ZOrder)
					currentZOrder++;
				current.ZOrder = currentZOrder;
				lastProcessedObject = current;
			}
			lastProcessedObject = null;
			int lastOldZOrder = 1;
			currentZOrder = ZOrderStartBackmost;
			foreach (IZOrderedObject current in swall) {
				if (lastProcessedObject == null)
					lastOldZOrder = current.ZOrder;
				else if (current.ZOrder != lastOldZOrder)
					currentZOrder++;
				current.IsBehindDoc = true;
				// The original value is saved before the overwrite, so objects tied in their old
				// values share one new value.
				lastOldZOrder = current.ZOrder;
				current.ZOrder = currentZOrder;
				lastProcessedObject = current;
			}
		}
	}
	#endregion
}
