/*
 * Supplies the gridline, fore and back colors taken from a skin.
 */
using System.Drawing;
namespace CYMENEX.SyvoRia.Model {
	public interface IDocumentModelSkinColorProvider {
		Color SkinGridlineColor { get; }
		Color SkinForeColor { get; }
		Color SkinBackColor { get; }
	}
}
