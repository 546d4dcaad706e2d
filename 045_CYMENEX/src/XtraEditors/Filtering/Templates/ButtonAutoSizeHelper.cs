/*
 * Extends the search-based height calculation with the height of a pair of more/fewer buttons.
 * GetBestHeight adds the taller button's height to the base result. CalcAreButtonsAvailable reads
 * the hosting editor's collection view model. Subclasses call it to decide whether to drop the
 * bottom margin through UpdateMarginLookupTemplateWithoutButtons.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using CYMENEX.Utils.Filtering.Internal;

namespace CYMENEX.XtraEditors.Filtering.Templates
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	[Browsable(false)]
	public abstract class ButtonAutoSizeHelper : SearchAutoSizeHelper
	{
		private readonly SimpleButton moreButton;
		private readonly SimpleButton fewerButton;

		public ButtonAutoSizeHelper(SearchControl search, SimpleButton more,
			SimpleButton fewer) : base(search)
		{
			fewerButton = fewer;
			moreButton = more;
		}

		/// <summary>
		/// Total is main control plus search plus padding from the base, plus the button row.
		/// </summary>
		public override int GetBestHeight(XtraUserControl template, int paddingVertical)
		{
			return base.GetBestHeight(template, paddingVertical) + CalcBestButtonHeight();
		}

		private int CalcBestButtonHeight()
		{
			int result = 0;

			// Button height counts only once a button has a handle; otherwise the row adds 0.
			if ((moreButton != null && moreButton.IsHandleCreated) ||
				(fewerButton != null && fewerButton.IsHandleCreated))
			{
				// Takes the taller button including vertical margins, e.g. heights 23 and 25 with
				// 6 px of margins give 31.
				result = Math.Max(moreButton.Height + moreButton.Margin.Vertical,
					fewerButton.Height + fewerButton.Margin.Vertical);
			}

			return result;
		}

		/// <summary>
		/// True only when the template sits in a FilterUIEditorContainerEdit whose EditValue is an
		/// ICollectionValueViewModel that can load more or fewer items.
		/// </summary>
		protected bool CalcAreButtonsAvailable(XtraUserControl template)
		{
			if (template.Parent is FilterUIEditorContainerEdit editor && editor.EditValue is ICollectionValueViewModel model)
			{
				return model.IsLoadMoreAvailable || model.IsLoadFewerAvailable;
			}

			return false;
		}

		/// <summary>
		/// Keeps the left, top and right margins and sets only the bottom to 0.
		/// </summary>
		internal static void UpdateMarginLookupTemplateWithoutButtons(Control control)
		{
			Padding margin = control.Margin;
			control.Margin = new Padding(margin.Left, margin.Top, margin.Right, 0);
		}
	}
}
