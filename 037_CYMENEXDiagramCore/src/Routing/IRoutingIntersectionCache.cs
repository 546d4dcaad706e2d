/*
 * Collects items and returns candidates for the segment from the current point to its neighbor.
 */
using System.Collections.Generic;
using System.Windows;

namespace CYMENEX.Diagram.Core.Routing {
	internal interface IRoutingIntersectionCache<T> {
		void AddItem(T item);
		IEnumerable<T> GetElements(Point current, Point neighbor);
	}
}
