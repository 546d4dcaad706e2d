/*
 * Holds the per-cell formula record that the calculation chain works with: the packed binary
 * formula, in-memory state flags, links to previous, next, parent and child records, and the
 * dependents list. Byte 0 of BinaryFormula holds the formula type plus the CalculateAlways and
 * volatile-reference bits. The 16-bit value read from bytes 1 and 2 packs a cycle-check state
 * together with a content version. With the calculation chain enabled the Dirty flag decides
 * whether a formula needs recalculating; otherwise it does while its stored content version
 * differs from the document's. CreateInstance rebuilds a formula object of the matching kind from
 * the binary form.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace CYMENEX.SyvoRia.Model
{
    public class FormulaInfo : ICalculationWaiter {
		byte[] binaryFormula;
		/// <summary>
		/// Flags kept in memory only, unlike CalculateAlways and HasVolatileReference, which live
		/// in the binary formula itself.
		/// </summary>
		FormulaState formulaState = FormulaState.Default;
		public FormulaInfo(ICell cell) {
			this.Cell = cell;
		}
		public ChainPrecedentList Dependents { get; set;  }
		public FormulaInfo Previous { get; set; }
		public FormulaInfo Next { get; set; }
		public FormulaInfo Child { get; set; }
		public FormulaInfo Parent { get; set; }
		public ICell Cell { get; private set; }
		public byte[] BinaryFormula { get { return binaryFormula; } set { binaryFormula = value; } }
		public int DependencyLevelNumber { get; set; }
		public bool Dirty { get { return (formulaState & FormulaState.Dirty) != 0; } }
		public bool StartsNewDependencyLevel {
			get { return (formulaState & FormulaState.StartNewDependencyLevel) != 0; }
			set {
				if (value)
					formulaState |= FormulaState.StartNewDependencyLevel;
				else
					formulaState &= ~FormulaState.StartNewDependencyLevel;
			}
		}
		public bool ChildChain {
			get { return (formulaState & FormulaState.ChildChain) != 0; }
			set {
				if (value)
					formulaState |= FormulaState.ChildChain;
				else
					formulaState &= ~FormulaState.ChildChain;
			}
		}
		public bool ArrayFormula {
			get { return (formulaState & FormulaState.ArrayFormula) != 0; }
			set {
				if (value)
					formulaState |= FormulaState.ArrayFormula;
				else
					formulaState &= ~FormulaState.ArrayFormula;
			}
		}
		/// <summary>
		/// Reads and writes bit flags in byte 0 in place, so BinaryFormula must already hold at
		/// least one byte.
		/// </summary>
		public bool CalculateAlways { get { return SyvoRia.Utils.PackedValues.GetBoolBitValue(BinaryFormula[0], FormulaBase.CalculateAlwaysMask); } set { byte b = BinaryFormula[0]; SyvoRia.Utils.PackedValues.SetBoolBitValue(ref b, FormulaBase.CalculateAlwaysMask, value); BinaryFormula[0] = b; } }
		public bool HasVolatileReference {
			get { return SyvoRia.Utils.PackedValues.GetBoolBitValue(binaryFormula[0], FormulaBase.HasVolatileReferencesMask); }
			set { byte b = binaryFormula[0]; SyvoRia.Utils.PackedValues.SetBoolBitValue(ref b, FormulaBase.HasVolatileReferencesMask, value); binaryFormula[0] = b; }
		}
		public bool Registered {
			get { return (formulaState & FormulaState.Registered) != 0; }
			set { formulaState = value ? formulaState | FormulaState.Registered : formulaState & ~FormulaState.Registered; }
		}
		public FormulaType FormulaType {
			get {
				System.Diagnostics.Debug.Assert(binaryFormula != null && binaryFormula.Length > 0);
				int formulaTypeValue = binaryFormula[0] & FormulaBase.FormulaTypeMask;
				return (FormulaType)formulaTypeValue;
			}
		}
		public CellCycleCheckState GetFormulaCycleCheckState() {
			// The cycle state shares the 16-bit value at bytes 1 and 2 with ContentVersion; it is
			// the part selected by mask 49152 and shifted by 14.
			uint intValue = BitConverter.ToUInt16(BinaryFormula, 1); 
			return (CellCycleCheckState)SyvoRia.Utils.PackedValues.GetIntBitValue(intValue, 49152, 14);
		}
		public void SetFormulaCycleCheckState(DocumentModel documentModel, CellCycleCheckState value) {
			CellCycleCheckState currentValue = GetFormulaCycleCheckState();
			// Returning early when the state is unchanged keeps the document's count of cycle
			// cells from being raised or lowered twice for one cell.
			if (currentValue == value)
				return;
			if (currentValue == CellCycleCheckState.CycleDetected)
				documentModel.DecrementCycleReferenceCellsCounter();
			if (value == CellCycleCheckState.CycleDetected)
				documentModel.IncrementCycleReferenceCellsCounter();
			uint intValue = BitConverter.ToUInt16(BinaryFormula, 1); 
			SyvoRia.Utils.PackedValues.SetIntBitValue(ref intValue, 49152, 14, (int)value);
			BitConverter.GetBytes((UInt16)intValue).CopyTo(BinaryFormula, 1);
		}
		public short ContentVersion {
			get {
				UInt16 shortValue = BitConverter.ToUInt16(BinaryFormula, 1);
				return (short)SyvoRia.Utils.PackedValues.GetIntBitValue(shortValue, 16383);
			}
			set {
				// Values above 16383 are wrapped down by subtracting 16383: 16400 gives a sign of
				// 17 and is stored as 17, while 16383 gives 0 and is stored unchanged.
				int sign = value - 16383;
				if (sign > 0)
					value = (short)sign;
				uint shortValue = BitConverter.ToUInt16(BinaryFormula, 1);
				SyvoRia.Utils.PackedValues.SetIntBitValue(ref shortValue, 16383, value);
				BitConverter.GetBytes((UInt16)shortValue).CopyTo(BinaryFormula, 1);
			}
		}
		public void MarkUpForRecalculation() {
			// Unless the document's version is also 16383, MarkedForRecalculation in non-chain
			// mode will now report true.
			ContentVersion = 16383;
			formulaState |= FormulaState.Dirty;
			// An array formula is also recalculated through its host record, found by this cell's
			// position or, for an array part, by its top-left cell.
			if (!this.Cell.DocumentModel.CalculationChain.Calculating && !ArrayFormula) {
				if (FormulaType == FormulaType.Array)
					this.Cell.Worksheet.ArrayFormulas.GetByCellPosition(Cell.Position)?.HostFormulaInfo.MarkUpForRecalculation();
				if (FormulaType == FormulaType.ArrayPart)
					this.Cell.Worksheet.ArrayFormulas.GetByCellPosition((CreateInstance(Cell) as ArrayFormulaPart).TopLeftCellPosition)?.HostFormulaInfo.MarkUpForRecalculation();
			}
		}
		public void MarkUpForRecalculationCalcChain() {
			formulaState |= FormulaState.Dirty;
			if (!this.Cell.DocumentModel.CalculationChain.Calculating && !ArrayFormula) {
				if (FormulaType == FormulaType.Array)
					this.Cell.Worksheet.ArrayFormulas.GetByCellPosition(Cell.Position)?.HostFormulaInfo.MarkUpForRecalculationCalcChain();
				if (FormulaType == FormulaType.ArrayPart)
					this.Cell.Worksheet.ArrayFormulas.GetByCellPosition((CreateInstance(Cell) as ArrayFormulaPart).TopLeftCellPosition)?.HostFormulaInfo.MarkUpForRecalculationCalcChain();
			}
		}
		public void MarkUpForRecalculationRecursive(DocumentModel documentModel) {
			// One less than the document's version, so MarkedForRecalculationRecursive reports
			// true until ClearMarkUpForRecalculationFlag stores the current version.
			ContentVersion = (short)(documentModel.ContentVersion - 1);
		}
		public bool MarkedForRecalculationRecursive(DocumentModel documentModel) {
			return ContentVersion != documentModel.ContentVersion;
		}
		public bool MarkedForRecalculation(DocumentModel documentModel) {
			if (documentModel.CalculationChain.Enabled)
				return Dirty;
			return ContentVersion != documentModel.ContentVersion;
		}
		public void ClearMarkUpForRecalculationFlag(int documentModelContentVersion) {
			ContentVersion = (short)documentModelContentVersion;
			formulaState &= ~FormulaState.Dirty;
		}
		public void ClearMarkUpForRecalculationFlagCalcChain() {
			formulaState &= ~FormulaState.Dirty;
		}
		public FormulaBase CreateInstance(ICell cell, bool copyArrayFormula) {
			// Only the Array case can reuse an existing object: when copyArrayFormula is false,
			// the worksheet's array formula at this position is taken and still re-initialized
			// from the binary form.
			FormulaBase formula = null;
			switch (FormulaType) {
				case FormulaType.Normal:
					formula = new Formula(cell);
					break;
				case FormulaType.Array:
					if (!copyArrayFormula)
						formula = cell.Worksheet.ArrayFormulas.GetByCellPosition(cell.Position);
					if (formula == null)
						formula = new ArrayFormula(cell);
					break;
				case FormulaType.ArrayPart:
					formula = new ArrayFormulaPart(cell);
					break;
				case FormulaType.Shared:
					formula = new SharedFormulaRef(cell);
					break;
				default:
					throw new ArgumentException("Unknown formula type");
			}
			formula.InitializeFromBinary(BinaryFormula, cell.Worksheet);
			return formula;
		}
		public FormulaBase CreateInstance(ICell cell) { 
			return CreateInstance(cell, false); 
		}
		bool ICalculationWaiter.AllowsMerging { get { return false; } }
		/// <summary>
		/// A formula record cannot be merged, so insertion always succeeds by placing it directly
		/// after the given record.
		/// </summary>
		bool ICalculationWaiter.TryInsertInto(CellsChain where, FormulaInfo position) {
			where.InsertAfter(position, this);
			return true;
		}
		void ICalculationWaiter.MergeWith(ICalculationWaiter waiter) {
			throw new InvalidOperationException("Merging is not supported for this class");
		}
		/// <summary>
		/// Appended at the end with CalculateAlways forced on and Dirty set.
		/// </summary>
		void ICalculationWaiter.AddToTheEndAndMarkUp(CellsChain where) {
			where.Add(this);
			CalculateAlways = true;
			MarkUpForRecalculationCalcChain();
		}
		/// <summary>
		/// An empty or null list is replaced outright; if the first existing dependent cannot
		/// merge, old and new are combined into a new list, otherwise the new entries are merged
		/// into the current one.
		/// </summary>
		public void AddDependents(ChainPrecedentList list) { 
			if (Dependents == null || Dependents.Count == 0)
				Dependents = list;
			else
				if (!Dependents[0].AllowsMerging)
					Dependents = new ChainPrecedentList(Dependents, list);
				else
					Dependents.MergeWith(list); 
		}
		public void AddDependents(ChainPrecedentHashSet hashSet) { 
			if (Dependents == null || Dependents.Count == 0)
				Dependents = new ChainPrecedentList(hashSet);
			else
				if (!Dependents[0].AllowsMerging)
					Dependents = new ChainPrecedentList(Dependents, hashSet);
				else
					Dependents.MergeWith(hashSet); 
		}
		public void ClearDependents() { Dependents = null; }
		internal void ResetCachedContentVersion(DocumentModel documentModel) {
			// Only a record whose version equals the document's is reset to 0; records still
			// marked for recursive recalculation keep their marker.
			if (!MarkedForRecalculationRecursive(documentModel))
				ContentVersion = 0;
		}
	}
}
