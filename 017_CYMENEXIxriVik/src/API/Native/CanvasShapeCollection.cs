/*
 * Narrows NestedShapeCollection for canvases; the new Remove, RemoveAt and Clear hide the base
 * members, so a call binds by the reference's static type.
 */
using System.Diagnostics.CodeAnalysis;
using CYMENEX.Office.Layout;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Layout;
using CYMENEX.Utils;

namespace CYMENEX.IxriVik.API.Native {
	#region CanvasShapeCollection
	public interface CanvasShapeCollection : NestedShapeCollection {
		new void Remove(NestedShape shape);
		new void RemoveAt(int index);
		new void Clear();
	}
	#endregion
}
