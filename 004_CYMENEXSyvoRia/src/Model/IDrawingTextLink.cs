/*
 * A model part with a settable text link string and its text properties.
 */
namespace CYMENEX.SyvoRia.Model {
	public interface IDrawingTextLink : CYMENEX.Office.IDocumentModelPart {
		string TextLink { get; set; }
		TextProperties TextProperties { get; }
	}
}
