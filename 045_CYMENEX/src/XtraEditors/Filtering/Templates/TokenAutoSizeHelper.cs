/*
 * Sizes a token-edit template with a label and more/fewer buttons. When no buttons are available,
 * the bottom margins of both the token edit and the label are dropped.
 */
using CYMENEX.XtraEditors.Controls;
using System.ComponentModel;
using System.Windows.Forms;

namespace CYMENEX.XtraEditors.Filtering.Templates
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	[Browsable(false)]
	public class TokenAutoSizeHelper : BaseEditAutoSizeHelper
	{
		private readonly CYMENEX.XtraEditors.LabelControl label;

		public TokenAutoSizeHelper(CYMENEX.XtraEditors.TokenEdit token, CYMENEX.XtraEditors.LabelControl label, SimpleButton more, SimpleButton fewer) : base(token, more, fewer)
		{
			this.label = label;
		}

		/// <summary>
		/// Sealed so the label margin is always trimmed together with the editor's.
		/// </summary>
		protected sealed override void UpdateIndents()
		{
			base.UpdateIndents();
			CYMENEX.XtraEditors.Filtering.Templates.ButtonAutoSizeHelper.UpdateMarginLookupTemplateWithoutButtons(label);
		}
	}
}
