/*
 * Result types returned by the search providers, all sharing SearchText. One holds the search text
 * plus a column string. The other holds a criteria operator and the parse result the operator was
 * built from.
 */
using System.ComponentModel;
using CYMENEX.Data.Filtering;
using CYMENEX.Data.Helpers;

namespace CYMENEX.Utils {
    [DXBrowsable(false), EditorBrowsable(EditorBrowsableState.Never)]
    public abstract class SearchInfoBase {
        public abstract string SearchText { get; }
    }
    [DXBrowsable(false), EditorBrowsable(EditorBrowsableState.Never)]
    public class SearchColumnsInfo : SearchInfoBase {
        readonly string searchText;
        readonly string columns;

        public SearchColumnsInfo(string searchText, string columns) {
            this.searchText = searchText;
            this.columns = columns;
        }

        public override string SearchText { get { return searchText; } }
        /// <summary>
        /// From FilteredComponentColumnsProviderBase this is "*" or a semicolon-separated list of
        /// field names.
        /// </summary>
        public string Columns { get { return columns; } }
    }
    [DXBrowsable(false), EditorBrowsable(EditorBrowsableState.Never)]
    public class SearchCriteriaInfo : SearchInfoBase {
        readonly CriteriaOperator criteriaOperator;
        readonly FindSearchParserResults result;
        public SearchCriteriaInfo(CriteriaOperator op, FindSearchParserResults result) {
            this.result = result;
            this.criteriaOperator = op;
        }
        public CriteriaOperator CriteriaOperator { get { return criteriaOperator; } }
        public FindSearchParserResults Result { get { return result; } }
        /// <summary>
        /// Taken from the parse result rather than stored; a null result gives an empty string.
        /// </summary>
        public override string SearchText {
            get {
                if(result != null)
                    return result.SourceText;
                return string.Empty;
            }
        }
    }
}
