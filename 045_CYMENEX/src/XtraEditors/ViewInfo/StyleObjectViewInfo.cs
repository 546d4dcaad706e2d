/*
 * Wraps a StyleObjectInfoArgs that holds a drawable object's bounds and state. It exposes hit
 * testing, an enabled flag and painting through a supplied ObjectPainter. Subclasses replace the
 * args type by overriding the factory.
 */
using System;
using System.Drawing;
using CYMENEX.Utils.Drawing;
using State = CYMENEX.Utils.Drawing.ObjectState;

namespace CYMENEX.XtraEditors.ViewInfo {
    public class StyleObjectViewInfo {
        StyleObjectInfoArgs infoArgs;
        public StyleObjectViewInfo(bool enabled) {
            // This virtual call runs before any subclass constructor body, so an override must not
            // depend on subclass fields.
            infoArgs = CreateStyleObjectInfoArgs();
            // Disabled is stored as a flag on the args state; Enabled reads it back from there.
            if(!enabled) infoArgs.State |= State.Disabled;
        }
        public virtual bool HitTest(Point point) {
            if(infoArgs == null) return false;
            return infoArgs.Bounds.Contains(point);
        }
        public virtual bool Enabled { get { return (infoArgs.State & State.Disabled) == 0; } }
        public StyleObjectInfoArgs InfoArgs { get { return infoArgs; } }
        protected virtual StyleObjectInfoArgs CreateStyleObjectInfoArgs() {
            return new StyleObjectInfoArgs((GraphicsCache)null);
        }
        public virtual void Paint(ObjectPainter painter, GraphicsCache cache, CYMENEX.Utils.AppearanceObject appearance) {
            // The cache is attached only for the duration of the draw, and the finally block
            // clears it even if the painter throws. The appearance is not cleared and stays on the
            // args.
            infoArgs.Cache = cache;
            infoArgs.BackAppearance = appearance;
            try {
                painter.DrawObject(infoArgs);
            } finally {
                infoArgs.Cache = null;
            }
        }
    }
}
