/*
 * Exposes a model comment and its text runs through the public spreadsheet comment and floating
 * object interfaces. NativeComment forwards text, author and visibility to the model comment. It
 * forwards position and size to the anchor data of the comment's shape, converting between public
 * units and model units through the owning workbook. NativeCommentRun wraps one model run's text
 * and font. Most members go through CheckValid before touching the model, and multi-step anchor
 * edits sit between BeginUpdate and EndUpdate on the document model.
 */
namespace CYMENEX.SyvoRia.API.Native.Implementation {
    #region using
    using System.Diagnostics;
    using CYMENEX.Drawing;
    using CYMENEX.SyvoRia.Model;
    using CYMENEX.Utils;
    #endregion
    internal sealed class NativeComment : NativeObjectBase, CYMENEX.Spreadsheet.Comment, CYMENEX.Spreadsheet.FloatingObject {
        #region Fields
        readonly CYMENEX.SyvoRia.Model.Comment modelComment;
        readonly NativeWorksheet worksheet;
        /// <summary>
        /// Built once in the constructor over the model's run list, so Runs hands back the same
        /// wrapper every time and skips the validity check.
        /// </summary>
        readonly NativeCommentRunCollection runs;
        #endregion

        public NativeComment(CYMENEX.SyvoRia.Model.Comment modelComment, NativeWorksheet worksheet) {
            Guard.ArgumentNotNull(modelComment, "modelComment");
            Guard.ArgumentNotNull(worksheet, "worksheet");

            this.modelComment = modelComment;
            this.worksheet = worksheet;
            this.runs = new NativeCommentRunCollection(modelComment.Runs);
        }
        #region Properties
        /// <summary>
        /// Every member that reads the model through this getter checks validity first, including
        /// DocumentModel and AnchorData below.
        /// </summary>
        internal CYMENEX.SyvoRia.Model.Comment ModelComment { [DebuggerStepThrough]get { CheckValid(); return modelComment; } }
        CYMENEX.SyvoRia.Model.DocumentModel DocumentModel { [DebuggerStepThrough]get { return ModelComment.Workbook; } }
        /// <summary>
        /// Position, size and placement members all read and write this anchor data reached through
        /// the comment's shape.
        /// </summary>
        CYMENEX.SyvoRia.Model.AnchorData AnchorData { [DebuggerStepThrough]get { return ModelComment.Shape.ClientData.Anchor.AnchorData; } }
        #endregion
        #region Comment Members
        public CYMENEX.Spreadsheet.CommentRunCollection Runs { [DebuggerStepThrough]get { return runs; } }
        public string Text { 
            get { return ModelComment.GetPlainText(); } 
            set { ModelComment.SetPlainText(value); } 
        }
        public string Author {
            // The comment stores only an author id; the name is looked up in the workbook-wide
            // author list.
            get { return DocumentModel.CommentAuthors[ModelComment.AuthorId]; }
            set {
                // A null name is reported through the API error handler before the name is mapped
                // to an id.
                if(value == null)
                    ApiErrorHandler.Instance.HandleError(new ModelErrorInfo(ModelErrorType.InvalidCommentAuthor));
                ModelComment.AuthorId = DocumentModel.CommentAuthors.AddIfNotPresent(value);
            }
        }
        public string Reference {
            get {
                // The stored reference is made absolute before it is formatted as text.
                CellPosition absoluteReference = ModelComment.Reference.AsAbsolute();
                return CellReferenceParser.ToString(absoluteReference);
            }
        }
        public bool Visible {
            get { return ModelComment.Visible; }
            set { ModelComment.Visible = value; }
        }
        public CYMENEX.Spreadsheet.Cell TopLeftCell {
            get {
                CheckValid();
                AnchorData anchorData = AnchorData;
                return worksheet.Cells[anchorData.From.Row, anchorData.From.Col];
            }
            set {
                CheckValid();
                // The update is closed in the finally block, so begin and end stay paired even if
                // assigning the anchor throws.
                DocumentModel.BeginUpdate();
                try {
                    // CellKey takes the column before the row, the reverse of the cell indexer
                    // used in the getter.
                    CellKey cell = new CellKey(ModelComment.Worksheet.SheetId, value.ColumnIndex, value.RowIndex);
                    AnchorData anchorData = AnchorData;
                    // A one-cell anchor with two-cell resizing is switched to one-cell resizing
                    // while From moves, then switched back in the finally block even if the
                    // assignment throws.
                    bool manualAnchorTypeChanged = anchorData.AnchorType == AnchorType.OneCell && anchorData.ResizingBehavior == AnchorType.TwoCell;
                    if(manualAnchorTypeChanged)
                        anchorData.ResizingBehavior = AnchorType.OneCell;
                    try {
                        anchorData.From = new AnchorPoint(cell);
                    }
                    finally {
                        if(manualAnchorTypeChanged)
                            anchorData.ResizingBehavior = AnchorType.TwoCell;
                    }
                }
                finally {
                    DocumentModel.EndUpdate();
                }
            }
        }
        public CYMENEX.Spreadsheet.Cell BottomRightCell {
            get {
                CheckValid();
                AnchorData anchorData = AnchorData;
                int row = anchorData.To.Row;
                int col = anchorData.To.Col;
                // A To point with zero offset lies on the edge of that row or column, so the last
                // covered cell is the previous one. For example, row 5 with offset 0 gives row 4,
                // while row 0 stays 0.
                if(anchorData.To.RowOffset == 0 && row > 0)
                    row--;
                if(anchorData.To.ColOffset == 0 && col > 0)
                    col--;
                return worksheet.Cells[row, col];
            }
            set {
                CheckValid();
                AnchorData anchorData = AnchorData;
                DocumentModel.BeginUpdate();
                try {
                    // Stores the cell after the given one, matching the getter's step back. A cell
                    // at row 3, column 2 becomes To row 4, column 5→3, which the getter reads back
                    // as row 3, column 2 when the offsets are zero.
                    int row = value.RowIndex + 1;
                    int col = value.ColumnIndex + 1;
                    CellKey cellKey = new CellKey(worksheet.ModelWorksheet.SheetId, col, row);	
                    anchorData.To = new AnchorPoint(cellKey);
                    // The anchor points are checked after To changes, because the new end can fall
                    // before From.
                    anchorData.CheckAnchorPoints();
                }
                finally {
                    DocumentModel.EndUpdate();
                }
            }
        }
        public CYMENEX.Spreadsheet.Placement Placement {
            get {
                CheckValid();
                // Reports the resizing anchor type, so a one-cell anchor reports its resizing
                // behavior rather than its own type.
                return (CYMENEX.Spreadsheet.Placement)AnchorData.GetResizingAnchorType();
            }
            set {
                CheckValid();
                AnchorData anchorData = AnchorData;
                // For a one-cell anchor only the resizing behavior changes. Two-cell and absolute
                // anchors change their anchor type. Any other anchor type leaves the data
                // unchanged.
                switch(anchorData.AnchorType) {
                    case AnchorType.OneCell:
                        anchorData.ResizingBehavior = (AnchorType)value;
                        break;
                    case AnchorType.TwoCell:
                    case AnchorType.Absolute:
                        anchorData.AnchorType = (AnchorType)value;
                        break;
                }
            }
        }
        public bool LockAspectRatio {
            get {
                CheckValid();
                return modelComment.Shape.LockAspectRatio;
            }
            set {
                CheckValid();
                modelComment.Shape.LockAspectRatio = value;
            }
        }
        public float OffsetX {
            get {
                CheckValid();
                // Read-only. It is the horizontal offset inside the top-left cell, converted from
                // model units.
                return ModelUnitsToUnitsF(AnchorData.From.ColOffset);
            }
        }
        public float OffsetY {
            get {
                CheckValid();
                return ModelUnitsToUnitsF(AnchorData.From.RowOffset);
            }
        }
        public float Left {
            get {
                CheckValid();
                return ModelUnitsToUnitsF(AnchorData.CoordinateX);
            }
            set {
                CheckValid();
                AnchorData.CoordinateX = UnitsToModelUnitsF(value);
            }
        }
        public float Top {
            get {
                CheckValid();
                return ModelUnitsToUnitsF(AnchorData.CoordinateY);
            }
            set {
                CheckValid();
                AnchorData.CoordinateY = UnitsToModelUnitsF(value);
            }
        }
        public float Width {
            get {
                CheckValid();
                return ModelUnitsToUnitsF(AnchorData.Width);
            }
            set {
                CheckValid();
                AnchorData.Width = UnitsToModelUnitsF(value);
            }
        }
        public float Height {
            get {
                CheckValid();
                return ModelUnitsToUnitsF(AnchorData.Height);
            }
            set {
                CheckValid();
                AnchorData.Height = UnitsToModelUnitsF(value);
            }
        }
        /// <summary>
        /// Both offsets are converted to model units before the anchor moves. The row offset comes
        /// first, unlike the usual x, y order.
        /// </summary>
        public void Move(float rowOffset, float columnOffset) {
            CheckValid();
            float modelRowOffset = UnitsToModelUnitsF(rowOffset);
            float modelColumnOffset = UnitsToModelUnitsF(columnOffset);
            AnchorData.Move(modelRowOffset, modelColumnOffset);
        }
        /// <summary>
        /// Conversion is left to the owning workbook, so every wrapper uses that workbook's unit
        /// setting.
        /// </summary>
        float UnitsToModelUnitsF(float value) {
            return worksheet.NativeWorkbook.UnitsToModelUnitsF(value);
        }
        float ModelUnitsToUnitsF(float value) {
            return worksheet.NativeWorkbook.ModelUnitsToUnitsF(value);
        }
        #endregion
    }
    /// <summary>
    /// Wraps one model comment run. Every member goes through ModelRun and so checks validity
    /// first.
    /// </summary>
    internal class NativeCommentRun : NativeObjectBase, CYMENEX.Spreadsheet.CommentRun {
        #region Fields
        readonly CYMENEX.SyvoRia.Model.CommentRun modelRun;
        #endregion
        public NativeCommentRun (CYMENEX.SyvoRia.Model.CommentRun modelRun) {
            Guard.ArgumentNotNull(modelRun, "modelRun");

            this.modelRun = modelRun;
        }
        #region Properties
        protected internal CYMENEX.SyvoRia.Model.CommentRun ModelRun { get { CheckValid(); return modelRun; } }
        #endregion
        #region CommentRun Members
        public string Text { get { return ModelRun.Content; } set { ModelRun.Content = value; } }
        /// <summary>
        /// A new font wrapper is built on each read, with the model run passed for both of its
        /// arguments.
        /// </summary>
        public CYMENEX.Spreadsheet.SpreadsheetFont Font { get { return new NativeFont(ModelRun, ModelRun); } }
        #endregion
    }
}
