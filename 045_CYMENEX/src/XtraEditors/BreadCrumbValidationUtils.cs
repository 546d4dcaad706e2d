/*
 * Compares a path's segments with a chain of candidate nodes and classifies the result as match,
 * partial match, overflow or mismatch. The result records the last matched or failing node and any
 * unused values. When the tree has persistent nodes, the path is evaluated twice, without and with
 * them, and CheckResult picks one of the two results.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace CYMENEX.XtraEditors
{
    public class BreadCrumbValidationUtils
    {
        public static BreadCrumbValidationData IsMatch(BreadCrumbTreeEvaluationOptions options, string path)
        {
            var pathParts = BreadCrumbNode.Split(path, options.PathSeparator);
            return Evaluate(options, pathParts);
        }

        /// <summary>
        /// The persistent pass runs only if the tree has persistent nodes and the first pass was
        /// not fatal.
        /// </summary>
        private static BreadCrumbValidationData Evaluate(BreadCrumbTreeEvaluationOptions options, string[] values)
        {
            var result = Evaluate(options, values, false);
            if (!options.Nodes.HasPersistentNodes) {
                return result;
            }

            if (result.FatalMismatch) {
                return result;
            }

            var persistResult = Evaluate(options, values, true);
            return CheckResult(result, persistResult);
        }

        /// <summary>
        /// Keeps the non-persistent result when only it matched, or when both failed but only the
        /// persistent one hit a persistent node. It is also kept when the persistent result matched
        /// or overflowed as a persistent child. Otherwise the persistent result wins.
        /// </summary>
        private static BreadCrumbValidationData CheckResult(BreadCrumbValidationData data1, BreadCrumbValidationData data2)
        {
            if (data2.IsNotMatch && !data1.IsNotMatch) {
                return data1;
            }

            if (data2.IsNotMatch && data1.IsNotMatch && data2.HasPersistentNode && !data1.HasPersistentNode) {
                return data1;
            }

            if (data2.IsPersistentChild && (data2.IsMatch || data2.IsOverflow)) {
                return data1;
            }

            return data2;
        }

        private static BreadCrumbValidationData Evaluate(BreadCrumbTreeEvaluationOptions options, string[] values, bool checkPersistent)
        {
            // Null values count as a full match when the collection is empty or ArePersistent() is
            // true, and as a partial match otherwise; neither has a target.
            if(values == null) {
                var nodes = options.Nodes;
                if (nodes.Count == 0 || nodes.ArePersistent()) {
                    return BreadCrumbValidationData.ReturnMatch(options.StringComparison, null);
                }

                return BreadCrumbValidationData.ReturnPartialMatch(options.StringComparison, null);
            }

            var selectedNodes = GetNodes(options, values, checkPersistent);
            var i = 0;
            var j = 0;
            // Values and candidates advance together: for ["a","x"] against A, B where only A
            // matches, the loop stops at B and reports B with ["x"] left.
            for (; i < values.Length && j < selectedNodes.Count; i++, j++) {
                var node = selectedNodes[j];
                if (node.IsMatch(values[i])) {
                    continue;
                }

                // A persistent node with a positive Index reports neither a node nor values.
                if(node.Persistent && node.Index > 0) {
                    return BreadCrumbValidationData.ReturnNotMatch(options.StringComparison, null, null);
                }

                return BreadCrumbValidationData.ReturnNotMatch(options.StringComparison, node, BreadCrumbUtils.CopyValues(values, i));
            }            

            if (i == values.Length && j == selectedNodes.Count) {
                return BreadCrumbValidationData.ReturnMatch(options.StringComparison, j >= 1 ? selectedNodes[j - 1] : null);
            }

            // If values run out first, ["a"] against A, B gives a partial match on A. If nodes run
            // out first, ["a","b","c"] against A, B overflows on B with ["c"] left.
            if (i == values.Length) {
                var target = j > 0 ? selectedNodes[j - 1] : null;
                return BreadCrumbValidationData.ReturnPartialMatch(options.StringComparison, target);
            }
            return BreadCrumbValidationData.ReturnOverflow(options.StringComparison, j >= 1 ? selectedNodes[j - 1] : null, BreadCrumbUtils.CopyValues(values, i));
        }

        static IList<BreadCrumbNode> GetNodes(BreadCrumbTreeEvaluationOptions options, string[] values, bool usePersistent)
        {
            var selectedNode = options.SelectedNode;
            return selectedNode is null || selectedNode.Persistent
                ? options.Nodes.GetNodesByValues(values, usePersistent)
                : selectedNode.GetParentNodes(true, usePersistent);
        }
    }
}
