/*
 * Drives a table-of-contents dialog: the constructor parses an existing TOC field into options and
 * maps them onto settings, four of which rebuild a sample TOC in a preview editor whenever their
 * value changes. ApplyChanges turns the settings back into field switches through an
 * InstructionController. The preview control must be usable at construction, because the initial
 * assignments already trigger rebuilds.
 */
using System;
using System.Text;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Fields;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Localization;
using CYMENEX.Office;
using CYMENEX.Office.Utils;
using CYMENEX.IxriVik.API.Native;

namespace CYMENEX.IxriVik.Forms {
    #region TOCFormControllerParameters
    public class TOCFormControllerParameters : FormControllerParameters {
        readonly Field tocField;
        internal TOCFormControllerParameters(IRichEditControl control, Field tocField)
            : base(control) {
            Guard.ArgumentNotNull(tocField, "tocField");
            this.tocField = tocField;
        }
        internal Field TocField { get { return tocField; } }
    }
    #endregion

    #region TableOfContentsFormController
    public class TableOfContentsFormController : FormController {
        #region Fields
        readonly int previewControlWidth;
        readonly PieceTable pieceTable;
        readonly Field field;
        readonly TocField parsedInfo;
        readonly IRichEditControl previewControl;
        bool useHyperlinks;
        bool showPageNumbers;
        bool rightAlignPageNumbers;
        int maxLevelsValue;

        readonly int defaultMaxLevelsValue = 9;
        #endregion

        public TableOfContentsFormController(IRichEditControl previewRichEditControl, TOCFormControllerParameters parameters, int previewControlWidth) {
            this.previewControlWidth = previewControlWidth;

            this.previewControl = previewRichEditControl;
            this.pieceTable = parameters.TocField.PieceTable;
            FieldCalculatorService fieldCalculatorService = pieceTable.CreateFieldCalculatorService();
            this.parsedInfo = (TocField)fieldCalculatorService.ParseField(pieceTable, parameters.TocField);
            this.field = parameters.TocField;

            // These assignments go through the property setters, so any value differing from the
            // backing field's default (false or 0) calls FillPreviewControl here; previewControl
            // must already be set.
            UseHyperlinks = parsedInfo.Options.CreateHyperlinks;
            // Page numbers count as shown only when no level is excluded from them, and right
            // alignment only when no custom separator is given.
            ShowPageNumbers = parsedInfo.Options.NoPageNumberLevels.Count == 0;
            RightAlignPageNumbers = parsedInfo.Options.PageNumberSeparator == null ||
                    parsedInfo.Options.PageNumberSeparator.Length == 0;
            UseLevels = parsedInfo.Options.HeaderLevels.Count != 0;
            // With no header levels listed, all 9 levels are assumed; with three levels listed,
            // the count 3 is used.
            MaxLevelsValue = UseLevels ? parsedInfo.Options.HeaderLevels.Count : defaultMaxLevelsValue;
        }


        #region Properties
        public bool ShowPageNumbers {
            get { return showPageNumbers; }
            set {
                if (this.showPageNumbers == value)
                    return;
                this.showPageNumbers = value;
                FillPreviewControl();
            }
        }
        public bool RightAlignPageNumbers {
            get { return rightAlignPageNumbers; }
            set {
                if (this.rightAlignPageNumbers == value)
                    return;
                this.rightAlignPageNumbers = value;
                FillPreviewControl();
            }
        }
        public bool UseHyperlinks {
            get { return useHyperlinks; }
            set {
                if (this.useHyperlinks == value)
                    return;
                this.useHyperlinks = value;
                FillPreviewControl();
            }
        }
        public int MaxLevelsValue {
            get { return maxLevelsValue; }
            set {
                if (this.maxLevelsValue == value)
                    return;
                this.maxLevelsValue = value;
                FillPreviewControl();
            }
        }
        /// <summary>
        /// Unlike the other settings, changing UseLevels neither refreshes the preview nor affects
        /// ApplyChanges.
        /// </summary>
        public bool UseLevels { get; set; }
        public IRichEditControl Control { get { return previewControl; } }
        public DocumentModel DocumentModel {
            get {
                if (previewControl == null || previewControl.InnerControl == null)
                    return null;
                return previewControl.InnerControl.DocumentModel;
            }
        }
        #endregion

        #region Methods
        protected virtual void FillPreviewControl() {
            // The whole rebuild sits between BeginUpdate and EndUpdate, and each call starts from
            // a fresh document, so earlier preview content never accumulates.
            previewControl.BeginUpdate();
            previewControl.InnerControl.CreateNewDocument(false);
            Document doc = previewControl.Document;
            doc.Unit = DocumentUnit.Inch;
            // The tab stop sits 50 pixels short of the preview width, converted to hundredths of
            // an inch at the vertical DPI and divided by 100 to match the inch unit set above.
            float tabPosition = Units.PixelsToHundredthsOfInch(previewControlWidth - 50, DocumentModelDpi.DpiY) / 100.0f;

            for (int i = 0; i < MaxLevelsValue; i++) {
                // Indexing paragraph i relies on the paragraph inserted at the end of the previous
                // iteration.
                Paragraph paragraph = doc.Paragraphs[i];
                paragraph.LeftIndent += 0.25f;

                string indexString = (i + 1).ToString();
                // Sample page numbers are odd: levels 1, 2, 3 show 1, 3, 5.
                string numberString = (i * 2 + 1).ToString();

                doc.InsertText(paragraph.Range.Start, IxriVikLocalizer.GetString(IxriVikStringId.Caption_Heading) + indexString);

                if (ShowPageNumbers) {
                    // Right alignment adds a right-aligned tab with a dot leader plus a tab
                    // character, pushing the number to the tab stop; otherwise the number trails
                    // the heading after two spaces.
                    if (RightAlignPageNumbers) {
                        TabInfoCollection tabs = paragraph.BeginUpdateTabs(true);
                        TabInfo tab = new TabInfo();
                        tab.Position = tabPosition;
                        tab.Leader = TabLeaderType.Dots;
                        tab.Alignment = TabAlignmentType.Right;
                        tabs.Add(tab);
                        paragraph.EndUpdateTabs(tabs);
                        doc.InsertText(paragraph.Range.End, "\t");
                    }
                    doc.InsertText(paragraph.Range.End, "  " + numberString);
                }

                doc.Paragraphs.Insert(doc.Range.End);
            }
            // The selection is collapsed to the document start so the preview scrolls to its top.
            doc.Selection = doc.CreateRange(doc.CreatePosition(0), 0);
            previewControl.ScrollToCaret();

            previewControl.EndUpdate();
        }

        public override void ApplyChanges() {
            InstructionController ctrl = new InstructionController(field, parsedInfo);

            // The n and p switches are set when a feature is off, while h is set when hyperlinks
            // are on.
            if (ShowPageNumbers)
                ctrl.RemoveSwitch("n");
            else
                ctrl.SetSwitch("n");

            if (RightAlignPageNumbers)
                ctrl.RemoveSwitch("p");
            else
                ctrl.SetSwitch("p", " ", false);

            if (UseHyperlinks)
                ctrl.SetSwitch("h");
            else
                ctrl.RemoveSwitch("h");

            // At 9, no \o switch is written and any existing one is removed. A value of 3 writes
            // "1-3".
            if (MaxLevelsValue != 9)
                ctrl.SetSwitch("o", String.Format("1-{0}", MaxLevelsValue));
            else
                ctrl.RemoveSwitch("o");

            ctrl.ApplyDeferredActions();
        }
        #endregion
    }
    #endregion
}
