/*
 * Holds the settings of a flyout panel's built-in button panel: visibility, height, placement,
 * padding, content alignment, image source, glyph skinning and button appearance. Most setters
 * skip equal values, store the new one, call Owner.UpdateButtonPanel and then call OnChanged. The
 * RaiseOnChanged override then notifies the owner through OnPropertyChanged before the base event
 * fires. Content alignment and the button collection are not stored here; they live on the owner's
 * ButtonPanel, so this object depends on its owner from construction onward.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.Utils.Design;
using CYMENEX.Utils.Controls;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.ButtonPanel;
using CYMENEX.XtraEditors.Repository;
using CYMENEX.XtraEditors.ButtonsPanelControl;

namespace CYMENEX.Utils {
    public class FlyoutPanelButtonOptions : BaseOptions {
        bool allowGlyphSkinning;
        bool showButtonPanel;
        int buttonPanelHeight;
        object imagesCore;
        Padding padding;
        FlyoutPanelButtonPanelLocation buttonPanelLocation;
        ButtonsPanelControlAppearance buttonAppearanceCore;
        /// <summary>
        /// The default height of 30 is shared by the constructor and the DefaultValue attribute, so
        /// the designer does not persist a height of 30.
        /// </summary>
        const int ButtonPanelHeightDefault = 30;
        /// <summary>
        /// The owner is stored before anything else, because the lazily created appearance and
        /// several properties reach through it.
        /// </summary>
        public FlyoutPanelButtonOptions(FlyoutPanel owner) {
            Owner = owner;
            allowGlyphSkinning = showButtonPanel = false;
            buttonAppearanceCore = null;
            imagesCore = null;
            padding = Padding.Empty;
            buttonPanelHeight = ButtonPanelHeightDefault;
            buttonPanelLocation = FlyoutPanelButtonPanelLocation.Default;
        }

        #region public properties
        [Description("Gets or sets whether button glyphs are painted based on the FlyoutPanel‘s foreground color.")]
        [DXCategory("Appearance")]
        [DefaultValue(false)]
        public bool AllowGlyphSkinning {
            get { return allowGlyphSkinning; }
            // Unlike the layout setters, this setter does not call UpdateButtonPanel; only the
            // change notification reaches the owner.
            set {
                if(AllowGlyphSkinning == value) return;
                bool oldValue = AllowGlyphSkinning;
                allowGlyphSkinning = value;
                OnChanged("AllowGlyphSkinning", oldValue, AllowGlyphSkinning);
            }
        }
        [DXCategory("Appearance")]
        [Description("Provides access to appearance settings used to paint the FlyoutPanel‘s buttons in different visual states.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public virtual ButtonsPanelControlAppearance AppearanceButton {
            // The appearance object is created on first read with the owner, and its Changed event
            // is hooked so any appearance edit triggers Owner.UpdateButtonPanel.
            // DesignerSerializationVisibility.Content makes the designer serialize its members
            // instead of replacing the object.
            get {
                if(buttonAppearanceCore == null) {
                    buttonAppearanceCore = new ButtonsPanelControlAppearance(Owner);
                    buttonAppearanceCore.Changed += new EventHandler(OnButtonAppearanceChanged);
                }
                return buttonAppearanceCore;
            }
        }
        protected virtual void OnButtonAppearanceChanged(object sender, EventArgs e) {
            Owner.UpdateButtonPanel();
        }
        [Description("Gets or sets the alignment of buttons within the button panel.")]
        [DXCategory("Appearance")]
        [DefaultValue(ContentAlignment.MiddleRight)]
        public ContentAlignment ButtonPanelContentAlignment {
            // The value is backed by Owner.ButtonPanel.ContentAlignment, so the MiddleRight
            // default holds only if the button panel starts with that alignment.
            get { return Owner.ButtonPanel.ContentAlignment; }
            set {
                if(Owner.ButtonPanel.ContentAlignment == value) return;
                ContentAlignment oldValue = ButtonPanelContentAlignment;
                Owner.ButtonPanel.ContentAlignment = value;
                OnChanged("ButtonPanelContentAlignment", oldValue, ButtonPanelContentAlignment);
            }
        }
        [Description("Gets or sets the built-in button panel’s height.")]
        [DefaultValue(ButtonPanelHeightDefault)]
        [DXCategory("Appearance")]
        public int ButtonPanelHeight {
            get { return buttonPanelHeight; }
            set {
                if(ButtonPanelHeight == value) return;
                int oldValue = ButtonPanelHeight;
                buttonPanelHeight = value;
                // UpdateButtonPanel runs before OnChanged, so the owner's panel has already been
                // updated when the change handlers run.
                Owner.UpdateButtonPanel();
                OnChanged("ButtonPanelHeight", oldValue, ButtonPanelHeight);
            }
        }
        [Description("Gets or sets the location of the built-in button panel in the FlyoutPanel.")]
        [DXCategory("Appearance")]
        [DefaultValue(FlyoutPanelButtonPanelLocation.Default)]
        public FlyoutPanelButtonPanelLocation ButtonPanelLocation {
            get { return buttonPanelLocation; }
            set {
                if(ButtonPanelLocation == value) return;
                FlyoutPanelButtonPanelLocation oldValue = ButtonPanelLocation;
                buttonPanelLocation = value;
                Owner.UpdateButtonPanel();
                OnChanged("ButtonPanelLocation", oldValue, ButtonPanelLocation);
            }
        }
        [Description("Gets or sets whether the built-in button panel is displayed in the FlyoutPanel.")]
        [DXCategory("Appearance")]
        [DefaultValue(false)]
        public bool ShowButtonPanel {
            get { return showButtonPanel; }
            set {
                if(ShowButtonPanel == value) return;
                bool oldValue = ShowButtonPanel;
                showButtonPanel = value;
                Owner.UpdateButtonPanel();
                OnChanged("ShowButtonPanel", oldValue, ShowButtonPanel);
            }
        }
        [Description("Gets or sets the amount of space around the button panel.")]
        [DXCategory("Appearance")]
        [Localizable(true)]
        public Padding Padding {
            get { return padding; }
            set {
                // Padding is a struct, so this comparison is field by field. Its default is
                // Padding.Empty, which ShouldSerializePadding and ResetPadding handle because the
                // property has no DefaultValue attribute.
                if(Padding == value) return;
                Padding oldValue = Padding;
                padding = value;
                Owner.UpdateButtonPanel();
                OnChanged("Padding", oldValue, Padding);
            }
        }
        bool ShouldSerializePadding() { return Padding != Padding.Empty; }
        void ResetPadding() { Padding = Padding.Empty; }
        #endregion
        #region element collections
        [Description("Provides access to the collection of buttons displayed in the FlyoutPanel‘s built-in button panel.")]
        [DXCategory("Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Editor("CYMENEX.XtraEditors.Design.FlyoutButtonsPanelControlDesigner, CYMENEX.XtraEditors.Design, Culture=neutral", typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(UniversalCollectionTypeConverter))]
        [ListBindable(false)]
        [Localizable(true)]
        public BaseButtonCollection Buttons {
            // Returns the owner's ButtonPanel collection directly, so edits go straight to the
            // panel and this class raises no change notification for them.
            get { return Owner.ButtonPanel.Buttons; }
        }
        #endregion
        #region images
        [Description("Gets or sets the source of images that can be displayed within buttons.")]
        [DXCategory("Appearance")]
        [DefaultValue(null)]
        [TypeConverter(typeof(ImageCollectionImagesConverter))]
        public object Images {
            get { return imagesCore; }
            set {
                // Images is typed as object, so this equality is by reference; assigning a
                // different object with the same contents still updates the panel.
                if(Images == value) return;
                object oldValue = Images;
                imagesCore = value;
                Owner.UpdateButtonPanel();
                OnChanged("Images", oldValue, Images);
            }
        }
        #endregion
        #region hiding
        /// <summary>
        /// Hides the base ShouldSerialize with an identical call and marks it EditorBrowsable
        /// Never, which keeps it out of editor member lists.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerialize() {
            return base.ShouldSerialize();
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override void Reset() {
            base.Reset();
        }
        #endregion
        #region full fill
        /// <summary>
        /// The owner hears about every change first, then the base change event fires; a null owner
        /// skips that step.
        /// </summary>
        protected override void RaiseOnChanged(BaseOptionChangedEventArgs e) {
            if(Owner != null) Owner.OnPropertyChanged();
            base.RaiseOnChanged(e);
        }
        /// <summary>
        /// Set once in the constructor; the private setter stops it from being replaced afterwards.
        /// </summary>
        protected internal FlyoutPanel Owner { get; private set; }
        #endregion
    }
}
