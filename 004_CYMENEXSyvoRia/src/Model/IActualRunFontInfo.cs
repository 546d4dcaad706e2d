/*
 * Read-only font of a text run, adding Color and TextRotation to the base font interfaces, with
 * GetFontInfo returning a FontInfo.
 */
using System.Drawing;
using CYMENEX.Export.Xl;
using CYMENEX.Office.Drawing;

namespace CYMENEX.SyvoRia.Model {
	public interface IActualRunFontInfo : IFontInfo, IFontInfoKey {
		Color Color { get; }
		int TextRotation { get; }
		FontInfo GetFontInfo();
	}
}
