/*
 * Describes one shown flyout tool form: the form, its content control, its controller, the owner
 * control captured at creation, and changeable flags for immediate mode and hiding.
 * NullToolFormObjectInfo provides an empty instance whose IsNull is true and which never reports
 * itself active or animating. Callers can therefore test IsNull instead of checking for a null
 * reference.
 */
using System.Windows.Forms;

namespace CYMENEX.Utils {
   public class ToolFormObjectInfo {
      public ToolFormObjectInfo(FlyoutPanelToolForm form, Control contentControl, bool immediate, IFlyoutPanelPopupController controller = null) {
         this.hiding = false;
         this.immediate = immediate;
         Form = form;
         Controller = controller;
         ContentControl = contentControl;
         // The owner control is taken once from the form's OwnerControl, so later changes on the
         // form are not reflected here; a null form gives null.
         RealOwnerControl = form != null ? form.OwnerControl : null;
      }
      protected internal virtual bool IsNull {
         get { return false; }
      }
      bool immediate;
      protected internal bool Immediate { get { return immediate; } }
      bool hiding;
      protected internal void SetHidingFlag() {
         hiding = true;
      }
      protected internal void ResetHidingFlag() {
         hiding = false;
      }
      protected internal void SetMode(bool immediate) {
         this.immediate = immediate;
      }
      protected internal bool IsHiding { get { return hiding; } }
      protected internal IFlyoutPanelPopupController Controller { get; private set; }
      /// <summary>
      /// Active means the form exists and is visible; for example, a form that has been hidden
      /// gives false.
      /// </summary>
      public virtual bool IsActive { get { return Form != null && Form.Visible; } }
      public virtual bool IsAnimationActive { get { return Form != null && Form.IsAnimationActive; } }
      protected internal bool IsBeakForm { get { return Form is FlyoutPanelBeakForm; } }
      public FlyoutPanelToolForm Form { get; private set; }
      public Control ContentControl { get; private set; }
      public Control RealOwnerControl { get; private set; }
   }
   sealed class NullToolFormObjectInfo : ToolFormObjectInfo {
      public NullToolFormObjectInfo()
         : base(null, null, false, null) {
      }
      public override bool IsActive {
         get { return false; }
      }
      public override bool IsAnimationActive {
         get { return false; }
      }
      protected internal override bool IsNull {
         get { return true; }
      }
   }
}
