/*
 * Providers that turn a search query into a SearchInfoBase result. The query carries a text,
 * search columns and a filter condition. The base class implements ISearchControlCriteriaProvider
 * through GetCriteriaInfoCore and makes Dispose run its cleanup once. The criteria variant parses
 * first, then builds an operator from the query and the parse result, and returns both. The
 * columns variant joins the field names of the search columns.
 */
using System;
using System.Collections;
using System.ComponentModel;
using CYMENEX.Data.Filtering;
using CYMENEX.Data.Filtering.Helpers;
using CYMENEX.Data.Helpers;

namespace CYMENEX.Utils {
    public class SearchControlQueryParamsEventArgs : EventArgs {
        public FilterCondition FilterCondition { get; set; }
        public string SearchText { get; set; }
        [DXBrowsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public IEnumerable SearchColumns { get; set; }
    }
    [DXBrowsable(false), EditorBrowsable(EditorBrowsableState.Never)]
    public abstract class SearchControlProviderBase : ISearchControlCriteriaProvider, IDisposable {
        bool isDisposing;
        protected abstract SearchInfoBase GetCriteriaInfoCore(SearchControlQueryParamsEventArgs args);
        SearchInfoBase ISearchControlCriteriaProvider.GetCriteriaInfo(SearchControlQueryParamsEventArgs args) {
            return GetCriteriaInfoCore(args);
        }
        public bool IsDisposing { get { return isDisposing; } }
        void IDisposable.Dispose() {
            if(!isDisposing) {
                // Set before DisposeCore runs, so IsDisposing is already true during cleanup and
                // further Dispose calls skip it.
                isDisposing = true;
                DisposeCore();
            }
            GC.SuppressFinalize(this);
        }
        protected virtual void DisposeCore() { }
    }
    [DXBrowsable(false), EditorBrowsable(EditorBrowsableState.Never)]
    public abstract class SearchControlCriteriaProviderBase : SearchControlProviderBase {
        protected abstract CYMENEX.Data.Filtering.CriteriaOperator CalcActiveCriteriaOperatorCore(SearchControlQueryParamsEventArgs args, FindSearchParserResults result);
        protected abstract FindSearchParserResults CalcResultCore(SearchControlQueryParamsEventArgs args);
        /// <summary>
        /// Sealed so subclasses supply only the two steps. Parsing runs first because the operator
        /// step receives its result.
        /// </summary>
        protected sealed override SearchInfoBase GetCriteriaInfoCore(SearchControlQueryParamsEventArgs args) {
            FindSearchParserResults result = CalcResultCore(args);
            return new SearchCriteriaInfo(CalcActiveCriteriaOperatorCore(args, result), result);
        }
    }
    [DXBrowsable(false), EditorBrowsable(EditorBrowsableState.Never)]
    public abstract class FilteredComponentColumnsProviderBase : SearchControlProviderBase {
        /// <summary>
        /// Maps a column object to a field name; with none set, every query targets all columns.
        /// </summary>
        Func<object, string> fieldNameAccessor;
        public FilteredComponentColumnsProviderBase(Func<object, string> fieldNameAccessor) {
            this.fieldNameAccessor = fieldNameAccessor;
        }
        protected override SearchInfoBase GetCriteriaInfoCore(SearchControlQueryParamsEventArgs args) {
            if(fieldNameAccessor == null)
                return new SearchColumnsInfo(args.SearchText, "*");
            System.Collections.Generic.List<string> columns = new System.Collections.Generic.List<string>();
            if(args.SearchColumns != null) {
                foreach(object column in args.SearchColumns) {
                    columns.Add(fieldNameAccessor(column));
                }
            }
            // Columns that map to "Name" and "City" give "Name;City"; null SearchColumns gives an
            // empty string.
            return new SearchColumnsInfo(args.SearchText, string.Join(";", columns));
        }
    }
}
