/*
 * Abstract text run for a form field that owns a FormFieldProperties object bound to its
 * paragraph's piece table. It lets the caret sit before it, refuses to be trimmed to fit a width
 * and never merges with a following run.
 */
using CYMENEX.IxriVik;
using CYMENEX.Office.Model;
using CYMENEX.Utils;
namespace CYMENEX.IxriVik.Model {
	#region FormFieldRun
	public abstract class FormFieldRun : TextRunBase {
		#region Fields
		readonly FormFieldProperties formFieldProperties;
		#endregion
		public FormFieldRun(Paragraph paragraph)
			: base(paragraph) {
			// PieceTable comes from the base run, which the base(paragraph) call has already set
			// up by this point.
			this.formFieldProperties = new FormFieldProperties(PieceTable);
		}
		#region Properties
		public FormFieldProperties FormFieldProperties { get { return formFieldProperties; } }
		public override bool CanPlaceCaretBefore { get { return true; } }
		#endregion
		/// <summary>
		/// Always reports failure, so layout cannot shrink this run to fit maxWidth.
		/// </summary>
		protected internal override bool TryAdjustEndPositionToFit(Layout.Engine.BoxInfo boxInfo, int maxWidth, Layout.Engine.IObjectMeasurer measurer) {
			return false;
		}
		public override bool CanJoinWith(TextRunBase nextRun) {
			// A null nextRun throws through Guard before the method returns false.
			Guard.ArgumentNotNull(nextRun, "nextRun");
			return false;
		}
	}
	#endregion
}
