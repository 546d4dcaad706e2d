/*
 * Extends the form shadow with calls that force it active, set its opacity, redraw it or
 * reposition it, plus a counter that holds back z-order updates. The shadow windows are created as
 * popup shadow windows, and they show only for a form that has a handle and a nonzero size.
 */
using System.Windows.Forms;

namespace CYMENEX.Utils.FormShadow
{
    public class PopupFormShadow : XtraFormShadow
    {
        public ShadowResizeDirection ResizeDirection { get; set; }
        public Control ForcedActiveControl { get; set; }

        public PopupFormShadow(IFormShadowClient client) : base(client)
        {
            ResizeDirection = ShadowResizeDirection.All;
        }

        protected override ShadowWindow CreateShadowWindow(ShadowWindowTypes hdt)
        {
            return new PopupFormShadowWindow(this, hdt);
        }

        /// <summary>
        /// Marks the shadow active before making its windows visible; the Shadow update is skipped
        /// when Shadow is null.
        /// </summary>
        public void ForceActivate()
        {
            SetIsActiveCore(true);
            if (Shadow != null)
                Shadow.IsActive = true;
            SetShadowWindowsVisibility(true);
        }

        public void ForceSetOpacity(byte opacity)
        {
            if (Shadow != null)
                Shadow.Opacity = opacity;
            SetShadowWindowsVisibility(true);
        }

        public void ForceRefresh()
        {
            if (Shadow != null)
                Shadow.RenderShadowWindowCore();
        }

        public void ForceShowShadow()
        {
            if (Shadow != null)
                Shadow.UpdateWindowPosCore(true);
        }

        protected internal override bool ShouldShowShadowWindow
        {
            get { return Form != null && Form.IsHandleCreated && Form.Width > 0 && Form.Height > 0 && (!IsDesignMode || ShouldShowShadowInDesignMode); }
        }

        /// <summary>
        /// This is a nesting count: two LockUpdateZOrder calls need two unlocks before the z-order
        /// check runs again.
        /// </summary>
        int lockUpdateZOrder;

        public void LockUpdateZOrder() { lockUpdateZOrder++; }
        public void UnlockUpdateZOrder() { if (--lockUpdateZOrder == 0 && Shadow != null) Shadow.CheckZOrder(); }
        protected internal override bool SuppressUpdateZOrder { get { return lockUpdateZOrder > 0; } }
    }
}
