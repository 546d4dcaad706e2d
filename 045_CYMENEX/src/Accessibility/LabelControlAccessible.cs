/*
 * Gives a label control an accessibility role. The role set on the label is used unless it is
 * Default, in which case static text is reported; None is reported when there is no label.
 */
using System.Data.Common;
using System.Linq.Expressions;
using System.Windows.Forms;

namespace CYMENEX.Accessibility {
    public class LabelControlAccessible: BaseControlAccessible { 
        CYMENEX.XtraEditors.LabelControl ownerLabel;

        public LabelControlAccessible(CYMENEX.XtraEditors.LabelControl owner)
            : base(owner) {
            ownerLabel = owner;
        }
        public CYMENEX.XtraEditors.LabelControl OwnerLabel {
            get { return ownerLabel; }
        }
        protected override AccessibleRole GetRole() {
            if(OwnerLabel == null) return AccessibleRole.None;
            var role = OwnerLabel.AccessibleRole;
            if(role != AccessibleRole.Default) return role;
            return AccessibleRole.StaticText;
        }


    }
}
