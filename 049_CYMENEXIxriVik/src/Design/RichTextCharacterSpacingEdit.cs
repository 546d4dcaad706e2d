/*
 * Supplies a character-spacing editor that keeps the indent editor's behavior but swaps in its own
 * per-unit precision table. One static table is shared by every instance and handed out through
 * the GetUnitPrecisions override.
 */
using System.ComponentModel;
using CYMENEX.IxriVik.Design.Internal;
using CYMENEX.IxriVik.Internal.Ruler;
using CYMENEX.Utils;
using CYMENEX.Data;
using DocumentUnit = CYMENEX.Office.DocumentUnit;
using UnitPrecisionDictionary = CYMENEX.Office.Design.Internal.UnitPrecisionDictionary;
using CYMENEX.Office.Design.Internal;
namespace CYMENEX.IxriVik.Design {
	#region RichTextCharacterSpacingEdit
	[DXToolboxItem(false), ToolboxTabName("DX.24.1: Rich Text Editor")]
	public class RichTextCharacterSpacingEdit : RichTextIndentEdit {
		#region Fields
		/// <summary>
		/// Built once for the class, so every editor instance returns this same dictionary object.
		/// </summary>
		static readonly SpacingUnitPrecisionDictionary unitPrecisionDictionary = new SpacingUnitPrecisionDictionary();
		#endregion
		protected internal override UnitPrecisionDictionary GetUnitPrecisions() {
			return unitPrecisionDictionary;
		}
		#region SpacingUnitPrecisionDictionary
		class SpacingUnitPrecisionDictionary : UnitPrecisionDictionary {
			internal SpacingUnitPrecisionDictionary()
				: base() {
				Add(DocumentUnit.Centimeter, 1);
				Add(DocumentUnit.Inch, 1);
				// Millimeter gets precision 0, while centimeter, inch and point each get 1.
				Add(DocumentUnit.Millimeter, 0);
				Add(DocumentUnit.Point, 1);
			}
		}
		#endregion
	}
	#endregion
}
