/*
 * Narrows the base helper to work with a CheckedComboBoxEdit and two SimpleButtons, adding no
 * logic of its own.
 */
using System.Runtime.CompilerServices;


namespace CYMENEX.XtraEditors.Filtering.Templates {
    using CYMENEX.XtraEditors;
    using System.ComponentModel;

    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public class DropDownAutoSizeHelper : BaseEditAutoSizeHelper {
        /// <summary>
        /// Hands all three controls unchanged to the base constructor.
        /// </summary>
        public DropDownAutoSizeHelper(CheckedComboBoxEdit dropDown, SimpleButton more, SimpleButton fewer) : base(dropDown, more, fewer) {
        }
    }
}
