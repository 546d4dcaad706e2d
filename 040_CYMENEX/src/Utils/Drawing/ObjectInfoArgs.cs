/*
 * Adds an ObjectState to GraphicsInfoArgs. The shorter constructors give a null or given cache,
 * empty bounds and the Normal state.
 */
using System.Drawing;

namespace CYMENEX.Utils.Drawing {
    public class ObjectInfoArgs : GraphicsInfoArgs {
        ObjectState state;
        public ObjectInfoArgs() : this(null) { }
        public ObjectInfoArgs(GraphicsCache cache) : this(cache, Rectangle.Empty, ObjectState.Normal) { }

        public ObjectInfoArgs(GraphicsCache cache, Rectangle bounds, ObjectState state)
            : base(cache, bounds) {
            this.state = state;
        }

        /// <summary>
        /// Copies only state and bounds, keeping this instance's cache and graphics.
        /// </summary>
        public virtual void Assign(ObjectInfoArgs info) {
            state = info.state;
            Bounds = info.Bounds;
        }
        public virtual ObjectState State { get { return state; } set { state = value; } }

        /// <summary>
        /// Bounds move even when empty, unlike in the helpers below. Example: (10,10,20,5) offset
        /// by (3,-2) becomes (13,8,20,5).
        /// </summary>
        public virtual void OffsetContent(int x, int y){
            var rt = Bounds;                
            rt.Offset(x, y);
            Bounds = rt;
        }

        /// <summary>
        /// Empty rectangles are left in place so they stay recognizable as empty.
        /// </summary>
        protected void OffsetRectangleRef(ref Rectangle bounds, int x, int y) {
            if(bounds.IsEmpty) return;
            bounds.Offset(x, y);
        }
        protected Rectangle OffsetRectangle(Rectangle bounds, int x, int y) {
            if(bounds.IsEmpty) return bounds;
            bounds.Offset(x, y);
            return bounds;
        }
    }
}
