/*
 * Carries a cell style and its position in the style collection; a null style or a negative index
 * is rejected.
 */
namespace CYMENEX.SyvoRia.Model {
	using System;
	using CYMENEX.Utils;

	public class StyleCollectionChangedEventArgs : EventArgs {
		public StyleCollectionChangedEventArgs(CellStyleBase newStyle, int styleIndex) {
			Guard.ArgumentNotNull(newStyle, nameof(newStyle));
			Guard.ArgumentNonNegative(styleIndex, nameof(styleIndex));
			this.NewStyle = newStyle;
			this.StyleIndex = styleIndex;
		}
		public CellStyleBase NewStyle { get; }
		public int StyleIndex { get; }
	}
}
