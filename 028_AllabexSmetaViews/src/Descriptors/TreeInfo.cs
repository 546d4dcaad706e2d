/*
 * List descriptor for tree dictionaries. It builds a row-filter string from the document settings:
 * the base filter from PrepareFilter, an IN-or-null clause for each FilterParams entry, and a LIKE
 * search on the text typed into the control. Clauses are joined with AND, and Outcome is re-typed
 * as TreeOutcome.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Allabex.Core.Logging;
using Allabex.Core.Tree;
using Allabex.Meta.Views.Objects;
using Allabex.Smeta.Common;
using Allabex.Smeta.DomainObjects;
using Allabex.Smeta.DomainObjects.Constants;
using Allabex.Smeta.DomainObjects.Items;
using Allabex.Smeta.DomainObjects.Outcomes;

#pragma warning disable 1591

namespace Allabex.Smeta.Views.Descriptors
{
    public class TreeInfo : DocumentListOutcomeInfo
    {
        public INode<TreeItem> ActiveNode { get; set; }

        public new TreeOutcome Outcome
        {
            // A hard cast, so a base outcome of another type throws InvalidCastException.
            get { return (TreeOutcome) base.Outcome; }
            set { base.Outcome = value; }
        }

        /// <summary>
        /// Режим группировки в иерархическом справочнике 'Состав и структура проекта вед.кл.расходов'
        /// </summary>
        public string GroupMode { get; set; }

        /// <summary>
        /// Returns null when there are no document settings; otherwise each added clause is
        /// prefixed with " AND " only if the filter already has text.
        /// </summary>
        public string GetFilter(string filterString, DictionaryArguments dictionaryArguments)
        {
            if (DocumentSettings == null)
            {
                return null;
            }

            var filter = PrepareFilter(this.DocumentSettings.CloseCode, filterString, dictionaryArguments);

            if (DocumentSettings.FilterParams.Count != 0)
            {
                foreach (var key in DocumentSettings.FilterParams.Keys)
                {
                    // Rows with a null value in the key column are kept. Splitting and re-joining
                    // on the same comma leaves the list text as written. Example: key DEP with
                    // "1,2" gives "(([DEP] IN (1,2)) OR ([DEP] is null))".
                    filter.AppendFormat("{0}(([{1}] IN ({2})) OR ([{1}] is null))", filter.Length == 0 ? string.Empty : " AND ", key, string.Join(",", DocumentSettings.FilterParams[key].Split(',')));
                }
            }

            // Text search applies only with non-empty control text, outside cell editing, and with
            // single selection.
            if (!string.IsNullOrEmpty(dictionaryArguments.ControlText) && (dictionaryArguments.ControlStateInfo.State != ControlState.CellEdit) && (dictionaryArguments.Selection == Selection.Single))
            { 
                var textFilter = GetTextFilter(dictionaryArguments.ControlText);
                if (!string.IsNullOrEmpty(textFilter))
                {
                    filter.AppendFormat("{0}({1})", filter.Length == 0 ? string.Empty : " AND ", textFilter);
                }
            }

            return filter.ToString();
        }

        /// <summary>
        /// Single quotes in the text are doubled for the filter. With no SearchCode, only the
        /// OpenCode column is searched. Otherwise there is one LIKE per non-empty column, joined
        /// with "or".
        /// </summary>
        private string GetTextFilter(string controlText)
        {
            if (string.IsNullOrEmpty(controlText))
            {
                return null;
            }

            string findString = DocumentSettings.OpenCode;

            if (string.IsNullOrEmpty(findString))
            {
                // An empty OpenCode logs an error and disables text search, even when SearchCode
                // is set.
                Loggers.Main.Error("Внимание! При вызове справочника OpenCode == null");
                return null;
            }

            var filter = string.Empty;

            if (string.IsNullOrEmpty(DocumentSettings.SearchCode)) 
            {
                filter = string.Format("[{0}] like '%{1}%'", findString, controlText.Trim().Replace("'", "''"));
            }
            else
            {
                var search = DocumentSettings.SearchCode.Split(',');
                foreach (var col in search)
                {
                    if (!string.IsNullOrEmpty(col))
                    {
                        filter += string.Format("([{0}] like '%{1}%') or ", col.Trim(), controlText.Trim().Replace("'", "''"));
                    }
                }
                // Drops the trailing " or " (four characters). Example: SearchCode "CODE,NAME" and
                // text "ab" give "([CODE] like '%ab%') or ([NAME] like '%ab%')".
                filter = filter.Remove(filter.Length - 4, 4);
            }

            return filter;
        }
    }
}
