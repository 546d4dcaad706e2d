/*
 * Evaluates a formula stored as a compact byte stream of typed tokens and returns its single
 * result as a VariantValue. The stack machine reads one type code at a time and acts on it:
 * operand codes push values straight onto an evaluation stack, while operator, function and name
 * codes build an IParsedThing that pops its arguments and pushes its result. Attribute codes
 * implement short-circuit branching by moving the read position forward, and a parallel stack of
 * booleans records which branches were skipped. When a token yields ErrorGettingData, evaluation
 * stops early and the current position and stacks are cached for the current cell so a later call
 * can resume there. Deferred conversions registered by "mem" tokens are applied after each
 * following token through a shared counter.
 */
using CYMENEX.Office.Utils;
using CYMENEX.XtraCommon;
using CYMENEX.XtraExport.Xls;
using System;
using System.Text;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

namespace CYMENEX.SyvoRia.Model {
    /// <summary>
    /// Holds mutable per-evaluation state (data, position, both stacks), so one instance evaluates
    /// one formula at a time; Evaluate resets or restores that state at the start of every call.
    /// </summary>
    [SuppressMessage("CYMENEX.Design", "DCA0002")]
    public class BinaryRPNLowLevelCalculator {
        /// <summary>
        /// Chunk size in bytes for UTF-8 decoding in ReadString; the byte and char buffers are
        /// sized from it once and reused.
        /// </summary>
        const int MaxCharBytesSize = 128;
        readonly WorkbookDataContext context;
        /// <summary>
        /// Kept across calls so that, within one string, a multi-byte UTF-8 sequence split across
        /// two 128-byte chunks is completed on the next GetChars call.
        /// </summary>
        readonly Decoder m_decoder;
        /// <summary>
        /// Worst-case number of chars that MaxCharBytesSize bytes can decode to, used as the length
        /// of m_charBuffer.
        /// </summary>
        readonly int m_maxCharsSize;
        /// <summary>
        /// Evaluation stack: operands are pushed, and each evaluated thing pops its arguments and
        /// pushes one result.
        /// </summary>
        Stack<VariantValue> stack;
        /// <summary>
        /// One entry is pushed per IF, CHOOSE or IFERROR attribute; true means a branch was
        /// skipped, so a later goto attribute must also jump and push an Empty placeholder.
        /// </summary>
        Stack<bool> gotoStack;
        byte[] m_charBytes;
        char[] m_charBuffer;
        /// <summary>
        /// Tracks pending "mem" things whose ConvertResultToDataType must be applied to the top of
        /// the stack after later tokens; cleared at the start of each Evaluate.
        /// </summary>
        readonly MemThingCounter memThingCounter = new MemThingCounter();

        byte[] data;
        /// <summary>
        /// Read cursor into data; every Read and Skip helper advances it, and attribute and mem
        /// handlers add jump offsets to it directly.
        /// </summary>
        long position;
        /// <summary>
        /// Set by PurgeMemThings when a deferred conversion produces ErrorGettingData; it stops
        /// ProcessCore from caching a resume snapshot and is reset there.
        /// </summary>
        bool errorGettingDataOnMemPtg;

        /// <summary>
        /// Creates the UTF-8 decoder once; its max char count for one chunk fixes the char buffer
        /// size allocated lazily in ReadString.
        /// </summary>
        public BinaryRPNLowLevelCalculator(WorkbookDataContext context) {
            this.context = context;
            var encoding = new UTF8Encoding();
            this.m_decoder = encoding.GetDecoder();
            this.m_maxCharsSize = encoding.GetMaxCharCount(MaxCharBytesSize);
        }
        public WorkbookDataContext Context { get { return context; } }

        /// <summary>
        /// startIndex is used only when no snapshot is cached for the current cell; otherwise
        /// position and the value stack come from the snapshot, so the same bytes must be passed
        /// again to resume correctly.
        /// </summary>
        public VariantValue Evaluate(byte[] data, int startIndex) {
            this.data = data;
            this.stack = new Stack<VariantValue>();
            // A snapshot exists only if an earlier call for this cell stopped on ErrorGettingData
            // and ProcessCore stored it.
            CachedStackSnapshot stackSnapshop = Context.Workbook.CalculationChain.CalculationCaches.GetStackInfoFromBinary(context.CurrentCellKey);
            if (stackSnapshop.IsEmpty)
                this.position = startIndex;
            else {
                this.position = stackSnapshop.Position;
                this.stack = stackSnapshop.Stack;
            }
            // The goto stack is restored even if the snapshot is empty, whenever the snapshot
            // carries one.
            this.gotoStack = stackSnapshop.GotoStack == null ? new Stack<bool>() : stackSnapshop.GotoStack;
            this.memThingCounter.Clear();
            DocumentModel documentModel = Context.Workbook;
            // Start and end notifications are paired: the finally block always sends the end
            // notification and pops the IsLastPtg flag pushed just below, even when ProcessCore
            // throws.
            documentModel.RealTimeDataManager.OnStartExpressionEvaluation();
            // Default flag for every token; ProcessThing pushes true only around evaluation of the
            // final thing in the stream.
            Context.PushIsLastPtgInExpression(false);
            try {
                VariantValue result = this.ProcessCore();
                // An Empty final value (for example a formula that evaluates to a reference to a
                // blank cell) is reported as the number 0.
                if (result.IsEmpty)
                    result = 0.0;
                return result;
            }
            finally {
                Context.PopIsLastPtgInExpression();
                documentModel.RealTimeDataManager.OnEndExpressionEvaluation();
            }
        }
        /// <summary>
        /// Runs tokens until the cursor reaches the end of data, and expects exactly one value left
        /// on the stack; any other count raises an internal exception.
        /// </summary>
        VariantValue ProcessCore() {
            long count = data.Length;
            while (position < count) {
                // Shadows the field on purpose: it keeps the position before the token, so a
                // cached snapshot resumes by re-running the token that produced ErrorGettingData
                // rather than the one after it.
                long position = this.position;
                ProcessThing();
                // ErrorGettingData is only ever checked at the top of the stack, so handlers that
                // could produce it push it unwrapped.
                if (this.stack.Count > 0 && this.stack.Peek() == VariantValue.ErrorGettingData) {
                    this.stack.Pop();
                    // The snapshot is stored only if values remain below the popped sentinel and
                    // the sentinel did not come from a deferred mem conversion; either way the
                    // flag is cleared before returning.
                    if (this.stack.Count > 0 && !this.errorGettingDataOnMemPtg) {
                        context.Workbook.CalculationChain.CalculationCaches.PutStackInfoFromBinary(new CachedStackSnapshot(this.stack, this.gotoStack, null, position), context.CurrentCellKey);
                    }
                    this.errorGettingDataOnMemPtg = false;
                    return VariantValue.ErrorGettingData;
                }
            }
            if (stack.Count != 1)
                CYMENEX.Office.Utils.Exceptions.ThrowInternalException();
            return stack.Pop();
        }

        /// <summary>
        /// Decodes and runs one token at the cursor. Operand cases push their value, call
        /// PurgeMemThings and return immediately; cases that build a thing break out of the switch
        /// to the shared tail that evaluates it. Most token families come in three variants whose
        /// codes differ only in bits 5 and 6 (for example 0x31, 0x51 and 0x71), mapping in turn to
        /// Reference, Value and Array operand data types.
        /// </summary>
        [SuppressMessage("CYMENEX.Design", "DCA0002")]
        void ProcessThing() {
            byte typeCode = ReadByte();
            VariantValue result = VariantValue.Empty;
            IParsedThing thing = null;
            int index;
            SheetDefinition sheetDefinition;
            ParsedThingTable tablePtg;
            ParsedThingTableExt tableExtPtg;
            int params_num;
            bool isAddin;
            ParsedThingFunc funcPgt;
            ParsedThingFuncVar funcVarPtg;
            CellPosition location;
            CellRange cellRange;
            VariantValue value;
            RangeVariantArray array;
            // Every case must consume exactly the bytes of its token, including when it pushes an
            // error instead of reading a value, or every later token would be decoded from the
            // wrong offset.
            switch (typeCode) {
                // Sheet-qualified single cell, reference form: reads a 2-byte sheet index and a
                // 6-byte cell position and pushes the range as returned by the sheet definition,
                // without dereferencing.
                case 0x3A:
                    index = ReadUInt16();
                    sheetDefinition = Context.GetSheetDefinition(index);
                    // For an invalid sheet the cell bytes are still skipped so the cursor stays
                    // aligned with the next token.
                    if (!sheetDefinition.ValidReference) {
                        SkipCellPosition();
                        stack.Push(VariantValue.ErrorReference);
                    }
                    else {
                        CellPosition cellPosition = ReadCellPosition();
                        stack.Push(sheetDefinition.AssignSheetDefinition(new CellRange(null, cellPosition, cellPosition), Context));
                    }
                    PurgeMemThings();
                    return;
                // Value form: a result that is a range with no worksheet becomes #REF; otherwise
                // it is dereferenced to a value unless an array formula is being processed, in
                // which case the range is kept.
                case 0x5A:
                    index = ReadUInt16();
                    sheetDefinition = Context.GetSheetDefinition(index);
                    if (!sheetDefinition.ValidReference) {
                        SkipCellPosition();
                        result = VariantValue.ErrorReference;
                    }
                    else {
                        CellPosition cellPosition = ReadCellPosition();
                        result = sheetDefinition.AssignSheetDefinition(new CellRange(null, cellPosition, cellPosition), Context);
                        if (result.IsCellRange && result.CellRangeValue.Worksheet == null)
                            result = VariantValue.ErrorReference;
                        else
                            if (!Context.ArrayFormulaProcessing)
                            result = Context.DereferenceValue(result);
                    }
                    stack.Push(result);
                    PurgeMemThings();
                    return;
                // Array form: the range is turned into an array by ProccessArrayDataType, which
                // also maps union ranges and ranges without a worksheet to #REF.
                case 0x7A:
                    index = ReadUInt16();
                    sheetDefinition = Context.GetSheetDefinition(index);
                    if (!sheetDefinition.ValidReference) {
                        SkipCellPosition();
                        result = VariantValue.ErrorReference;
                    }
                    else {
                        CellPosition cellPosition = ReadCellPosition();
                        result = sheetDefinition.AssignSheetDefinition(new CellRange(null, cellPosition, cellPosition), Context);
                        result = ProccessArrayDataType(result);
                    }
                    stack.Push(result);
                    PurgeMemThings();
                    return;
                // Sheet-qualified area: same three variants as the single-cell codes above, but
                // with a 12-byte range (two rows, then two coded columns).
                case 0x3B:
                    index = ReadUInt16();
                    sheetDefinition = Context.GetSheetDefinition(index);
                    if (!sheetDefinition.ValidReference) {
                        SkipCellRanges();
                        stack.Push(VariantValue.ErrorReference);
                    }
                    else
                        stack.Push(sheetDefinition.AssignSheetDefinition(ReadCellRange(), Context));
                    PurgeMemThings();
                    return;
                case 0x5B:
                    index = ReadUInt16();
                    sheetDefinition = Context.GetSheetDefinition(index);
                    if (!sheetDefinition.ValidReference) {
                        SkipCellRanges();
                        result = VariantValue.ErrorReference;
                    }
                    else {
                        result = sheetDefinition.AssignSheetDefinition(ReadCellRange(), Context);
                        if (!Context.ArrayFormulaProcessing)
                            result = Context.DereferenceValue(result);
                    }
                    stack.Push(result);
                    PurgeMemThings();
                    return;
                case 0x7B:
                    index = ReadUInt16();
                    sheetDefinition = Context.GetSheetDefinition(index);
                    if (!sheetDefinition.ValidReference) {
                        SkipCellRanges();
                        result = VariantValue.ErrorReference;
                    }
                    else {
                        result = sheetDefinition.AssignSheetDefinition(ReadCellRange(), Context);
                        result = ProccessArrayDataType(result);
                    }
                    stack.Push(result);
                    PurgeMemThings();
                    return;
                // Sheet-qualified relative cell: the 6 bytes are a CellOffset, resolved against
                // the context into an absolute CellPosition before being assigned to the sheet.
                case 0x3E:
                    index = ReadUInt16();
                    sheetDefinition = context.GetSheetDefinition(index);
                    if (!sheetDefinition.ValidReference) {
                        SkipRefRel();
                        stack.Push(VariantValue.ErrorReference);
                    }
                    else {
                        CellPosition cellPosition = ReadRefRel().ToCellPosition(context);
                        stack.Push(sheetDefinition.AssignSheetDefinition(new CellRange(null, cellPosition, cellPosition), context));
                    }
                    PurgeMemThings();
                    return;
                case 0x5E:
                    index = ReadUInt16();
                    sheetDefinition = context.GetSheetDefinition(index);
                    if (!sheetDefinition.ValidReference) {
                        SkipRefRel();
                        result = VariantValue.ErrorReference;
                    }
                    else {
                        CellPosition cellPosition = ReadRefRel().ToCellPosition(context);
                        result = sheetDefinition.AssignSheetDefinition(new CellRange(null, cellPosition, cellPosition), context);
                        if (result.IsCellRange && result.CellRangeValue.Worksheet == null)
                            result = VariantValue.ErrorReference;
                        else
                            if (!context.ArrayFormulaProcessing)
                            result = context.DereferenceValue(result);
                    }
                    stack.Push(result);
                    PurgeMemThings();
                    return;
                case 0x7E:
                    index = ReadUInt16();
                    sheetDefinition = context.GetSheetDefinition(index);
                    if (!sheetDefinition.ValidReference) {
                        SkipRefRel();
                        result = VariantValue.ErrorReference;
                    }
                    else {
                        CellPosition cellPosition = ReadRefRel().ToCellPosition(context);
                        result = sheetDefinition.AssignSheetDefinition(new CellRange(null, cellPosition, cellPosition), context);
                        result = ProccessArrayDataType(result);
                    }
                    stack.Push(result);
                    PurgeMemThings();
                    return;
                // Sheet-qualified relative area: 12 bytes read by ReadAreaRel, whose two corners
                // are resolved against the context.
                case 0x3F:
                    index = ReadUInt16();
                    sheetDefinition = context.GetSheetDefinition(index);
                    if (!sheetDefinition.ValidReference) {
                        SkipAreaRel();
                        stack.Push(VariantValue.ErrorReference);
                    }
                    else
                        stack.Push(sheetDefinition.AssignSheetDefinition(ReadAreaRel(Context), context));
                    PurgeMemThings();
                    return;
                case 0x5F:
                    index = ReadUInt16();
                    sheetDefinition = context.GetSheetDefinition(index);
                    if (!sheetDefinition.ValidReference) {
                        SkipAreaRel();
                        result = VariantValue.ErrorReference;
                    }
                    else {
                        result = sheetDefinition.AssignSheetDefinition(ReadAreaRel(Context), context);
                        if (!context.ArrayFormulaProcessing)
                            result = context.DereferenceValue(result);
                    }
                    stack.Push(result);
                    PurgeMemThings();
                    return;
                case 0x7F:
                    index = ReadUInt16();
                    sheetDefinition = context.GetSheetDefinition(index);
                    if (!sheetDefinition.ValidReference) {
                        SkipAreaRel();
                        result = VariantValue.ErrorReference;
                    }
                    else {
                        result = sheetDefinition.AssignSheetDefinition(ReadAreaRel(Context), context);
                        result = ProccessArrayDataType(result);
                    }
                    stack.Push(result);
                    PurgeMemThings();
                    return;
                // Table references read four fixed fields (13 bytes) and are evaluated by the
                // shared tail after the switch.
                case 0x31:
                    tablePtg = new ParsedThingTable(OperandDataType.Reference);
                    ReadParsedThingTable(tablePtg);
                    thing = tablePtg;
                    break;
                case 0x51:
                    tablePtg = new ParsedThingTable(OperandDataType.Value);
                    ReadParsedThingTable(tablePtg);
                    thing = tablePtg;
                    break;
                case 0x71:
                    tablePtg = new ParsedThingTable(OperandDataType.Array);
                    ReadParsedThingTable(tablePtg);
                    thing = tablePtg;
                    break;
                // The extended table form carries a leading 2-byte value passed to the
                // constructor, followed by three strings and one byte.
                case 0x32:
                    tableExtPtg = new ParsedThingTableExt(ReadUInt16(), OperandDataType.Reference);
                    ReadParsedThingTableExt(tableExtPtg);
                    thing = tableExtPtg;
                    break;
                case 0x52:
                    tableExtPtg = new ParsedThingTableExt(ReadUInt16(), OperandDataType.Value);
                    ReadParsedThingTableExt(tableExtPtg);
                    thing = tableExtPtg;
                    break;
                case 0x72:
                    tableExtPtg = new ParsedThingTableExt(ReadUInt16(), OperandDataType.Array);
                    ReadParsedThingTableExt(tableExtPtg);
                    thing = tableExtPtg;
                    break;
                // These codes are not evaluated: the parameter count and a 7-bit encoded byte
                // length are read, that many bytes are skipped, the arguments are popped and
                // #NAME? is pushed in their place. Example: params_num 2 and encoded size 10 skip
                // 10 bytes, pop two values and leave one #NAME?.
                case 0x33:
                case 0x53:
                case 0x73:
                case 0x35:
                case 0x55:
                case 0x75:
                    params_num = ReadByte();
                    int paramsSizeEncoded = Read7BitEncodedInt();
                    position += paramsSizeEncoded;
                    for (int i = 0; i < params_num; i++)
                        stack.Pop();
                    stack.Push(VariantValue.ErrorName);
                    PurgeMemThings();
                    return;
                // Same as the previous group but with a leading 2-byte field that is read and
                // discarded.
                case 0x34:
                case 0x54:
                case 0x74:
                    ReadUInt16();
                    params_num = ReadByte();
                    paramsSizeEncoded = Read7BitEncodedInt();
                    position += paramsSizeEncoded;
                    for (int i = 0; i < params_num; i++)
                        stack.Pop();
                    stack.Push(VariantValue.ErrorName);
                    PurgeMemThings();
                    return;
                // Custom function: parameter count, an add-in flag and an invariant function name,
                // resolved through FormulaCalculator against this context before the thing is
                // built.
                case 0x36:
                    params_num = ReadByte();
                    isAddin = ReadBoolean();
                    thing = new ParsedThingCustomFunc(FormulaCalculator.GetFunctionByInvariantName(ReadString(), Context), params_num, OperandDataType.Reference) { IsAddinFunction = isAddin };
                    break;
                case 0x56:
                    params_num = ReadByte();
                    isAddin = ReadBoolean();
                    thing = new ParsedThingCustomFunc(FormulaCalculator.GetFunctionByInvariantName(ReadString(), Context), params_num, OperandDataType.Value) { IsAddinFunction = isAddin };
                    break;
                case 0x76:
                    params_num = ReadByte();
                    isAddin = ReadBoolean();
                    thing = new ParsedThingCustomFunc(FormulaCalculator.GetFunctionByInvariantName(ReadString(), Context), params_num, OperandDataType.Array) { IsAddinFunction = isAddin };
                    break;
                // Inline array constant; the value form dereferences it unless an array formula is
                // being processed.
                case 0x20:
                case 0x60:
                    stack.Push(VariantValue.FromArray(ReadArrayValue()));
                    PurgeMemThings();
                    return;
                case 0x40:
                    result = VariantValue.FromArray(ReadArrayValue());
                    if (!Context.ArrayFormulaProcessing)
                        result = Context.DereferenceValue(result);
                    stack.Push(result);
                    PurgeMemThings();
                    return;
                // Fixed-argument built-in function identified by a 2-byte code; CheckGotoStack may
                // pop the branch record opened by a matching attribute before the function itself
                // runs.
                case 0x21:
                    funcPgt = new ParsedThingFunc(ReadUInt16(), OperandDataType.Reference);
                    thing = funcPgt;
                    CheckGotoStack(funcPgt.FuncCode);
                    break;
                case 0x41:
                    funcPgt = new ParsedThingFunc(ReadUInt16(), OperandDataType.Value);
                    thing = funcPgt;
                    CheckGotoStack(funcPgt.FuncCode);
                    break;
                case 0x61:
                    funcPgt = new ParsedThingFunc(ReadUInt16(), OperandDataType.Array);
                    thing = funcPgt;
                    CheckGotoStack(funcPgt.FuncCode);
                    break;
                // Variable-argument function: one byte of argument count precedes the 2-byte
                // function code.
                case 0x22:
                    params_num = ReadByte();
                    funcVarPtg = new ParsedThingFuncVar(ReadUInt16(), params_num, OperandDataType.Reference);
                    thing = funcVarPtg;
                    CheckGotoStack(funcVarPtg.FuncCode);
                    break;
                case 0x42:
                    params_num = ReadByte();
                    funcVarPtg = new ParsedThingFuncVar(ReadUInt16(), params_num, OperandDataType.Value);
                    thing = funcVarPtg;
                    CheckGotoStack(funcVarPtg.FuncCode);
                    break;
                case 0x62:
                    params_num = ReadByte();
                    funcVarPtg = new ParsedThingFuncVar(ReadUInt16(), params_num, OperandDataType.Array);
                    thing = funcVarPtg;
                    CheckGotoStack(funcVarPtg.FuncCode);
                    break;
                // Defined name, resolved by the ParsedThingName when evaluated.
                case 0x23:
                    thing = new ParsedThingName(ReadString(), OperandDataType.Reference);
                    break;
                case 0x43:
                    thing = new ParsedThingName(ReadString(), OperandDataType.Value);
                    break;
                case 0x63:
                    thing = new ParsedThingName(ReadString(), OperandDataType.Array);
                    break;
                // Unqualified cell on the current worksheet, reference form: pushed as a one-cell
                // range.
                case 0x24:
                    location = ReadCellPosition();
                    cellRange = new CellRange(Context.CurrentWorksheet, location, location);
                    stack.Push(VariantValue.Create(cellRange));
                    PurgeMemThings();
                    return;
                case 0x44:
                    location = ReadCellPosition();
                    if (!Context.ArrayFormulaProcessing)
                        stack.Push(Context.DereferenceValue(location));
                    else
                        stack.Push(VariantValue.Create(new CellRange(Context.CurrentWorksheet, location, location)));
                    PurgeMemThings();
                    return;
                // Array form: the cell is dereferenced and wrapped in a 1x1 array, except that
                // ErrorGettingData stays unwrapped so ProcessCore still sees it on top of the
                // stack.
                case 0x64:
                    value = Context.DereferenceValue(ReadCellPosition());
                    if (value.Equals(VariantValue.ErrorGettingData))
                        stack.Push(value);
                    else {
                        var valuePointToArray = VariantArray.Create(1, 1);
                        valuePointToArray.SetValue(0, 0, value);
                        stack.Push(VariantValue.FromArray(valuePointToArray));
                    }
                    PurgeMemThings();
                    return;
                // Unqualified area on the current worksheet, with the same three-way handling as
                // single cells; the array form wraps the range in a RangeVariantArray without
                // dereferencing.
                case 0x25:
                    stack.Push(VariantValue.Create(ReadCellRange()));
                    PurgeMemThings();
                    return;
                case 0x45:
                    cellRange = ReadCellRange();
                    if (!Context.ArrayFormulaProcessing)
                        value = Context.DereferenceCellRange(cellRange);
                    else
                        value = VariantValue.Create(cellRange);
                    stack.Push(value);
                    PurgeMemThings();
                    return;
                case 0x65:
                    cellRange = ReadCellRange();
                    array = new RangeVariantArray(cellRange);
                    value = VariantValue.FromArray(array);
                    stack.Push(value);
                    PurgeMemThings();
                    return;
                // Mem tokens push their value and add the returned offset to the cursor, skipping
                // the bytes it covers; these cases return without calling PurgeMemThings.
                case 0x26:
                    position += ProcessMemArea(OperandDataType.Reference);
                    return;
                case 0x46:
                    position += ProcessMemArea(OperandDataType.Value);
                    return;
                case 0x66:
                    position += ProcessMemArea(OperandDataType.Array);
                    return;
                case 0x27:
                    position += ProcessMemErr(OperandDataType.Reference);
                    return;
                case 0x47:
                    position += ProcessMemErr(OperandDataType.Value);
                    return;
                case 0x67:
                    position += ProcessMemErr(OperandDataType.Array);
                    return;
                // These codes are rejected, as are 0x01, 0x02 and 0x18 below.
                case 0x28:
                case 0x48:
                case 0x68:
                    throw new NotSupportedException();
                // Registers a deferred conversion instead of pushing anything; see
                // ProcessMemThing.
                case 0x29:
                    ProcessMemThing(OperandDataType.Reference);
                    return;
                case 0x49:
                    ProcessMemThing(OperandDataType.Value);
                    return;
                case 0x69:
                    ProcessMemThing(OperandDataType.Array);
                    return;
                // These codes carry no payload here and always push #REF.
                case 0x2A:
                case 0x2B:
                case 0x4A:
                case 0x4B:
                case 0x6A:
                case 0x6B:
                    stack.Push(VariantValue.ErrorReference);
                    PurgeMemThings();
                    return;
                // Relative cell on the current worksheet, resolved through
                // CellOffset.ToCellPosition; the three forms mirror the absolute-cell cases above.
                case 0x2C:
                    location = ReadRefRel().ToCellPosition(Context);
                    stack.Push(new CellRange(Context.CurrentWorksheet, location, location));
                    PurgeMemThings();
                    return;
                case 0x4C:
                    location = ReadRefRel().ToCellPosition(context);
                    if (!context.ArrayFormulaProcessing)
                        stack.Push(context.DereferenceValue(location));
                    else
                        stack.Push(new CellRange(context.CurrentWorksheet, location, location));
                    PurgeMemThings();
                    return;
                case 0x6C:
                    value = Context.DereferenceValue(ReadRefRel().ToCellPosition(context));
                    if (value.Equals(VariantValue.ErrorGettingData))
                        stack.Push(value);
                    else {
                        var valuePointToArray = VariantArray.Create(1, 1);
                        valuePointToArray.SetValue(0, 0, value);
                        stack.Push(VariantValue.FromArray(valuePointToArray));
                    }
                    PurgeMemThings();
                    return;
                // Relative area on the current worksheet; the reference form stores the range in a
                // fresh VariantValue instead of using VariantValue.Create.
                case 0x2D:
                    value = new VariantValue();
                    value.CellRangeValue = ReadAreaRel(Context);
                    stack.Push(value);
                    PurgeMemThings();
                    return;
                case 0x4D:
                    cellRange = ReadAreaRel(context);
                    if (!context.ArrayFormulaProcessing)
                        value = context.DereferenceCellRange(cellRange);
                    else {
                        value = new VariantValue();
                        value.CellRangeValue = cellRange;
                    }
                    stack.Push(value);
                    PurgeMemThings();
                    return;
                case 0x6D:
                    value = new VariantValue();
                    stack.Push(VariantValue.FromArray(new RangeVariantArray(ReadAreaRel(Context))));
                    PurgeMemThings();
                    return;
                // External name: a 2-byte index followed by the name string.
                case 0x39:
                    index = ReadUInt16();
                    thing = new ParsedThingNameX(ReadString(), index, OperandDataType.Reference);
                    break;
                case 0x59:
                    index = ReadUInt16();
                    thing = new ParsedThingNameX(ReadString(), index, OperandDataType.Value);
                    break;
                case 0x79:
                    index = ReadUInt16();
                    thing = new ParsedThingNameX(ReadString(), index, OperandDataType.Array);
                    break;
                // These codes read only a sheet index; the pushed error is #NAME? when the sheet
                // definition is a 3D reference and #REF otherwise.
                case 0x3C:
                case 0x3D:
                case 0x5C:
                case 0x5D:
                case 0x7C:
                case 0x7D:
                    sheetDefinition = Context.GetSheetDefinition(ReadUInt16());
                    stack.Push(sheetDefinition.Is3DReference ? VariantValue.ErrorName : VariantValue.ErrorReference);
                    PurgeMemThings();
                    return;
                case 0x01:
                case 0x02:
                    throw new NotSupportedException();
                // Binary and unary operators use shared singleton instances and are evaluated by
                // the tail below.
                case 0x03:
                    thing = ParsedThingAdd.Instance;
                    break;
                case 0x04:
                    thing = ParsedThingSubtract.Instance;
                    break;
                case 0x05:
                    thing = ParsedThingMultiply.Instance;
                    break;
                case 0x06:
                    thing = ParsedThingDivide.Instance;
                    break;
                case 0x07:
                    thing = ParsedThingPower.Instance;
                    break;
                case 0x08:
                    thing = ParsedThingConcat.Instance;
                    break;
                case 0x09:
                    thing = ParsedThingLess.Instance;
                    break;
                case 0x0A:
                    thing = ParsedThingLessEqual.Instance;
                    break;
                case 0x0B:
                    thing = ParsedThingEqual.Instance;
                    break;
                case 0x0C:
                    thing = ParsedThingGreaterEqual.Instance;
                    break;
                case 0x0D:
                    thing = ParsedThingGreater.Instance;
                    break;
                case 0x0E:
                    thing = ParsedThingNotEqual.Instance;
                    break;
                case 0x0F:
                    thing = ParsedThingIntersect.Instance;
                    break;
                case 0x10:
                    thing = ParsedThingUnion.Instance;
                    break;
                case 0x11:
                    thing = ParsedThingRange.Instance;
                    break;
                case 0x12:
                    thing = ParsedThingUnaryPlus.Instance;
                    break;
                case 0x13:
                    thing = ParsedThingUnaryMinus.Instance;
                    break;
                case 0x14:
                    thing = ParsedThingPercent.Instance;
                    break;
                // Consumes only its type code and pushes nothing.
                case 0x15:
                    PurgeMemThings();
                    return;
                case 0x16:
                    stack.Push(VariantValue.Missing);
                    PurgeMemThings();
                    return;
                case 0x17:
                    stack.Push(ReadString());
                    PurgeMemThings();
                    return;
                // Error literal: one byte converted to an error value by ErrorConverter.
                case 0x1C:
                    stack.Push(ErrorConverter.ErrorCodeToValue(ReadByte()));
                    PurgeMemThings();
                    return;
                case 0x1D:
                    stack.Push(ReadBoolean());
                    PurgeMemThings();
                    return;
                // Small integer literal: a 2-byte unsigned value pushed as a double, so it ranges
                // from 0 to 65535.
                case 0x1E:
                    stack.Push((double)ReadUInt16());
                    PurgeMemThings();
                    return;
                case 0x1F:
                    stack.Push(ReadDouble());
                    PurgeMemThings();
                    return;
                case 0x18:
                    throw new NotSupportedException();
                // Attribute token: a sub-type byte selects the action. Only the IF, CHOOSE, goto
                // and IFERROR sub-types change control flow, by returning an offset that is added
                // to the cursor after their own payload has been read.
                case 0x19:
                    byte attrType = ReadByte();
                    switch (attrType) {
                        case 0x01:
                            position++;
                            PurgeMemThings();
                            return;
                        case 0x02:
                            // The offset is read before the call, so the jump is measured from the
                            // end of this token.
                            int ifOffset = ReadUInt16();
                            position += EvaluateAttrIf(Context, ifOffset);
                            PurgeMemThings();
                            return;
                        case 0x04:
                            ParsedThingAttrChoose attrChoose = new ParsedThingAttrChoose();
                            int paramsNum = ReadUInt16();
                            int firstOffset = ReadUInt16();
                            // Each stored offset is made relative to the first one. Example:
                            // firstOffset 10 and stored values 14 and 30 give Offsets {4, 20}.
                            for (int i = 0; i < paramsNum; i++)
                                attrChoose.Offsets.Add(ReadUInt16() - firstOffset);
                            position += EvaluateAttrChoose(Context, attrChoose);
                            PurgeMemThings();
                            return;
                        case 0x08:
                            // The stored value is reduced by 2 here and by 1 more in
                            // EvaluateAttrGoto, so a stored 10 moves the cursor forward by 7 when
                            // the jump is taken.
                            int attrGotoOffset = ReadUInt16() - 2;
                            position += EvaluateAttrGoto(attrGotoOffset);
                            PurgeMemThings();
                            return;
                        case 0x10:
                        case 0x21:
                        case 0x20:
                            PurgeMemThings();
                            return;
                        case 0x41:
                        // These sub-types carry a 2-byte payload that is skipped.
                        case 0x40:
                            position += 2;
                            PurgeMemThings();
                            return;
                        case 0x80:
                            int iferrOffset = ReadUInt16();
                            position += EvaluateAttrIfError(iferrOffset);
                            PurgeMemThings();
                            return;
                        // Unknown attribute sub-types throw, as do unknown type codes below.
                        default:
                            throw new ArgumentException();
                    }
                default:
                    throw new ArgumentException("Invalid typeCode: " + typeCode);
            }
            // Reaching the end of data means this thing is the last token, so the context flag is
            // set to true only for its evaluation and popped again in finally even if it throws.
            if (position == data.Length) {
                Context.PushIsLastPtgInExpression(true);
                try {
                    thing.Evaluate(stack, Context);
                }
                finally {
                    Context.PopIsLastPtgInExpression();
                }

            }
            else
                thing.Evaluate(stack, Context);
            PurgeMemThings();
        }

        /// <summary>
        /// Passes a callback to the counter that replaces the top of the stack with the pending mem
        /// thing's conversion of it; a converted ErrorGettingData is remembered so ProcessCore will
        /// not cache a snapshot for it.
        /// </summary>
        protected void PurgeMemThings() {
            memThingCounter.Check(x => {
                var result = stack.Pop();
                var resultConverted = x.ConvertResultToDataType(result, Context);
                if (resultConverted.Equals(VariantValue.ErrorGettingData))
                    this.errorGettingDataOnMemPtg = true;
                stack.Push(resultConverted);
            });
        }
        /// <summary>
        /// Closes the most recent branch record when one of the three listed function codes is
        /// read; if the goto stack is empty it does nothing.
        /// </summary>
        void CheckGotoStack(int code) {
            if (gotoStack.Count > 0 && (code == 1 || code == 480 || code == 100)) gotoStack.Pop();
        }

        byte ReadByte() {
            ++position;
            return data[position - 1];
        }
        /// <summary>
        /// Little-endian 4-byte read; the last byte shifted by 24 supplies the sign bit.
        /// </summary>
        int ReadInt32() {
            var result = data[position + 0] | (data[position + 1] << 8) | (data[position + 2] << 16) | (data[position + 3] << 24);
            position += 4;
            return result;
        }
        ushort ReadUInt16() {
            ushort result = (ushort)(data[position + 0] | (data[position + 1] << 8));
            position += 2;
            return result;
        }
        uint ReadUInt32() {
            uint result = (uint)(data[position + 0] | (data[position + 1] << 8) | (data[position + 2] << 16) | (data[position + 3] << 24));
            position += 4;
            return result;
        }
        bool ReadBoolean() {
            ++position;
            return data[position - 1] != 0;
        }
        /// <summary>
        /// Uses BitConverter at the current cursor and then advances by 8 bytes.
        /// </summary>
        double ReadDouble() {
            var result = BitConverter.ToDouble(data, (int)position);
            position += 8;
            return result;
        }
        /// <summary>
        /// Strings are stored as a 7-bit encoded byte length followed by UTF-8 bytes, decoded in
        /// chunks of at most 128 bytes. Example: a 300-byte string decodes as 128, 128 and 44 bytes
        /// appended to a StringBuilder, while a string of 128 bytes or fewer is returned directly
        /// without a builder.
        /// </summary>
        string ReadString() {
            int offset = 0;
            int stringByteLength = Read7BitEncodedInt();
            if (stringByteLength == 0)
                return string.Empty;
            if (m_charBytes == null) {
                m_charBytes = new byte[MaxCharBytesSize];
            }
            if (m_charBuffer == null) {
                m_charBuffer = new char[m_maxCharsSize];
            }
            int num2;
            int charsdecoded;
            StringBuilder stringBuilder = null;
            do {
                num2 = stringByteLength - offset;
                if (num2 > MaxCharBytesSize) {
                    num2 = MaxCharBytesSize;
                }
                // The decoder is given the raw data array and cursor, so the cursor is advanced by
                // the chunk length right after decoding.
                charsdecoded = m_decoder.GetChars(this.data, (int)this.position, num2, m_charBuffer, 0);
                position += num2;
                if (offset == 0 && num2 == stringByteLength) {
                    return new String(m_charBuffer, 0, charsdecoded);
                }
                if (stringBuilder == null) {
                    stringBuilder = new StringBuilder(stringByteLength);
                }
                stringBuilder.Append(m_charBuffer, 0, charsdecoded);
                offset += num2;
            } while (offset < stringByteLength);
            return stringBuilder.ToString();
        }

        int Read7BitEncodedInt() {
            // Read out an Int32 7 bits at a time.  The high bit
            // of the byte when on means to continue reading more bytes.
            int count = 0;
            int shift = 0;
            byte b;
            do {
                // Check for a corrupted stream.  Read a max of 5 bytes.
                if (shift == 5 * 7)  // 5 bytes max per Int32, shift += 7
                    throw new FormatException("Format_Bad7BitInt32");

                // ReadByte handles end of stream cases for us.
                b = ReadByte();
                // Example: bytes 0x96 0x01 give 0x16 from the first byte, then 1 shifted by 7
                // (128), so the result is 150.
                count |= (b & 0x7F) << shift;
                shift += 7;
            } while ((b & 0x80) != 0);

            return count;
        }

        /// <summary>
        /// Six bytes: a 4-byte row and a 2-byte column whose low 14 bits are the column index, bit
        /// 14 marks the column absolute and bit 15 the row absolute. Example: a coded column 0xC005
        /// means column 5 with both parts absolute.
        /// </summary>
        protected CellPosition ReadCellPosition() {
            int row = ReadInt32();
            ushort codedColumn = ReadUInt16();
            int column = codedColumn & 0x3FFF;
            PositionType columnType = Convert.ToBoolean(codedColumn & 0x4000) ? PositionType.Absolute : PositionType.Relative;
            PositionType rowType = Convert.ToBoolean(codedColumn & 0x8000) ? PositionType.Absolute : PositionType.Relative;
            return new CellPosition(column, row, columnType, rowType);
        }
        /// <summary>
        /// The skip sizes match the reads they replace: 6 bytes for a cell or relative cell, and 12
        /// bytes for an area or relative area.
        /// </summary>
        void SkipCellPosition() {
            this.position += 6;
        }
        void SkipCellRanges() {
            this.position += 12;
        }
        void SkipAreaRel() {
            this.position += 12;
        }
        void SkipRefRel() {
            this.position += 6;
        }
        /// <summary>
        /// Layout is both rows first, then the left and right coded columns; the row flags come
        /// from the bits of each corner's column word. The result is built on the current
        /// worksheet.
        /// </summary>
        CellRange ReadCellRange() {
            var rowTop = ReadInt32();
            var rowBottom = ReadInt32();

            var codedColumn = ReadUInt16();
            var columnLeft = codedColumn & 0x3FFF;
            var columnLeftType = Convert.ToBoolean(codedColumn & 0x4000) ? PositionType.Absolute : PositionType.Relative;
            var rowLeftType = Convert.ToBoolean(codedColumn & 0x8000) ? PositionType.Absolute : PositionType.Relative;
            CellPosition tl = new CellPosition(columnLeft, (int)rowTop, columnLeftType, rowLeftType);

            codedColumn = ReadUInt16();
            var columnRight = codedColumn & 0x3FFF;
            var columnRightType = Convert.ToBoolean(codedColumn & 0x4000) ? PositionType.Absolute : PositionType.Relative;
            var rowRightType = Convert.ToBoolean(codedColumn & 0x8000) ? PositionType.Absolute : PositionType.Relative;
            CellPosition br = new CellPosition(columnRight, (int)rowBottom, columnRightType, rowRightType);

            return CellRange.PrepareCellRangeBaseValue(context.CurrentWorksheet, tl, br);
        }
        /// <summary>
        /// Same 6-byte layout as ReadCellPosition, but the flags select CellOffsetType and the
        /// values are decoded by RawToInt and RowRawToInt so offsets can be negative.
        /// </summary>
        CellOffset ReadRefRel() {
            var row = (int)ReadUInt32();
            var column = ReadUInt16();
            var columnType = (CellOffsetType)(Convert.ToBoolean(column & 0x4000) ? 1 : 0);
            var rowType = (CellOffsetType)(Convert.ToBoolean(column & 0x8000) ? 1 : 0);
            var colValue = RawToInt(column, columnType);
            var rowValue = RowRawToInt(row, rowType);
            return new CellOffset(colValue, rowValue, columnType, rowType);
        }
        /// <summary>
        /// Corners are resolved against the context passed in, while the range itself is built on
        /// context.CurrentWorksheet.
        /// </summary>
        CellRange ReadAreaRel(WorkbookDataContext context) {
            var rowTop = (int)ReadUInt32();
            var rowBottom = (int)ReadUInt32();

            var codedColumn = ReadUInt16();
            var columnLeftType = (CellOffsetType)(Convert.ToBoolean(codedColumn & 0x4000) ? 1 : 0);
            var rowLeftType = (CellOffsetType)(Convert.ToBoolean(codedColumn & 0x8000) ? 1 : 0);
            var columnLeft = RawToInt(codedColumn, columnLeftType);
            var rowLeft = RowRawToInt(rowTop, rowLeftType);
            CellPosition tl = new CellOffset(columnLeft, rowLeft, columnLeftType, rowLeftType).ToCellPosition(context);

            codedColumn = ReadUInt16();
            var columnRightType = (CellOffsetType)(Convert.ToBoolean(codedColumn & 0x4000) ? 1 : 0);
            var rowRightType = (CellOffsetType)(Convert.ToBoolean(codedColumn & 0x8000) ? 1 : 0);
            var columnRight = RawToInt(codedColumn, columnRightType);
            var rowRight = RowRawToInt(rowBottom, rowRightType);
            CellPosition br = new CellOffset(columnRight, rowRight, columnRightType, rowRightType).ToCellPosition(context);

            return CellRange.PrepareCellRangeBaseValue(context.CurrentWorksheet, tl, br);
        }

        /// <summary>
        /// For an offset-type row, a raw value of 0x7FFFF or more is sign-extended by setting the
        /// top 12 bits. Example: 0xFFFFF becomes 0xFFFFFFFF, that is -1; absolute rows are returned
        /// unchanged.
        /// </summary>
        int RowRawToInt(int value, CellOffsetType locationType) {
            if (locationType == CellOffsetType.Offset) {
                if (value >= 0x7FFFF)
                    value |= unchecked((int)0xFFF00000);
            }
            return value;
        }

        /// <summary>
        /// Only the low 14 bits are kept; for an offset-type column, bit 13 is the sign. Example:
        /// 0x3FFF becomes 0xFFFF as a short, that is -1, and 0x2000 becomes -8192.
        /// </summary>
        int RawToInt(int value, CellOffsetType locationType) {
            value &= 0x3FFF;
            if (locationType == CellOffsetType.Offset) {
                // Value is offset. It is considered to be signed
                if ((value & 0x2000) != 0)
                    return unchecked((short)(value | 0xC000)); // cast to short to have correct bit count in memory
            }
            return value;
        }
        /// <summary>
        /// Fixed layout: 4-byte table id, 1-byte row selection, then 4-byte start and end column
        /// indexes.
        /// </summary>
        void ReadParsedThingTable(ParsedThingTable thing) {
            thing.TableId = ReadInt32();
            thing.IncludedRows = (TableRowEnum)ReadByte();
            thing.ColumnStartIndex = ReadInt32();
            thing.ColumnEndIndex = ReadInt32();
        }
        void ReadParsedThingTableExt(ParsedThingTableExt thing) {
            thing.TableName = ReadString();
            thing.IncludedRows = (TableRowEnum)ReadByte();
            thing.ColumnStart = ReadString();
            thing.ColumnEnd = ReadString();
        }
        /// <summary>
        /// Column and row counts are stored minus one, so a stored 0 means one element; elements
        /// are read in order into the flat Values array.
        /// </summary>
        IVariantArray ReadArrayValue() {
            var columnCount = (ushort)(ReadUInt16() + 1);
            var rowCount = (ushort)(ReadUInt16() + 1);
            int elementsCountInArray = columnCount * rowCount;
            var result = VariantArray.Create(columnCount, rowCount);
            for (int i = 0; i < elementsCountInArray; i++) {
                // Empty, boolean and error elements each occupy a type byte plus 8 payload bytes,
                // the same as a double, so the cursor must still be moved past the unused bytes.
                short valueType = ReadByte();
                switch (valueType) {
                    case 0x00: //Empty
                        position += 8;
                        result.Values[i] = VariantValue.Empty;
                        break;
                    case 0x01: //Double
                        result.Values[i] = ReadDouble();
                        break;
                    case 0x02: //String
                        // Strings have variable length; FromBinary advances the cursor through the
                        // ref parameter.
                        result.Values[i] = ((XLUnicodeStringBase)XLUnicodeString.FromBinary(this.data, ref position)).Value;
                        break;
                    case 0x04: //Boolean
                        result.Values[i] = Convert.ToBoolean(ReadByte());
                        position += 7;
                        break;
                    case 0x10: //Error code
                        result.Values[i] = ErrorConverter.ErrorCodeToValue(ReadByte());
                        position += 7;
                        break;
                    // An unknown element type reads no payload and leaves that element unset.
                    default:
                        break;
                }
            }
            return result;
        }
        /// <summary>
        /// The purge runs before the new entry is added, so the new mem thing is not applied to the
        /// value currently on top of the stack.
        /// </summary>
        protected void ProcessMemThing(OperandDataType operandDataType) {
            var param = new ParsedThingMemFunc();
            param.DataType = operandDataType;
            param.Offset = ReadUInt16();
            PurgeMemThings();
            memThingCounter.Add(param);
        }
        /// <summary>
        /// Pushes the error value converted to the requested operand type and returns the stored
        /// offset, which the caller adds to the cursor to skip the bytes it covers.
        /// </summary>
        long ProcessMemErr(OperandDataType operandDataType) {
            var param = new ParsedThingMemErr();
            param.DataType = operandDataType;
            param.ErrorValue = ReadByte();
            param.Offset = ReadUInt16();
            stack.Push(param.ConvertResultToDataType(param.Value, Context));
            return param.Offset;
        }
        /// <summary>
        /// Reads a count of 12-byte absolute ranges, builds a range on the current worksheet from
        /// them, pushes its conversion to the requested operand type and returns the trailing
        /// offset for the caller to skip.
        /// </summary>
        long ProcessMemArea(OperandDataType operandDataType) {
            var param = new ParsedThingMemArea();
            param.DataType = operandDataType;
            int refsCount = ReadUInt16();
            for (int i = 0; i < refsCount; i++) {
                var rangeInfo = new CellRangeInfo();
                var rowTop = ReadInt32();
                var rowBottom = ReadInt32();
                var codedColumn = ReadUInt16();
                var columnLeft = codedColumn & 0x3FFF;
                var columnLeftType = Convert.ToBoolean(codedColumn & 0x4000) ? PositionType.Absolute : PositionType.Relative;
                var rowLeftType = Convert.ToBoolean(codedColumn & 0x8000) ? PositionType.Absolute : PositionType.Relative;
                rangeInfo.First = new CellPosition(columnLeft, rowTop, columnLeftType, rowLeftType);

                codedColumn = ReadUInt16();
                var columnRight = codedColumn & 0x3FFF;
                var columnRightType = Convert.ToBoolean(codedColumn & 0x4000) ? PositionType.Absolute : PositionType.Relative;
                var rowRightType = Convert.ToBoolean(codedColumn & 0x8000) ? PositionType.Absolute : PositionType.Relative;
                rangeInfo.Last = new CellPosition(columnRight, rowBottom, columnRightType, rowRightType);
                param.Ranges.Add(rangeInfo);
            }
            param.Offset = ReadUInt16();
            stack.Push(param.ConvertResultToDataType(param.GetCellRange(Context.CurrentWorksheet), Context));
            return param.Offset;
        }
        /// <summary>
        /// Short-circuits an IF when the condition on top of the stack is a single non-error value
        /// convertible to boolean. Example: condition 0 becomes false, the stack ends with false
        /// and an Empty placeholder for the skipped branch, the cursor jumps by offset, and true is
        /// pushed on the goto stack.
        /// </summary>
        int EvaluateAttrIf(WorkbookDataContext context, int offset) {
            Debug.Assert(stack.Count > 0);
            int result = 0;
            VariantValue value = stack.Peek();
            // Arrays, ranges and errors are left on the stack unchanged and recorded with false,
            // so both branches are read in sequence and no later goto jumps.
            bool arrayProcessing = !value.IsArray && !value.IsCellRange && !value.IsError;
            if (arrayProcessing) {
                value = value.ToBoolean(context);
                arrayProcessing = !value.IsError;
            }
            if (arrayProcessing) {
                stack.Pop();
                stack.Push(value.BooleanValue);
                if (!value.BooleanValue) {
                    result = offset;
                    stack.Push(VariantValue.Empty);
                }
                // When the condition is true, no jump happens here, but recording true makes the
                // goto after the taken branch skip the other branch.
                this.gotoStack.Push(true);
            }
            else
                this.gotoStack.Push(false);
            return result;
        }
        /// <summary>
        /// If the value on top is a scalar that is not an error, an Empty placeholder is pushed and
        /// the cursor jumps by offset past the fallback expression. The goto stack always gets
        /// false, so a goto inside the construct does not jump.
        /// </summary>
        int EvaluateAttrIfError(int offset) {
            Debug.Assert(stack.Count > 0);
            int result = 0;
            VariantValue value = stack.Peek();
            bool arrayProcessing = !value.IsArray && !value.IsCellRange;
            if (!value.IsError & arrayProcessing) {
                stack.Push(VariantValue.Empty);
                result = offset;
            }
            this.gotoStack.Push(false);
            return result;
        }
        /// <summary>
        /// Non-range values pass through unchanged; a union range or a range without a worksheet
        /// becomes #REF, and any other range is wrapped as a RangeVariantArray.
        /// </summary>
        protected VariantValue ProccessArrayDataType(VariantValue result) {
            if (result.IsCellRange) {
                CellRangeBase cellRange = result.CellRangeValue;
                if (cellRange.RangeType == CellRangeType.UnionRange || cellRange.Worksheet == null)
                    result = VariantValue.ErrorReference;
                else
                    result = VariantValue.FromArray(new RangeVariantArray((CellRange)cellRange));
            }
            return result;
        }
        /// <summary>
        /// Replaces the index on top of the stack, pads with Empty placeholders for skipped
        /// arguments and returns a jump offset. Example: with 3 offsets and index 2, it pushes 2.0
        /// and one Empty and jumps by Offsets[0]; with index 3 it pushes 3.0 and two Empties and
        /// jumps by Offsets[1]; with index 1 it pushes 2.0 and one Empty and does not jump.
        /// </summary>
        protected int EvaluateAttrChoose(WorkbookDataContext context, ParsedThingAttrChoose attrChoose) {
            Debug.Assert(stack.Count > 0);
            int result = 0;
            VariantValue temp = stack.Peek();
            // An array index is left alone and recorded with false, so no branch is skipped.
            if (temp.IsArray) {
                this.gotoStack.Push(false);
                return 0;
            }
            int offsetCount = attrChoose.Offsets.Count;
            int rowNum = 0;
            int elementsCount = offsetCount;
            // Conversion happens before the pop; an error index is pushed back, pads with all
            // offsetCount Empties and jumps to the last offset.
            temp = temp.ToNumeric(context);
            stack.Pop();
            if (temp.IsError) {
                stack.Push(temp);
                result = attrChoose.Offsets[offsetCount - 1];
            }
            else {
                // The numeric index is truncated to an int; it must be from 1 to 254 and not
                // greater than the number of offsets.
                rowNum = (int)temp.NumericValue;
                if (rowNum >= 1 && rowNum <= 254 && rowNum < offsetCount + 1) {
                    if (rowNum == offsetCount) {
                        stack.Push((double)offsetCount);
                        elementsCount = offsetCount - 1;
                    }
                    else {
                        stack.Push((double)(offsetCount - 1));
                        elementsCount = offsetCount - 2;
                    }
                    if (rowNum > 1)
                        result = attrChoose.Offsets[rowNum - 2];
                }
                else {
                    // Out-of-range indexes push this error, keep elementsCount at offsetCount and
                    // jump to the last offset.
                    stack.Push(VariantValue.ErrorInvalidValueInFunction);
                    result = attrChoose.Offsets[offsetCount - 1];
                }
            }
            for (int i = 0; i < elementsCount; i++)
                stack.Push(VariantValue.Empty);
            // True is recorded in every case that reaches this point, so the goto after the
            // selected argument also jumps.
            this.gotoStack.Push(true);
            return result;
        }
        /// <summary>
        /// Jumps only when the innermost branch record is true, and leaves that record in place for
        /// CheckGotoStack to pop. An Empty placeholder for the skipped part is pushed unless the
        /// adjusted offset is exactly 1, and the returned distance is one less than the adjusted
        /// offset.
        /// </summary>
        protected int EvaluateAttrGoto(int attrGotoOffset) {
            int result = 0;
            if (this.gotoStack.Count > 0 && this.gotoStack.Peek()) {
                if (attrGotoOffset != 1)
                    stack.Push(VariantValue.Empty);
                result = attrGotoOffset - 1;
            }
            return result;
        }
    }
}
