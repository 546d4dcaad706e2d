/*
 * Ribbon items for markup, search, form data, navigation, selection and zoom. Most items only map
 * a PdfViewerCommandId onto a shared base class. The highlight color picker ties a command, a
 * cursor mode and one PdfMarkupToolsSettings property together. The page number item owns a
 * page-number repository editor and keeps its orientation and label format in step with that
 * editor. The zoom in and zoom out buttons build their tooltips from localized strings.
 */
using CYMENEX.Utils;
using CYMENEX.XtraPdfViewer.Commands;
using CYMENEX.XtraPdfViewer.Localization;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.Registrator;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq.Expressions;
using System.Windows.Forms;

namespace CYMENEX.XtraPdfViewer.Bars {
    /// <summary>
    /// The PropertyName string and PropertySelectorExpression must name the same settings property
    /// as HighlightColor. If one changes alone, the picker and the settings disagree.
    /// </summary>
    public class PdfTextHighlightBarItem : PdfColorPickerBarItem {
        protected override PdfViewerCommandId CommandId { get { return PdfViewerCommandId.TextHighlight; } }
        protected override PdfCursorMode CursorMode { get { return PdfCursorMode.TextHighlightTool; } }
        protected override String PropertyName { get { return "TextHighlightColor"; } }
        /// <summary>
        /// This item returns true for raster glyph updates; the strikethrough and underline items
        /// do not override this property.
        /// </summary>
        protected override bool ShouldUpdateRasterGlyphs { get { return true; } }
        /// <summary>
        /// The color is read from the viewer's current MarkupToolsSettings on every access, so it
        /// is never cached here.
        /// </summary>
        protected override Color HighlightColor { get { return Control.MarkupToolsSettings.TextHighlightColor; } }
        internal override Expression<Func<PdfMarkupToolsSettings, Color>> PropertySelectorExpression { get { return settings => settings.TextHighlightColor; } }
    }

    public class PdfFindTextBarItem : PdfBarButtonItem {
        protected override PdfViewerCommandId CommandId { get { return PdfViewerCommandId.FindText; } }

        public PdfFindTextBarItem() {
            // Default shortcut is Ctrl+F.
            ItemShortcut = new XtraBars.BarShortcut(Keys.Control | Keys.F);
        }
    }

    public class PdfFormDataBarPageGroup : PdfRibbonPageGroup {
        public override string DefaultText { get { return XtraPdfViewerLocalizer.GetString(XtraPdfViewerStringId.FormDataRibbonPageGroupCaption); } }
    }

    public class PdfExportFormDataBarItem : PdfBarButtonItem {
        protected override PdfViewerCommandId CommandId { get { return PdfViewerCommandId.ExportFormData; } }
    }

    public class PdfImportFormDataBarItem : PdfBarButtonItem {
        protected override PdfViewerCommandId CommandId { get { return PdfViewerCommandId.ImportFormData; } }
    }
    public class PdfNavigationRibbonPageGroup : PdfRibbonPageGroup {
        public override string DefaultText { get { return XtraPdfViewerLocalizer.GetString(XtraPdfViewerStringId.NavigationRibbonGroupCaption); } }
    }
    public class PdfPreviousPageBarItem : PdfBarButtonItem {
        protected override PdfViewerCommandId CommandId { get { return PdfViewerCommandId.PreviousPage; } }
    }
    public class PdfNextPageBarItem : PdfBarButtonItem {
        protected override PdfViewerCommandId CommandId { get { return PdfViewerCommandId.NextPage; } }
    }
    public class PdfSetPageNumberBarItem : PdfBarEditItem {
        /// <summary>
        /// Orientation is stored here so it can be applied to editors created later, even when no
        /// editor exists yet.
        /// </summary>
        PagerOrientation orientation;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public PagerOrientation Orientation {
            get { return orientation; }
            // The new value is always stored. It is pushed to the current editor only when Edit is
            // a RepositoryItemPageNumberEdit.
            set {
                orientation = value;
                CYMENEX.XtraEditors.Repository.RepositoryItemPageNumberEdit editor = Editor;
                if (editor != null)
                    editor.Orientation = orientation;
            }
        }

        /// <summary>
        /// Returns null when Edit is null or is another repository item type, because of the as
        /// cast.
        /// </summary>
        public CYMENEX.XtraEditors.Repository.RepositoryItemPageNumberEdit Editor { get { return Edit as CYMENEX.XtraEditors.Repository.RepositoryItemPageNumberEdit; } }

        protected override PdfViewerCommandId CommandId { get { return PdfViewerCommandId.SetPageNumber; } }

        /// <summary>
        /// Only the label format is set here; orientation is applied separately by CreateEdit and
        /// the Orientation setter.
        /// </summary>
        void InitializeEditor(CYMENEX.XtraEditors.Repository.RepositoryItemPageNumberEdit editor) {
            editor.LabelFormat = XtraPdfViewerLocalizer.GetString(XtraPdfViewerStringId.CommandSetPageNumberLabelFormat);
        }
        /// <summary>
        /// Creates a fresh editor, sets its label format, then applies the stored orientation.
        /// </summary>
        protected override CYMENEX.XtraEditors.Repository.RepositoryItem CreateEdit() {
            CYMENEX.XtraEditors.Repository.RepositoryItemPageNumberEdit editor = new CYMENEX.XtraEditors.Repository.RepositoryItemPageNumberEdit();
            InitializeEditor(editor);
            editor.Orientation = orientation;
            return editor;
        }
        /// <summary>
        /// Supplies the int-valued UI state object that links this item to the SetPageNumber
        /// command.
        /// </summary>
        protected override CYMENEX.XtraBars.Commands.Internal.BarEditItemUIState<int> CreateBarEditItemUIState() {
            return new Native.PdfSetPageNumberBarItemState(this);
        }
        protected override void OnEditChanged() {
            // The base handling runs first. Then, if the new Edit is a page-number editor, its
            // localized label format is reapplied.
            base.OnEditChanged();
            CYMENEX.XtraEditors.Repository.RepositoryItemPageNumberEdit editor = Editor;
            if (editor != null)
                InitializeEditor(editor);
        }
    }

    public class PdfSelectionRibbonPageGroup : PdfRibbonPageGroup {
        public override string DefaultText { get { return XtraPdfViewerLocalizer.GetString(XtraPdfViewerStringId.SelectionRibbonGroupCaption); } }
    }

    public class PdfHandToolBarItem : PdfBarCheckItem {
        protected override PdfViewerCommandId CommandId { get { return PdfViewerCommandId.HandTool; } }

        public PdfHandToolBarItem() : base() {
            // Shows the tool as a small ribbon button with no text; the select tool below does the
            // same.
            RibbonStyle = XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText;
        }
    }

    public class PdfSelectToolBarItem : PdfBarCheckItem {
        protected override PdfViewerCommandId CommandId { get { return PdfViewerCommandId.SelectTool; } }

        public PdfSelectToolBarItem() : base() {
            RibbonStyle = XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText;
        }
    }

    public class PdfSelectAllBarItem : PdfBarButtonItem {
        protected override PdfViewerCommandId CommandId { get { return PdfViewerCommandId.SelectAll; } }

        public PdfSelectAllBarItem() : base() {
            // Default shortcut is Ctrl+A.
            ItemShortcut = new XtraBars.BarShortcut(Keys.Control | Keys.A);
        }
    }

    public class PdfCopyBarItem : PdfBarButtonItem {
        protected override PdfViewerCommandId CommandId { get { return PdfViewerCommandId.Copy; } }

        public PdfCopyBarItem() : base() {
            // Default shortcut is Ctrl+C.
            ItemShortcut = new XtraBars.BarShortcut(Keys.Control | Keys.C);
        }
    }

    public class PdfZoomInBarItem : PdfBarButtonItem {
        protected override PdfViewerCommandId CommandId { get { return PdfViewerCommandId.ZoomIn; } }
        public override SuperToolTip SuperTip {
            // A new tooltip is built on every read. Its title joins the caption and shortcut
            // caption with no separator, and the description follows as a second item.
            get {
                SuperToolTip tip = new SuperToolTip();
                tip.Items.AddTitle(String.Concat(XtraPdfViewerLocalizer.GetString(XtraPdfViewerStringId.CommandZoomInCaption), XtraPdfViewerLocalizer.GetString(XtraPdfViewerStringId.CommandZoomInShortcutCaption)));
                tip.Items.Add(XtraPdfViewerLocalizer.GetString(XtraPdfViewerStringId.CommandZoomInDescription));
                return tip;
            }
        }
    }

    public class PdfZoomOutBarItem : PdfBarButtonItem {
        protected override PdfViewerCommandId CommandId { get { return PdfViewerCommandId.ZoomOut; } }
        public override SuperToolTip SuperTip {
            // Built the same way as the zoom in tooltip, from the zoom out strings.
            get {
                SuperToolTip tip = new SuperToolTip();
                tip.Items.AddTitle(String.Concat(XtraPdfViewerLocalizer.GetString(XtraPdfViewerStringId.CommandZoomOutCaption), XtraPdfViewerLocalizer.GetString(XtraPdfViewerStringId.CommandZoomOutShortcutCaption)));
                tip.Items.Add(XtraPdfViewerLocalizer.GetString(XtraPdfViewerStringId.CommandZoomOutDescription));
                return tip;
            }
        }
    }
}
