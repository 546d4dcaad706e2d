/*
 * Line spacing kinds with fixed explicit numbers 0 to 5, Single first.
 */
using System;
namespace CYMENEX.IxriVik.Model {
	#region ParagraphLineSpacing
	public enum ParagraphLineSpacing {
		Single = 0,
		Sesquialteral = 1,
		Double = 2,
		Multiple = 3,
		Exactly = 4,
		AtLeast = 5
	}
	#endregion
}
