/*
 * Holds the settings of one VML drawing object on a sheet: on/off flags, its cell, control values,
 * formulas and the selected list items. Boolean settings are stored as bits of one packed uint.
 * The move, size and aspect-ratio flags are read from the anchor whenever one exists and are
 * written to both the bits and the anchor. The formula setters skip unchanged values, then add a
 * history item to the workbook history and execute it, while the Core setters assign directly.
 * Range insert and remove notifications rewrite cloned formulas through a visitor, and removal
 * also trims selected items beyond the list source.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using CYMENEX.Office;
using CYMENEX.Export.Xl;
using CYMENEX.Spreadsheet;
using CYMENEX.SyvoRia.Model.History;
using CYMENEX.SyvoRia.Model.Internal;
using CYMENEX.Utils;
using CYMENEX.Office.History;

#endregion

namespace CYMENEX.SyvoRia.Model
{
	#region VmlClientData
	public class VmlClientData
	{
		#region Fields
		/// <summary>
		/// Each mask is a single bit of packedValues, read by GetBooleanValue and written by
		/// SetBooleanValue.
		/// </summary>
		const uint maskAutoFill = 0x00000001u;
		const uint maskAutoLine = 0x00000002u;
		const uint maskLocked = 0x00000004u;
		const uint maskLockedText = 0x00000008u;
		const uint maskVisible = 0x00000010u;
		const uint maskMoveWithCells = 0x00000020u;
		const uint maskSizeWithCells = 0x00000040u;
		const uint maskLockAspectRatio = 0x00000080u;
		const uint maskCameraTool = 0x00000100u;
		const uint maskPrintObject = 0x00000200u;
		const uint maskNoThreeD = 0x00000400u;
		const uint maskNoThreeD2 = 0x00000800u;
		const uint maskFirstButton = 0x00001000u;
		const uint maskMapOCX = 0x00002000u;
		const uint maskAutoPict = 0x00004000u;
		const uint maskDisabled = 0x00008000u;
		const uint maskHorizontal = 0x00010000u;

		readonly InternalSheetBase sheet;
		/// <summary>
		/// All boolean flags in one word; PackedValues exposes it as int by a plain cast, which
		/// keeps every bit.
		/// </summary>
		uint packedValues;
		VmlAnchorData anchor;
		int row;
		int column;
		VmlObjectType objectType;
		ParsedExpression cameraPictureFormula;
		ClipboardFormat clipboardFormat;
		VmlCheckedState checkedState;
		int dropLines;
		VmlDropStyle dropStyle;
		int dx;
		ParsedExpression linkedFormula;
		ParsedExpression formulaMacro;
		ParsedExpression listItemsSourceRangeFormula;
		int increment;
		int min;
		int max;
		VmlMultiSelectedItems selectedItems;
		int page;
		int selection;
		VmlSelectionType selectionType;
		XlHorizontalAlignment textHAlign;
		XlVerticalAlignment textVAlign;
		int val;
		#endregion
		/// <summary>
		/// Defaults: AutoFill, AutoLine, Locked, LockText, MoveWithCells, SizeWithCells and
		/// PrintObject on, Visible and Disabled off, Row and Column -1. The placement bits are set
		/// with SetBooleanValue directly, so they reach only packedValues and not the anchor
		/// created just before; while that anchor exists, the getters read its values instead.
		/// </summary>
		public VmlClientData(InternalSheetBase sheet) {
			Guard.ArgumentNotNull(sheet, "worksheet");
			this.sheet = sheet;
			anchor = new VmlAnchorData(sheet);
			this.SetBooleanValue(maskAutoFill, true);
			this.SetBooleanValue(maskAutoLine, true);
			this.SetBooleanValue(maskLocked, true);
			this.SetBooleanValue(maskLockedText, true);
			this.SetBooleanValue(maskDisabled, false);
			this.SetBooleanValue(maskVisible, false);
			this.objectType = VmlObjectType.Note;
			this.column = -1;
			this.row = -1;
			this.textHAlign = XlHorizontalAlignment.Left;
			this.textVAlign = XlVerticalAlignment.Top;
			this.SetBooleanValue(maskMoveWithCells, true);
			this.SetBooleanValue(maskSizeWithCells, true);
			this.SetBooleanValue(maskPrintObject, true);
			this.dropLines = 1;
			this.selectedItems = new VmlMultiSelectedItems();
		}
		/// <summary>
		/// Null when the sheet is not a Worksheet; CopyAnchor and CalculateSourceItemsCount
		/// dereference it.
		/// </summary>
		public Worksheet Worksheet { get { return sheet as Worksheet; } }
		public InternalSheetBase Sheet { get { return sheet; } }
		protected internal int PackedValues { get { return (int)packedValues; } set { packedValues = (uint)value; } }
		/// <summary>
		/// The three placement flags are read before the swap (from the old anchor, or from the
		/// bits if it was null) and pushed onto the new anchor, so replacing the anchor keeps them.
		/// Setting null makes the getters fall back to the bits.
		/// </summary>
		public VmlAnchorData Anchor {
			get { return anchor; }
			set {
				bool oldMoveWithCells = MoveWithCells;
				bool oldSizeWithCells = SizeWithCells;
				bool oldLockAspectRatio = LockAspectRatio;
				this.anchor = value;
				if (this.anchor != null) {
					this.anchor.MoveWithCells = oldMoveWithCells;
					this.anchor.SizeWithCells = oldSizeWithCells;
					this.anchor.LockAspectRatio = oldLockAspectRatio;
				}
			}
		}
		public bool AutoFill { get { return GetBooleanValue(maskAutoFill); } set { SetBooleanValue(maskAutoFill, value); } }
		public bool AutoLine { get { return GetBooleanValue(maskAutoLine); } set { SetBooleanValue(maskAutoLine, value); } }
		public int Row { get { return row; } set { row = value; } }
		public int Column { get { return column; } set { column = value; } }
		public VmlObjectType ObjectType { get { return objectType; } set { objectType = value; } }
		public bool Locked { get { return GetBooleanValue(maskLocked); } set { SetBooleanValue(maskLocked, value); } }
		public bool LockText { get { return GetBooleanValue(maskLockedText); } set { SetBooleanValue(maskLockedText, value); } }
		public bool Visible { get { return GetBooleanValue(maskVisible); } set { SetBooleanValue(maskVisible, value); } }
		public bool Disabled { get { return GetBooleanValue(maskDisabled); } set { SetBooleanValue(maskDisabled, value); } }
		/// <summary>
		/// The setter writes the bit as well as the anchor, so the value survives if the anchor is
		/// later set to null.
		/// </summary>
		public bool MoveWithCells {
			get { return anchor == null ? GetBooleanValue(maskMoveWithCells) : anchor.MoveWithCells; }
			set {
				this.SetBooleanValue(maskMoveWithCells, value);
				if (Anchor != null)
					Anchor.MoveWithCells = value;
			}
		}
		public bool SizeWithCells {
			get { return anchor == null ? GetBooleanValue(maskSizeWithCells) : anchor.SizeWithCells; }
			set {
				this.SetBooleanValue(maskSizeWithCells, value);
				if (Anchor != null)
					Anchor.SizeWithCells = value;
			}
		}
		public XlHorizontalAlignment TextHAlign { get { return textHAlign; } set { textHAlign = value; } }
		public XlVerticalAlignment TextVAlign { get { return textVAlign; } set { textVAlign = value; } }
		public bool LockAspectRatio { get { return anchor == null ? GetBooleanValue(maskLockAspectRatio) : anchor.LockAspectRatio; } set { SetBooleanValue(maskLockAspectRatio, value); if (anchor != null) anchor.LockAspectRatio = value; } }
		public bool CameraTool { get { return GetBooleanValue(maskCameraTool); } set { SetBooleanValue(maskCameraTool, value); } }
		/// <summary>
		/// No history is recorded when both values are null or Equals reports them equal; any other
		/// change goes through SetCameraPictureFormula.
		/// </summary>
		public ParsedExpression CameraPictureFormula {
			get { return cameraPictureFormula; }
			set {
				if (cameraPictureFormula == null && value == null)
					return;
				if (cameraPictureFormula != null && value != null && cameraPictureFormula.Equals(value))
					return;
				SetCameraPictureFormula(value);
			}
		}
		public ClipboardFormat ClipboardFormat { get { return clipboardFormat; } set { clipboardFormat = value; } }
		public bool PrintObject { get { return GetBooleanValue(maskPrintObject); } set { this.SetBooleanValue(maskPrintObject, value); } }
		public int Val { get { return val; } set { val = value; } }
		public int Min { get { return min; } set { min = value; } }
		public int Max { get { return max; } set { max = value; } }
		public int Increment { get { return increment; } set { increment = value; } }
		public int Page { get { return page; } set { page = value; } }
		public int DX { get { return dx; } set { dx = value; } }
		/// <summary>
		/// After a real change the selection is refreshed, so selected indexes above the new source
		/// row count are dropped.
		/// </summary>
		public ParsedExpression ListItemsSourceRangeFormula {
			get { return listItemsSourceRangeFormula; }
			set {
				if (listItemsSourceRangeFormula == null && value == null)
					return;
				if (listItemsSourceRangeFormula != null && value != null && listItemsSourceRangeFormula.Equals(value))
					return;
				SetListItemsSourceRangeFormula(value);
				RefreshSelection();
			}
		}
		public ParsedExpression LinkedFormula {
			get { return linkedFormula; }
			set {
				if (linkedFormula == null && value == null)
					return;
				if (linkedFormula != null && value != null && linkedFormula.Equals(value))
					return;
				SetLinkedFormula(value);
			}
		}
		public ParsedExpression FormulaMacro {
			get { return formulaMacro; }
			set {
				if (formulaMacro == null && value == null) return;
				if (formulaMacro != null && value != null && formulaMacro.Equals(value)) return;
				SetFormulaMacro(value);
			}
		}
		/// <summary>
		/// Assigns without a history item; CopyFrom uses it.
		/// </summary>
		protected internal void SetFormulaMacroCore(ParsedExpression value) { this.formulaMacro = value; }
		/// <summary>
		/// The history item keeps the old and new expressions; it is added to the workbook history
		/// before Execute.
		/// </summary>
		private void SetFormulaMacro(ParsedExpression value) {
			VmlClientDataFormulaMacroChangedHistoryItem item = new VmlClientDataFormulaMacroChangedHistoryItem(this, this.formulaMacro, value);
			this.Sheet.Workbook.History.Add(item);
			item.Execute();
		}
		public int Selection { get { return selection; } set { selection = value; } }
		public VmlSelectionType SelectionType { get { return selectionType; } set { selectionType = value; } }
		public VmlDropStyle DropStyle { get { return dropStyle; } set { dropStyle = value; } }
		public int DropLines { get { return dropLines; } set { dropLines = value; } }
		public bool NoThreeD { get { return GetBooleanValue(maskNoThreeD); } set { this.SetBooleanValue(maskNoThreeD, value); } }
		public bool NoThreeD2 { get { return GetBooleanValue(maskNoThreeD2); } set { this.SetBooleanValue(maskNoThreeD2, value); } }
		public bool FirstButton { get { return GetBooleanValue(maskFirstButton); } set { this.SetBooleanValue(maskFirstButton, value); } }
		public VmlCheckedState Checked { get { return checkedState; } set { this.checkedState = value; } }
		public VmlMultiSelectedItems SelectedItems { get { return selectedItems; } set { selectedItems = value; } }
		public bool MapOCX { get { return GetBooleanValue(maskMapOCX); } set { this.SetBooleanValue(maskMapOCX, value); } }
		public bool AutoPicture { get { return GetBooleanValue(maskAutoPict); } set { this.SetBooleanValue(maskAutoPict, value); } }
		public bool Horizontal { get { return GetBooleanValue(maskHorizontal); } set { this.SetBooleanValue(maskHorizontal, value); } }

		/// <summary>
		/// The anchor is copied before packedValues. Setting Anchor pushes the current flags into
		/// the new anchor, so the placement flags are set again from the source after the bits are
		/// copied. Formulas are cloned
		/// and set through the Core setters, so copying records no history and shares no expression
		/// with the source.
		/// </summary>
		public void CopyFrom(VmlClientData source) {
			CopyAnchor(source.Anchor);
			this.packedValues = source.packedValues;
			this.MoveWithCells = source.MoveWithCells;
			this.SizeWithCells = source.SizeWithCells;
			this.LockAspectRatio = source.LockAspectRatio;
			this.checkedState = source.checkedState;
			this.Row = source.Row;
			this.Column = source.Column;
			this.ObjectType = source.ObjectType;
			this.TextHAlign = source.TextHAlign;
			this.TextVAlign = source.TextVAlign;
			CopyFormula(source.cameraPictureFormula, (s) => SetCameraPictureFormulaCore(s));
			this.clipboardFormat = source.ClipboardFormat;
			this.Val = source.Val;
			this.Min = source.Min;
			this.Max = source.Max;
			this.Increment = source.Increment;
			this.Page = source.Page;
			this.DX = source.DX;
			this.Selection = source.Selection;
			CopyFormula(source.ListItemsSourceRangeFormula, (s) => SetListItemsSourceRangeFormulaCore(s));
			CopyFormula(source.LinkedFormula, (s) => SetLinkedFormulaCore(s));
			this.SelectionType = source.SelectionType;
			this.DropStyle = source.DropStyle;
			this.DropLines = source.DropLines;
			CopyFormula(source.FormulaMacro, (s) => SetFormulaMacroCore(s));
			// Copies the contents into this object's own list, so the two objects never share a
			// list instance.
			this.SelectedItems.CopyFrom(source.SelectedItems);
		}
		/// <summary>
		/// A null source stays null; otherwise the setter receives a clone.
		/// </summary>
		void CopyFormula(ParsedExpression source, System.Action<ParsedExpression> setter) {
			ParsedExpression clonedExpression = source != null ? source.Clone() : null;
			setter(clonedExpression);
		}
		/// <summary>
		/// Assigning through Anchor pushes this object's current placement flags onto the fresh
		/// anchor. The From and To cells and offsets are copied, but with this worksheet's SheetId,
		/// so the copy points at this sheet even when the source lives on another. Sheet must be a
		/// Worksheet here.
		/// </summary>
		void CopyAnchor(VmlAnchorData sourceData) {
			this.Anchor = new VmlAnchorData(Sheet);
			AnchorPoint from = sourceData.From;
			AnchorPoint to = sourceData.To;
			int thisSheetId = Worksheet.SheetId;
			anchor.SetFrom(thisSheetId, from.Col, from.ColOffset, from.Row, from.RowOffset);
			anchor.SetTo(thisSheetId, to.Col, to.ColOffset, to.Row, to.RowOffset);
		}
		/// <summary>
		/// The calculator receives the old (column, row) before the fields are overwritten, so this
		/// order is required; on a new object the old position is (-1, -1).
		/// </summary>
		internal void SetReference(CellPosition position, bool useDefaultOffsets) {
			CommentAnchorCalculator calulator = new CommentAnchorCalculator(this.anchor);
			calulator.OldPosition = new CellPosition(column, row);
			calulator.UseDefaultOffsets = useDefaultOffsets;
			calulator.SetReference(position);
			column = position.Column;
			row = position.Row;
		}
		void SetCameraPictureFormula(ParsedExpression value) {
			VmlClientDataCameraPictureFormulaChangedHistoryItem item = new VmlClientDataCameraPictureFormulaChangedHistoryItem(this, cameraPictureFormula, value);
			this.Sheet.Workbook.History.Add(item);
			item.Execute();
		}
		void SetListItemsSourceRangeFormula(ParsedExpression value) {
			VmlClientDataListItemsSourceRangeFormulaChangedHistoryItem item = new VmlClientDataListItemsSourceRangeFormulaChangedHistoryItem(this, listItemsSourceRangeFormula, value);
			this.Sheet.Workbook.History.Add(item);
			item.Execute();
		}
		protected internal void SetListItemsSourceRangeFormulaCore(ParsedExpression value) {
			this.listItemsSourceRangeFormula = value;
		}
		void SetLinkedFormula(ParsedExpression value) {
			VmlClientDataLinkedFormulaChangedHistoryItem item = new VmlClientDataLinkedFormulaChangedHistoryItem(this, linkedFormula, value);
			this.Sheet.Workbook.History.Add(item);
			item.Execute();
		}
		protected internal void SetLinkedFormulaCore(ParsedExpression value) {
			this.linkedFormula = value;
		}
		/// <summary>
		/// The visitor works on a clone, so the stored expression is never changed in place;
		/// history is recorded only when the visitor reports a change. cameraPictureFormula must be
		/// non-null, which both callers check.
		/// </summary>
		void ReplaceCameraPictureFormula(ReferenceThingsRPNVisitor walker) {
			ParsedExpression newFormula = cameraPictureFormula.Clone();
			ReplaceThingsVisitorResult result = walker.Process(newFormula);
			if (!result.FormulaChanged)
				return;
			SetCameraPictureFormula(result.Expression);
		}
		/// <summary>
		/// Same pattern as ReplaceCameraPictureFormula, but null expressions are skipped and the
		/// setter decides whether history is recorded.
		/// </summary>
		void ReplaceFormulaIfExist(ReferenceThingsRPNVisitor walker, ParsedExpression expression, System.Action<ParsedExpression> setter) {
			if (expression == null) return;
			ParsedExpression newFormula = expression.Clone();
			ReplaceThingsVisitorResult result = walker.Process(newFormula);
			if (!result.FormulaChanged)
				return;
			setter(result.Expression);
		}
		protected internal void SetCameraPictureFormulaCore(ParsedExpression value) {
			this.cameraPictureFormula = value;
		}
		/// <summary>
		/// The anchor is moved only when a camera picture formula exists. Each of the other three
		/// formulas records its own history item if the visitor changed it. Unlike removal,
		/// insertion does not refresh the selection.
		/// </summary>
		protected internal void OnRangeInserting(InsertRangeNotificationContext context) {
			if (cameraPictureFormula != null) {
				this.ReplaceCameraPictureFormula(context.Visitor);
				anchor.OnRangeInserting(context);
			}
			this.ReplaceFormulaIfExist(context.Visitor, formulaMacro, (value) =>
 this.SetFormulaMacro(value));
			this.ReplaceFormulaIfExist(context.Visitor, linkedFormula, (value) =>
 this.SetLinkedFormula(value));
			this.ReplaceFormulaIfExist(context.Visitor, listItemsSourceRangeFormula, (value) =>
 this.SetListItemsSourceRangeFormula(value));
		}
		protected internal void OnRangeRemoving(RemoveRangeNotificationContext context) {
			if (cameraPictureFormula != null) {
				this.ReplaceCameraPictureFormula(context.Visitor);
				anchor.OnRangeRemoving(context);
			}
			this.ReplaceFormulaIfExist(context.Visitor, formulaMacro, (value) =>
 this.SetFormulaMacro(value));
			this.ReplaceFormulaIfExist(context.Visitor, linkedFormula, (value) =>
 this.SetLinkedFormula(value));
			this.ReplaceFormulaIfExist(context.Visitor, listItemsSourceRangeFormula, (value) =>
 this.SetListItemsSourceRangeFormula(value));
			// Runs after the list source formula may have shrunk, so selected indexes past its new
			// length are dropped.
			RefreshSelection();
		}
		/// <summary>
		/// With SelectionType None the limit is 0, so every selected value above 0 is removed.
		/// </summary>
		void RefreshSelection() {
			int visibleRange = (SelectionType == VmlSelectionType.None) ? 0 : CalculateSourceItemsCount();
			SelectedItems.RefreshSelection(visibleRange);
		}
		/// <summary>
		/// Example: with packedValues 0x7, clearing maskLocked (0x4) gives 0x3 and setting
		/// maskVisible (0x10) gives 0x13.
		/// </summary>
		void SetBooleanValue(uint mask, bool bitVal) {
			if (bitVal)
				packedValues |= mask;
			else
				packedValues &= ~mask;
		}
		bool GetBooleanValue(uint mask) {
			return (packedValues & mask) != 0;
		}
		/// <summary>
		/// Counts only the rows of the first range the formula involves; columns and any further
		/// ranges are ignored. Example: A3:A7 gives 7 - 3 + 1 = 5. A null or empty formula, or one
		/// with no ranges, gives 0.
		/// </summary>
		protected internal int CalculateSourceItemsCount() {
			if (listItemsSourceRangeFormula == null || listItemsSourceRangeFormula.Count == 0)
				return 0;
			List<CellRangeBase> ranges = listItemsSourceRangeFormula.GetInvolvedCellRanges(Worksheet.DataContext);
			if (ranges.Count == 0)
				return 0;
			CellRangeBase sourceRange = ranges[0];
			return sourceRange.BottomLeft.Row - sourceRange.TopLeft.Row + 1;
		}
	}
	#endregion
	#region VmlMultiSelectedItems
	/// <summary>
	/// Selected item values of a list control, kept in insertion order.
	/// </summary>
	public class VmlMultiSelectedItems : List<int>, ISupportsCopyFrom<VmlMultiSelectedItems>
	{
		/// <summary>
		/// Splits on commas, spaces and newlines, drops empty pieces and silently skips anything
		/// int.TryParse rejects. Example: "1, 3,x\n5" gives [1, 3, 5].
		/// </summary>
		public static VmlMultiSelectedItems FromString(string value) {
			VmlMultiSelectedItems result = new VmlMultiSelectedItems();
			string[] splittedValues = value.Split(new char[] { ',', ' ', '\n' }, StringSplitOptions.RemoveEmptyEntries);
			foreach (string element in splittedValues) {
				int selectedItem;
				if (int.TryParse(element, out selectedItem))
					result.Add(selectedItem);
			}
			return result;
		}
		#region ISupportsCopyFrom<VmlMultiSelectedItems> Members
		/// <summary>
		/// Always clears first, so a null source leaves the list empty.
		/// </summary>
		public void CopyFrom(VmlMultiSelectedItems value) {
			Clear();
			if (value == null)
				return;
			AddRange(value);
		}
		#endregion
		/// <summary>
		/// Joins with ", ", a form FromString reads back to the same values.
		/// </summary>
		public override string ToString() {
			return string.Join(", ", this);
		}
		/// <summary>
		/// Walks backwards so RemoveAt does not shift items not yet visited. Values greater than
		/// itemsCount are removed; a value equal to it stays. Example: [2, 5, 6] with itemsCount 5
		/// gives [2, 5].
		/// </summary>
		protected internal void RefreshSelection(int itemsCount) {
			for (int i = this.Count - 1; i >= 0; i--) {
				if (this[i] > itemsCount)
					this.RemoveAt(i);
			}
		}
	}
	#endregion
}
