/*
 * Appearance settings for a single item: one content-block appearance plus the indicator colors
 * for the active and inactive states. Setting a color or editing the content block notifies the
 * owner through the base class. Dispose detaches and disposes the block before the base drops the
 * owner.
 */
using CYMENEX.Drawing;
using System.ComponentModel;
using System.Drawing;

namespace CYMENEX.XtraEditors {
    public class StepProgressBarItemAppearance : StepProgressBarAppearanceBase {
        StepProgressBarContentBlockAppearance contentBlockAppearance;
        Color inactiveIndicatorColor;
        Color activeIndicatorColor;

        public StepProgressBarItemAppearance(IStepProgressBarAppearanceOwner owner) : base(owner) {
            contentBlockAppearance = CreateContentBlockAppearance();
            // Color.Empty means unset. The designer writes each indicator color only when it
            // differs from Color.Empty, through the ShouldSerialize and Reset methods it finds by
            // name.
            inactiveIndicatorColor = Color.Empty;
            activeIndicatorColor = Color.Empty;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public StepProgressBarContentBlockAppearance ContentBlockAppearance { get { return contentBlockAppearance; } }

        bool ShouldSerializeInactiveIndicatorColor() {
            return InactiveIndicatorColor != Color.Empty;
        }
        void ResetInactiveIndicatorColor() {
            InactiveIndicatorColor = Color.Empty;
        }
        public Color InactiveIndicatorColor {
            get { return inactiveIndicatorColor; }
            set {
                // Equal values return early, so the owner sees no change for repeated sets.
                if(inactiveIndicatorColor == value) return;
                inactiveIndicatorColor = value;
                OnChanged();
            }        
        }

        bool ShouldSerializeActiveIndicatorColor() {
            return ActiveIndicatorColor != Color.Empty;
        }
        void ResetActiveIndicatorColor() {
            ActiveIndicatorColor = Color.Empty;
        }
        public Color ActiveIndicatorColor {
            get { return activeIndicatorColor; }
            set {
                if(activeIndicatorColor == value) return;
                activeIndicatorColor = value;
                OnChanged();
            }
        }

        protected override void Dispose(bool disposing) {
            if(disposing) {
                if(contentBlockAppearance != null) DestroyContentBlockAppearance(contentBlockAppearance);
                contentBlockAppearance = null;
            }
            base.Dispose(disposing);
        }
    }
}
