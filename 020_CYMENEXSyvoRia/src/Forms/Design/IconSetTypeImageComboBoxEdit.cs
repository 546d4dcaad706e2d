/*
 * An image combo box editor for choosing an icon set type. Its repository item registers the
 * editor, view info and painter under the name "IconSetTypeImageComboBoxEdit", and the editor
 * creates that repository item together with a custom popup form. The popup lists items at a
 * height of 20 and is never narrower than the edit. The painter replaces the caption with the icon
 * image of the selected set, shows the localized "Custom" text when IconsImageInfo.IsCustom is
 * set, and draws no focus rectangle.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.ViewInfo;
using CYMENEX.XtraEditors.Registrator;
using CYMENEX.XtraEditors.Drawing;
using CYMENEX.XtraEditors.Repository;
using CYMENEX.XtraEditors.Popup;
using CYMENEX.SyvoRia.Model;
using DXColor = CYMENEX.Utils.DXColor;
using DXSystemIcons = CYMENEX.Utils.DXSystemIcons;
using CYMENEX.Utils.Drawing;
using CYMENEX.SyvoRia.Localization;
using CYMENEX.Utils;
using CYMENEX.Utils.Ranges;


namespace CYMENEX.SyvoRia.Forms.Design
{
    [ToolboxItem(false)]
    public class RepositoryItemIconSetType : RepositoryItemImageComboBox
    {
        static RepositoryItemIconSetType()
        {
            // A static constructor runs once, before the type is first used, so the editor is
            // added to the registry once per application domain.
            RegisterEditor();
        }

        private static void RegisterEditor()
        {
            EditorClassInfo einfo = new EditorClassInfo(InternalEditorTypeName,
                typeof(IconSetTypeImageComboBoxEdit), typeof(RepositoryItemIconSetType), typeof(ImageComboBoxEditViewInfo),
                new IconSetTypePainter(),
                true, null, typeof(CYMENEX.Accessibility.ComboBoxEditAccessible));
            EditorRegistrationInfo.Default.Editors.Add(einfo);
        }
        /// <summary>
        /// The same string as IconSetTypeImageComboBoxEdit.EditorTypeName, which ties the editor to
        /// this registration.
        /// </summary>
        static string InternalEditorTypeName { get { return "IconSetTypeImageComboBoxEdit"; } }

        public override string EditorTypeName { get { return InternalEditorTypeName; } }
        public override BaseEdit CreateEditor() { return new IconSetTypeImageComboBoxEdit(); }
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemIconSetType(); }
        public override BaseEditViewInfo CreateViewInfo() { return new ImageComboBoxEditViewInfo(this); }
        public override BaseEditPainter CreatePainter() { return new IconSetTypePainter(); }
        public RepositoryItemIconSetType() { }
    }

    [DXToolboxItemAttribute(false)]
    public class IconSetTypeImageComboBoxEdit : ImageComboBoxEdit
    {
        public override string EditorTypeName { get { return "IconSetTypeImageComboBoxEdit"; }}
        protected override RepositoryItem CreateRepositoryItemCore() { return new RepositoryItemIconSetType(); }
        protected override PopupBaseForm CreatePopupForm() { return new IconSetTypeComboBoxEditListBoxForm(this); }
    }
    public class IconSetTypeComboBoxEditListBoxForm : PopupImageComboBoxEditListBoxForm
    {
        public IconSetTypeComboBoxEditListBoxForm(ComboBoxEdit ownerEdit) : base(ownerEdit) { }

        protected override PopupListBox CreateListBox()
        {
            return new IconSetTypeComboBoxEditListBox(this);
        }

        public override int CalcMinimumComboWidth()
        {
            // Makes the popup at least as wide as the owning edit.
            return OwnerEdit.Width;
        }
    }
    public class IconSetTypeComboBoxEditListBox : PopupImageComboBoxEditListBox
    {
        public IconSetTypeComboBoxEditListBox(PopupListBoxForm ownerForm) : base(ownerForm)
        {
            Properties.DropDownItemHeight = 20;
        }

        protected override BaseStyleControlViewInfo CreateViewInfo()
        {
            return new IconSetTypeEditPopupImageComboBoxEditListBoxViewInfo(this);
        }
        
        public new IconSetTypeEditPopupImageComboBoxEditListBoxViewInfo ViewInfo
        {
            // Safe to cast because CreateViewInfo always creates this view info type.
            get { return (IconSetTypeEditPopupImageComboBoxEditListBoxViewInfo)base.ViewInfo; }
        }
    }
    public class IconSetTypePainter : ImageComboBoxEditPainter
    {
        /// <summary>
        /// Left empty so that no focus rectangle is drawn.
        /// </summary>
        protected override void DrawFocusRect(ControlGraphicsInfoArgs info)
        {
        }
        protected override void DrawText(ControlGraphicsInfoArgs info)
        {
            TextEditViewInfo vi = info.ViewInfo as TextEditViewInfo;
            // IsCustom is static state on IconsImageInfo, so when it is set the caption is
            // "Custom" whatever the edit's value.
            if (IconsImageInfo.IsCustom)
            {
                DrawString(info, vi.MaskBoxRect, SyvoRiaLocalizer.GetString(SyvoRiaStringId.CFDialog_Custom), AppearanceObject.ControlAppearance);
                return;
            }
            else
            {
                string iconSetType = vi.DisplayText;
                // An empty display text draws nothing.
                if (string.IsNullOrEmpty(iconSetType)) return;
                int dith = 1;
                int x = vi.MaskBoxRect.X;
                // Centres the image vertically and shifts it down by dith: for a bounds height of
                // 20 and an image height of 16, y = 10 - 8 + 1 = 3.
                int y = info.Bounds.Height / 2 - IconsImageInfo.ImageHeight / 2 + dith;
                Image im = IconsImageInfo.GetImage(GetIconSetType(iconSetType));
                info.Graphics.DrawImage(im, new Point(x, y));
            }
        }
        private IconSetType GetIconSetType(string iconSetType)
        {
            // The display text must be the name of an IconSetType member, or Enum.Parse throws
            // ArgumentException.
            return (IconSetType)Enum.Parse(typeof(IconSetType), iconSetType);
        }
    }
}
