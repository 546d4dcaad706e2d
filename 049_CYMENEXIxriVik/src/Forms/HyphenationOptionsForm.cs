/*
 * Loads two hyphenation flags from a HyphenationInfo into check boxes, then writes the check
 * states back into that same object only when OK is clicked; Cancel closes without changing it.
 */
using System;
using System.Windows.Forms;

using CYMENEX.XtraEditors;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Services.Implementation;

namespace CYMENEX.IxriVik.Forms
{
	public partial class HyphenationOptionsForm : XtraForm
    {
		readonly IRichEditControl control;
		readonly HyphenationInfo hyphenationInfo;

		/// <summary>
		/// Leaves both fields null and never fills the check boxes.
		/// </summary>
		public HyphenationOptionsForm()
        {
			InitializeComponent();
		}
		public HyphenationOptionsForm(IRichEditControl control, HyphenationInfo hyphenationInfo)
        {
			Guard.ArgumentNotNull(control, "control");
			Guard.ArgumentNotNull(hyphenationInfo, "hyphenationInfo");
			this.control = control;
			this.hyphenationInfo = hyphenationInfo;

			InitializeComponent();

			// Must follow InitializeComponent, which creates the check boxes.
			UpdateElements();
		}	
		public HyphenationInfo HyphenationInfo { get { return hyphenationInfo; } }
		#region UpdateElements
		private void UpdateElements()
		{
			chkHyphenateDocument.Checked = hyphenationInfo.HyphenateDocument;
			chkHyphenateCAPS.Checked = hyphenationInfo.HyphenateCaps;
		}
		#endregion
		void BtnOk_Click(object sender, EventArgs e)
		{
			// Changes the caller's object in place, so callers read the result after OK.
			hyphenationInfo.HyphenateDocument = chkHyphenateDocument.Checked;
			hyphenationInfo.HyphenateCaps = chkHyphenateCAPS.Checked;
			DialogResult = DialogResult.OK;
		}
	}
}
