/*
 * Declares a drawing object holder that accepts container visitors, exposes layout flags and a
 * settable size, and receives child changes and cache resets.
 */
using System.Drawing;
using CYMENEX.IxriVik.Layout;
using CYMENEX.Office.Drawing;
using CYMENEX.Office;

namespace CYMENEX.IxriVik.Model {
	public interface IDrawingObjectContainer : IDrawingObjectContainerAcceptor, IPieceTableObjectAccessor {
		bool FitToContent { get; }
		bool HorizontalRule { get; }
		bool NoShade { get; }
		SizeF Size { get; set; }
		void OnChildChanged(DrawingObjectChangeType changeType);
		void ResetCachedImage();
	}
}
