using System.Windows.Forms;
using CYMENEX.Skins;
using CYMENEX.Skins.XtraForm;
using CYMENEX.LookAndFeel;
using CYMENEX.Utils;
using CYMENEX.Utils.Painter;
using CYMENEX.Skins.XtraForm.Painter;
using CYMENEX.Utils.ViewInfo;
using CYMENEX.Utils.Parameters;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Drawing.Helpers;
using CYMENEX.XtraEditors.Internal;

namespace CYMENEX.XtraEditors
{
    /// <summary>
    /// This class paints XtraMessageBox Form
    /// </summary>
    public class XtraMessageBoxFormPainter : FormPainter
    {
        /// <summary>
        /// Creates a new instance of XtraMessageBoxFormPainter class
        /// </summary>
        /// <param name="owner">Parent Control</param>
        /// <param name="provider">Skin Provider</param>
        public XtraMessageBoxFormPainter(Control owner, ISkinProvider provider)
            : base(owner, provider)
        {
        }

        /// <summary>
        /// Gets <see cref="XtraBaseForm"/>
        /// </summary>
        protected XtraBaseForm OwnerForm
        {
            // Null when the owner is not an XtraBaseForm.
            get { return XtraFormOwner as XtraBaseForm; }
        }

        /// <summary>
        /// Determines whether close button in form caption is disabled or not.
        /// </summary>
        protected override bool IsCloseButtonDisabled
        {
            // The buttons of the owner's message decide whether the caption close button is
            // disabled. OwnerForm is dereferenced without a check, so this assumes the painter's
            // owner is an XtraBaseForm that carries a message.
            get { return XtraMessageHelper.CanDisableCloseButton(OwnerForm.Message.Buttons); }
        }
    }
}
