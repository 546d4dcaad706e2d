/*
 * Tracks an image dragged over controls and applies it to a drop region. Each drag position
 * resolves the window under the point to a control that implements ISupportImageDragDrop and is
 * sited or in design mode. When the hovered control changes, painting is unhooked from the old
 * control, the new control's drop targets are fetched, and its Paint is hooked to draw them. The
 * current target is the region under the mouse. Callers call OnImageDrag repeatedly and then
 * OnImageDrop. AllowDrop reports whether a target is under the cursor.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace CYMENEX.Utils.Design.ImagePickerAddon {
    public class DragDropHandler {
        IEnumerable<IImageDropInfo> fDropTargets;
        IImageDropInfo fCurrentDropTarget;
        Control hoveredControl;

        [DllImport("user32.dll")]
        static extern IntPtr WindowFromPoint(Point point);

        Control HoveredControl {
            get { return hoveredControl; }
            set {
                if(hoveredControl == value) return;
                var prev = hoveredControl;
                hoveredControl = value;
                OnHoveredChanged(prev, hoveredControl);
            }
        }
        /// <summary>
        /// Refreshing the previous control erases its overlay once its paint handler is removed.
        /// Null targets are filtered lazily, so the filter reruns each time painting or hit testing
        /// enumerates the targets.
        /// </summary>
        void OnHoveredChanged(Control prev, Control current) {
            if(prev != null) {
                prev.Paint -= HoveredControl_Paint;
                prev.Refresh();
                fDropTargets = null;
            }
            if(current != null) {
                fDropTargets = (current as ISupportImageDragDrop).GetDropTargets();
                fDropTargets = fDropTargets == null ? null : fDropTargets.Where(x => x != null);
                current.Paint += HoveredControl_Paint;
            }
        }
        public void OnImageDrag(Point pt) {
            Control control = ControlFromPoint(pt);
            OnImageDrag(control);
        }
        /// <summary>
        /// A null control clears the current target. Otherwise the control is repainted so the
        /// overlay shows the newly active target.
        /// </summary>
        public void OnImageDrag(Control ctrl) {
            HoveredControl = ctrl;
            if(HoveredControl != null) {
                fCurrentDropTarget = GetDropTarget();
                HoveredControl.Refresh();
            } else fCurrentDropTarget = null;
        }
        /// <summary>
        /// Clearing the hovered control afterward unhooks painting and refreshes, which removes the
        /// overlay. The result is false when no target is current or the target has no SetImage.
        /// </summary>
        public bool OnImageDrop(ImageOptions imageOptions) {
            var result = SetImageCore(fCurrentDropTarget, HoveredControl, imageOptions);
            HoveredControl = null;
            return result;
        }
        public bool AllowDrop { get { return fCurrentDropTarget != null; } }

        public bool SetImageCore(IImageDropInfo target, Component comp, ImageOptions imageOptions) {
            if(target != null && target.SetImage != null) {
                target.SetImage(imageOptions);
                FireChanged(comp);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Hit testing uses Control.MousePosition, not the drag point. Target bounds are client
        /// coordinates converted to screen. The loop never breaks, so among overlapping targets the
        /// last match wins.
        /// </summary>
        IImageDropInfo GetDropTarget() {
            IImageDropInfo target = null;
            if(HoveredControl != null && fDropTargets != null) {
                foreach(IImageDropInfo dropTarget in fDropTargets) {
                    if(HoveredControl.RectangleToScreen(dropTarget.Bounds).Contains(Control.MousePosition))
                        target = dropTarget;
                }
            }
            return target;
        }
        /// <summary>
        /// Each target is darkened with a translucent black fill, then outlined 4 pixels inside its
        /// bounds. The current target uses the active pen and all others the white pen.
        /// </summary>
        void HoveredControl_Paint(object sender, PaintEventArgs e) {
            if(fDropTargets != null) {
                foreach(IImageDropInfo dropTarget in fDropTargets) {

                    Rectangle r = dropTarget.Bounds;

                    e.Graphics.FillRectangle(BackgroundBrush, r);

                    Pen pen = dropTarget == fCurrentDropTarget ? ActiveBorderPen : NormalBorderPen;
                    Rectangle rr = r;
                    rr.Inflate(-4, -4);
                    e.Graphics.DrawRectangle(pen, rr);

                }
            }
        }

        /// <summary>
        /// Control.FromHandle yields null for windows that are not WinForms controls, and the
        /// interface cast then yields null too. Only a sited control or one reporting design mode
        /// is accepted.
        /// </summary>
        [SecuritySafeCritical]
        Control ControlFromPoint(Point pt) {
            Control control = Control.FromHandle(WindowFromPoint(pt));
            ISupportImageDragDrop dropSupp = control as ISupportImageDragDrop;
            if(dropSupp != null) {
                if(control.Site != null || dropSupp.IsDesignMode) return control;
            }
            return null;
        }
        /// <summary>
        /// Reports the change with null member and values, so the designer records the component as
        /// modified. Components without a site or without the service are skipped.
        /// </summary>
        void FireChanged(Component comp) {
            if(comp != null) {
                ISite site = comp.Site;
                if(site != null) {
                    IComponentChangeService service = site.GetService(typeof(IComponentChangeService)) as IComponentChangeService;
                    if(service != null) service.OnComponentChanged(comp, null, null, null);
                }
            }
        }

        /// <summary>
        /// Both pens are 2 pixels wide with a dash pattern of 2 on and 1 off.
        /// </summary>
        Pen ActiveBorderPen = new Pen(new SolidBrush(Color.FromArgb(247, 125, 23)), 2) { DashPattern = new float[] { 2, 1 } };
        Pen NormalBorderPen = new Pen(new SolidBrush(Color.White), 2) { DashPattern = new float[] { 2, 1 } };
        SolidBrush BackgroundBrush = new SolidBrush(Color.FromArgb(80, Color.Black));
    }
}
