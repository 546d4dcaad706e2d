/*
 * Serves the auto-filter dialog of a web spreadsheet: the fetch command builds a view model for
 * the current filter command and returns it as JSON, while the apply command runs the base
 * execution and then applies a generic, simple or top-10 filter. Operators are converted from a
 * comparison plus wildcard text into the generic operator set, so a leading or trailing asterisk
 * in the value picks a string-matching operator. The checked state of a filter value tree is
 * copied recursively from a list of flags. Operators the client sends back are parsed from their
 * names.
 */
using CYMENEX.Web.Office.Internal;
using CYMENEX.Web.ASPxSpreadsheet.Internal;
using CYMENEX.SyvoRia.Commands;
using CYMENEX.SyvoRia.Forms;
using CYMENEX.SyvoRia.Model;
using GenericFilterOperator = CYMENEX.SyvoRia.Commands.GenericFilterOperator;
namespace CYMENEX.Web.ASPxSpreadsheet.Internal.Commands {
	public partial class FetchAutoFilterViewModelWebCommand : AutoFilterWebCommandBase {
		public FetchAutoFilterViewModelWebCommand(WebSpreadsheetCommandContext context)
			: base(context) { }
		protected string CustomResultProcessingFunction { get { return SpreadSheetCustomResultProcessingFunctionHelper.GetCustomResultProcessingFunctionNameFromParams(RequestParams); } }
		/// <summary>
		/// Only Equal and NotEqual depend on the value text; the ordering comparisons map one to
		/// one, and any other operator yields None.
		/// </summary>
		protected GenericFilterOperator ConvertOperator(FilterComparisonOperator filterOperator, string filterValue) {
			switch(filterOperator) {
				case FilterComparisonOperator.Equal:
					return ConvertOperatorCore(filterOperator, filterValue);
				case FilterComparisonOperator.GreaterThan:
					return GenericFilterOperator.Greater;
				case FilterComparisonOperator.GreaterThanOrEqual:
					return GenericFilterOperator.GreaterOrEqual;
				case FilterComparisonOperator.LessThan:
					return GenericFilterOperator.Less;
				case FilterComparisonOperator.LessThanOrEqual:
					return GenericFilterOperator.LessOrEqual;
				case FilterComparisonOperator.NotEqual:
					return ConvertOperatorCore(filterOperator, filterValue);
				default:
					return GenericFilterOperator.None;
			}
		}
		/// <summary>
		/// Requires a non-empty filterValue, because both ends are indexed directly and an empty
		/// string throws. Example: Equal with "*abc*" gives Contains, "abc*" gives BeginsWith,
		/// "*abc" gives EndsWith and "abc" gives Equals. A lone "*" both starts and ends with an
		/// asterisk, so it maps to Contains or DoesNotContain.
		/// </summary>
		protected GenericFilterOperator ConvertOperatorCore(FilterComparisonOperator filterOperator, string filterValue) {
			bool startWithAsterisk = filterValue[0] == '*';
			bool endWithAsterisk = filterValue[filterValue.Length - 1] == '*';
			switch(filterOperator) {
				case FilterComparisonOperator.Equal:
					if(startWithAsterisk && endWithAsterisk) {
						return GenericFilterOperator.Contains;
					} else if(endWithAsterisk) {
						return GenericFilterOperator.BeginsWith;
					} else if(startWithAsterisk) {
						return GenericFilterOperator.EndsWith;
					} else {
						return GenericFilterOperator.Equals;
					}
				case FilterComparisonOperator.NotEqual:
					if(startWithAsterisk && endWithAsterisk) {
						return GenericFilterOperator.DoesNotContain;
					} else if(endWithAsterisk) {
						return GenericFilterOperator.DoesNotBeginWith;
					} else if(startWithAsterisk) {
						return GenericFilterOperator.DoesNotEndWith;
					} else {
						return GenericFilterOperator.DoesNotEqual;
					}
				default:
					return GenericFilterOperator.None;
			}
		}
		/// <summary>
		/// A command of neither kind yields an empty table, so the response still carries an
		/// autoFilterViewModel key.
		/// </summary>
		protected System.Collections.Hashtable GetFilterViewModelHashTable() {
			if(FilterCommand is ShowCustomFilterFormCommandBase) {
				return GetGenericFilterViewModel();
			} else if(FilterCommand is FilterTop10Command) {
				return GetTop10FilterViewModel();
			}
			return new System.Collections.Hashtable();
		}
		public override DocumentHandlerResponse GetResult(SpreadsheetRenderHelper renderHelper) {
			System.Collections.Hashtable hashtable = new System.Collections.Hashtable() { { "autoFilterViewModel", GetFilterViewModelHashTable() } };
			SpreadSheetCustomResultProcessingFunctionHelper.SetCustomResultProcessingFunction(hashtable, CustomResultProcessingFunction);
			return new JSONDocumentHandlerResponse(hashtable);
		}
	}
	public partial class ApplyAutoFilterWebCommand : AutoFilterWebCommandBase {
		protected const string ViewModelParamName = "ViewModel";
		protected string ViewModel { get { return RequestParams[ViewModelParamName]; } }
		public ApplyAutoFilterWebCommand(WebSpreadsheetCommandContext context)
			: base(context) { }
		/// <summary>
		/// Base execution runs first; a filter command type not matched below gets no extra apply
		/// step.
		/// </summary>
		protected override void CustomExecuteImplementation() {
			base.CustomExecuteImplementation();
			if(FilterCommand is ShowCustomFilterFormCommandBase) {
				ApplyGenericFilter();
			} else if(FilterCommand is FilterSimpleCommand) {
				ApplySimpleFilter();
			} else if(FilterCommand is FilterTop10Command) {
				ApplyTop10Filter();
			}
		}
		/// <summary>
		/// Each node's Id indexes checkedIDs, whose entries must be boxed bools. The traversal is
		/// depth-first, so a blank node anywhere in the tree sets BlankValueChecked, and the last
		/// such node visited wins.
		/// </summary>
		protected void UpdateCheckedState(FilterValueNode node, System.Collections.ArrayList checkedIDs, SimpleFilterViewModel viewModel) {
			node.IsChecked = (bool)checkedIDs[node.Id];
			if(node.Text == viewModel.BlankValue)
				viewModel.BlankValueChecked = node.IsChecked;
			foreach(FilterValueNode childNode in node.Children)
				UpdateCheckedState(childNode, checkedIDs, viewModel);
		}
		/// <summary>
		/// Enum.Parse matches the text against member names case-sensitively and also accepts
		/// numeric strings; an unknown name throws ArgumentException.
		/// </summary>
		protected GenericFilterOperator ConvertStringToFilterOperator(object filterOperator) {
			return (GenericFilterOperator)System.Enum.Parse(typeof(GenericFilterOperator), filterOperator.ToString());
		}
	}
}
