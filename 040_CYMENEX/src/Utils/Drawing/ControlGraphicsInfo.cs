/*
 * Extends GraphicsInfo for an owner that supplies a DPI scale helper and a DirectX client, and
 * uses the owner's helper whenever a caller passes none. When no shared graphics is available, the
 * Graphics objects it creates itself are kept in a list. They are disposed when a release brings
 * the lock count back to zero. Each AddGraphics or AddGraphicsCache call is therefore paired with
 * a ReleaseGraphics or ReleaseGraphicsCache call.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace CYMENEX.Utils.Drawing {
    public class ControlGraphicsInfo : GraphicsInfo {
        readonly IGraphicsInfoOwner Owner;
        readonly List<System.Drawing.Graphics> CreatedGraphics;
        public ControlGraphicsInfo(IGraphicsInfoOwner owner) {
            CreatedGraphics = new List<System.Drawing.Graphics>();
            Owner = owner;
        }
        /// <summary>
        /// Null graphics makes the base class fall back to GetSafeGraphics, which yields the shared
        /// graphics or a newly created one.
        /// </summary>
        public GraphicsCache AddGraphicsCache() {
            return AddGraphicsCache(null as System.Drawing.Graphics, Owner?.ScaleDPI);
        }
        public void ReleaseGraphicsCache() {
            ReleaseGraphics();
        }
        /// <summary>
        /// The shared graphics is returned as is and never recorded. Only a graphics created here
        /// is added to the list so that ReleaseGraphicsCore can dispose it later.
        /// </summary>
        protected override System.Drawing.Graphics GetSafeGraphics(Control defaultControl, bool trackControl) {
            System.Drawing.Graphics g = SharedGraphics;
            if(g == null) {
                g = CreateEmptyGraphics(defaultControl, trackControl, false, IntPtr.Zero);
                if(g != null)
                    CreatedGraphics.Add(g);
            }
            return g;
        }
        /// <summary>
        /// Runs only when the lock count returns to zero. The base clears the cache before the
        /// graphics created here are disposed and the list is emptied.
        /// </summary>
        protected override void ReleaseGraphicsCore() {
            base.ReleaseGraphicsCore();
            for(int i = 0; i < CreatedGraphics.Count; i++) {
                CreatedGraphics[i].Dispose();
            }
            CreatedGraphics.Clear();
        }
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public override void ReleaseGraphics() {
            base.ReleaseGraphics();
        }
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public override System.Drawing.Graphics AddGraphics(System.Drawing.Graphics g) {
            return base.AddGraphics(g, Owner?.ScaleDPI);
        }
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public override System.Drawing.Graphics AddGraphics(System.Drawing.Graphics g, Control defaultControl, CYMENEX.Utils.DPI.ScaleHelper scaleDPI = null) {
            // The client is refreshed on every call. Whenever the base then builds the cache,
            // CheckCachePaint enables or disables DirectX painting from the owner's current
            // provider.
            SetDirectXClient(Owner.DirectXClient);
            return base.AddGraphics(g, defaultControl, scaleDPI ?? Owner?.ScaleDPI);
        }
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public override System.Drawing.Graphics AddGraphics(System.Drawing.Graphics g, CYMENEX.Utils.DPI.ScaleHelper scaleDPI) {
            return base.AddGraphics(g, scaleDPI ?? Owner?.ScaleDPI);
        }
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public override GraphicsCache AddGraphicsCache(System.Drawing.Graphics g, CYMENEX.Utils.DPI.ScaleHelper scaleDPI) {
            return base.AddGraphicsCache(g, scaleDPI ?? Owner?.ScaleDPI);
        }
    }
}
