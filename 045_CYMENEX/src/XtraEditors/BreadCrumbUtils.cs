/*
 * Helpers for breadcrumb editing. They turn edit values into path text and copy the tail of a path
 * array. They also resolve a selected node through the default evaluator, mark a control's binding
 * as modified, and split a path while keeping up to two leading separators on its first segment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CYMENEX.XtraEditors.Repository;

namespace CYMENEX.XtraEditors
{
    public class BreadCrumbUtils
    {
        /// <summary>
        /// A node, or a combo item holding a history item, gives its Path; a string is returned as
        /// is. Any other value, including a combo item with a different value, gives null.
        /// </summary>
        public static string GetPath(object editValue)
        {
            if (editValue == null) {
                return string.Empty;
            }

            if (editValue is BreadCrumbNode) {
                return ((BreadCrumbNode)editValue).Path;
            }

            if (editValue is Controls.ComboBoxItem) {
                var value = ((Controls.ComboBoxItem)editValue).Value;
                if (value is BreadCrumbHistoryItem) {
                    return ((BreadCrumbHistoryItem)value).Path;
                }
            }

            return editValue as string;
        }

        /// <summary>
        /// Returns the values from sourceIndex on: for ["a","b","c"] and index 1 it gives
        /// ["b","c"]. An index at or past the end gives the shared empty array.
        /// </summary>
        public static string[] CopyValues(string[] values, int sourceIndex)
        {
            var length = Math.Max(0, values.Length - sourceIndex);
            if (length == 0) {
                return EmptyArray<string>.Instance;
            }

            var result = new string[length];
            Array.Copy(values, sourceIndex, result, 0, result.Length);
            return result;
        }

        public static BreadCrumbNode GetSelectedNode(RepositoryItemBreadCrumbEdit item, object editValue)
        {
            return GetSelectedNode(item, (BreadCrumbNode)null, editValue);
        }

        /// <summary>
        /// Builds a new default evaluator, so resolving a path not yet in the tree can add nodes to
        /// the item.
        /// </summary>
        public static BreadCrumbNode GetSelectedNode(RepositoryItemBreadCrumbEdit item, BreadCrumbNode selectedNode, object editValue)
        {
            return BreadCrumbTreeEvaluator.CreateDefaultEvaluator(item).Evaluate(selectedNode, editValue);
        }

        public static void SetBindingModifiedIfExists(string propertyName, System.Windows.Forms.Control sender)
        {
            var binding = sender.DataBindings[propertyName];
            if (binding != null) {
                SetBindingModified(binding, sender);
            }
        }

        /// <summary>
        /// Looks up the non-public instance method Target_PropertyChanged on the binding's runtime
        /// type and invokes it with the control and EventArgs.Empty; if no such method exists,
        /// nothing happens.
        /// </summary>
        public static void SetBindingModified(System.Windows.Forms.Binding binding, System.Windows.Forms.Control sender) 
        {
            var method = binding.GetType().GetMethod(
                "Target_PropertyChanged",
                System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);

            method?.Invoke(binding, new object[] { sender, EventArgs.Empty });
        }
    }

    /// <summary>
    /// Splits a path with a state machine over the splitter and text tokens produced by
    /// StringSplitHelper.
    /// </summary>
    sealed class BreadCrumbPathSplitHelper
    {
        readonly string path;
        readonly string splitter;

        States state;
        int leadingSplittersCount;
        List<CYMENEX.Utils.StringSplitInfo> tokens;

        public BreadCrumbPathSplitHelper(string path, string separator)
        {
            this.path = path;
            this.splitter = separator;
            this.leadingSplittersCount = 0;
            this.state = States.ReadLeadingSeparators;
        }

        public string[] Split()
        {
            tokens = CYMENEX.Utils.StringSplitHelper.Split(path, new[] { splitter });
            return tokens.Aggregate(
                new List<string>(),
                AggregateToken,
                x => x.ToArray()
            );
        }

        List<string> AggregateToken(List<string> list, CYMENEX.Utils.StringSplitInfo token)
        {
            if (state == States.ReadLeadingSeparators) {
                if (!token.IsSplitter) {
                    state = States.ReadFirstValue;
                } else {
                    leadingSplittersCount++;
                }
            }

            if (state == States.ReadFirstValue) {
                // Leading separators are kept as a prefix on the first segment, capped at two. If
                // the tokens are three "/" splitters, "a", "/", "b", the result is ["//a","b"].
                // Later splitter tokens are dropped, and a path of only separators gives an empty
                // array.
                list.Add(string.Join(string.Empty, Enumerable.Repeat(splitter, Math.Min(2, leadingSplittersCount))) + token.Text);
                state = States.ReadOtherValues;
                return list;
            }

            if (!token.IsSplitter) {
                list.Add(token.Text);
            }

            return list;
        }

        enum States { ReadLeadingSeparators, ReadFirstValue, ReadOtherValues }
    }
}
