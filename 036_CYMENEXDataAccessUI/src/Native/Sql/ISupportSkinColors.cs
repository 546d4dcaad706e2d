/*
 * Lets an element update its colors from a given skin provider.
 */
using CYMENEX.Skins;

namespace CYMENEX.DataAccess.UI.Native.Sql {
	internal interface ISupportSkinColors {
		void UpdateSkinColors(ISkinProvider lookAndFeel);
	}
}
