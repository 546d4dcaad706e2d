/*
 * Internal font families; None is -1, so the zero default is Auto.
 */
using CYMENEX.SyvoRia.Forms;

namespace CYMENEX.SyvoRia.Import.XmlSpreadsheet2003 {
	#region Font family
	enum Xml2003FontFamily {
		None = -1, Auto = 0, Roman = 1, Swiss = 2, Modern = 3, Script = 4, Decorative = 5
	}
	#endregion
}
