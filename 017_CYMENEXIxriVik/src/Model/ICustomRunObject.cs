/*
 * Declares the contract for custom objects held in runs. It covers cloning, painting through a
 * Painter, and conversion to a print brick or an image within given bounds. It also covers
 * measurement during layout, plain text retrieval and a properties-changed event.
 */
using System;
using System.Drawing;
using CYMENEX.Office;
using CYMENEX.Office.Utils;
using CYMENEX.XtraPrinting;
using CYMENEX.IxriVik.Layout;
using CYMENEX.IxriVik.Layout.Engine;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.History;

namespace CYMENEX.IxriVik.Model {
	public interface ICustomRunObject : ICloneable<ICustomRunObject> {
		void Export(PieceTable pieceTable, Painter painter, Rectangle bounds);
		VisualBrick GetVisualBrick(PieceTable pieceTable, Rectangle bounds);
		OfficeImage ExportToImage(PieceTable pieceTable, Rectangle bounds);
		void Measure(BoxInfo boxInfo, IObjectMeasurer measurer, CustomRun run, DocumentModelUnitToLayoutUnitConverter unitConverter);
		string GetText();
		event CustomRunPropertiesChangedEventHandler PropertiesChanged;
	}

	/// <summary>
	/// Undo and Redo each take the object to act on as an argument, so the info instance does not
	/// need to hold a reference to it.
	/// </summary>
	public interface ICustomRunPropertiesChangedInfo {
		void Undo(ICustomRunObject customRunObject);
		void Redo(ICustomRunObject customRunObject);
	}

}
