/*
 * Defines a button-edit editor type for entering cell references and registers it under the name
 * ReferenceEditControlContainer when the repository item's type is first initialised. The
 * repository item holds the spreadsheet control and the ReferenceEditControl, and it gives its
 * first button a skin-coloured collapse glyph. The editor it creates pushes its value into that
 * ReferenceEditControl when the button is clicked, then raises the control's collapse click. A
 * grid-view subclass reformats non-formula reference text through the rules-manager form's view
 * model before the cell editor shows it.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.Container;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraEditors.Drawing;
using CYMENEX.XtraEditors.Registrator;
using CYMENEX.XtraEditors.Repository;
using CYMENEX.SyvoRia;
using CYMENEX.Utils;
namespace CYMENEX.SyvoRia.Forms {
    [UserRepositoryItem("RegisterReferenceEdit")]
    [ComVisible(false)]
    public class RepositoryItemReferenceEditContainer : RepositoryItemButtonEdit {
        public const string CustomEditName = "ReferenceEditControlContainer";
        /// <summary>
        /// Runs once per type initialisation, so the editor name is registered before any instance
        /// is used.
        /// </summary>
        static RepositoryItemReferenceEditContainer() {
            RegisterReferenceEdit();
        }
        public static void RegisterReferenceEdit() {
            // Binds the editor name to the container editor type, this repository type, the
            // button-edit view info, painter and accessibility types.
            EditorClassInfo info = new EditorClassInfo(CustomEditName, typeof(ReferenceEditControlContainer), typeof(RepositoryItemReferenceEditContainer), typeof(CYMENEX.XtraEditors.ViewInfo.ButtonEditViewInfo), new ButtonEditPainter(), true, null, typeof(CYMENEX.Accessibility.ButtonEditAccessible));
            EditorRegistrationInfo.Default.Editors.Add(info);
        }
        public RepositoryItemReferenceEditContainer() {
        }
        public override string EditorTypeName { get { return CustomEditName; } }
        public CYMENEX.SyvoRia.ISpreadsheetControl SpreadsheetControl {
            get;
            set;
        }
        public ReferenceEditControl ReferenceEdit {
            get;
            set;
        }
        #region Create Collapsed Button
        public override void CreateDefaultButton() {
            base.CreateDefaultButton();
            UpdateSkinImage();
        }
        /// <summary>
        /// Does nothing when there are no buttons; otherwise the first button becomes a glyph
        /// button showing the collapse icon on the left.
        /// </summary>
        public void UpdateSkinImage() {
            if (Buttons.Count < 1)
                return;
            EditorButton editorButton = Buttons[0];
            editorButton.Image = GetIcon();
            editorButton.ImageLocation = ImageLocation.MiddleLeft;
            editorButton.Kind = ButtonPredefines.Glyph;
        }
        #endregion
        private Bitmap GetIcon() {
            string imageName = "ReferenceEditControl_Collapsed_16x16.png";
            // Loads the embedded PNG and recolours it to the button foreground of the current look
            // and feel, so the icon tracks the skin.
            return CYMENEX.SyvoRia.SkinImageDecorator.CreateImageColoredToButtonForeColor((Bitmap)ResourceImageHelperCore.CreateImageFromResources("CYMENEX.SyvoRia.Images." + imageName, GetType().Assembly), LookAndFeel);
        }
        #region Assign
        public override void Assign(RepositoryItem item) {
            // EndUpdate sits in finally, so it is balanced with BeginUpdate even on the early
            // return or if base.Assign throws.
            BeginUpdate();
            try {
                base.Assign(item);
                RepositoryItemReferenceEditContainer repositoryReferenceEditContainer = item as RepositoryItemReferenceEditContainer;
                if (repositoryReferenceEditContainer == null)
                    return;
                // References are copied, so both repository items share the same control and
                // ReferenceEditControl.
                this.SpreadsheetControl = repositoryReferenceEditContainer.SpreadsheetControl;
                this.ReferenceEdit = repositoryReferenceEditContainer.ReferenceEdit;
            } finally {
                EndUpdate();
            }
        }
        #endregion
        public override BaseEdit CreateEditor() {
            // ReferenceEdit should be set before an editor is created, because the container's
            // constructor passes it to Guard.ArgumentNotNull.
            return new ReferenceEditControlContainer(ReferenceEdit);
        }
    }
    #region ReferenceEditControlContainer
    [DXToolboxItem(false)]
    public class  ReferenceEditControlContainer : ButtonEdit {
        private readonly ReferenceEditControl referenceEdit;
        public ReferenceEditControlContainer(ReferenceEditControl referenceEdit) {
            Guard.ArgumentNotNull(referenceEdit, "referenceEdit");
            this.referenceEdit = referenceEdit;
        }
        protected override void OnClickButton(EditorButtonObjectInfoArgs buttonInfo) {
            base.OnClickButton(buttonInfo);
            // The value is copied before the event is raised, so collapse handlers see this
            // editor's current text.
            referenceEdit.EditValue = EditValue;
            referenceEdit.RaiseCollapseButtonClick();
        }
        protected override void OnLookAndFeelChanged(object sender, EventArgs e) {
            base.OnLookAndFeelChanged(sender, e);
            UpdateSkinImage();
        }
        private void UpdateSkinImage() {
            // The icon is refreshed only when Tag holds the owning repository item.
            RepositoryItemReferenceEditContainer repositoryReferenceEdit = Tag as RepositoryItemReferenceEditContainer;
            if (repositoryReferenceEdit != null)
                repositoryReferenceEdit.UpdateSkinImage();
        }
    }
    #endregion
    #region ConditionalFormattingRulesManagerGridView
    [DXToolboxItem(false)]
    public class ConditionalFormattingRulesManagerGridView : CYMENEX.XtraGrid.Views.Grid.GridView {
        public ConditionalFormattingRulesManagerGridView() { 
        }
        /// <summary>
        /// Non-empty values that do not start with "=" are replaced by the form's formatted
        /// reference when the grid sits on a ConditionalFormattingRulesManagerForm. Formulas, empty
        /// values and other hosts pass through unchanged.
        /// </summary>
        protected override void UpdateEditor(RepositoryItem ritem, UpdateEditorInfoArgs args) {
            string editValue = args.EditValue as string;
            if (!string.IsNullOrEmpty(editValue) && !editValue.StartsWith("=")) {
                ConditionalFormattingRulesManagerForm parentForm = GridControl.FindForm() as ConditionalFormattingRulesManagerForm;
                if (parentForm != null) {
                    editValue = parentForm.ViewModel.GetFormattedReference(editValue);
                    args = new UpdateEditorInfoArgs(false, args.Bounds, args.Appearance, editValue, args.LookAndFeel, args.ErrorText, args.ErrorIcon, args.RightToLeft);
                }
            }
            base.UpdateEditor(ritem, args);
        }
    }
    #endregion
}
