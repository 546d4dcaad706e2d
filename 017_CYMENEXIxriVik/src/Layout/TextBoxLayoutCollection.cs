/*
 * Maps each drawing object to its text content layout, one per key.
 */
using System.Collections.Generic;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Layout {
	#region TextBoxLayoutCollection
	public class TextBoxLayoutCollection : Dictionary<IDrawingObject, IShapeBoxTextContentLayout> {
	}
	#endregion
}
