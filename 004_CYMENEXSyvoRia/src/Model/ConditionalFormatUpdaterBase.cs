/*
 * Walks a cell's conditional formattings by visitor double dispatch, after Init has stored the
 * worksheet, cell position and value and cleared the tracked indexes. Formula rules that evaluate
 * true and every color scale go to abstract hooks in the derived class, and their return decides
 * whether a StopIfTrue rule ends the walk. Data bars and icon sets are not applied during the
 * walk; only the one of each kind with the lowest Priority number is remembered, and
 * GetPaintedCFInfo later checks whether those two actually paint the cell.
 */
namespace CYMENEX.SyvoRia.Model {
	public abstract class ConditionalFormatUpdaterBase : IConditionalFormattingVisitor {
		protected void Init(Worksheet worksheet, CellPosition cellPosition, VariantValue cellValue) {
			this.worksheet = worksheet;
			this.cellPosition = cellPosition;
			this.cellValue = cellValue;
			ClearIndexes();
		}
		Worksheet worksheet;
		CellPosition cellPosition;
		VariantValue cellValue;
		/// <summary>
		/// These indexes are -1 when nothing is current or tracked, and ClearIndexes puts them back
		/// to that state.
		/// </summary>
		int currentCFIndex;
		int dataBarIndex;
		int iconSetIndex;
		#region Properties
		protected DocumentModel Workbook { get { return worksheet.Workbook; } }
		protected Worksheet Worksheet { get { return worksheet; } set { worksheet = value; } }
		protected CellPosition CellPosition { get { return cellPosition; } }
		protected VariantValue CellValue { get { return cellValue; } }
		protected int CurrentCFIndex { get { return currentCFIndex; } set { currentCFIndex = value; } }
		#endregion
		protected abstract void SetCurrentCFIndex(int index);
		protected abstract ConditionalFormatting GetConditionalFormatting(int index);
		protected abstract bool ProcessFormulaCF(FormulaConditionalFormatting formatting);
		protected abstract bool ProcessColorScaleCF(ColorScaleConditionalFormatting formatting);
		protected void UpdateCore(int count) {
			for (int i = 0; i < count; i++) {
				// The lookup reads the currentCFIndex field rather than i, so the
				// SetCurrentCFIndex override must assign CurrentCFIndex.
				SetCurrentCFIndex(i);
				ConditionalFormatting formatting = GetConditionalFormatting(currentCFIndex);
				if (formatting.Visit(this))
					if (formatting.StopIfTrue)
						return;
			}
		}
		protected void ClearIndexes() {
			currentCFIndex = -1;
			dataBarIndex = -1;
			iconSetIndex = -1;
		}
		#region IConditionalFormattingVisitor
		public bool Visit(FormulaConditionalFormatting formatting) {
			if (formatting.Evaluate(this.CellPosition, CellValue))
				return ProcessFormulaCF(formatting);
			return false;
		}
		public bool Visit(ColorScaleConditionalFormatting formatting) {
			return ProcessColorScaleCF(formatting);
		}
		/// <summary>
		/// Returns false, so a data bar or icon set never triggers StopIfTrue in UpdateCore.
		/// </summary>
		public bool Visit(DataBarConditionalFormatting formatting) {
			if (ComparePriorities(dataBarIndex, formatting))
				dataBarIndex = currentCFIndex;
			return false;
		}
		public bool Visit(IconSetConditionalFormatting formatting) {
			if (ComparePriorities(iconSetIndex, formatting))
				iconSetIndex = currentCFIndex;
			return false;
		}
		#region ComparePriorities
		/// <summary>
		/// True when nothing is tracked yet or the tracked rule has a larger Priority number; for
		/// example, tracked 3 and new 1 replaces it, while equal priorities keep the earlier rule.
		/// </summary>
		bool ComparePriorities(int currentPaintedCFIndex, ConditionalFormatting newFormatting) {
			return currentPaintedCFIndex < 0 || GetConditionalFormatting(currentPaintedCFIndex).Priority > newFormatting.Priority;
		}
		#endregion
		#endregion
		#region GetPaintedCFInfo
		protected PaintedConditionalFormattingsInfo GetPaintedCFInfo() {
			if (cellValue.IsEmpty)
				return PaintedConditionalFormattingsInfo.Empty;
			IconSetConditionalFormatting iconSetCF;
			bool isIconSetPainted = IsPainted(iconSetIndex, EvaluateIconSet, out iconSetCF);
			DataBarConditionalFormatting dataBarCF;
			bool isDataBarPainted = IsPainted(dataBarIndex, EvaluateDataBar, out dataBarCF);
			if (!isIconSetPainted && !isDataBarPainted)
				return PaintedConditionalFormattingsInfo.Empty;
			bool showValues = CalculateShowValues(iconSetCF, dataBarCF, isIconSetPainted, isDataBarPainted);
			return new PaintedConditionalFormattingsInfo(isIconSetPainted ? iconSetIndex : -1, isDataBarPainted ? dataBarIndex : -1, showValues);
		}
		delegate bool EvaluateCF<T>(T formatting);
		/// <summary>
		/// A negative index yields false with a null result, so the out value is set only for a
		/// tracked index.
		/// </summary>
		bool IsPainted<T>(int index, EvaluateCF<T> evaluate, out T result) where T : class {
			result = null;
			if (index >= 0) {
				result = GetConditionalFormatting(index) as T;
				return evaluate(result);
			}
			return false;
		}
		bool EvaluateIconSet(IconSetConditionalFormatting iconSetCF) {
			return iconSetCF.EvaluateIconIndex(worksheet, cellPosition, cellValue) >= 0;
		}
		bool EvaluateDataBar(DataBarConditionalFormatting dataBarCF) {
			return dataBarCF.Evaluate(cellValue).Length >= 0;
		}
		/// <summary>
		/// Called only when at least one kind paints, so the unpainted kind's null argument is
		/// never read; when both paint, the lower Priority number wins and a tie goes to the data
		/// bar.
		/// </summary>
		bool CalculateShowValues(IconSetConditionalFormatting iconSetCF, DataBarConditionalFormatting dataBarCF, bool iconSetIsPainted, bool dataBarIsPainted) {
			if (!iconSetIsPainted)
				return dataBarCF.ShowValue;
			if (!dataBarIsPainted)
				return iconSetCF.ShowValue;
			return (iconSetCF.Priority < dataBarCF.Priority) ? iconSetCF.ShowValue : dataBarCF.ShowValue;
		}
		#endregion
	}
}
