/*
 * Represents a check-box form field as a text run whose CheckBoxProperties hold its state, default
 * state, size mode and size. When the size mode is Exact, the font index comes from the check-box
 * size rather than the run's own font size, both for the cached font and the visual font. Copying
 * inserts a fresh check-box run at the copy manager's target position and transfers both property
 * sets. Insertion and removal raise document-model events.
 */
namespace CYMENEX.IxriVik.Model
{
    #region CheckBoxRun
    public class CheckBoxRun : FormFieldRun
    {
        readonly CheckBoxProperties checkBoxProperties;

        public CheckBoxRun(Paragraph paragraph)
            : base(paragraph)
        {
            this.checkBoxProperties = new CheckBoxProperties(PieceTable);
            // Changes to the check-box properties go through the same affected-range handler that
            // the run's character properties use.
            this.checkBoxProperties.ObtainAffectedRange += OnCharacterPropertiesObtainAffectedRange;
        }

        public CheckBoxProperties CheckBoxProperties { get { return this.checkBoxProperties; } }

        public override RunType Type
        {
            get
            {
                return RunType.CheckBoxRun;
            }
        }

        public bool IsChecked(PieceTable pieceTable)
        {
            // An Undefined state falls back to DefaultState, so with State Undefined and
            // DefaultState true the box counts as checked.
            return checkBoxProperties.State != CYMENEX.IxriVik.API.Native.CheckBoxState.Undefined ? checkBoxProperties.State == CYMENEX.IxriVik.API.Native.CheckBoxState.Checked : checkBoxProperties.DefaultState;
        }

        public override int FontCacheIndex {
            get {
                // In Exact mode the font index keeps this run's name, bold, italic and script but
                // uses checkBoxProperties.Size as the size.
                if (checkBoxProperties.SizeMode == CYMENEX.IxriVik.API.Native.CheckBoxSizeMode.Exact)
                    return Paragraph.DocumentModel.FontCache.CalcFontIndex(FontName, checkBoxProperties.Size, FontBold, FontItalic, Script, false, false);
                else
                    return base.FontCacheIndex;
            }
        }
        public override TextRunBase Copy(DocumentModelCopyManager copyManager)
        {
            PieceTable target = copyManager.TargetPieceTable;
            DocumentModelPosition position = copyManager.TargetPosition;

            // A new empty check-box run is created in the target piece table first; its properties
            // are filled in afterwards.
            RunIndex insertedRunIndex = target.InsertCheckBoxRunCore(position.ParagraphIndex, position.LogPosition);

            CheckBoxRun newRun = (CheckBoxRun)target.Runs[insertedRunIndex];

            // Both property sets are copied from the source's Info objects.
            newRun.FormFieldProperties.CopyFrom(this.FormFieldProperties.Info);
            newRun.CheckBoxProperties.CopyFrom(this.CheckBoxProperties.Info);

            // CopyCore and the return value use the run found at the target position's RunIndex.
            TextRunBase run = target.Runs[position.RunIndex];
            CopyCore(copyManager, run);

            return run;
        }

        protected internal override void Measure(CYMENEX.IxriVik.Layout.Engine.BoxInfo boxInfo, CYMENEX.IxriVik.Layout.Engine.IObjectMeasurer measurer)
        {
            // The box size comes from the measurer's check-box measurement rather than from text
            // measurement.
            boxInfo.Size = measurer.MeasureCheckBox(this);
        }
        public override void Export(IDocumentModelExporter exporter)
        {
            exporter.Export(this);
        }
        
        protected internal override void AfterRunInserted()
        {
            // Lets document-level listeners react once the check box is in the piece table.
            DocumentModel.RaiseAfterCheckBoxInserted(PieceTable, this);
        }
        protected internal override void BeforeRunRemoved()
        {
            DocumentModel.RaiseBeforeCheckBoxRemoved(PieceTable, this);
        }

        protected override int CalculateVisualFontInfoIndex(string fontName)
        {
            // Same Exact-mode rule as FontCacheIndex, but built from the actual visual bold,
            // italic and script.
            if (checkBoxProperties.SizeMode == CYMENEX.IxriVik.API.Native.CheckBoxSizeMode.Exact)
                return DocumentModel.FontCache.CalcFontIndex(fontName, checkBoxProperties.Size, ActualVisualFontBold, ActualVisualFontItalic, Visual.Script, false, false);
            else
                return base.CalculateVisualFontInfoIndex(fontName);
        }
    }
    #endregion
}
