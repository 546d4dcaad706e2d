/*
 * Writes the edits from the conditional formatting rules manager back into each worksheet's rule
 * collection, and builds new rule objects from view infos.
 * ConditionalFormattingRulesManagerCommand opens the manager form. Its ApplyChanges works through
 * every sheet in the view model: it works out which model indexes to delete, which view positions
 * get new rules and which kept rules must move, then does the deletes, inserts and moves in that
 * order and corrects priorities. These lists are fields shared by the steps and emptied by the
 * step that uses them, so the steps must run in sequence inside one BeginUpdate/EndUpdate batch.
 * ConditionalFormattingFromViewInfoCreator is a visitor that turns one view info into the matching
 * model rule type, resolving colors and settings to cache indexes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using CYMENEX.Office;
using CYMENEX.Office.Model;
using CYMENEX.SyvoRia.Forms;
using CYMENEX.SyvoRia.Localization;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Utils.Commands;
using CYMENEX.Utils.Commands;

namespace CYMENEX.SyvoRia.Commands {
	#region ConditionalFormattingRulesManagerCommand

	/// <summary>
	/// Menu command that opens the rules manager form; its ApplyChanges writes a manager view model
	/// back into the workbook.
	/// </summary>
	public class ConditionalFormattingRulesManagerCommand : SpreadsheetMenuItemSimpleCommand {
		/// <summary>
		/// Positions in the view list of rules that have no model counterpart (ModelIndex below
		/// zero), recorded in ascending order.
		/// </summary>
		List<int> itemsToAdd;
		/// <summary>
		/// Indexes into the sheet's model collection of rules that no view info refers to any more;
		/// starts as every index and stays ascending because entries are only removed.
		/// </summary>
		List<int> itemsToDelete;
		/// <summary>
		/// Maps a target view position to the kept rule object that must be moved there after
		/// deletions and insertions.
		/// </summary>
		Dictionary<int, ConditionalFormatting> itemsToExchange;

		/// <summary>
		/// Replaced for each sheet in ApplyChangesCore, so AddItems and ApplyChangesToItem build
		/// rules bound to the sheet currently being processed.
		/// </summary>
		ConditionalFormattingFromViewInfoCreator creator;
		public ConditionalFormattingRulesManagerCommand(ISpreadsheetControl control)
			: base(control) {
		}
		public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.ConditionalFormattingRulesManager; } }
		public override SyvoRiaStringId MenuCaptionStringId { get { return SyvoRiaStringId.MenuCmd_ConditionalFormattingRulesManager; } }
		public override SyvoRiaStringId DescriptionStringId { get { return SyvoRiaStringId.MenuCmd_ConditionalFormattingRulesManagerDescription; } }
		public override string ImageName { get { return "RulesManager"; } }
		protected override string AspImageName {
			get => "ConditionalFormattingRulesManager";
		}
		protected override string SvgImageName {
			get => "ManageRules";
		}
		protected internal override void ExecuteCore() {
			if (InnerControl.AllowShowingForms)
				Control.ShowConditionalFormattingRulesManagerForm(CreateViewModel());
		}
		ConditionalFormattingRulesManagerViewModel CreateViewModel() {
			return new ConditionalFormattingRulesManagerViewModel(Control);
		}
		protected override void UpdateUIStateCore(ICommandUIState state) {
			// Enabled only with an active sheet, no drawing selected and no in-place cell editor
			// open; protection must also allow formatting cells, and a null Protection makes that
			// condition false.
			ApplyCommandRestrictionOnEditableControl(state, DocumentCapability.Default, ActiveSheet != null && !ActiveSheet.Selection.IsDrawingSelected && !InnerControl.IsInplaceEditorActive);
			ApplyActiveSheetProtection(state, Protection != null && !Protection.FormatCellsLocked);
			state.Visible = true;
			state.Checked = false;
		}

		#region View -> Model
		/// <summary>
		/// The three lists are recreated per call, and the whole multi-sheet update runs in one
		/// BeginUpdate/EndUpdate pair; the finally block ends the batch even if a sheet fails
		/// part-way.
		/// </summary>
		public void ApplyChanges(ConditionalFormattingRulesManagerViewModel viewModel) {
			DocumentModel.BeginUpdate();
			try {
				itemsToExchange = new Dictionary<int, ConditionalFormatting>();
				itemsToAdd = new List<int>();
				itemsToDelete = new List<int>();
				ApplyChangesCore(viewModel.ViewInfoCollections);
			} finally {
				DocumentModel.EndUpdate();
			}
		}
		void ApplyChangesCore(Dictionary<int, ConditionalFormattingViewInfoCollection> viewInfoCollections) {
			foreach (int sheetId in viewInfoCollections.Keys) {
				Worksheet sheet = DocumentModel.Sheets[sheetId];
				ConditionalFormattingCollection collection = sheet.ConditionalFormattings;
				ConditionalFormattingViewInfoCollection viewInfos = viewInfoCollections[sheetId];
				creator = new ConditionalFormattingFromViewInfoCreator(sheet);
				ApplyChangesToCollection(collection, viewInfos);
			}
		}
		/// <summary>
		/// Order matters: all three lists are computed against untouched model indexes before
		/// anything is removed. Deletions come before insertions so that the model holds only kept
		/// rules when new ones go in at their view positions. Moves run last on the final set, just
		/// before priorities are corrected.
		/// </summary>
		void ApplyChangesToCollection(ConditionalFormattingCollection modelCollection,
				ConditionalFormattingViewInfoCollection collection) {
			PopulateItemsToDeleteList(modelCollection.Count);
			PrepareItemsToAddAndDeleteLists(collection);
			PrepareItemsToExchangeList(modelCollection, collection);
			DeleteItems(modelCollection);
			AddItems(modelCollection, collection);
			ExchangeItems(modelCollection);
			modelCollection.CorrectPriorities(false);
		}
		/// <summary>
		/// Starts by assuming every existing rule is deleted; PrepareItemsToAddAndDeleteLists then
		/// takes back each index still referenced. With 3 model rules the list starts as 0, 1, 2.
		/// </summary>
		void PopulateItemsToDeleteList(int count) {
			for (int i = 0; i < count; i++)
				itemsToDelete.Add(i);
		}
		void PrepareItemsToAddAndDeleteLists(ConditionalFormattingViewInfoCollection collection) {
			int count = collection.Count;
			for(int i = 0; i < count; i++) {
				IConditionalFormattingViewInfo viewInfo = collection[i];
				int modelIndex = viewInfo.ModelIndex;
				// A negative ModelIndex marks a rule created in the manager; otherwise the
				// referenced model rule survives. For model rules 0, 1, 2 and views referencing 2,
				// new, 0, itemsToDelete ends as 1 and itemsToAdd as 1.
				if (modelIndex < 0)
					itemsToAdd.Add(i);
				else
					itemsToDelete.Remove(modelIndex);
			}
		}
		/// <summary>
		/// Also applies each kept rule's edits through GetModifiedExistingModelItem, which is why
		/// it runs before DeleteItems, while ModelIndex still matches the model collection.
		/// </summary>
		void PrepareItemsToExchangeList(ConditionalFormattingCollection modelCollection, ConditionalFormattingViewInfoCollection collection) {
			int count = collection.Count;
			for (int i = 0; i < count; i++) {
				IConditionalFormattingViewInfo viewInfo = collection[i];
				int modelIndex = viewInfo.ModelIndex;
				if (modelIndex < 0)
					continue;
				ConditionalFormatting modifiedExistedModelItem = GetModifiedExistingModelItem(modelCollection, viewInfo);
				Func<int, bool> f = (index) => index <= i;
				// Predicts where the kept rule would sit after deletions and insertions, counting
				// deleted model indexes and added view positions up to i. In the example, view 0
				// (model 2) gives 2 - 0 + 0 = 2, not 0, so it is queued for view 0; view 2 (model
				// 0) gives 0 - 1 + 1 = 0, not 2, so it is queued for view 2.
				int currentIndex = modelIndex - itemsToDelete.Count(f) + itemsToAdd.Count(f);
				if (i != currentIndex)
					itemsToExchange.Add(i, modifiedExistedModelItem);
			}
		}
		void DeleteItems(ConditionalFormattingCollection modelCollection) {
			int count = itemsToDelete.Count;
			if (count > 0) {
				// Removing from the highest index down keeps the lower indexes still waiting for
				// removal valid; this relies on itemsToDelete being ascending.
				for (int i = count - 1; i >= 0; i--) {
					int currentIndex = itemsToDelete[i];
					ConditionalFormatting cf = modelCollection[currentIndex];
					modelCollection.Remove(cf);
				}
				itemsToDelete.Clear();
			}
		}
		void AddItems(ConditionalFormattingCollection modelCollection, ConditionalFormattingViewInfoCollection collection) {
			int count = itemsToAdd.Count;
			if (count > 0) {
				for (int i = 0; i < count; i++) {
					int currentIndex = itemsToAdd[i];
					// Priority 1 is only a placeholder; CorrectPriorities runs after all inserts
					// and moves.
					ConditionalFormatting cf = creator.Create(collection[currentIndex], 1);
					modelCollection.Insert(currentIndex, cf);
				}
				itemsToAdd.Clear();
			}
		}
		ConditionalFormatting GetModifiedExistingModelItem(ConditionalFormattingCollection modelCollection, IConditionalFormattingViewInfo viewInfo) {
			int index = viewInfo.ModelIndex;
			ConditionalFormatting modelItem = modelCollection[index];
			ConditionalFormatting newModelItem = ApplyChangesToItem(modelItem, viewInfo);
			// An edited rule comes back as a new object; putting it at the same index keeps the
			// ModelIndex values of the other view infos pointing at the right rules.
			if (modelItem != newModelItem) {
				modelCollection.Remove(modelItem);
				modelCollection.Insert(index, newModelItem);
			}
			return newModelItem;
		}
		ConditionalFormatting ApplyChangesToItem(ConditionalFormatting modelItem, IConditionalFormattingViewInfo viewInfo) {
			// Edited rules are rebuilt from scratch with the original priority; unedited ones keep
			// their object and only get StopIfTrue and, if it differs, the range updated.
			if (viewInfo.IsEdited)
				return creator.Create(viewInfo, modelItem.Priority);
			CellRangeBase range = viewInfo.GetRange(modelItem.Sheet);
			if (!modelItem.CellRange.Equals(range))
				modelItem.SetCellRange(range);
			modelItem.StopIfTrue = viewInfo.StopIfTrue;
			return modelItem;
		}
		void ExchangeItems(ConditionalFormattingCollection modelCollection) {
			if (itemsToExchange.Count > 0) {
				// Distance from the rule's current position to its target. OrderByDescending
				// computes every key when enumeration starts, so distances reflect positions
				// before any move, and the rule travelling farthest is moved first.
				Func<int, int> distanceCalculator = (targetIndex) => Math.Abs(targetIndex - modelCollection.IndexOf(itemsToExchange[targetIndex]));
				IEnumerable<int> indexes = itemsToExchange.Keys.OrderByDescending(distanceCalculator);
				foreach (int index in indexes) {
					ConditionalFormatting item = itemsToExchange[index];
					modelCollection.ChangeIndex(item, index);
				}
				itemsToExchange.Clear();
			}
		}
		#endregion
	}
	#endregion



	#region ConditionalFormattingFromViewInfoCreator

	/// <summary>
	/// Visitor that builds one model rule from a view info: Create lets the view info dispatch to
	/// the matching Visit overload, which stores its rule in result. Settings are kept on the rule
	/// as indexes into the workbook's caches rather than as objects.
	/// </summary>
	public class ConditionalFormattingFromViewInfoCreator : IConditionalFormattingViewInfoVisitor {
		readonly Worksheet sheet;
		ConditionalFormatting result;
		public ConditionalFormattingFromViewInfoCreator(Worksheet sheet) {
			this.sheet = sheet;
		}
		/// <summary>
		/// Because result is a shared field, each Create call overwrites it; the priority is set
		/// after the visit on whichever rule was produced.
		/// </summary>
		public ConditionalFormatting Create(IConditionalFormattingViewInfo viewInfo, int priority) {
			viewInfo.Visit(this);
			result.SetPriorityCore(priority);
			return result;
		}
		DocumentCache Cache { get { return sheet.Workbook.Cache; } }
		CellRangeBase GetRange(IConditionalFormattingViewInfo viewInfo) {
			return viewInfo.GetRange(sheet);
		}
		ConditionalFormattingValueObject CreateValue(ConditionalFormattingViewInfoValue infoValue) {
			// View values are converted to an invariant-culture formula for this sheet before
			// being stored.
			string formula = CFValueToInvartiantCultureConverter.Convert(infoValue.Value, infoValue.ValueType, sheet);
			return new ConditionalFormattingValueObject(sheet, infoValue.ValueType, formula, infoValue.IsGreaterOrEqual);
		}
		int GetColorIndex(Color color) {
			return Cache.ColorModelInfoCache.GetItemIndex(ColorModelInfo.Create(color));
		}
		int GetConditionalFormattingInfoIndex(ConditionalFormattingViewInfoBase viewInfo) {
			ConditionalFormattingInfo info = new ConditionalFormattingInfo();
			SetupConditionalFormattingInfo(info, viewInfo);
			return Cache.ConditionalFormattingInfoCache.GetItemIndex(info);
		}
		void SetupConditionalFormattingInfo(ConditionalFormattingInfo info, ConditionalFormattingViewInfoBase viewInfo) {
			info.StopIfTrue = viewInfo.StopIfTrue;
			info.IsPivot = viewInfo.IsPivot;
		}

		#region IConditionalFormattingViewInfoVisitor members
		public void Visit(IconSetConditionalFormattingViewInfo viewInfo) {
			result = CreateIconSetCF(viewInfo);
		}
		IconSetConditionalFormatting CreateIconSetCF(IconSetConditionalFormattingViewInfo viewInfo) {
			// The icon set decides how many threshold values and custom icons are read; the view
			// info's Values and CustomIcons must hold at least that many entries.
			int iconCount = IconSetConditionalFormatting.expectedPointsNumberTable[viewInfo.IconSet];
			ConditionalFormattingValueObject[] values = PrepareIconSetPoints(viewInfo, iconCount);
			IconSetConditionalFormatting cf = new IconSetConditionalFormatting(sheet, GetRange(viewInfo), viewInfo.IconSet, values);
			cf.ConditionalFormattingIndex = GetIconSetInfoIndex(viewInfo, iconCount);
			return cf;
		}
		int GetIconSetInfoIndex(IconSetConditionalFormattingViewInfo viewInfo, int iconCount) {
			IconSetConditionalFormattingInfo info = new IconSetConditionalFormattingInfo();
			SetupConditionalFormattingInfo(info, viewInfo);
			info.ShowValue = !viewInfo.ShowIconOnly;
			info.CustomIconSet = viewInfo.IsCustom;
			info.IconSet = viewInfo.IconSet;
			// Custom icon sets store one icon per slot; the reverse-order flag is recorded only
			// for built-in sets.
			if (viewInfo.IsCustom)
				info.SetCustomIcons(PrepareCustomIcons(iconCount, viewInfo));
			else
				info.Reversed = viewInfo.ReverseIconOrder;
			return Cache.ConditionalFormattingInfoCache.GetItemIndex(info);
		}
		ConditionalFormattingValueObject[] PrepareIconSetPoints(IconSetConditionalFormattingViewInfo viewInfo, int iconCount) {
			ConditionalFormattingValueObject[] values = new ConditionalFormattingValueObject[iconCount];
			for(int i = 0; i < iconCount; i++)
				values[i] = CreateValue(viewInfo.Values[i]);
			return values;
		}
		ConditionalFormattingCustomIcon[] PrepareCustomIcons(int iconCount, IconSetConditionalFormattingViewInfo viewInfo) {
			ConditionalFormattingCustomIcon[] icons = new ConditionalFormattingCustomIcon[iconCount];
			for(int i = 0; i < iconCount; i++) {
				CustomIconViewInfo viewInfoIcon = viewInfo.CustomIcons[i];
				icons[i] = new ConditionalFormattingCustomIcon(viewInfoIcon.IconSet, viewInfoIcon.IconIndex);
			}
			return icons;
		}

		public void Visit(DataBarConditionalFormattingViewInfo viewInfo) {
			result = CreateDataBarCF(viewInfo);
		}
		DataBarConditionalFormatting CreateDataBarCF(DataBarConditionalFormattingViewInfo viewInfo) {
			DataBarConditionalFormatting cf = new DataBarConditionalFormatting(sheet, GetRange(viewInfo),
				CreateValue(viewInfo.LowBound), CreateValue(viewInfo.HighBound), viewInfo.FillColor);
			cf.AxisColorIndex = GetColorIndex(viewInfo.AxisColor);
			cf.BorderColorIndex = GetColorIndex(viewInfo.BorderColor);
			cf.NegativeValueBorderColorIndex = GetColorIndex(viewInfo.NegativeValueBorderColor);
			cf.NegativeValueColorIndex = GetColorIndex(viewInfo.NegativeValueFillColor);
			cf.ConditionalFormattingIndex = GetDataBarInfoIndex(viewInfo);
			return cf;
		}
		int GetDataBarInfoIndex(DataBarConditionalFormattingViewInfo viewInfo) {
			DataBarConditionalFormattingInfo info = new DataBarConditionalFormattingInfo();
			SetupConditionalFormattingInfo(info, viewInfo);
			info.AxisPosition = viewInfo.AxisPosition;
			info.Direction = viewInfo.DataBarDirection;
			info.ShowValue = !viewInfo.ShowBarOnly;
			info.GradientFill = viewInfo.GradientFill;
			// Bar width limits are fixed at 0 and 100 here, whatever the view info holds.
			info.MinWidth = 0;
			info.MaxWidth = 100;
			return Cache.ConditionalFormattingInfoCache.GetItemIndex(info);
		}

		public void Visit(ColorScaleConditionalFormattingViewInfo viewInfo) {
			result = CreateColorScaleCF(viewInfo);
		}
		ColorScaleConditionalFormatting CreateColorScaleCF(ColorScaleConditionalFormattingViewInfo viewInfo) {
			ColorScalePointData[] data = CreatePointsData(viewInfo);
			ColorScaleConditionalFormatting cf = new ColorScaleConditionalFormatting(sheet, GetRange(viewInfo), data);
			cf.ConditionalFormattingIndex = GetConditionalFormattingInfoIndex(viewInfo);
			return cf;
		}
		ColorScalePointData[] CreatePointsData(ColorScaleConditionalFormattingViewInfo viewInfo) {
			ColorScalePointData lowData = CreatePointData(viewInfo.LowPoint, viewInfo.LowPointColor);
			ColorScalePointData highData = CreatePointData(viewInfo.HighPoint, viewInfo.HighPointColor);
			// Points are stored low to high, with the middle point between them only for a
			// three-color scale.
			if (!viewInfo.Is3ColorScale)
				return new ColorScalePointData[] { lowData, highData };
			ColorScalePointData middleData = CreatePointData(viewInfo.MiddlePoint, viewInfo.MiddlePointColor);
			return new ColorScalePointData[] { lowData, middleData, highData };
		}
		ColorScalePointData CreatePointData(ConditionalFormattingViewInfoValue value, Color color) {
			return new ColorScalePointData(CreateValue(value), color);
		}

		public void Visit(RankFormulaConditionalFormattingViewInfo viewInfo) {
			result = FormulaConditionalFormattingFactory.GetRank(sheet, GetRange(viewInfo), viewInfo.Condition, viewInfo.Rank);
			SetupFormulaCF(viewInfo);
		}
		public void Visit(SpecialFormulaConditionalFormattingViewInfo viewInfo) {
			result = FormulaConditionalFormattingFactory.GetSpecial(sheet, GetRange(viewInfo), viewInfo.Condition);
			SetupFormulaCF(viewInfo);
		}
		public void Visit(AverageFormulaConditionalFormattingViewInfo viewInfo) {
			result = FormulaConditionalFormattingFactory.GetAverage(sheet, GetRange(viewInfo), viewInfo.Condition, viewInfo.StdDev);
			SetupFormulaCF(viewInfo);
		}
		public void Visit(TimePeriodFormulaConditionalFormattingViewInfo viewInfo) {
			result = FormulaConditionalFormattingFactory.GetTime(sheet, GetRange(viewInfo), viewInfo.TimePeriod);
			SetupFormulaCF(viewInfo);
		}
		public void Visit(TextFormulaConditionalFormattingViewInfo viewInfo) {
			result = FormulaConditionalFormattingFactory.GetText(sheet, GetRange(viewInfo), viewInfo.Condition, viewInfo.Value);
			SetupFormulaCF(viewInfo);
		}
		public void Visit(ExpressionFormulaConditionalFormattingViewInfo viewInfo) {
			result = FormulaConditionalFormattingFactory.GetExpression(sheet, GetRange(viewInfo), viewInfo.Condition, viewInfo.Value);
			SetupFormulaCF(viewInfo);
		}
		public void Visit(RangeFormulaConditionalFormattingViewInfo viewInfo) {
			result = FormulaConditionalFormattingFactory.GetRange(sheet, GetRange(viewInfo), viewInfo.Condition, viewInfo.Value1, viewInfo.Value2);
			SetupFormulaCF(viewInfo);
		}
		void SetupFormulaCF(FormulaConditionalFormattingViewInfoBase viewInfo) {
			MergedDifferentialFormat mergedFormat = viewInfo.Format;
			// A rule without a merged format gets differential format index 0.
			int format = mergedFormat == null ? 0 : DifferentialFormatBuilder.CreateFormat(sheet.Workbook, mergedFormat);
			result.DifferentialFormatIndex = format;
			result.ConditionalFormattingIndex = GetConditionalFormattingInfoIndex(viewInfo);
		}
		#endregion
	}
	#endregion
}
