/*
 * Evaluates a formula stored as a compact byte-coded postfix token stream for the workbook's
 * current cell, using a value stack. Evaluate sets up per-call state, or restores a snapshot from
 * CalculationCaches when an earlier run stopped on ErrorGettingData. ProcessCore then calls
 * ProcessThing repeatedly; each call reads one type byte and its operands with the Read* helpers,
 * then either pushes a value directly or builds a parsed thing that evaluates itself against the
 * stacks. Three stacks are shared: values, a per-value volatile flag, and records of whether an
 * IF, CHOOSE or IFERROR attribute jumped, which goto attributes read and function tokens pop. Mem
 * tokens are queued in memThingCounter and converted by PurgeMemThings, and a final volatile range
 * is registered for the current cell with the calculation chain's reference collection.
 */
using System;
using System.Collections.Generic;
using Exceptions = CYMENEX.Office.Utils.Exceptions;
using StringBuilder = System.Text.StringBuilder;
using UTF8Encoding = System.Text.UTF8Encoding;
using nsDebug = System.Diagnostics.Debug;
using SuppressMessageAttribute = System.Diagnostics.CodeAnalysis.SuppressMessageAttribute;
using CYMENEX.Office.Core;
using System.Text;
using System.Diagnostics.CodeAnalysis;
using CYMENEX.XtraExport.Xls;
namespace CYMENEX.SyvoRia.Model {
	#region BinaryRPNLowLevelCalculatorWithVolatileReferences
	public class BinaryRPNLowLevelCalculatorWithVolatileReferences {
		/// <summary>
		/// Upper bound on bytes decoded per chunk in ReadString; m_maxCharsSize is derived from it.
		/// </summary>
		const int MaxCharBytesSize = 128;
		/// <summary>
		/// Holds mem tokens queued by ProcessMemThing; cleared at the start of each Evaluate and
		/// drained through PurgeMemThings.
		/// </summary>
		readonly MemThingCounter memThingCounter = new MemThingCounter();
		readonly WorkbookDataContext context;
		#region Members
		/// <summary>
		/// One UTF-8 decoder reused by every ReadString call; the GetChars overload used keeps
		/// decoder state between chunks, so a multi-byte character split across a chunk boundary
		/// still decodes.
		/// </summary>
		readonly Decoder m_decoder;
		/// <summary>
		/// Largest char count that MaxCharBytesSize UTF-8 bytes can yield, so m_charBuffer always
		/// fits one decoded chunk.
		/// </summary>
		readonly int m_maxCharsSize;
		Stack<VariantValue> stack; //здесь храним результат выполнения
		Stack<bool> gotoStack; //здесь храним флаги goto
		/// <summary>
		/// Parallel to stack, one flag per value; code in this class pushes and pops it in step
		/// with stack, and true entries are set here by PurgeMemThings, EvaluateAttrIf and
		/// EvaluateAttrChoose. ProcessCore requires both stacks to end with exactly one entry.
		/// </summary>
		Stack<bool> areVolatileStack;
		/// <summary>
		/// Allocated on first use in ReadString and reused afterwards.
		/// </summary>
		char[] m_charBuffer;
		byte[] m_charBytes;
		/// <summary>
		/// Token bytes of the formula being evaluated; set by Evaluate and read by every Read*
		/// helper.
		/// </summary>
		byte[] data;
		/// <summary>
		/// Offset of the next unread byte in data; Read* helpers advance it, and jump attributes
		/// and mem tokens add byte counts to it to skip input.
		/// </summary>
		long position;
		/// <summary>
		/// Set when the final result is a flagged range or a parsed thing reports gathering a
		/// volatile reference; copied to the cell's FormulaInfo at the end of Evaluate.
		/// </summary>
		bool hasVolatileReference;
		/// <summary>
		/// Marks that ErrorGettingData came from a mem conversion; ProcessCore then caches no
		/// snapshot and resets the flag.
		/// </summary>
		bool errorGettingDataOnMemPtg;
		/// <summary>
		/// Cell whose formula is evaluated; volatile references are registered and unregistered
		/// against it.
		/// </summary>
		ICell currentCell;
		#endregion
		/// <summary>
		/// Builds the UTF-8 decoder once and sizes the char buffer from MaxCharBytesSize; no token
		/// data is read until Evaluate.
		/// </summary>
		public BinaryRPNLowLevelCalculatorWithVolatileReferences(WorkbookDataContext context) {
			this.context = context;
			UTF8Encoding encoding = new UTF8Encoding();
			m_decoder = encoding.GetDecoder();
			m_maxCharsSize = encoding.GetMaxCharCount(MaxCharBytesSize);
		}
		#region Properties
		public WorkbookDataContext Context { get { return context; } }
		#endregion
		/// <summary>
		/// Evaluates the tokens in data from startIndex for the context's current cell and returns
		/// one value. An empty result becomes 0.0, and ErrorGettingData is returned as is, leaving
		/// FormulaInfo.HasVolatileReference unchanged.
		/// </summary>
		public VariantValue Evaluate(byte[] data, int startIndex) {
			this.data = data;
			this.currentCell = (ICell)context.CurrentCell;
			stack = new Stack<VariantValue>();
			areVolatileStack = new Stack<bool>();
			this.hasVolatileReference = false;
			// A non-empty snapshot means an earlier run for this cell stopped on a token that
			// produced ErrorGettingData; evaluation resumes at that token with the saved stacks
			// instead of at startIndex.
			CachedStackSnapshot snapshot = Context.Workbook.CalculationChain.CalculationCaches.GetStackInfoFromBinary(context.CurrentCellKey);
			if (snapshot.IsEmpty) {
				position = startIndex;
				// Only a fresh start drops the cell's previously registered volatile references;
				// when resuming, those registered before the interruption stay.
				context.Workbook.CalculationChain.ReferencesCollection.UnregisterVolatileReferences(currentCell);
			}
			else {
				position = snapshot.Position;
				stack = snapshot.Stack;
				areVolatileStack = snapshot.AreVolatileStack;
			}
			// Taken from the snapshot when it carries one, otherwise started empty.
			this.gotoStack = snapshot.GotoStack != null ? snapshot.GotoStack : new Stack<bool>();
			// Clears mem tokens left from an earlier call so they are not applied to this call's
			// stack.
			memThingCounter.Clear();
			DocumentModel workbook = Context.Workbook;
			// The start call is matched by OnEndExpressionEvaluation in finally, and the
			// IsLastPtgInExpression push by its pop, so both stay balanced even when a token
			// throws.
			workbook.RealTimeDataManager.OnStartExpressionEvaluation();
			Context.PushIsLastPtgInExpression(false);
			try {
				VariantValue result = ProcessCore();
				// A formula that leaves Empty evaluates to 0.0.
				if (result.IsEmpty)
					result = 0.0;
				if (result != VariantValue.ErrorGettingData)
					currentCell.FormulaInfo.HasVolatileReference = this.hasVolatileReference;
				return result;
			}
			finally {
				Context.PopIsLastPtgInExpression();
				workbook.RealTimeDataManager.OnEndExpressionEvaluation();
			}
		}
		/// <summary>
		/// Runs tokens until position reaches the end of data. It returns ErrorGettingData as soon
		/// as a token leaves it on top of the stack; otherwise it returns the single remaining
		/// value.
		/// </summary>
		VariantValue ProcessCore() {
			long length = data.Length;
			while (position < length) {
				// Start of the token about to run, saved so an interrupted run can restart at this
				// token rather than after it.
				long thingPos = position;
				ProcessThing();
				if (stack.Count > 0 && stack.Peek() == VariantValue.ErrorGettingData) {
					stack.Pop();
					areVolatileStack.Pop();
					// A snapshot is cached only when other values remain below the failed one and
					// the failure did not come from a mem conversion; in the other cases nothing
					// new is cached.
					if (stack.Count > 0 && !errorGettingDataOnMemPtg) {
						context.Workbook.CalculationChain.CalculationCaches.PutStackInfoFromBinary(new CachedStackSnapshot(stack, gotoStack, areVolatileStack, thingPos), context.CurrentCellKey);
					}
					// Reset here so the next failure is judged on its own.
					errorGettingDataOnMemPtg = false;
					return VariantValue.ErrorGettingData;
				}
			}
			// A well-formed token stream leaves exactly one value and one flag; anything else
			// raises an internal exception.
			if (stack.Count != 1 || areVolatileStack.Count != 1)
				Exceptions.ThrowInternalException();
			bool isVolatile = areVolatileStack.Pop();
			// Only a flagged value that is still a cell range is registered as a volatile
			// reference of the current cell.
			if (isVolatile) {
				VariantValue vValue = stack.Peek();
				if (vValue.IsCellRange) {
					context.Workbook.CalculationChain.ReferencesCollection.RegisterVolatileReference(currentCell, vValue.CellRangeValue);
					hasVolatileReference = true;
				}
			}
			return stack.Pop();
		}
		[SuppressMessage("CYMENEX.Design", "DCA0002")]
		void ProcessThing() {
			byte typeCode = ReadByte();
			VariantValue result = VariantValue.Empty;
			ParsedThingBase thing = null;
			switch (typeCode) {
				// Sheet-qualified single cell pushed as a reference. For an invalid sheet the six
				// position bytes are still skipped, so position lands on the next token.
				case 0x3A: {
						int sheetId = ReadUInt16();
						SheetDefinition sheetNameDefinition = Context.GetSheetDefinition(sheetId);
						if (!sheetNameDefinition.ValidReference) {
							SkipCellPosition();
							stack.Push(VariantValue.ErrorReference);
							areVolatileStack.Push(false);
							PurgeMemThings();
							return;
						}
						CellPosition cellPosition = ReadCellPosition();
						// The range is built without a worksheet, and AssignSheetDefinition
						// supplies the sheet for the pushed value.
						CellRange cellRange = new CellRange(null, cellPosition, cellPosition);
						stack.Push(sheetNameDefinition.AssignSheetDefinition(cellRange, Context));
						areVolatileStack.Push(false);
						PurgeMemThings();
						return;
					}
				// Same layout as the previous case, pushed as a value. A result still lacking a
				// worksheet becomes ErrorReference; otherwise the cell is dereferenced unless
				// array-formula processing is active.
				case 0x5A: {
						int sheetId = ReadUInt16();
						SheetDefinition sheetNameDefinition = Context.GetSheetDefinition(sheetId);
						if (!sheetNameDefinition.ValidReference) {
							SkipCellPosition();
							result = VariantValue.ErrorReference;
							stack.Push(result);
							areVolatileStack.Push(false);
							PurgeMemThings();
							return;
						}
						else {
							CellPosition cellPosition = ReadCellPosition();
							CellRange cellRange = new CellRange(null, cellPosition, cellPosition);
							result = sheetNameDefinition.AssignSheetDefinition(cellRange, Context);
							if (result.IsCellRange && result.CellRangeValue.Worksheet == null)
								result = VariantValue.ErrorReference;
							else
								if (!Context.ArrayFormulaProcessing)
								result = Context.DereferenceValue(result, false);
						}
						stack.Push(result);
						areVolatileStack.Push(false);
						PurgeMemThings();
						return;
					}
				// Same layout again, with the range converted for array operands by
				// ProccessArrayDataType.
				case 0x7A: {
						int sheetId = ReadUInt16();
						SheetDefinition sheetNameDefinition = Context.GetSheetDefinition(sheetId);
						if (!sheetNameDefinition.ValidReference) {
							SkipCellPosition();
							result = VariantValue.ErrorReference;
						}
						else {
							CellPosition cellPosition = ReadCellPosition();
							CellRange cellRange = new CellRange(null, cellPosition, cellPosition);
							result = sheetNameDefinition.AssignSheetDefinition(cellRange, Context);
							result = ProccessArrayDataType(result);
						}
						stack.Push(result);
						areVolatileStack.Push(false);
						PurgeMemThings();
						return;
					}
				// Sheet-qualified range of twelve bytes, skipped whole when the sheet is invalid;
				// the next two cases add dereferencing and array conversion in the same way as the
				// cell cases.
				case 0x3B: {
						int sheetId = ReadUInt16();
						SheetDefinition sheetNameDefinition = Context.GetSheetDefinition(sheetId);
						if (!sheetNameDefinition.ValidReference) {
							SkipCellRanges();
							stack.Push(VariantValue.ErrorReference);
							areVolatileStack.Push(false);
							PurgeMemThings();
							return;
						}
						else
							stack.Push(sheetNameDefinition.AssignSheetDefinition(ReadCellRange(), Context));
						areVolatileStack.Push(false);
						PurgeMemThings();
						return;
					}
				case 0x5B: {
						int sheetId = ReadUInt16();
						SheetDefinition sheetNameDefinition = Context.GetSheetDefinition(sheetId);
						if (!sheetNameDefinition.ValidReference) {
							SkipCellRanges();
							result = VariantValue.ErrorReference;
						}
						else {
							result = sheetNameDefinition.AssignSheetDefinition(ReadCellRange(), Context);
							if (!Context.ArrayFormulaProcessing) result = Context.DereferenceValue(result, false);
						}
						stack.Push(result);
						areVolatileStack.Push(false);
						PurgeMemThings();
						return;
					}
				case 0x7B: {
						int sheetId = ReadUInt16();
						SheetDefinition sheetNameDefinition = Context.GetSheetDefinition(sheetId);
						if (!sheetNameDefinition.ValidReference) {
							SkipCellRanges();
							result = VariantValue.ErrorReference;
						}
						else {
							result = sheetNameDefinition.AssignSheetDefinition(ReadCellRange(), Context);
							result = ProccessArrayDataType(result);
						}
						stack.Push(result);
						areVolatileStack.Push(false);
						PurgeMemThings();
						return;
					}
				// Sheet-qualified relative cell: the six bytes hold an offset that ToCellPosition
				// resolves against the context.
				case 0x3E: {
						int sheetId = ReadUInt16();
						SheetDefinition sheetNameDefinition = Context.GetSheetDefinition(sheetId);
						if (!sheetNameDefinition.ValidReference) {
							SkipRefRel();
							stack.Push(VariantValue.ErrorReference);
							areVolatileStack.Push(false);
							PurgeMemThings();
							return;
						}
						else {
							CellPosition cellPosition = ReadRefRel().ToCellPosition(context);
							CellRange cellRange = new CellRange(null, cellPosition, cellPosition);
							stack.Push(sheetNameDefinition.AssignSheetDefinition(cellRange, context));
						}
						areVolatileStack.Push(false);
						PurgeMemThings();
						return;
					}
				case 0x5E: {
						int sheetId = ReadUInt16();
						SheetDefinition sheetNameDefinition = context.GetSheetDefinition(sheetId);
						if (!sheetNameDefinition.ValidReference) {
							SkipRefRel();
							result = VariantValue.ErrorReference;
						}
						else {
							CellPosition cellPosition = ReadRefRel().ToCellPosition(context);
							CellRange cellRange = new CellRange(null, cellPosition, cellPosition);
							result = sheetNameDefinition.AssignSheetDefinition(cellRange, context);
							if (result.IsCellRange && result.CellRangeValue.Worksheet == null)
								result = VariantValue.ErrorReference;
							else
								if (!context.ArrayFormulaProcessing)
								result = context.DereferenceValue(result, false);
						}
						stack.Push(result);
						areVolatileStack.Push(false);
						PurgeMemThings();
						return;
					}
				case 0x7E: {
						int sheetId = ReadUInt16();
						SheetDefinition sheetNameDefinition = context.GetSheetDefinition(sheetId);
						if (!sheetNameDefinition.ValidReference) {
							SkipRefRel();
							result = VariantValue.ErrorReference;
						}
						else {
							CellPosition cellPosition = ReadRefRel().ToCellPosition(context);
							CellRange cellRange = new CellRange(null, cellPosition, cellPosition);
							result = sheetNameDefinition.AssignSheetDefinition(cellRange, context);
							result = ProccessArrayDataType(result);
						}
						stack.Push(result);
						areVolatileStack.Push(false);
						PurgeMemThings();
						return;
					}
				// Sheet-qualified relative area of twelve bytes, with the same reference, value
				// and array variants.
				case 0x3F: {
						int sheetId = ReadUInt16();
						SheetDefinition sheetNameDefinition = context.GetSheetDefinition(sheetId);
						if (!sheetNameDefinition.ValidReference) {
							SkipAreaRel();
							stack.Push(VariantValue.ErrorReference);
							areVolatileStack.Push(false);
							PurgeMemThings();
							return;
						}
						else
							stack.Push(sheetNameDefinition.AssignSheetDefinition(ReadAreaRel(Context), context));
						areVolatileStack.Push(false);
						PurgeMemThings();
						return;
					}
				case 0x5F: {
						int sheetId = ReadUInt16();
						SheetDefinition sheetNameDefinition = context.GetSheetDefinition(sheetId);
						if (!sheetNameDefinition.ValidReference) {
							SkipAreaRel();
							result = VariantValue.ErrorReference;
						}
						else {
							result = sheetNameDefinition.AssignSheetDefinition(ReadAreaRel(Context), context);
							if (!context.ArrayFormulaProcessing)
								result = context.DereferenceValue(result, false);
						}
						stack.Push(result);
						areVolatileStack.Push(false);
						PurgeMemThings();
						return;
					}
				case 0x7F: {
						int sheetId = ReadUInt16();
						SheetDefinition sheetNameDefinition = context.GetSheetDefinition(sheetId);
						if (!sheetNameDefinition.ValidReference) {
							SkipAreaRel();
							result = VariantValue.ErrorReference;
						}
						else {
							result = sheetNameDefinition.AssignSheetDefinition(ReadAreaRel(Context), context);
							result = ProccessArrayDataType(result);
						}
						stack.Push(result);
						areVolatileStack.Push(false);
						PurgeMemThings();
						return;
					}
				// Table references; the three cases differ only in OperandDataType, and
				// ReadParsedThingTable fills the fixed-size fields.
				case 0x31:
					ParsedThingTable parsedThingTableR = new ParsedThingTable(OperandDataType.Reference);
					ReadParsedThingTable(parsedThingTableR);
					thing = parsedThingTableR;
					break;
				case 0x51:
					ParsedThingTable parsedThingTableV = new ParsedThingTable(OperandDataType.Value);
					ReadParsedThingTable(parsedThingTableV);
					thing = parsedThingTableV;
					break;
				case 0x71:
					ParsedThingTable parsedThingTableA = new ParsedThingTable(OperandDataType.Array);
					ReadParsedThingTable(parsedThingTableA);
					thing = parsedThingTableA;
					break;
				// Named table references carry an extra 16-bit value, read before the name fields.
				case 0x32:
					ParsedThingTableExt parsedThingTableExtR = new ParsedThingTableExt(ReadUInt16(), OperandDataType.Reference);
					ReadParsedThingTableExt(parsedThingTableExtR);
					thing = parsedThingTableExtR;
					break;
				case 0x52:
					ParsedThingTableExt parsedThingTableExtV = new ParsedThingTableExt(ReadUInt16(), OperandDataType.Value);
					ReadParsedThingTableExt(parsedThingTableExtV);
					thing = parsedThingTableExtV;
					break;
				case 0x72:
					ParsedThingTableExt parsedThingTableExtA = new ParsedThingTableExt(ReadUInt16(), OperandDataType.Array);
					ReadParsedThingTableExt(parsedThingTableExtA);
					thing = parsedThingTableExtA;
					break;
				// These tokens are not evaluated. The argument count and a 7-bit-encoded byte
				// length are read, the payload is skipped, argc operands are removed from both
				// stacks, and ErrorName takes their place. For example, argc 2 with stack [A, B,
				// C] leaves [A, ErrorName].
				case 0x33:
				case 0x35:
				case 0x53:
				case 0x55:
				case 0x73:
				case 0x75: {
						int argc = ReadByte();
						int len = Read7BitEncodedInt();
						position += len;
						for (int op = 0; op < argc; op++) {
							stack.Pop();
							areVolatileStack.Pop();
						}
						stack.Push(VariantValue.ErrorName);
						areVolatileStack.Push(false);
						PurgeMemThings();
						return;
					}
				case 0x34:
				case 0x54:
				case 0x74: {
						// Same as the previous group, with a leading 16-bit field read and
						// discarded.
						ReadUInt16();
						int argc = ReadByte();
						int len = Read7BitEncodedInt();
						position += len;
						for (int op = 0; op < argc; op++) {
							stack.Pop();
							areVolatileStack.Pop();
						}
						stack.Push(VariantValue.ErrorName);
						areVolatileStack.Push(false);
						PurgeMemThings();
						return;
					}
				// Custom function looked up by invariant name; the byte order is argument count,
				// then add-in flag, then the length-prefixed name.
				case 0x36: {
						int argFuncCount = ReadByte();
						bool isAddin = ReadBoolean();
						thing = new ParsedThingCustomFunc(FormulaCalculator.GetFunctionByInvariantName(ReadString(), Context), argFuncCount, OperandDataType.Reference) {
							IsAddinFunction = isAddin
						};
						break;
					}
				case 0x56: {
						int argFuncCount = ReadByte();
						bool isAddin = ReadBoolean();
						thing = new ParsedThingCustomFunc(FormulaCalculator.GetFunctionByInvariantName(ReadString(), Context), argFuncCount, OperandDataType.Value) {
							IsAddinFunction = isAddin
						};
						break;
					}
				case 0x76: {
						int argFuncCount = ReadByte();
						bool isAddin = ReadBoolean();
						thing = new ParsedThingCustomFunc(FormulaCalculator.GetFunctionByInvariantName(ReadString(), Context), argFuncCount, OperandDataType.Array) {
							IsAddinFunction = isAddin
						};
						break;
					}
				// Array constants pushed unchanged; the next case dereferences the constant unless
				// array-formula processing is active.
				case 0x20:
				case 0x60: {
						stack.Push(VariantValue.FromArray(ReadArrayValue()));
						areVolatileStack.Push(false);
						PurgeMemThings();
						return;
					}
				case 0x40: {
						VariantValue value = VariantValue.FromArray(ReadArrayValue());
						if (!Context.ArrayFormulaProcessing)
							value = Context.DereferenceValue(value, false);
						stack.Push(value);
						areVolatileStack.Push(false);
						PurgeMemThings();
						return;
					}
				// Fixed-argument function given by a 16-bit code; CheckGotoStack pops the jump
				// record when this token is IF, CHOOSE or IFERROR.
				case 0x21: {
						ParsedThingFunc parsedThing = new ParsedThingFunc(ReadUInt16(), OperandDataType.Reference);
						thing = parsedThing;
						CheckGotoStack(parsedThing.FuncCode);
						break;
					}
				case 0x41: {
						ParsedThingFunc parsedThing = new ParsedThingFunc(ReadUInt16(), OperandDataType.Value);
						thing = parsedThing;
						CheckGotoStack(parsedThing.FuncCode);
						break;
					}
				case 0x61: {
						ParsedThingFunc parsedThing = new ParsedThingFunc(ReadUInt16(), OperandDataType.Array);
						thing = parsedThing;
						CheckGotoStack(parsedThing.FuncCode);
						break;
					}
				// Variable-argument function: the argument count byte comes before the 16-bit
				// code, followed by the same goto-stack bookkeeping.
				case 0x22: {
						int argFuncCount = ReadByte();
						ParsedThingFuncVar parsedThing = new ParsedThingFuncVar(ReadUInt16(), argFuncCount, OperandDataType.Reference);
						thing = parsedThing;
						CheckGotoStack(parsedThing.FuncCode);
						break;
					}
				case 0x42: {
						int argFuncCount = ReadByte();
						ParsedThingFuncVar parsedThing = new ParsedThingFuncVar(ReadUInt16(), argFuncCount, OperandDataType.Value);
						thing = parsedThing;
						CheckGotoStack(parsedThing.FuncCode);
						break;
					}
				case 0x62: {
						int argFuncCount = ReadByte();
						ParsedThingFuncVar parsedThing = new ParsedThingFuncVar(ReadUInt16(), argFuncCount, OperandDataType.Array);
						thing = parsedThing;
						CheckGotoStack(parsedThing.FuncCode);
						break;
					}
				// Defined-name tokens carry only the name string.
				case 0x23:
					thing = new ParsedThingName(ReadString(), OperandDataType.Reference);
					break;
				case 0x43:
					thing = new ParsedThingName(ReadString(), OperandDataType.Value);
					break;
				case 0x63:
					thing = new ParsedThingName(ReadString(), OperandDataType.Array);
					break;
				// Cell on the current worksheet, pushed as a single-cell range.
				case 0x24: {
						CellPosition cellPosition = ReadCellPosition();
						CellRange cellRange = new CellRange(Context.CurrentWorksheet, cellPosition, cellPosition);
						stack.Push(VariantValue.Create(cellRange));
						areVolatileStack.Push(false);
						PurgeMemThings();
						return;
					}
				// Value form: dereferenced, unless array-formula processing keeps it as a range.
				case 0x44: {
						CellPosition cellPosition = ReadCellPosition();
						if (!Context.ArrayFormulaProcessing) {
							VariantValue value = Context.DereferenceValue(cellPosition, false);
							stack.Push(value);
						}
						else {
							CellRange cellRange = new CellRange(Context.CurrentWorksheet, cellPosition, cellPosition);
							stack.Push(VariantValue.Create(cellRange));
						}
						areVolatileStack.Push(false);
						PurgeMemThings();
						return;
					}
				// Array form: the dereferenced value is wrapped in a 1x1 array, but
				// ErrorGettingData is pushed bare so that ProcessCore finds it on top of the
				// stack.
				case 0x64: {
						VariantValue value = Context.DereferenceValue(ReadCellPosition(), false);
						if (value == VariantValue.ErrorGettingData) {
							stack.Push(value);
							areVolatileStack.Push(false);
							PurgeMemThings();
							return;
						}
						else {
							VariantArray handle = VariantArray.Create(1, 1);
							handle.SetValue(0, 0, value);
							stack.Push(VariantValue.FromArray(handle));
						}
						areVolatileStack.Push(false);
						PurgeMemThings();
						return;
					}
				// Range on the current worksheet; the next two cases dereference it or wrap it as
				// a RangeVariantArray.
				case 0x25:
					stack.Push(VariantValue.Create(ReadCellRange()));
					areVolatileStack.Push(false);
					PurgeMemThings();
					return;
				case 0x45: {
						CellRange cellRange = ReadCellRange();
						VariantValue value;
						if (!Context.ArrayFormulaProcessing)
							value = Context.DereferenceCellRange(cellRange, false);
						else
							value = VariantValue.Create(cellRange);
						stack.Push(value);
						areVolatileStack.Push(false);
						PurgeMemThings();
						return;
					}
				case 0x65: {
						CellRange cellRange = ReadCellRange();
						RangeVariantArray cellRangeArray = new RangeVariantArray(cellRange);
						VariantValue value = VariantValue.FromArray(cellRangeArray);
						stack.Push(value);
						areVolatileStack.Push(false);
						PurgeMemThings();
						return;
					}
				// Mem-area and mem-error tokens push a value themselves and return a byte count
				// that is added to position, skipping that many following bytes.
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
				case 0x28:
				case 0x48:
				case 0x68:
					throw new NotSupportedException();
				// Mem-func tokens skip nothing; they are queued so that PurgeMemThings converts a
				// later result.
				case 0x29:
					ProcessMemThing(OperandDataType.Reference);
					return;
				case 0x49:
					ProcessMemThing(OperandDataType.Value);
					return;
				case 0x69:
					ProcessMemThing(OperandDataType.Array);
					return;
				// These push ErrorReference and read no operand bytes.
				case 0x2A:
				case 0x2B:
				case 0x4A:
				case 0x4B:
				case 0x6A:
				case 0x6B:
					stack.Push(VariantValue.ErrorReference);
					areVolatileStack.Push(false);
					PurgeMemThings();
					return;
				// Relative cell offset resolved against the context and pushed as a range on the
				// current worksheet; the value and array forms follow the absolute cell cases.
				case 0x2C: {
						CellPosition cellPosition = ReadRefRel().ToCellPosition(Context);
						stack.Push((VariantValue)new CellRange(Context.CurrentWorksheet, cellPosition, cellPosition));
						areVolatileStack.Push(false);
						PurgeMemThings();
						return;
					}
				case 0x4C: {
						CellPosition cellPosition = ReadRefRel().ToCellPosition(context);
						if (!context.ArrayFormulaProcessing) {
							VariantValue value = context.DereferenceValue(cellPosition, false);
							stack.Push(value);
						}
						else {
							CellRange cellRange = new CellRange(context.CurrentWorksheet, cellPosition, cellPosition);
							stack.Push(cellRange);
						}
						areVolatileStack.Push(false);
						PurgeMemThings();
						return;
					}
				case 0x6C: {
						VariantValue value = Context.DereferenceValue(ReadRefRel().ToCellPosition(context), false);
						if (value == VariantValue.ErrorGettingData) {
							stack.Push(value);
							areVolatileStack.Push(false);
							PurgeMemThings();
							return;
						}
						else {
							VariantArray handle = VariantArray.Create(1, 1);
							handle.SetValue(0, 0, value);
							stack.Push(VariantValue.FromArray(handle));
						}
						areVolatileStack.Push(false);
						PurgeMemThings();
						return;
					}
				// Relative area pushed as a range; the value form dereferences it unless an array
				// formula is being processed, and the array form wraps it.
				case 0x2D: {
						VariantValue value = new VariantValue();
						value.CellRangeValue = ReadAreaRel(Context);
						stack.Push(value);
						areVolatileStack.Push(false);
						PurgeMemThings();
						return;
					}
				case 0x4D: {
						CellRange cellRange = ReadAreaRel(context);
						VariantValue value;
						if (!context.ArrayFormulaProcessing) {
							value = context.DereferenceCellRange(cellRange, false);
							stack.Push(value);
						}
						else {
							value = new VariantValue();
							value.CellRangeValue = cellRange;
							stack.Push(value);
						}
						areVolatileStack.Push(false);
						PurgeMemThings();
						return;
					}
				case 0x6D: {
						stack.Push(VariantValue.FromArray(new RangeVariantArray(ReadAreaRel(Context))));
						areVolatileStack.Push(false);
						PurgeMemThings();
						return;
					}
				// External name: a 16-bit sheet id, then the name string.
				case 0x39: {
						int sheetId = ReadUInt16();
						thing = new ParsedThingNameX(ReadString(), sheetId, OperandDataType.Reference);
						break;
					}
				case 0x59: {
						int sheetId = ReadUInt16();
						thing = new ParsedThingNameX(ReadString(), sheetId, OperandDataType.Value);
						break;
					}
				case 0x79: {
						int sheetId = ReadUInt16();
						thing = new ParsedThingNameX(ReadString(), sheetId, OperandDataType.Array);
						break;
					}
				// Only the sheet id is read; a 3-D definition yields ErrorName, and any other
				// yields ErrorReference.
				case (0x3C):
				case (0x3D):
				case (0x5C):
				case (0x5D):
				case (0x7C):
				case (0x7D): {
						SheetDefinition sheetDefinition = Context.GetSheetDefinition(ReadUInt16());
						stack.Push(sheetDefinition.Is3DReference ? VariantValue.ErrorName : VariantValue.ErrorReference);
						areVolatileStack.Push(false);
						PurgeMemThings();
						return;
					}
				case (0x01):
				case (0x02):
					throw new NotSupportedException();
				// Operators use shared singleton instances and carry no operand bytes.
				case (0x03):
					thing = ParsedThingAdd.Instance;
					break;
				case (0x04):
					thing = ParsedThingSubtract.Instance;
					break;
				case (0x05):
					thing = ParsedThingMultiply.Instance;
					break;
				case (0x06):
					thing = ParsedThingDivide.Instance;
					break;
				case (0x07):
					thing = ParsedThingPower.Instance;
					break;
				case (0x08):
					thing = ParsedThingConcat.Instance;
					break;
				case (0x09):
					thing = ParsedThingLess.Instance;
					break;
				case (0x0A):
					thing = ParsedThingLessEqual.Instance;
					break;
				case (0x0B):
					thing = ParsedThingEqual.Instance;
					break;
				case (0x0C):
					thing = ParsedThingGreaterEqual.Instance;
					break;
				case (0x0D):
					thing = ParsedThingGreater.Instance;
					break;
				case (0x0E):
					thing = ParsedThingNotEqual.Instance;
					break;
				case (0x0F):
					thing = ParsedThingIntersect.Instance;
					break;
				case (0x10):
					thing = ParsedThingUnion.Instance;
					break;
				case (0x11):
					thing = ParsedThingRange.Instance;
					break;
				case (0x12):
					thing = ParsedThingUnaryPlus.Instance;
					break;
				case (0x13):
					thing = ParsedThingUnaryMinus.Instance;
					break;
				case (0x14):
					thing = ParsedThingPercent.Instance;
					break;
				// This token only triggers PurgeMemThings; the stacks are otherwise unchanged.
				case (0x15):
					PurgeMemThings();
					return;
				case (0x16):
					stack.Push(VariantValue.Missing);
					areVolatileStack.Push(false);
					PurgeMemThings();
					return;
				// String constant, read as length-prefixed UTF-8 by ReadString.
				case (0x17):
					stack.Push((VariantValue)ReadString());
					areVolatileStack.Push(false);
					PurgeMemThings();
					return;
				case (0x1C):
					stack.Push(ErrorConverter.ErrorCodeToValue(ReadByte()));
					areVolatileStack.Push(false);
					PurgeMemThings();
					return;
				case (0x1D):
					stack.Push((VariantValue)ReadBoolean());
					areVolatileStack.Push(false);
					PurgeMemThings();
					return;
				// A 16-bit integer constant is widened to double, so 7 is pushed as 7.0.
				case (0x1E):
					stack.Push((VariantValue)(double)ReadUInt16());
					areVolatileStack.Push(false);
					PurgeMemThings();
					return;
				case (0x1F):
					stack.Push((VariantValue)ReadDouble());
					areVolatileStack.Push(false);
					PurgeMemThings();
					return;
				case (0x18):
					throw new NotSupportedException();
				// Attribute token: a flag byte selects the action, and jump-carrying variants
				// return a byte count that is added to position.
				case (0x19): {
						byte optionFlags = ReadByte();
						switch (optionFlags) {
							// Skips one operand byte without evaluating it.
							case 0x01:
								position++;
								PurgeMemThings();
								return;
							case 0x02: {
									int attrIfOffset = ReadUInt16();
									// EvaluateAttrIf returns a nonzero count only when the
									// condition converts to false.
									position += EvaluateAttrIf(Context, attrIfOffset);
									PurgeMemThings();
									return;
								}
							// Reads the offset count, then a base value, then that many offsets,
							// storing each minus the base. For example, count 3, base 10 and raw
							// 14, 20, 26 become 4, 10, 16.
							case 0x04: {
									ParsedThingAttrChoose attrChoose = new ParsedThingAttrChoose();
									int nOffsets = ReadUInt16();
									int first = ReadUInt16();
									for (int i = 0; i < nOffsets; i++)
										attrChoose.Offsets.Add(ReadUInt16() - first);
									position += EvaluateAttrChoose(Context, attrChoose);
									PurgeMemThings();
									return;
								}
							case 0x08: {
									// The stored value is reduced by 2 here and by 1 more in
									// EvaluateAttrGoto, so a raw 7 jumps 4 bytes.
									int attrGotoOffset = ReadUInt16() - 2;
									position += EvaluateAttrGoto(attrGotoOffset);
									PurgeMemThings();
									return;
								}
							// Nothing is read beyond the flag byte.
							case 0x10:
							case 0x20:
							case 0x21:
								PurgeMemThings();
								return;
							// Skips a 2-byte operand.
							case 0x40:
							case 0x41:
								position += 2;
								PurgeMemThings();
								return;
							case 0x80: {
									int attrIfErrorOffset = ReadUInt16();
									position += EvaluateAttrIfError(attrIfErrorOffset);
									PurgeMemThings();
									return;
								}
							// An unknown flag throws ArgumentException.
							default:
								throw new ArgumentException();
						}
					}
				default:
					throw new ArgumentException("Invalid typeCode: " + typeCode);
			}
			// When this token ends data, it is the last in the expression, so
			// IsLastPtgInExpression is true only while it evaluates; the pop in finally restores
			// the false pushed by Evaluate.
			if (position == data.Length) {
				Context.PushIsLastPtgInExpression(true);
				try {
					this.hasVolatileReference |= thing.EvaluateGatheringReferences(stack, Context, areVolatileStack, currentCell);
				}
				finally {
					Context.PopIsLastPtgInExpression();
				}
			}
			else
				this.hasVolatileReference |= thing.EvaluateGatheringReferences(stack, Context, areVolatileStack, currentCell);
			PurgeMemThings();
		}
		/// <summary>
		/// memThingCounter.Check decides when the callback runs. For each mem token it reports, the
		/// top value is popped, converted to that token's data type, pushed back and flagged true.
		/// A conversion yielding ErrorGettingData sets errorGettingDataOnMemPtg, so ProcessCore
		/// caches no snapshot for it.
		/// </summary>
		protected void PurgeMemThings() {
			memThingCounter.Check(delegate(ParsedThingMemBase x) {
				VariantValue value = stack.Pop();
				VariantValue converted = x.ConvertResultToDataType(value, Context);
				if (converted.Equals(VariantValue.ErrorGettingData))
					errorGettingDataOnMemPtg = true;
				stack.Push(converted);
				areVolatileStack.Pop();
				areVolatileStack.Push(true);
			});
		}
		/// <summary>
		/// Reads one byte and advances position; reading past the end throws from the array access.
		/// </summary>
		byte ReadByte() {
			position++;
			return data[position - 1];
		}
		/// <summary>
		/// Low byte first, so bytes 01 02 00 00 give 513.
		/// </summary>
		int ReadInt32() {
			int val = data[position] | data[position + 1] << 8 | data[position + 2] << 16 | data[position + 3] << 24;
			position += 4;
			return val;
		}
		ushort ReadUInt16() {
			ushort val = (ushort)(data[position] | data[position + 1] << 8);
			position += 2;
			return val;
		}
		/// <summary>
		/// Same byte order as ReadInt32, read as unsigned.
		/// </summary>
		uint ReadUInt32() {
			uint val = (uint)data[position] | (uint)data[position + 1] << 8 | (uint)data[position + 2] << 16 | (uint)data[position + 3] << 24;
			position += 4;
			return val;
		}
		bool ReadBoolean() {
			position++;
			return (data[position - 1] != 0);
		}
		/// <summary>
		/// Uses BitConverter, so the eight bytes follow the platform's byte order.
		/// </summary>
		double ReadDouble() {
			double val = BitConverter.ToDouble(data, (int)position);
			position += 8;
			return val;
		}
		/// <summary>
		/// The byte length comes first as a 7-bit encoded int, and zero gives an empty string.
		/// Bytes are decoded in chunks of at most MaxCharBytesSize: a string that fits in one chunk
		/// is returned directly, and longer ones accumulate in a StringBuilder. For example, 300
		/// bytes decode as chunks of 128, 128 and 44.
		/// </summary>
		string ReadString() {
			int currPos = 0;
			int totalLength = Read7BitEncodedInt();
			if (totalLength == 0)
				return String.Empty;
			if (m_charBytes == null) {
				m_charBytes = new byte[MaxCharBytesSize];
			}
			if (m_charBuffer == null) {
				m_charBuffer = new char[m_maxCharsSize];
			}
			int chunkLength, charsDecoded;
			StringBuilder sb = null;
			do {
				chunkLength = ((totalLength - currPos) > MaxCharBytesSize) ? MaxCharBytesSize : (totalLength - currPos);
				charsDecoded = m_decoder.GetChars(data, (int)position, chunkLength, m_charBuffer, 0);
				position += chunkLength;
				if ((currPos == 0) && (chunkLength == totalLength))
					return new String(m_charBuffer, 0, charsDecoded);
				if (sb == null)
					sb = new StringBuilder(totalLength);
				sb.Append(m_charBuffer, 0, charsDecoded);
				currPos = currPos + chunkLength;
			} while (currPos < totalLength);
			return sb.ToString();
		}
		/// <summary>
		/// Each byte adds its low 7 bits at the next shift, and a set high bit means another byte
		/// follows; bytes AC 02 give 44 + 2*128 = 300. Reaching a sixth byte (shift 35) throws
		/// FormatException.
		/// </summary>
		int Read7BitEncodedInt() {
			int result = 0;
			int shift = 0;
			byte singleByte;
			do {
				if (shift == 35)
					throw new FormatException("Format_Bad7BitInt32");
				singleByte = this.ReadByte();
				result |= (singleByte & 0x7f) << shift;
				shift += 7;
			} while ((singleByte & 0x80) != 0);
			return result;
		}
		/// <summary>
		/// Six bytes: a 32-bit row, then a 16-bit word whose low 14 bits are the column; bit 0x4000
		/// makes the column relative and bit 0x8000 makes the row relative. SkipCellPosition must
		/// skip the same size.
		/// </summary>
		protected CellPosition ReadCellPosition() {
			int row = ReadInt32();
			ushort temp = ReadUInt16();
			int column = temp & 0x3fff;
			PositionType colType = Convert.ToBoolean(temp & 0x4000) ? PositionType.Relative : PositionType.Absolute;
			PositionType rowType = Convert.ToBoolean(temp & 0x8000) ? PositionType.Relative : PositionType.Absolute;
			return new CellPosition(column, row, colType, rowType);
		}
		void SkipCellPosition() {
			position += 6;
		}
		void SkipCellRanges() {
			position += 12;
		}
		void SkipAreaRel() {
			position += 12;
		}
		void SkipRefRel() {
			position += 6;
		}
		/// <summary>
		/// Twelve bytes: first and last row, then first and last column words in the
		/// ReadCellPosition bit layout. The last column word reuses the first-position variables,
		/// and the range is built on the current worksheet.
		/// </summary>
		CellRange ReadCellRange() {
			int fRow = ReadInt32(), lRow = ReadInt32();
			ushort rawFCol = ReadUInt16();
			int fCol = rawFCol & 0x3fff;
			PositionType fColType = Convert.ToBoolean(rawFCol & 0x4000) ? PositionType.Relative : PositionType.Absolute;
			PositionType fRowType = Convert.ToBoolean(rawFCol & 0x8000) ? PositionType.Relative : PositionType.Absolute;
			CellPosition cellFirstPosition = new CellPosition(fCol, fRow, fColType, fRowType);
			rawFCol = ReadUInt16();
			fCol = rawFCol & 0x3fff;
			fColType = Convert.ToBoolean(rawFCol & 0x4000) ? PositionType.Relative : PositionType.Absolute;
			fRowType = Convert.ToBoolean(rawFCol & 0x8000) ? PositionType.Relative : PositionType.Absolute;
			CellPosition cellLastPosition = new CellPosition(fCol, lRow, fColType, fRowType);
			return CellRange.PrepareCellRangeBaseValue(context.CurrentWorksheet, cellFirstPosition, cellLastPosition);
		}
		/// <summary>
		/// Six bytes like ReadCellPosition, but the flags choose offset versus absolute, and offset
		/// numbers are sign-extended before the CellOffset is built; callers resolve it with
		/// ToCellPosition.
		/// </summary>
		CellOffset ReadRefRel() {
			int rowRaw = (int)ReadUInt32();
			ushort rawCol = ReadUInt16();
			CellOffsetType colType = (Convert.ToBoolean(rawCol & 0x4000) ? CellOffsetType.Offset : CellOffsetType.Absolute);
			CellOffsetType rowType = (Convert.ToBoolean(rawCol & 0x8000) ? CellOffsetType.Offset : CellOffsetType.Absolute);
			int col = RawToInt(rawCol, colType);
			int row = RowRawToInt(rowRaw, rowType);
			return new CellOffset(col, row, colType, rowType);
		}
		/// <summary>
		/// Twelve bytes in ReadCellRange order; each corner is decoded like ReadRefRel and resolved
		/// against the given context before the range is built on its current worksheet.
		/// </summary>
		CellRange ReadAreaRel(WorkbookDataContext context) {
			int rowFirstRaw = (int)ReadUInt32();
			int rowLastRaw = (int)ReadUInt32();
			ushort rawFCol = ReadUInt16();
			CellOffsetType fColType = (Convert.ToBoolean(rawFCol & 0x4000) ? CellOffsetType.Offset : CellOffsetType.Absolute);
			CellOffsetType fRowType = (Convert.ToBoolean(rawFCol & 0x8000) ? CellOffsetType.Offset : CellOffsetType.Absolute);
			int fCol = RawToInt(rawFCol, fColType);
			int fRow = RowRawToInt(rowFirstRaw, fRowType);
			CellPosition firstPosition = new CellOffset(fCol, fRow, fColType, fRowType).ToCellPosition(context);
			rawFCol = ReadUInt16();
			fColType = (Convert.ToBoolean(rawFCol & 0x4000) ? CellOffsetType.Offset : CellOffsetType.Absolute);
			fRowType = (Convert.ToBoolean(rawFCol & 0x8000) ? CellOffsetType.Offset : CellOffsetType.Absolute);
			fCol = RawToInt(rawFCol, fColType);
			fRow = RowRawToInt(rowLastRaw, fRowType);
			CellPosition lastPosition = new CellOffset(fCol, fRow, fColType, fRowType).ToCellPosition(context);
			return CellRange.PrepareCellRangeBaseValue(context.CurrentWorksheet, firstPosition, lastPosition);
		}
		/// <summary>
		/// For an offset row, a value at or above 2^19 - 1 is ORed with -(1 &lt;&lt; 20),
		/// sign-extending the 20-bit field, so raw 0xFFFFF becomes -1. Absolute rows pass through
		/// unchanged.
		/// </summary>
		int RowRawToInt(int value, CellOffsetType locationType) {
			if (locationType == CellOffsetType.Offset) {
				if ((value >= (1 << 19) - 1))
					value |= -(1 << 20);
			}
			return value;
		}
		/// <summary>
		/// Keeps the 14-bit column field. For an offset with bit 13 set, it fills the top two bits
		/// and casts to short, so 0x3FFF becomes -1 and 0x2000 becomes -8192.
		/// </summary>
		int RawToInt(int value, CellOffsetType locationType) {
			value &= 0x3FFF;
			if (locationType == CellOffsetType.Offset) {
				const int signBitMask = 1 << 13;
				if ((value & signBitMask) != 0)
					return (short)(value | 0xC000);
			}
			return value;
		}
		/// <summary>
		/// Field order: 32-bit table id, row-selection byte, then start and end column indices as
		/// 32-bit values.
		/// </summary>
		void ReadParsedThingTable(ParsedThingTable thing) {
			thing.TableId = ReadInt32();
			thing.IncludedRows = (TableRowEnum)ReadByte();
			thing.ColumnStartIndex = ReadInt32();
			thing.ColumnEndIndex = ReadInt32();
		}
		/// <summary>
		/// Name-based variant: table name, row-selection byte, then start and end column names.
		/// </summary>
		void ReadParsedThingTableExt(ParsedThingTableExt thing) {
			thing.TableName = ReadString();
			thing.IncludedRows = (TableRowEnum)ReadByte();
			thing.ColumnStart = ReadString();
			thing.ColumnEnd = ReadString();
		}
		/// <summary>
		/// Sizes are stored minus one, so stored 1 and 2 give 2 columns and 3 rows, that is 6
		/// elements filled in Values order. Each element is a type byte followed by payload, eight
		/// bytes for the fixed-size types.
		/// </summary>
		IVariantArray ReadArrayValue() {
			int columnCount = (ushort)(this.ReadUInt16() + 1);
			int rowCount = (ushort)(this.ReadUInt16() + 1);
			int arrayCount = columnCount * rowCount;
			VariantArray array = VariantArray.Create(columnCount, rowCount);
			for (int i = 0; i < arrayCount; i++) {
				short valueType = ReadByte();
				switch (valueType) {
					// Empty element: its payload is skipped.
					case 0:
						position += 8;
						array.Values[i] = VariantValue.Empty;
						break;
					case 1:
						array.Values[i] = (VariantValue)ReadDouble();
						break;
					case 2:
						// String element: FromBinary advances position past its variable-length
						// encoding.
						XLUnicodeString xlString = XLUnicodeString.FromBinary(data, ref position);
						array.Values[i] = (VariantValue)xlString.Value;
						break;
					// Boolean and error elements use the first payload byte; the other seven are
					// padding.
					case 4:
						array.Values[i] = (VariantValue)Convert.ToBoolean(ReadByte());
						position += 7;
						break;
					case 0x10:
						array.Values[i] = ErrorConverter.ErrorCodeToValue(ReadByte());
						position += 7;
						break;
					case 3:
						break;
				}
			}
			return array;
		}
		/// <summary>
		/// PurgeMemThings runs before the new token is added, so the new token takes no part in
		/// that check; no bytes are skipped for it.
		/// </summary>
		protected void ProcessMemThing(OperandDataType operandDataType) {
			ParsedThingMemFunc thing = new ParsedThingMemFunc() { DataType = operandDataType };
			thing.Offset = ReadUInt16();
			PurgeMemThings();
			this.memThingCounter.Add(thing);
		}
		/// <summary>
		/// Reads the error byte and the skip length, pushes the error converted to the requested
		/// operand type, and returns the length for ProcessThing to add to position.
		/// </summary>
		long ProcessMemErr(OperandDataType operandDataType) {
			ParsedThingMemErr memErr = new ParsedThingMemErr() { DataType = operandDataType };
			memErr.ErrorValue = ReadByte();
			memErr.Offset = ReadUInt16();
			stack.Push(memErr.ConvertResultToDataType(memErr.Value, Context));
			areVolatileStack.Push(false);
			return memErr.Offset;
		}
		/// <summary>
		/// Reads a 16-bit range count, then each range as twelve bytes in ReadCellRange layout,
		/// then the skip length. The combined range is pushed converted to the operand type, and
		/// each of its areas is registered as a volatile reference of the current cell, although
		/// its stack flag is false.
		/// </summary>
		long ProcessMemArea(OperandDataType operandDataType) {
			ParsedThingMemArea thing = new ParsedThingMemArea() { DataType = operandDataType };
			int nRanges = ReadUInt16();
			for (int i = 0; i < nRanges; i++) {
				CellRangeInfo cellRange = new CellRangeInfo();
				int row1 = ReadInt32();
				int row2 = ReadInt32();
				ushort rawFCol = ReadUInt16();
				int fCol = rawFCol & 0x3fff;
				PositionType fColType = Convert.ToBoolean(rawFCol & 0x4000) ? PositionType.Relative : PositionType.Absolute;
				PositionType fRowType = Convert.ToBoolean(rawFCol & 0x8000) ? PositionType.Relative : PositionType.Absolute;
				cellRange.First = new CellPosition(fCol, row1, fColType, fRowType);
				rawFCol = ReadUInt16();
				fCol = rawFCol & 0x3fff;
				fColType = Convert.ToBoolean(rawFCol & 0x4000) ? PositionType.Relative : PositionType.Absolute;
				fRowType = Convert.ToBoolean(rawFCol & 0x8000) ? PositionType.Relative : PositionType.Absolute;
				cellRange.Last = new CellPosition(fCol, row2, fColType, fRowType);
				thing.Ranges.Add(cellRange);
			}
			thing.Offset = ReadUInt16();
			CellRangeBase areaRanges = thing.GetCellRange(Context.CurrentWorksheet);
			stack.Push(thing.ConvertResultToDataType(areaRanges, Context));
			areVolatileStack.Push(false);
			foreach (CellRange areaRef in areaRanges.GetAreasEnumerable())
				Context.Workbook.CalculationChain.ReferencesCollection.RegisterVolatileReference(currentCell, areaRef);
			return thing.Offset;
		}
		/// <summary>
		/// Decides the IF branch. A scalar non-error condition that converts to boolean replaces
		/// the top of the stack, flagged true; if it is false, the returned offset skips the true
		/// branch and an Empty is pushed in its place, and gotoStack records true. Arrays, ranges,
		/// errors and failed conversions record false and return 0, so both branches run.
		/// </summary>
		int EvaluateAttrIf(WorkbookDataContext context, int offset) {
			nsDebug.Assert(stack.Count > 0);
			int gotoOffset = 0;
			VariantValue predicate = stack.Peek();
			bool condition = !predicate.IsArray && !predicate.IsCellRange && !predicate.IsError;
			if (condition) {
				predicate = predicate.ToBoolean(context);
				condition = !predicate.IsError;
			}
			if (condition) {
				stack.Pop();
				// The converted boolean replaces the raw condition, so later tokens see true or
				// false rather than the original number or text.
				stack.Push(predicate.BooleanValue);
				areVolatileStack.Pop();
				areVolatileStack.Push(true);
				if (!predicate.BooleanValue) {
					gotoOffset = offset;
					stack.Push(VariantValue.Empty);
					areVolatileStack.Push(false);
				}
				gotoStack.Push(true);
			}
			else {
				gotoStack.Push(false);
			}
			return gotoOffset;
		}
		/// <summary>
		/// When the checked value is a scalar non-error, pushes an Empty placeholder and returns
		/// the offset, so the fallback argument is skipped; otherwise returns 0 and the fallback
		/// runs. It records false in gotoStack either way, so a following goto attribute does not
		/// jump.
		/// </summary>
		int EvaluateAttrIfError(int attrIfErrorOffset) {
			nsDebug.Assert(stack.Count > 0);
			int gotoOffset = 0;
			VariantValue valueToCheck = stack.Peek();
			bool condition = (!valueToCheck.IsArray) && (!valueToCheck.IsCellRange);
			if (!valueToCheck.IsError && condition) {
				stack.Push(VariantValue.Empty);
				areVolatileStack.Push(false);
				gotoOffset = attrIfErrorOffset;
			}
			gotoStack.Push(false);
			return gotoOffset;
		}
		/// <summary>
		/// Pops the jump record when an IF, CHOOSE or IFERROR function token runs, pairing it with
		/// the push made by the matching attribute; an empty goto stack is left alone.
		/// </summary>
		void CheckGotoStack(int code) {
			const int ifFunctionCode = 1;
			const int chooseFunctionCode = 100;
			const int ifErrorFunctionCode = 480;
			if (gotoStack.Count > 0 && (code == ifFunctionCode || code == ifErrorFunctionCode || code == chooseFunctionCode))
				gotoStack.Pop();
		}
		/// <summary>
		/// Turns a range result into an array: a union range or one with no worksheet becomes
		/// ErrorReference, any other range becomes a RangeVariantArray, and non-range values pass
		/// through.
		/// </summary>
		protected VariantValue ProccessArrayDataType(VariantValue result) {
			if (result.IsCellRange) {
				CellRangeBase range = result.CellRangeValue;
				if (range.RangeType == CellRangeType.UnionRange || range.Worksheet == null)
					result = VariantValue.ErrorReference;
				else
					result = VariantValue.FromArray(new RangeVariantArray((CellRange)range));
			}
			return result;
		}
		/// <summary>
		/// Resolves a CHOOSE index. An array index records false and returns 0, so every argument
		/// runs. Otherwise the index is popped and replaced: an error, or an index outside 1..254
		/// or above nArgs, pushes an error, jumps to the last offset and adds nArgs Empty
		/// placeholders. A valid index pushes nArgs when it equals nArgs and nArgs - 1 otherwise,
		/// adds correspondingly fewer placeholders and, when above 1, jumps by Offsets[index - 2].
		/// </summary>
		protected int EvaluateAttrChoose(WorkbookDataContext context, ParsedThingAttrChoose attrChoose) {
			nsDebug.Assert(stack.Count > 0);
			int gotoOffset = 0;
			VariantValue index = stack.Peek();
			if (index.IsArray) {
				gotoStack.Push(false);
				return gotoOffset;
			}
			int nArgs = attrChoose.Offsets.Count;
			int argIndex = 0;
			int shrink = nArgs;
			index = index.ToNumeric(context);
			stack.Pop();
			areVolatileStack.Pop();
			if (index.IsError) {
				stack.Push(index);
				gotoOffset = attrChoose.Offsets[nArgs - 1];
				areVolatileStack.Push(true);
			}
			else {
				// The cast truncates, so 2.7 selects 2.
				argIndex = (int)index.NumericValue;
				// With three offsets, index 2 pushes 2.0, one Empty follows, and position moves by
				// Offsets[0]; index 3 pushes 3.0 and two Empties and moves by Offsets[1].
				if (argIndex >= 1 && argIndex <= 254 && argIndex < nArgs + 1) {
					if (argIndex == nArgs) {
						stack.Push((double)nArgs);
						areVolatileStack.Push(true);
						shrink = nArgs - 1;
					}
					else {
						stack.Push((double)(nArgs - 1));
						areVolatileStack.Push(true);
						shrink = nArgs - 2;
					}
					if (argIndex > 1)
						gotoOffset = attrChoose.Offsets[argIndex - 2];
				}
				else {
					stack.Push(VariantValue.ErrorInvalidValueInFunction);
					gotoOffset = attrChoose.Offsets[nArgs - 1];
					areVolatileStack.Push(true);
				}
			}
			for (int k = 0; k < shrink; k++) {
				stack.Push(VariantValue.Empty);
				areVolatileStack.Push(false);
			}
			gotoStack.Push(true);
			return gotoOffset;
		}
		/// <summary>
		/// Jumps only when the top of gotoStack is true, by attrGotoOffset - 1 bytes; unless
		/// attrGotoOffset is 1, it pushes an Empty placeholder first. With no record or a false
		/// record it returns 0, and evaluation continues in line.
		/// </summary>
		protected int EvaluateAttrGoto(int attrGotoOffset) {
			int gotoOffset = 0;
			if (gotoStack.Count > 0 && gotoStack.Peek()) {
				if (attrGotoOffset != 1) {
					stack.Push(VariantValue.Empty);
					areVolatileStack.Push(false);
				}
				gotoOffset = attrGotoOffset - 1;
			}
			return gotoOffset;
		}
	}
	#endregion
}
