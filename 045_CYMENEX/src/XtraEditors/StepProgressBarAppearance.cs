/*
 * Groups the appearance settings of a step progress bar: two content-block appearances, one item
 * appearance and two shared colors. Changes to the colors are reported to the owner through the
 * base OnChanged. Changes inside either content block reach the owner too, through the Changed
 * handler that the base class attaches. The item appearance is built with the same owner and
 * reports to it directly. Dispose releases the children before the base drops the owner reference.
 */
using CYMENEX.Drawing;
using System.ComponentModel;
using System.Drawing;

namespace CYMENEX.XtraEditors {
    public class StepProgressBarAppearance : StepProgressBarAppearanceBase {
        StepProgressBarItemAppearance itemAppearance;
        StepProgressBarContentBlockAppearance firstContentBlockAppearance;
        StepProgressBarContentBlockAppearance secondContentBlockAppearance;
        Color commonInactiveColor;
        Color commonActiveColor;

        /// <summary>
        /// Color.Empty marks both common colors as not set, which is the value the ShouldSerialize
        /// and Reset pairs test against.
        /// </summary>
        public StepProgressBarAppearance(IStepProgressBarAppearanceOwner owner) : base(owner) {
            itemAppearance = CreateItemAppearance();
            firstContentBlockAppearance = CreateContentBlockAppearance();
            secondContentBlockAppearance = CreateContentBlockAppearance();
            commonInactiveColor = Color.Empty;
            commonActiveColor = Color.Empty;
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public StepProgressBarContentBlockAppearance FirstContentBlockAppearance { get { return firstContentBlockAppearance; } }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public StepProgressBarContentBlockAppearance SecondContentBlockAppearance { get { return secondContentBlockAppearance; } }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public StepProgressBarItemAppearance ItemAppearance { get { return itemAppearance; } }

        StepProgressBarItemAppearance CreateItemAppearance() {
            return new StepProgressBarItemAppearance(Owner);
        }
        /// <summary>
        /// The designer finds ShouldSerializeX and ResetX by name. The color is written to designer
        /// code only when it differs from Color.Empty, and Reset restores that unset state.
        /// </summary>
        bool ShouldSerializeCommonInactiveColor() {
            return CommonInactiveColor != Color.Empty;
        }
        void ResetCommonInactiveColor() {
            CommonInactiveColor = Color.Empty;
        }
        public Color CommonInactiveColor {
            get { return commonInactiveColor; }
            set {
                // Assigning the current value returns early, so the owner is not notified for sets
                // that change nothing.
                if(commonInactiveColor == value) return;
                commonInactiveColor = value;
                OnChanged();
            }
        }

        bool ShouldSerializeCommonActiveColor() {
            return CommonActiveColor != Color.Empty;
        }
        void ResetCommonActiveColor() {
            CommonActiveColor = Color.Empty;
        }
        public Color CommonActiveColor {
            get { return commonActiveColor; }
            set {
                if(commonActiveColor == value) return;
                commonActiveColor = value;
                OnChanged();
            }
        }

        /// <summary>
        /// Content blocks go through DestroyContentBlockAppearance so their Changed handler is
        /// detached before they are disposed. The fields are nulled, so a second Dispose skips
        /// them.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if(disposing) {
                if(itemAppearance != null) itemAppearance.Dispose();
                itemAppearance = null;
                if(firstContentBlockAppearance != null) DestroyContentBlockAppearance(firstContentBlockAppearance);
                firstContentBlockAppearance = null;
                if(secondContentBlockAppearance != null) DestroyContentBlockAppearance(secondContentBlockAppearance);
                secondContentBlockAppearance = null;
            }
            base.Dispose(disposing);
        }
    }
}
