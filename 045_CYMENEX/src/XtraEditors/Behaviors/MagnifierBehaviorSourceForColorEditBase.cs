/*
 * Adapts a ColorEdit to the magnifier behavior by adding a dedicated editor button whose clicks
 * start the magnifier, and by writing picked colors into the editor. AttachMagnifierAction must
 * run before MagnifierAction handlers are added or image options are updated, because both use the
 * button it creates. Detaching and disposal remove the button and restore the editor's button
 * layout.
 */
namespace CYMENEX.XtraEditors.Behaviors {
    using CYMENEX.Utils;
    using CYMENEX.Utils.Behaviors.Common;
    using CYMENEX.XtraEditors.Controls;
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    public abstract class MagnifierBehaviorSourceForColorEditBase : IMagnifierBehaviorSource {
        public const string MagnifierButtonId = "magnifierButtonId";
        protected ColorEdit source;
        /// <summary>
        /// Null whenever no magnifier button is installed.
        /// </summary>
        EditorButton magnifierButton;
        protected MagnifierBehaviorSourceForColorEditBase(ColorEdit source) {
            this.source = source;
        }
        Color IMagnifierBehaviorSource.Color { set { source.Color = value; } }
        IWin32Window IMagnifierBehaviorSource.OwnerWindow { get { return null; } }
        event EventHandler IMagnifierBehaviorSource.MagnifierAction {
            add { this.magnifierButton.Click += value; }
            remove { this.magnifierButton.Click -= value; }
        }
        void IMagnifierBehaviorSource.AttachMagnifierAction() {
            this.magnifierButton = new EditorButton(MagnifierBehaviorSourceForColorEditBase.MagnifierButtonId);
            // With no existing buttons, the added magnifier button will be the only one, so
            // popup-for-single-button is turned off.
            if(this.source.Properties.Buttons.Count == 0) {
                this.source.ShowPopupForSingleButton = false;
            }
            this.source.Properties.Buttons.Insert(this.source.Properties.ActionButtonIndex, this.magnifierButton);
            // Inserting at ActionButtonIndex pushes the action button one slot to the right, so
            // the index is advanced to keep pointing at it. For example, 0 becomes 1.
            this.source.Properties.ActionButtonIndex++;
        }
        void IMagnifierBehaviorSource.DetachMagnifierAction() {
            DetachAndClear();
        }
        void IDisposable.Dispose() {
            DetachAndClear();
            this.source = null;
        }
        void DetachAndClear() {
            if(this.magnifierButton != null) {
                if(this.source != null && this.source.Properties != null && this.source.Properties.Buttons != null
                    && this.source.Properties.Buttons.Contains(this.magnifierButton)) {
                    // A magnifier button placed before the action button shifts it left on
                    // removal, so the index is lowered first. For example, 1 becomes 0.
                    if(this.source.Properties.Buttons.IndexOf(this.magnifierButton) < this.source.Properties.ActionButtonIndex) {
                        this.source.Properties.ActionButtonIndex--;
                    }
                    this.source.Properties.Buttons.RemoveAt(this.source.Properties.Buttons.IndexOf(this.magnifierButton));
                }
                this.magnifierButton.Dispose();
                this.magnifierButton = null;
            }
            if(this.source != null) {
                this.source.ShowPopupForSingleButton = true;
            }
        }
        void IMagnifierBehaviorSource.UpdateImageOptions(ImageOptions imageOptions) {
            this.magnifierButton.ImageOptions.Assign(imageOptions);
            if(!imageOptions.HasImage) {
                // When the options carry no image, the embedded magnifier SVG from this assembly's
                // resources is used instead.
                this.magnifierButton.ImageOptions.SvgImage = Utils.Svg.SvgImage.FromResources("CYMENEX.XtraEditors.Images.SVG.Magnifier.svg", this.GetType().Assembly);
            }
        }
    }
}
