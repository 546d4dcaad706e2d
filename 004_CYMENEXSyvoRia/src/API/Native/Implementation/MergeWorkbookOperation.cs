/*
 * Merges another workbook into the target model by appending one empty sheet per source sheet and
 * then copying each source sheet's content into its new counterpart. Source names that clash with
 * existing target names (ignoring case) are first renamed through the parentheses postfix pattern.
 * The resulting source-to-target name table feeds both the sheet mapping options and the sheet
 * definition cache. A single MergeWorkbookState is built once and the same instances in it reach
 * every sheet copy. All changes happen between BeginUpdate and EndUpdate, and the model history is
 * cleared afterwards.
 */
using CYMENEX.Office.Utils;
using CYMENEX.Spreadsheet;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Model.CopyOperation;
using CYMENEX.SyvoRia.Services;
using CYMENEX.SyvoRia.Utils;

namespace CYMENEX.SyvoRia.API.Native.Implementation;

internal class MergeWorkbookOperation
{
    /// <summary>
    /// Characters reserved beside the number's digits when a too-long name is shortened before
    /// numbering; with a 2-digit count, 2 + 3 = 5 characters are kept free.
    /// </summary>
    const int additionNewNameFormatLenght = 3; //See the new name is: sheetName(2)
    readonly DocumentModel targetModel;
    /// <summary>
    /// Passed as the second argument of VerifyName in GetValidSheetName.
    /// </summary>
    readonly string[] emptyArray = EmptyArray<string>.Instance;
    /// <summary>
    /// Pattern handed to NextObjectNameGenerator when it builds a name that does not clash with the
    /// existing ones.
    /// </summary>
    readonly INameWithPostfixPattern newNameFormat = NameWithParenthesesPostfixPattern.Instance;
    readonly IWorksheetNameCreationService worksheetNameCreationService;

    public MergeWorkbookOperation(DocumentModel targetModel)
    {
        this.targetModel = targetModel;
        // Resolved once from the target model's services; GetValidSheetName uses it to check each
        // candidate name.
        worksheetNameCreationService = targetModel.GetService<IWorksheetNameCreationService>();
    }

    SheetOrderCollection TargetSheetOrder => targetModel.SheetOrderCollection;

    public void Merge(DocumentModel sourceWorkbook)
    {
        // Captured before any sheet is added, because the new sheets are appended after this index
        // and CopySheets uses it to find the target of each source sheet.
        int firstNewSheetIndex = TargetSheetOrder.Count;
        targetModel.BeginUpdate();
        try
        {
            // Names must be fixed before AddEmptyWorksheets, which looks up every source sheet's
            // new name in this table.
            SheetNamesInfo namesInfo = CalculateValidSheetNames(sourceWorkbook);
            AddEmptyWorksheets(sourceWorkbook.SheetOrderCollection, namesInfo);
            WorksheetCopyOptions wsOptions = new WorksheetCopyOptions();
            // Every source sheet has an entry here, with unchanged names mapping to themselves;
            // SetupCopyOperation later passes this table to each command as its rename pairs and
            // as the set of sheets copied in the batch.
            foreach (KeyValuePair<string, string> item in namesInfo.SourceTargetNameTranslationTable) wsOptions.SheetMappings.Add(item.Key, item.Value);
            // Built once for the whole merge and passed to every sheet copy, so all copies receive
            // the same cache, table id provider and defined-name collections.
            // ExistingTargetTableNameSet is a snapshot of the target's tables taken before copying
            // starts.
            MergeWorkbookState mergeWorkbookState = new MergeWorkbookState()
            {
                SourceToTargetCache = SetSheetRenamePairs(sourceWorkbook.DataContext, targetModel.DataContext, namesInfo.SourceTargetNameTranslationTable),
                Options = wsOptions,
                SourceWorkbookFilePath = sourceWorkbook.DocumentSaveOptions.CurrentFileName,
                Cache = new ReusablePartsForRangeCopy(),
                TableNamePairsFromPreviousOperation = new CopiedTableIdProvider(),
                ResolvedGlobalNames = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase),
                SourceTargetKnownGlobalDefinedNamesSet = new HashSet<string>(StringComparer.OrdinalIgnoreCase),
                ExistingTargetTableNameSet = GetTargetTableNames(),
            };
            CopySheets(sourceWorkbook, firstNewSheetIndex, namesInfo, mergeWorkbookState);
            // Selects the first sheet of the target, not the first merged one.
            targetModel.ActiveSheetIndex = 0;
        }
        finally { targetModel.EndUpdate(); }
        // Runs only when the merge completes without an exception, since it sits after the finally
        // block; EndUpdate itself runs either way.
        ClearHistory(targetModel);
    }

    /// <summary>
    /// Copies source sheet i into target sheet firstNewSheetIndex + i, relying on
    /// AddEmptyWorksheets having appended one sheet per source sheet in source order. Example: a
    /// target with 3 sheets merging 2 sheets copies source 0 to target 3 and source 1 to target 4.
    /// </summary>
    void CopySheets(DocumentModel sourceWorkbook, int firstNewSheetIndex, SheetNamesInfo info, MergeWorkbookState state)
    {
        int sheetCount = sourceWorkbook.SheetOrderCollection.Count;
        for (int sourceSheetIndex = 0; sourceSheetIndex < sheetCount; sourceSheetIndex++)
        {
            InternalSheetBase source = sourceWorkbook.SheetOrderCollection[sourceSheetIndex];
            int targetSheetIndex = firstNewSheetIndex + sourceSheetIndex; //Because the Sheet are added at the end of the current Target model
            InternalSheetBase target = TargetSheetOrder[targetSheetIndex];

            // Sheets of any other type are not copied; the as casts expect the target sheet at the
            // same position to have the matching type.
            if (source.SheetType == SheetType.RegularWorksheet)
            {
                Worksheet sourceSheet = source as Worksheet;
                Worksheet targetSheet = target as Worksheet;
                CopySingleRegularWorksheet(sourceSheet, targetSheet, state);
            }
            else if (source.SheetType == SheetType.ChartSheet)
            {
                Chartsheet sourceChart = source as Chartsheet;
                Chartsheet targetChart = target as Chartsheet;
                CopySingleChartSheet(sourceChart, targetChart, state);
            }
        }
    }

    /// <summary>
    /// Case-insensitive set of the target's table names at the moment Merge builds its state.
    /// </summary>
    HashSet<string> GetTargetTableNames()
    {
        List<string> existingTableNames = targetModel.GetTableNames();
        HashSet<string> existingTableNameSet = new HashSet<string>(existingTableNames, StringComparer.OrdinalIgnoreCase);
        return existingTableNameSet;
    }

    /// <summary>
    /// Calculate the new valid name for source sheets into the Target Model.
    /// </summary>
    SheetNamesInfo CalculateValidSheetNames(DocumentModel sourceWorkbook)
    {
        List<string> souceSheetNames = sourceWorkbook.SheetOrderCollection.Select(sheet => sheet.Name).ToList();

        int souceSheetCount = souceSheetNames.Count;
        List<string> existingSheetNames = targetModel.SheetOrderCollection.GetSheetNames().ToList();
        HashSet<string> existingSheetNameSet = new HashSet<string>(existingSheetNames, StringComparer.OrdinalIgnoreCase);
        Dictionary<string, string> sourceNameToNewName = new Dictionary<string, string>(souceSheetCount, StringComparer.OrdinalIgnoreCase);

        int currentSheetCount = TargetSheetOrder.Count;
        // Digits needed to write the combined sheet count: 8 target plus 5 source sheets gives
        // floor(log10(13)) + 1 = 2. GetValidSheetName reserves this many characters for the number
        // when it must shorten a name.
        int charNumberForSheetNumber = (int)Math.Floor(Math.Log10(currentSheetCount + souceSheetCount)) + 1;
        foreach (string sourceName in souceSheetNames)
        {
            string newName = sourceName;
            // Only names already in the target, or taken by an earlier source sheet, are renamed.
            if (existingSheetNameSet.Contains(sourceName))
            {
                newName = GetValidSheetName(existingSheetNames, charNumberForSheetNumber, sourceName);
            }
            // Names without a clash map to themselves. Every kept name is recorded so a later
            // clash cannot pick the same name.
            existingSheetNames.Add(newName);
            existingSheetNameSet.Add(newName);
            sourceNameToNewName.Add(sourceName, newName);
        }
        return new SheetNamesInfo { SourceTargetNameTranslationTable = sourceNameToNewName };
    }

    /// <summary>
    /// Appends an empty sheet under its translated name for each regular worksheet and chart sheet,
    /// in source order; any other sheet type gets no target sheet.
    /// </summary>
    void AddEmptyWorksheets(SheetOrderCollection sourcesheetOrderCollection, SheetNamesInfo oldNewSheetNames)
    {
        Dictionary<string, string> sourceTargetNameTranslationTable = oldNewSheetNames.SourceTargetNameTranslationTable;
        foreach (InternalSheetBase sheet in sourcesheetOrderCollection)
        {
            bool isRegularWorksheet = sheet.SheetType == SheetType.RegularWorksheet;
            string newName = sourceTargetNameTranslationTable[sheet.Name];
            if (isRegularWorksheet)
            {
                Worksheet emptyWs = targetModel.CreateWorksheet(newName);
                targetModel.Sheets.Add(emptyWs);
            }
            else if (sheet.SheetType == SheetType.ChartSheet)
            {
                Chartsheet emptyWs = targetModel.CreateChartsheet(newName);
                targetModel.Chartsheets.Add(emptyWs);
            }
        }
    }

    /// <summary>
    /// Finds a name for validName that does not clash with existingSheetNames. The generator's
    /// candidate is checked by the name service. If it is too long, the name is cut to 31 minus
    /// (digits + 3) characters, and a new candidate is generated; this repeats until the check
    /// passes. Any other name error throws. Example: with 2 digits the base is cut to 26
    /// characters.
    /// </summary>
    string GetValidSheetName(List<string> existingSheetNames, int reversedStringLengthForSheetNumber, string validName)
    {
        string newName = validName;
        string baseName = NextObjectNameGenerator.GetNameForDuplicate(newName, existingSheetNames, newNameFormat);
        WorksheetNameError error = WorksheetNameError.None;
        do
        {
            error = worksheetNameCreationService.VerifyName(baseName, emptyArray);
            if (error == WorksheetNameError.ExceedAllowedLength)
            {
                int newNameLenghtWithNumber = reversedStringLengthForSheetNumber + additionNewNameFormatLenght;
                int validBaseNameLenght = 31 - newNameLenghtWithNumber;
                string validBaseName = newName.Substring(0, validBaseNameLenght);
                baseName = NextObjectNameGenerator.GetNameForDuplicate(validBaseName, existingSheetNames, newNameFormat);
                newName = baseName;
            }
            else if (error == WorksheetNameError.None) validName = baseName;
            else Exceptions.ThrowInternalException();
        } while (error != WorksheetNameError.None);
        return validName;
    }

    /// <summary>
    /// Copies one worksheet into its empty target: the range pair covers both sheets, the command
    /// comes from the overridable factory, and SetupCopyOperation wires in the shared merge state
    /// before Execute.
    /// </summary>
    protected virtual void CopySingleRegularWorksheet(Worksheet source, Worksheet targetEmptyNewSheet, MergeWorkbookState state)
    {
        Worksheet target = targetEmptyNewSheet;
        Worksheet sourceWs = source;
        SourceTargetRangesForCopy ranges = new SourceTargetRangesForCopy(sourceWs, target);
        CopyWorksheetOperation command = CreateCopyWorksheetOperation(ranges);
        SetupCopyOperation(command, state);
        command.Execute();
    }

    protected virtual void CopySingleChartSheet(Chartsheet source, Chartsheet target, MergeWorkbookState state)
    {
        // Copies the chart sheet itself first, then runs the operation with the merge options and
        // the source-to-target sheet definition cache.
        target.CopyFrom(source, true);
        CopyChartsheetOperation command = new CopyChartsheetOperation(state.Options, source, target, state.SourceToTargetCache);
        command.Execute();
    }

    /// <summary>
    /// For each name pair, registers a definition named after the source sheet in the source
    /// context and one named after its new name in the target context, then maps the source
    /// definition to the target definition's id.
    /// </summary>
    SourceSheetDefinitionToTargetCache SetSheetRenamePairs(WorkbookDataContext sourceDataContext, WorkbookDataContext targetDataContext,
                                                           Dictionary<string, string> oldNewSheetNames)
    {
        SourceSheetDefinitionToTargetCache sourceToTargetCache = new SourceSheetDefinitionToTargetCache();
        foreach (KeyValuePair<string, string> item in oldNewSheetNames)
        {
            SheetDefinition sourceSheetDefinition = new SheetDefinition();
            sourceSheetDefinition.SheetNameStart = item.Key;
            int sourceSheetId = sourceDataContext.RegisterSheetDefinition(sourceSheetDefinition);
            SheetDefinition targetSheetDefinition = new SheetDefinition();
            targetSheetDefinition.SheetNameStart = item.Value;
            int targetSheetId = targetDataContext.RegisterSheetDefinition(targetSheetDefinition);
            sourceToTargetCache.Add(sourceSheetDefinition, targetSheetId);
        }
        return sourceToTargetCache;
    }

    protected virtual CopyWorksheetOperation CreateCopyWorksheetOperation(SourceTargetRangesForCopy ranges)
    {
        var result = new CopyWorksheetOperation(ranges);
        return result;
    }

    protected virtual void SetupCopyOperation(CopyWorksheetOperation command, MergeWorkbookState state)
    {
        // Merge always sets Options, so on that path this block converts the paste and formula
        // options into command settings and hands the command the reuse cache, table id provider
        // and sheet mappings.
        if (state.Options is not null)
        {
            // Starts from the paste options cast to model flags and adds the locked-sheet
            // overwrite flag only when that option is on.
            ModelPasteSpecialFlags pasteSpecialFlags = (ModelPasteSpecialFlags)state.Options.PasteOptions;
            if (state.Options.OverwriteProtectionOnLockedWorksheet)
                pasteSpecialFlags |= ModelPasteSpecialFlags.OverwriteProtectionOnLockedSheet;
            command.SheetDefinitionToOuterAreasReplaceMode = (SheetDefToOuterAreasReplaceMode)state.Options.InvalidFormulaReplacementMode;
            command.PrepareOperationForReuse(state.Cache);
            command.TableNamePairsFromPreviousOperation = state.TableNamePairsFromPreviousOperation;
            Dictionary<string, string> sheetMappings = state.Options.SheetMappings;
            command.SetSheetRenamePairs(sheetMappings);
            // All mapped source sheet names, telling the command which sheets take part in this
            // batch copy.
            HashSet<string> sourceSheetNamesFromCopy = new HashSet<string>(sheetMappings.Keys);
            command.SetSheetNamesThatAreUsedInBatchCopy(sourceSheetNamesFromCopy);
            command.PasteSpecialOptions.InnerFlags = pasteSpecialFlags;
        }

        // These values come from the shared merge state and are set even when Options is null, so
        // every sheet copy gets the same target table names, known global names set and resolved
        // names map.
        DefinedNameValidationState definedNameCopyState = command.DefinedNameCopyState;
        definedNameCopyState.SetTargetTableNames(state.ExistingTargetTableNameSet);
        definedNameCopyState.ExistingGlobalDefinedNames = state.SourceTargetKnownGlobalDefinedNamesSet;
        definedNameCopyState.ResolvedGlobalNames = state.ResolvedGlobalNames;
        command.SourceWorkbookFilePath = state.SourceWorkbookFilePath;
        command.ErrorHandler = ApiErrorHandler.Instance;
    }

    void ClearHistory(DocumentModel documentModel)
    {
        documentModel.History.Clear();
    }

    /// <summary>
    /// Wraps the source-to-target sheet name table, keyed case-insensitively as built in
    /// CalculateValidSheetNames.
    /// </summary>
    struct SheetNamesInfo
    {
        public Dictionary<string, string> SourceTargetNameTranslationTable { get; set; }
    }
}
