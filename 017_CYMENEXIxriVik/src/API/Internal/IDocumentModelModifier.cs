/*
 * Contract for objects that raise Changed and can discard cached values.
 */
using System;

namespace CYMENEX.IxriVik.API.Internal {
	#region IDocumentModelModifier
	public interface IDocumentModelModifier {
		event EventHandler Changed;
		void ResetCachedValues();
	}
	#endregion
}
