/*
 * Supplies expression editor element colors from a skin provider. The constructor rejects a null
 * provider, and each lookup is delegated to ColorProviderHelper with that provider. The lookup is
 * virtual so a subclass can override colors.
 */
using System.Drawing;
using CYMENEX.Skins;
using CYMENEX.Utils;
using CYMENEX.Utils.Internal;
using CYMENEX.Data.Controls.ExpressionEditor;

namespace CYMENEX.DataAccess.UI.Native.ExpressionEditor {
	public class ExpressionEditorColorProvider : IExpressionEditorColorProvider {
		readonly ISkinProvider lookAndFeel;
		public ExpressionEditorColorProvider(ISkinProvider lookAndFeel) {
			Guard.ArgumentNotNull(lookAndFeel, "lookAndFeel");
			this.lookAndFeel = lookAndFeel;
		}
		public virtual Color GetColorForElement(ExpressionElementKind elementKind) {
			return ColorProviderHelper.GetColorForElement(lookAndFeel, elementKind);
		}
	}
}
