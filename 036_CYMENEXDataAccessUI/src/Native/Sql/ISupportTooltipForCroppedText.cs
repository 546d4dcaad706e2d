/*
 * Diagram item that reports whether its text is cropped and supplies the full text.
 */
using CYMENEX.Diagram.Core;

namespace CYMENEX.DataAccess.UI.Native.Sql {
	internal interface ISupportTooltipForCroppedText : IDiagramItem {
		bool TextCropped { get; }
		string FullText { get; }
	}
}
