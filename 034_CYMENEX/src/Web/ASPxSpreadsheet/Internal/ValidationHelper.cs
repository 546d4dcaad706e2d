/*
 * Gathers data-validation information for the cells shown on screen and returns it as a Hashtable
 * of integer coordinate lists. GetValidationResult first stores the visible tiles, which the
 * protected queries depend on. Three queries keep sheet validations that pass a predicate and
 * intersect any visible tile, then flatten their ranges into LTRB lists. Invalid-data circles come
 * from the whole sheet as column and row pairs. A category with no entries is left out of the
 * table.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CYMENEX.SyvoRia;
using CYMENEX.SyvoRia.Layout;
using CYMENEX.SyvoRia.Localization;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.Web.ASPxSpreadsheet.Internal {
	public class ValidationHelper {
		protected Worksheet ActiveSheet { get; private set; }
		protected Dictionary<TilePosition, CellRange> VisibleTiles { get; private set; }
		public ValidationHelper(Worksheet activeSheet) {
			ActiveSheet = activeSheet;
		}
		/// <summary>
		/// A key is added only when its list is non-empty, so a consumer must read a missing key as
		/// no entries.
		/// </summary>
		public Hashtable GetValidationResult(Dictionary<TilePosition, CellRange> visibleTiles) {
			VisibleTiles = visibleTiles;
			Hashtable validationResult = new Hashtable();
			List<List<int>> listValidations = GetListValidations();
			if (listValidations.Count > 0)
				validationResult["listValidations"] = listValidations;
			List<List<int>> allValidations = GetAllValidations();
			if (allValidations.Count > 0)
				validationResult["validations"] = allValidations;
			List<List<int>> inputMessages = GetInputMessages();
			if (inputMessages.Count > 0)
				validationResult["inputMessages"] = inputMessages;
			List<List<int>> invalidDataCircles = GetInvalidDataCircles();
			if (invalidDataCircles.Count > 0)
				validationResult["invalidDataCircles"] = invalidDataCircles;
			return validationResult;
		}
		/// <summary>
		/// Not limited to the visible tiles. Each entry is a two-element list in the order column,
		/// row.
		/// </summary>
		protected List<List<int>> GetInvalidDataCircles() {
			List<List<int>> ellipses = new List<List<int>> ();
			foreach (CellKey cell in ActiveSheet.InvalidDataCircles) {
				List<int> bounds = new List<int>();
				bounds.Add(cell.ColumnIndex);
				bounds.Add(cell.RowIndex);
				ellipses.Add(bounds);
			}
			return ellipses;
		}
		protected List<List<int>> GetListValidations() {
			// Only list-type validations whose drop-down is not suppressed qualify.
			return GetLTRBValidations(item => (item.Type == DataValidationType.List && !item.SuppressDropDown));
		}
		protected List<List<int>> GetAllValidations() {
			return GetLTRBValidations(x => true);
		}
		protected List<List<int>> GetInputMessages() {
			// Requires both ShowInputMessage and a non-empty Prompt, so a validation with the flag
			// set but a null or empty prompt is skipped.
			return GetLTRBValidations(item => (item.ShowInputMessage && !string.IsNullOrEmpty(item.Prompt)));
		}
		protected List<List<int>> GetLTRBValidations(Predicate<DataValidation> match) {
			List<List<int>> validations = new List<List<int>>();
			foreach (DataValidation item in GetValidationsForTiles(match)) {
				validations.AddRange(GetLTRBListFromCellRange(item.CellRange));
			}
			return validations;
		}
		/// <summary>
		/// A validation crossing several visible tiles matches once per tile, and the Contains
		/// check keeps it only once. If VisibleTiles has no entries, the result is empty.
		/// </summary>
		protected List<DataValidation> GetValidationsForTiles(Predicate<DataValidation> match) {
			List<DataValidation> resultValidations = new List<DataValidation>();
			foreach(CellRange tileRange in VisibleTiles.Values)  {
				foreach (DataValidation item in ActiveSheet.DataValidations.FindAll((DataValidation validation) => match(validation) && validation.CellRange.Intersects(tileRange))) {
					if (!resultValidations.Contains(item)) 
						resultValidations.Add(item);
				}				
			}
			return resultValidations;
		}		
		/// <summary>
		/// A union range gives one LTRB list per inner range, while any other range gives exactly
		/// one. For example, a union of two separate blocks yields two lists.
		/// </summary>
		public static List<List<int>> GetLTRBListFromCellRange(CellRangeBase cellRange) {
			List<List<int>> coordinateList = new List<List<int>>();
			CellUnion cellUnion = cellRange as CellUnion;
			if (cellUnion == null) {
				coordinateList.Add(SpreadsheetRenderHelper.ConvertCellRangeToLTRB(cellRange));
			} else {
				coordinateList.AddRange(SpreadsheetRenderHelper.SerializeCellRanges<CellRangeBase>(cellUnion.InnerCellRanges));
			}
			return coordinateList;
		}
	}
}
