/*
 * Sizes a template built around a single BaseEdit plus optional more/fewer buttons. The search
 * control passed to the base is null, so the search part adds no height, and only the editor and
 * button heights count.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace CYMENEX.XtraEditors.Filtering.Templates
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	[Browsable(false)]
	public class BaseEditAutoSizeHelper : ButtonAutoSizeHelper
	{
		private readonly BaseEdit baseEdit;

		public BaseEditAutoSizeHelper(BaseEdit baseEdit, SimpleButton more,
			SimpleButton fewer) : base(null, more, fewer)
		{
			this.baseEdit = baseEdit;
		}

		protected override int CalcBestMainControlHeight(XtraUserControl template)
		{
			// Fallback height used until the editor has a window handle and can measure itself.
			int result = 20;

			if (baseEdit.IsHandleCreated)
			{
				result = CalcBaseEditHeight();
			}

			// When neither loading more nor loading fewer is available, the editor's margins are
			// trimmed before they are read below.
			if (!CalcAreButtonsAvailable(template))
			{
				UpdateIndents();
			}

			result += baseEdit.Margin.Vertical;

			return result;
		}

		protected virtual int CalcBaseEditHeight()
		{
			return baseEdit.CalcMinHeight();
		}

		protected virtual void UpdateIndents()
		{
			CYMENEX.XtraEditors.Filtering.Templates.ButtonAutoSizeHelper.UpdateMarginLookupTemplateWithoutButtons(baseEdit);
		}
	}
}
