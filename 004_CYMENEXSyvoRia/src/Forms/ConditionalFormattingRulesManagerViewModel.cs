/*
 * Builds an editable list of conditional formatting rules for the spreadsheet control, grouped
 * under selectable rule sources: the current selection, the active sheet, a table holding the
 * selection, each other sheet and the tables. The constructor fixes the selection and the active
 * sheet, builds the source list, then loads view infos for the active sheet. Choosing another
 * source switches the current sheet and loads that sheet's rules the first time it is visited.
 * Adding, editing, reordering, deleting and reference changes act on the current sheet's view-info
 * collection, recompute owner sources for queued view infos, and set a changed flag that swaps the
 * close caption for a cancel caption. ApplyChanges passes the whole view model to a command only
 * when that flag is set.
 */
using CYMENEX.Office;
using CYMENEX.SyvoRia.Commands;
using CYMENEX.SyvoRia.Localization;
using CYMENEX.SyvoRia.Model;
using System.Collections.Generic;

namespace CYMENEX.SyvoRia.Forms {
    public class ConditionalFormattingRulesManagerViewModel : ReferenceEditViewModel {
        readonly ConditionalFormattingViewInfoCreator viewInfoCreator;
        /// <summary>
        /// One collection per sheet index, created the first time that sheet becomes current and
        /// kept afterwards, so returning to a sheet shows its earlier edits instead of reloading
        /// from the model.
        /// </summary>
        readonly Dictionary<int, ConditionalFormattingViewInfoCollection> viewInfoCollections;
        readonly List<ConditionalFormattingRuleSource> ruleSourceList;
        /// <summary>
        /// View infos whose owner sources must be recomputed because they are new or their
        /// reference changed; UpdateViewInfoOwnerIndexes empties it after each pass.
        /// </summary>
        readonly List<IConditionalFormattingViewInfo> viewInfosToUpdate;
        /// <summary>
        /// Selection captured once at construction; later selection changes in the control affect
        /// neither source matching nor the range given to new rules.
        /// </summary>
        readonly CellRangeBase selectedRanges;
        int currentSheetIndex;
        /// <summary>
        /// Stays 0 (the CurrentSelection source) unless TryAddThisTableSource adds a ThisTable
        /// source, which then becomes the initial choice.
        /// </summary>
        int currentRuleSourceIndex;
        bool isInitialStateChanged;
        public ConditionalFormattingRulesManagerViewModel(ISpreadsheetControl control) : base(control) {
            this.viewInfoCreator = new ConditionalFormattingViewInfoCreator();
            this.viewInfoCollections = new Dictionary<int, ConditionalFormattingViewInfoCollection>();
            this.ruleSourceList = new List<ConditionalFormattingRuleSource>();
            this.viewInfosToUpdate = new List<IConditionalFormattingViewInfo>();
            // Both values must be set before PopulateRuleSources, which tags the first sources
            // with currentSheetIndex and tests tables against the selection.
            this.selectedRanges = ActiveSheet.Selection.AsRange();
            this.currentSheetIndex = DocumentModel.Sheets.GetIndexById(ActiveSheet.SheetId);
            PopulateRuleSources();
            PopulateViewInfoCollection();
        }
        DocumentModel DocumentModel { get { return Control.InnerControl.DocumentModel; } }
        Worksheet ActiveSheet { get { return DocumentModel.ActiveSheet; } }
        Worksheet CurrentRuleSourceSheet { get { return DocumentModel.Sheets[currentSheetIndex]; } }
        public Dictionary<int, ConditionalFormattingViewInfoCollection> ViewInfoCollections { get { return this.viewInfoCollections; } }
        /// <summary>
        /// The constructor and ChangeCurrentSheetIndex load a collection whenever currentSheetIndex
        /// takes a new value, so this key is present.
        /// </summary>
        public ConditionalFormattingViewInfoCollection CurrentCollection { get { return this.viewInfoCollections[currentSheetIndex]; } }
        public CellRangeBase SelectedRanges { get { return this.selectedRanges; } }
        public List<ConditionalFormattingRuleSource> RuleSourceList { get { return this.ruleSourceList; } }
        public ConditionalFormattingRuleSource CurrentRuleSource { get { return this.ruleSourceList[currentRuleSourceIndex]; } }
        public int CurrentRuleSourceIndex {
            get {
                return currentRuleSourceIndex;
            }
            set {
                if (currentRuleSourceIndex == value)
                    return;
                currentRuleSourceIndex = value;
                // Pending owner recalculation runs before the sheet switch, so queued view infos
                // are matched against the sheet they were edited on, not the newly chosen one.
                UpdateViewInfoOwnerIndexes();
                ChangeCurrentSheetIndex();
                OnPropertyChanged(nameof(CurrentRuleSourceIndex));
            }
        }
        public bool IsInitialStateChanged {
            get { return isInitialStateChanged; }
            set {
                if (IsInitialStateChanged == value)
                    return;
                isInitialStateChanged = value;
                OnPropertyChanged(nameof(IsInitialStateChanged));
                // The caption is derived from the flag, so its binding must be told as well.
                OnPropertyChanged(nameof(CancelButtonCaption));
            }
        }
        public string CancelButtonCaption {
            get {
                SyvoRiaStringId id = isInitialStateChanged ? SyvoRiaStringId.ConditionalFormattingRulesManagerForm_CancelButtonCaption : SyvoRiaStringId.ConditionalFormattingRulesManagerForm_CloseButtonCaption;
                return SyvoRiaLocalizer.GetString(id);
            }
        }
        /// <summary>
        /// Source 0 is always the CurrentSelection entry, tagged with the sheet active at
        /// construction, so this is that sheet's index.
        /// </summary>
        public int InitialSheetIndex { get { return RuleSourceList[0].SheetIndex; } }
        public bool CurrentSheetIsInitial { get { return currentSheetIndex == InitialSheetIndex; } }
        void ChangeCurrentSheetIndex() {
            int sheetIndex = CurrentRuleSource.SheetIndex;
            if (currentSheetIndex == sheetIndex)
                return;
            currentSheetIndex = sheetIndex;
            // Dictionary.Add in PopulateViewInfoCollection throws on a duplicate key, so a sheet
            // is loaded only once and a revisited sheet keeps its collection.
            if (!viewInfoCollections.ContainsKey(currentSheetIndex))
                PopulateViewInfoCollection();
        }
        void PopulateRuleSources() {
            // Order fixes each source's Index: 0 is the selection, 1 the active sheet, then an
            // optional ThisTable entry, one Worksheet entry per other sheet, and the Table entries
            // last. With three sheets and the selection inside table T1 on sheet 0, indexes 0, 1
            // and 2 (T1) come first, 3 and 4 are sheets 1 and 2, and the tables of sheets 1 and 2
            // follow.
            AddRuleSource(currentSheetIndex,SyvoRiaLocalizer.GetString(SyvoRiaStringId.ConditionalFormattingRulesManagerForm_CurrentSelection), ConditionalFormattingRuleSourceType.CurrentSelection);
            AddRuleSource(currentSheetIndex, SyvoRiaLocalizer.GetString(SyvoRiaStringId.ConditionalFormattingRulesManagerForm_ThisWorksheet), ConditionalFormattingRuleSourceType.ThisWorksheet);
            Worksheet activeSheet = ActiveSheet;
            CellPosition activeCell = activeSheet.Selection.ActiveCell;
            Table activeTable = TryAddThisTableSource(activeSheet, activeCell);
            WorksheetCollection sheets = DocumentModel.Sheets;
            AddSheetSources(sheets);
            AddTableSources(sheets, activeTable);
        }
        Table TryAddThisTableSource(Worksheet activeSheet, CellPosition activeCell) {
            Table table = activeSheet.Tables.TryGetItem(activeCell);
            // A table counts only when it holds the active cell and the whole captured selection;
            // the index is recorded before adding, so the new entry becomes the chosen source.
            if (table != null && table.Range.Includes(selectedRanges)) {
                this.currentRuleSourceIndex =  ruleSourceList.Count;
                string sourceCaption = CreateTableSourceCaption(table.Name);
                AddRuleSource(currentSheetIndex, sourceCaption, ConditionalFormattingRuleSourceType.ThisTable);
                return table;
            }
            return null;
        }
        void AddSheetSources(WorksheetCollection sheets) {
            int sheetCount = sheets.Count;
            for (int i = 0; i < sheetCount; i++) {
                // The active sheet is already listed as the ThisWorksheet source.
                if (i == currentSheetIndex)
                    continue;
                string sheetCaption = CreateSheetSourceCaption(sheets[i].Name);
                AddRuleSource(i, sheetCaption, ConditionalFormattingRuleSourceType.Worksheet);
            }
        }                                                          
        void AddTableSources(WorksheetCollection sheets, Table activeTable) {
            int sheetCount = sheets.Count;
            for (int i = 0; i < sheetCount; i++)
                AddTableSourcesCore(sheets[i], i, activeTable);
        }
        void AddTableSourcesCore(Worksheet sheet, int sheetIndex, Table activeTable) {
            bool isCurrentSheet = sheetIndex == currentSheetIndex;
            foreach (Table item in sheet.Tables) {
                // When a ThisTable source exists, every table of the active sheet is left out
                // here, not only the one already listed; otherwise each of its tables gets a Table
                // entry.
                if (isCurrentSheet && activeTable != null)
                    continue;
                string sourceCaption = CreateTableSourceCaption(item.Name);
                AddRuleSource(sheetIndex, sourceCaption, ConditionalFormattingRuleSourceType.Table);
            }
        }
        string CreateSheetSourceCaption(string sheetName) {
            return CreateSourceCaptionCore(SyvoRiaLocalizer.GetString(SyvoRiaStringId.ConditionalFormattingRulesManagerForm_Worksheet), sheetName);
        }
        string CreateTableSourceCaption(string tableName) {
            return CreateSourceCaptionCore(SyvoRiaLocalizer.GetString(SyvoRiaStringId.ConditionalFormattingRulesManagerForm_Table), tableName);
        }
        string CreateSourceCaptionCore(string sourceType, string sourceName) {
            // GetNamePart relies on this "type: name" shape to recover the name.
            return string.Format("{0}: {1}", sourceType, sourceName);
        }
        void AddRuleSource(int sheetIndex, string caption, ConditionalFormattingRuleSourceType type) {
            // Using Count as the index keeps each source's Index equal to its list position, which
            // CurrentRuleSource and OwnerIndexes rely on.
            ruleSourceList.Add(new ConditionalFormattingRuleSource(ruleSourceList.Count, sheetIndex, caption, type));
        }
        void PopulateViewInfoCollection() {
            // Registered before filling, so CurrentCollection, which reads the dictionary by
            // currentSheetIndex, returns this new collection inside the loop.
            this.viewInfoCollections.Add(currentSheetIndex, new ConditionalFormattingViewInfoCollection());
            Worksheet currentSheet = CurrentRuleSourceSheet;
            ConditionalFormattingCollection formattings = currentSheet.ConditionalFormattings;
            for (int i = 0; i < formattings.Count; i++) {
                ConditionalFormatting formatting = formattings[i];
                // Invalid formattings are skipped, yet ModelIndex still takes i, keeping the
                // position in the sheet's model collection: with item 0 invalid and item 1 valid,
                // the first view info gets ModelIndex 1.
                if (!formatting.IsValid)
                    continue;
                IConditionalFormattingViewInfo viewInfo = viewInfoCreator.Create(formatting);
                viewInfo.ModelIndex = i;
                SetOwnerIndexes(currentSheet, viewInfo);
                CurrentCollection.Add(viewInfo);
            }
        }
        void SetOwnerIndexes(Worksheet sheet, IConditionalFormattingViewInfo viewInfo) {
            // Only sources on the current sheet are tested, so OwnerIndexes ends up with the index
            // of every same-sheet source whose area the rule's range matches.
            foreach (ConditionalFormattingRuleSource source in ruleSourceList) {
                if (source.SheetIndex != currentSheetIndex)
                    continue;
                CellRangeBase range = viewInfo.GetRange(sheet);
                if (ShouldSetOwnerIndex(sheet, range, source))
                    viewInfo.OwnerIndexes.Add(source.Index);
            }
        }
        /// <summary>
        /// Selection sources need overlap with the captured selection, sheet sources always match,
        /// and table or pivot sources need overlap with the object named by GetNamePart; a name
        /// that no longer resolves gives false, as does any type not listed.
        /// </summary>
        bool ShouldSetOwnerIndex(Worksheet sheet, CellRangeBase range, ConditionalFormattingRuleSource source) {
            switch (source.Type) {
                case ConditionalFormattingRuleSourceType.CurrentSelection:
                    return range.Intersects(selectedRanges);
                case ConditionalFormattingRuleSourceType.ThisWorksheet:
                case ConditionalFormattingRuleSourceType.Worksheet:
                    return true;
                case ConditionalFormattingRuleSourceType.ThisTable:
                case ConditionalFormattingRuleSourceType.Table: {
                        Table table;
                        if (sheet.Tables.TryGetItemByName(source.GetNamePart(), out table))
                            if (range.Intersects(table.Range))
                                return true;
                        break;
                    }
                case ConditionalFormattingRuleSourceType.ThisPivotTable:
                case ConditionalFormattingRuleSourceType.PivotTable: {
                        PivotTable pivot;
                        if (sheet.PivotTables.TryGetItemByName(source.GetNamePart(), out pivot))
                            if (range.Intersects(pivot.Range))
                                return true;
                        break;
                    }
            }
            return false;
        }
        public void ApplyNewRuleFormChanges(ConditionalFormattingRuleViewModelBase childFormViewModel) {
            // Switching to source 0 moves back to the initial sheet, loading its collection if
            // needed, so the new rule goes to the front of that sheet's list.
            this.CurrentRuleSourceIndex = 0;
            IConditionalFormattingViewInfo viewInfo = CreateViewInfo(childFormViewModel);
            CurrentCollection.Insert(0, viewInfo);
            // Queued so the update that follows computes its owner sources at once, against the
            // initial sheet.
            this.viewInfosToUpdate.Add(viewInfo);
            UpdateIndexesAndChangeState();
        }
        public void ApplyEditRuleFormChanges(ConditionalFormattingRuleViewModelBase childFormViewModel, IConditionalFormattingViewInfo oldViewInfo) {
            IConditionalFormattingViewInfo newViewInfo = CreateViewInfo(childFormViewModel);
            // The new view info takes over the old one's model position, StopIfTrue setting and
            // owners; owners are copied, not recomputed, because it is not queued in
            // viewInfosToUpdate.
            if (!newViewInfo.Equals(oldViewInfo)) {
                newViewInfo.IsEdited = true;
                newViewInfo.ModelIndex = oldViewInfo.ModelIndex;
                newViewInfo.StopIfTrue = oldViewInfo.StopIfTrue;
                newViewInfo.OwnerIndexes.AddRange(oldViewInfo.OwnerIndexes);
                CurrentCollection.Replace(newViewInfo, oldViewInfo);
            }
            // Runs even when nothing differed, so confirming the edit form always marks the state
            // changed.
            UpdateIndexesAndChangeState();
        }
        IConditionalFormattingViewInfo CreateViewInfo(ConditionalFormattingRuleViewModelBase childFormViewModel) {
            var ruleCreator = new ConditionalFormattingViewInfoRuleCreator(childFormViewModel);
            return ruleCreator.Create();
        }
        public void ExchangeRules(IConditionalFormattingViewInfo first, IConditionalFormattingViewInfo second) {
            CurrentCollection.ExchangeItems(first, second);
            // Reordering and deleting queue nothing; the update only flushes view infos queued
            // earlier.
            UpdateIndexesAndChangeState();
        }
        public void DeleteRule(IConditionalFormattingViewInfo viewInfo) {
            CurrentCollection.Remove(viewInfo);
            UpdateIndexesAndChangeState();
        }
        void UpdateIndexesAndChangeState() {
            UpdateViewInfoOwnerIndexes();
            IsInitialStateChanged = true;
        }
        void UpdateViewInfoOwnerIndexes() { 
            if (viewInfosToUpdate.Count == 0)
                return;
            Worksheet currentSheet = CurrentRuleSourceSheet;
            foreach (IConditionalFormattingViewInfo item in viewInfosToUpdate) {
                // Cleared first so owners from the old reference do not survive the recomputation.
                item.OwnerIndexes.Clear();
                SetOwnerIndexes(currentSheet, item);
            }
            this.viewInfosToUpdate.Clear();
        }
        public NewConditionalFormattingRuleManagerViewModel CreateNewRuleViewModel() {
            NewConditionalFormattingRuleManagerViewModel vm = new NewConditionalFormattingRuleManagerViewModel(this.Control);
            // The range is the selection from construction, whichever source is current.
            vm.Range = this.selectedRanges;
            return vm;
        }
        public EditConditionalFormattingRuleViewModel CreateEditRuleViewModel(IConditionalFormattingViewInfo viewInfo) {
            var creator = new EditConditionalFormattingRuleViewModelCreator(Control, viewInfo);
            // The edit view model is built against the sheet of the current source.
            return creator.Create(CurrentRuleSourceSheet);
        }
        public void ApplyChanges() {
            // With no changes, the model is left untouched.
            if (isInitialStateChanged) {
                var command = new ConditionalFormattingRulesManagerCommand(Control);
                command.ApplyChanges(this);
            }
        }
        public bool TrySetReference(IConditionalFormattingViewInfo viewInfo, string reference) {
            if (viewInfo == null || string.IsNullOrEmpty(reference))
                return false;
            // One leading "=" is dropped, so "=A1:B2" becomes "A1:B2"; a second "=" rejects the
            // input, and a lone "=" is kept and left to parsing.
            if (reference.StartsWith("=")) {
                if (reference.Length > 1) {
                    reference = reference.Substring(1);
                    if (reference.StartsWith("="))
                        return false;
                }
            }
            string viewInfoReference = viewInfo.Reference;
            // string.Compare uses its culture-sensitive, case-sensitive default here; an identical
            // reference is not a change.
            if (string.Compare(reference, viewInfoReference) == 0)
                return false;
            // The new text is set first because GetRange reads the view info's Reference; the old
            // text is restored below when parsing fails.
            viewInfo.Reference = reference;
            CellRangeBase range = viewInfo.GetRange(ActiveSheet);
            Worksheet models = CurrentRuleSourceSheet;
            // The text is parsed relative to the active sheet, and the range must lie on the
            // current source's sheet; text that does not parse or points to another sheet is
            // rejected.
            if (range != null && range.Worksheet == models) {
                viewInfo.SetReference(range);
                // SetReference takes the text from the parsed range; if that text equals the old
                // one, nothing counts as changed.
                if (string.Compare(viewInfo.Reference, viewInfoReference) == 0)
                    return false;
                // Queued at most once, however often the reference is edited before the next
                // update.
                if (!viewInfosToUpdate.Contains(viewInfo))
                    viewInfosToUpdate.Add(viewInfo);
                IsInitialStateChanged = true;
                return true;               
            }
            else {
                viewInfo.Reference = viewInfoReference;
                return false;
            }
        }
        public string GetFormattedReference(string reference) {
            if (string.IsNullOrEmpty(reference))
                return reference;
            // Each part is followed by the delimiter, so the last one is cut off below.
            string result = "=";
            char rangeDelimiter = ',';
            string format = GetReferenceFormat();
            // For "A1:B2,C3" on a non-initial sheet "Sheet2", this gives
            // "='Sheet2'!A1:B2,'Sheet2'!C3". On the initial sheet it gives "=A1:B2,C3".
            string[] references = reference.Split(rangeDelimiter);
            foreach (string currentReference in references)
                result += string.Format(format, currentReference) + rangeDelimiter;
            result = result.Substring(0, result.Length - 1); 
            return result;
        }
        string GetReferenceFormat() {
            string format = "{0}";
            // The sheet name is wrapped in single quotes with inner quotes doubled, then braces
            // are doubled so string.Format keeps them literal: a sheet named Q{1}'s gives the
            // format 'Q{{1}}''s'!{0}, and A1 formats to 'Q{1}''s'!A1.
            if (!CurrentSheetIsInitial)
                format = ("'" + CurrentRuleSourceSheet.Name.Replace("'", "''") + "'").Replace("{", "{{").Replace("}", "}}") + "!" + format;
            return format;
        }
    }
    /// <summary>
    /// Immutable entry for one rule source; the stored caption always keeps the "type: name" text
    /// that GetNamePart parses, even when Caption shows something else.
    /// </summary>
    public struct ConditionalFormattingRuleSource {
        readonly int index;
        readonly int sheetIndex;
        readonly string caption;
        readonly ConditionalFormattingRuleSourceType type;
        public ConditionalFormattingRuleSource(int index, int sheetIndex, string caption, ConditionalFormattingRuleSourceType type) {
            this.index = index;
            this.sheetIndex = sheetIndex;
            this.caption = caption;
            this.type = type;
        }
        public int Index { get { return index; } }
        public int SheetIndex { get { return sheetIndex; } }
        public string Caption { get { return GetCaption(); } }
        public ConditionalFormattingRuleSourceType Type { get { return type; } }
        string GetCaption() {
            // ThisTable and ThisPivotTable show fixed localized text, while the stored caption
            // still holds the table name for GetNamePart.
            if (type == ConditionalFormattingRuleSourceType.ThisTable)
                return SyvoRiaLocalizer.GetString(SyvoRiaStringId.ConditionalFormattingRulesManagerForm_ThisTable);
            else if (type == ConditionalFormattingRuleSourceType.ThisPivotTable)
                return SyvoRiaLocalizer.GetString(SyvoRiaStringId.ConditionalFormattingRulesManagerForm_ThisPivotTable);
            else
                return caption;
        }
        public string GetNamePart() {
            // These two sources are not tied to a named object.
            if (type == ConditionalFormattingRuleSourceType.CurrentSelection || type == ConditionalFormattingRuleSourceType.ThisWorksheet)
                return null;
            int index = caption.IndexOf(':');
            // Skips the colon and the space after it: in "Table: Sales" the colon is at 5, so the
            // name starts at 7 and "Sales" is returned. The first colon in the caption is the one
            // used.
            index += 2;
            return caption.Substring(index, caption.Length - index);
        }
        public override string ToString() {
            // Returns the display caption, including the fixed text for ThisTable and
            // ThisPivotTable.
            return Caption;
        }
    }
}
