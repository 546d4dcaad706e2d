/*
 * Wraps a clip region whose Combine and Transform results come back as other EmfPlusClip
 * instances, leaving this one unchanged; ApplyClip builds a DXRegion from the region data, passes
 * it to the state handler and disposes it afterwards.
 */
using CYMENEX.Drawing;

namespace CYMENEX.Emf.GraphicsPlayer {
    public class EmfPlusClip {
        readonly EmfPlusRegion clipRegion;

        public EmfPlusClip(EmfPlusRegion clipRegion) {
            this.clipRegion = clipRegion;
        }

        public void ApplyClip(EmfIsolatedGraphicsStateHandler stateHandler) {
            using DXRegion region = new DXRegion(this.clipRegion.RegionData);
            stateHandler.ApplyClip(region);
        }

        public EmfPlusClip Combine(EmfPlusCombineMode mode, EmfPlusClip newClip) {
            // Replace skips combining and returns the new clip itself.
            if(mode == EmfPlusCombineMode.CombineModeReplace)
                return newClip;
            return new EmfPlusClip(clipRegion.Combine(mode, newClip.clipRegion));
        }

        public EmfPlusClip Transform(DXMatrix matrix) {
            return new EmfPlusClip(clipRegion.GetTransformedRegion(matrix));
        }
    }
}
