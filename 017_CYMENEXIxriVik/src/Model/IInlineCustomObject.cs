/*
 * Declares a cloneable inline object with original-size calculation, byte-array state and a
 * state-change event.
 */
using System;
using CYMENEX.Office;
using System.Drawing;

namespace CYMENEX.IxriVik.Model {
	public interface IInlineCustomObject {
		IInlineCustomObject Clone();
		Size CalculateOriginalSize(DocumentModelUnitConverter unitConverter);
		event EventHandler StateChanged;
		byte[] GetState();
		void SetState(byte[] state);
	}
}
