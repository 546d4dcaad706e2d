/*
 * Text properties, a flag for their presence, a transform and a text-rectangle switch for a
 * DrawingML shape.
 */
using CYMENEX.Office.Drawing;
namespace CYMENEX.SyvoRia.Model {
	public interface IDrawingMLTextShape {
		bool HasTextProperties { get; }
		TextProperties TextProperties { get; }
		bool UseShapeTextRectangle { get; }
		Transform2D Transform2D { get; }
	}
}
