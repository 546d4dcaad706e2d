/*
 * Maps each kind of content control in the model to a typed API wrapper. A shared base class
 * handles title, tag, lock flags, color, appearance and the document range. Every base setter
 * compares with the current model value and goes through the piece table only on a change. The
 * date picker also rewrites the control's visible text, inside one update batch, after any change
 * to date, format or culture.
 */
using CYMENEX.Data;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.API.Native.Implementation {
    using CYMENEX.IxriVik.API.Native;
    using System;
    using System.Drawing;
    using CYMENEX.Data;
    using System.Globalization;
    /// <summary>
    /// Holds the sub-document and model control for the wrapper's lifetime. Each subclass reports
    /// its kind through ControlType.
    /// </summary>
    public abstract class NativeContentControlBase : ContentControlBase {
        readonly NativeSubDocument document;
        readonly CYMENEX.IxriVik.Model.ContentControlBase modelControl;
        public abstract ContentControlType ControlType { get; }
        internal NativeContentControlBase(NativeSubDocument document, CYMENEX.IxriVik.Model.ContentControlBase control) {
            // A null document or control throws at construction, so later members can use both
            // without checks.
            Guard.ArgumentNotNull(document, "document");
            Guard.ArgumentNotNull(control, "control");
            this.document = document;
            this.modelControl = control;
        }
        /// <summary>
        /// The piece table is read from the document on each access and is not cached.
        /// </summary>
        protected PieceTable PieceTable { get { return document.PieceTable; } }
        protected internal CYMENEX.IxriVik.Model.ContentControlBase ModelControlBase { get { return modelControl; } }
        public string Title {
            get {
                return modelControl.Alias;
            }
            set {
                if (Title != value)
                    PieceTable.SetContentControlTitle(modelControl, value);
            }
        }
        public string Tag {
            get {
                return modelControl.Tag;
            }
            set {
                if (Tag != value)
                    PieceTable.SetContentControlTag(modelControl, value);
            }
        }
        public bool Locked {
            get {
                // Locked maps to ControlCantBeDeleted. The toggle call takes no value, so the
                // comparison in the setter is what makes assignment idempotent.
                return modelControl.ControlCantBeDeleted;
            }
            set {
                if (Locked != value)
                    PieceTable.ToggleContentControlLocked(modelControl);
            }
        }
        public bool LockedContent {
            get {
                // LockedContent maps to the model's ContentIsReadonly flag and uses the same
                // compare-then-toggle pattern.
                return this.ModelControlBase.ContentIsReadonly;
            }
            set {
                if (LockedContent != value)
                    PieceTable.ToggleContentControlReadonly(modelControl);
            }
        }
        public bool IsTemporary {
            get {
                return this.modelControl.IsTemporary;
            }
            set {
                // IsTemporary follows the same pattern, calling the toggle only when the value
                // differs.
                if (IsTemporary != value)
                    PieceTable.ToggleContentControlTemporaty(modelControl);
            }
        }
        public Color Color {
            get {
                return modelControl.Color;
            }
            set {
                if (Color != value)
                    PieceTable.SetContentControlColor(modelControl, value);
            }
        }
        public ContentControlAppearanceType AppearanceType {
            get {
                // The API enum and the model enum are converted by casting, so the two enums must
                // share underlying values.
                return (ContentControlAppearanceType)modelControl.AppearanceType;
            }
            set {
                if (AppearanceType != value)
                    this.PieceTable.SetContentControlAppearance(modelControl, (CYMENEX.IxriVik.Model.ContentControlAppearanceType)value);
            }
        }
        public DocumentRange Range { get { return GetRange(); } }
        /// <summary>
        /// The range starts at the start of the control's first run and ends at the start of the
        /// run after its last run. For example, StartRunIndex 4 and EndRunIndex 7 give a range from
        /// the start of run 4 to the start of run 8, covering runs 4 through 7.
        /// </summary>
        DocumentRange GetRange() {
            CYMENEX.IxriVik.Model.DocumentModelPosition startPosition = CYMENEX.IxriVik.Model.DocumentModelPosition.FromRunStart(this.PieceTable,  modelControl.StartRunIndex);
            CYMENEX.IxriVik.Model.DocumentModelPosition endPosition = CYMENEX.IxriVik.Model.DocumentModelPosition.FromRunStart(this.PieceTable, modelControl.EndRunIndex + 1);
            return new NativeDocumentRange(document.MainDocument, startPosition, endPosition);
        }
    }
    public class NativeContentControlRichText : NativeContentControlBase, ContentControlRichText {
        public override ContentControlType ControlType {
            get {
                return ContentControlType.RichText;
            }
        }
        internal NativeContentControlRichText(NativeSubDocument document, CYMENEX.IxriVik.Model.ContentControlRichText modelControl) : base(document, modelControl) {
        }
    }
    public class NativeContentControlPlainText : NativeContentControlBase, ContentControlPlainText {
        internal NativeContentControlPlainText(NativeSubDocument document, CYMENEX.IxriVik.Model.ContentControlPlainText modelControl) : base(document, modelControl) {
        }
        /// <summary>
        /// The cast holds because the constructor accepts only a model ContentControlPlainText.
        /// </summary>
        CYMENEX.IxriVik.Model.ContentControlPlainText ModelPlainText { get { return (CYMENEX.IxriVik.Model.ContentControlPlainText)ModelControlBase; } }
        public bool IsMultiline {
            get {
                return ModelPlainText.IsMultiline;
            }
            set {
                // The multiline toggle runs only when the requested value differs from the current
                // one.
                if (IsMultiline != value)
                    PieceTable.TogglePlainTextControlMultiline(ModelPlainText);
            }
        }
        public override ContentControlType ControlType {
            get {
                return ContentControlType.PlainText;
            }
        }
    }
    public class NativeContentControlPicture : NativeContentControlBase, ContentControlPicture {
        internal NativeContentControlPicture(NativeSubDocument document, CYMENEX.IxriVik.Model.ContentControlPicture modelControl) : base(document, modelControl) {
        }
        public override ContentControlType ControlType {
            get {
                return ContentControlType.Picture;
            }
        }
    }
    public class NativeContentControlBuildingBlockGallery : NativeContentControlBase, ContentControlBuildingBlockGallery {
        internal NativeContentControlBuildingBlockGallery(NativeSubDocument document, CYMENEX.IxriVik.Model.ContentControlBuildingBlockGallery modelControl) : base(document, modelControl) {
        }
        public override ContentControlType ControlType {
            get {
                return ContentControlType.BuildingBlockGallery;
            }
        }
    }
    public class NativeContentControlDatePicker : NativeContentControlBase, ContentControlDate {
        internal NativeContentControlDatePicker(NativeSubDocument document, CYMENEX.IxriVik.Model.ContentControlDate control) : base(document, control) { }
        CYMENEX.IxriVik.Model.ContentControlDate ModelDate { get { return (CYMENEX.IxriVik.Model.ContentControlDate)ModelControlBase; } }
        public DateTime? Date {
            get {
                return ModelDate.Date;
            }
            set {
                if (this.Date != value)
                    UpdateDate(() => PieceTable.SetDatepickerControlDate(ModelDate, value));
            }
        }
        public string DateFormat {
            get {
                return ModelDate.DateFormat;
            }
            set {
                if (this.DateFormat != value)
                    UpdateDate(() => PieceTable.SetDatepickerControlDateFormat(ModelDate, value));
            }
        }
        public CultureInfo Culture {
            get {
                return ModelDate.Culture;
            }
            set {
                if (this.Culture != value)
                    UpdateDate(() => PieceTable.SetDatepickerControlCulture(ModelDate, value));
            }
        }
        void UpdateDate(System.Action action) {
            // Applies the model change, then rewrites the visible text from the new state, all
            // between one BeginUpdate and EndUpdate pair.
            this.PieceTable.DocumentModel.BeginUpdate();
            action();
            // Date is read again after the action, so a format or culture change re-renders the
            // stored date. A cleared date shows the placeholder.
            if (Date.HasValue)
                SetDate(Date.Value);
            else
                SetPlaceholder();
            this.PieceTable.DocumentModel.EndUpdate();
        }
        void SetPlaceholder() {
            // Only the text between the two marker runs is replaced. For example, a start run at
            // position 10 and an end run at 20 give start 11 and end 19, so 9 characters are
            // replaced.
            DocumentLogPosition start = this.PieceTable.GetRunLogPosition(ModelDate.StartRunIndex) + 1;
            DocumentLogPosition end = this.PieceTable.GetRunLogPosition(ModelDate.EndRunIndex) - 1;
            this.PieceTable.ReplaceText(start, end - start + 1, CYMENEX.IxriVik.Model.ContentControlDate.DefaultDataPlaceholder);
        }
        void SetDate(DateTime dateTime) {
            DocumentLogPosition start = this.PieceTable.GetRunLogPosition(ModelDate.StartRunIndex) + 1;
            DocumentLogPosition end = this.PieceTable.GetRunLogPosition(ModelDate.EndRunIndex) - 1;
            // DateTime.ToString(string) formats with the current thread culture, not with
            // ModelDate.Culture.
            this.PieceTable.ReplaceText(start, end - start + 1, dateTime.ToString(ModelDate.DateFormat));
        }
        public override ContentControlType ControlType {
            get {
                return ContentControlType.Date;
            }
        }
    }
    public class NativeContentControlRepeatingSectionGroup : NativeContentControlBase, ContentControlRepeatingSection {
        /// <summary>
        /// A repeating section wraps a model ContentControlGroup, and each of its items wraps a
        /// ContentControlGroupItem.
        /// </summary>
        internal NativeContentControlRepeatingSectionGroup(NativeSubDocument document, CYMENEX.IxriVik.Model.ContentControlGroup modelControl) : base(document, modelControl) {
        }
        public override ContentControlType ControlType {
            get {
                return ContentControlType.RepeatingSection;
            }
        }
    }
    public class NativeContentControlRepeatingSectionItem : NativeContentControlBase, ContentControlRepeatingSectionItem {
        internal NativeContentControlRepeatingSectionItem(NativeSubDocument document, CYMENEX.IxriVik.Model.ContentControlGroupItem modelControl) : base(document, modelControl) {
        }
        public override ContentControlType ControlType {
            get {
                return ContentControlType.RepeatingSectionItem;
            }
        }
    }
}
