/*
 * Graphic frame settings: published flag, macro name and transform.
 */
using CYMENEX.Office.Drawing;
namespace CYMENEX.SyvoRia.Model {
	public interface IGraphicFrameInfo {
		bool IsPublished { get; set; }
		string Macro { get; set; }
		Transform2D Transform2D { get; }
	}
}
