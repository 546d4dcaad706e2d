/*
 * Declares a factory that creates a drawing box for a drawing object and float bounds.
 */
using System.Drawing;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.TileLayout {
	public interface IDrawingBoxFactory {
		IDrawingBox Create(IDrawingObject drawingObject, RectangleF bounds);
	}
}
