/*
 * Turns a binary tree of combined clip regions into a stack of SVG clip elements, each paired with
 * the combine mode to apply. CollectComplexClipPathElements walks the tree one level at a time: it
 * converts the simple child of each node through DXSvgGraphicsHelper and descends into the complex
 * one. When a node has two complex children, it uses the private helpers to flatten the whole
 * subtree into one list, which only works if every complex node in it shares one combine mode.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using CYMENEX.Drawing.Internal;
using CYMENEX.Drawing.Native;
using CYMENEX.Drawing.Svg.Internal;
using CYMENEX.Utils.Svg;



namespace CYMENEX.Drawing.Svg.Internal {
    static class DXSvgGraphicsComplexRegionHelper {

        #region Clip Combine

        /// <summary>
        /// This is the recursive half of the flattening. It fails on the first complex node whose
        /// mode differs from the requested one and clears the shared list, so a failed call leaves
        /// it empty.
        /// </summary>
        static bool TryCollectRegionDataNodes(DXRegionDataNodeComplex complexRegionNode, DXRegionDataCombineMode combineMode, DXGraphicsUnit unit, List<SvgElement> clipElements) {
            if(complexRegionNode.CombineMode != combineMode) {
                clipElements.Clear();
                return false;
            }
            return TryCollectRegionDataSideNode(complexRegionNode.Left, combineMode, unit, clipElements) && TryCollectRegionDataSideNode(complexRegionNode.Right, combineMode, unit, clipElements);
        }
        /// <summary>
        /// Leaves are converted and appended in left-to-right order; complex children recurse, and
        /// a failure in them returns false here as well.
        /// </summary>
        static bool TryCollectRegionDataSideNode(DXRegionDataNode regionNode, DXRegionDataCombineMode combineMode, DXGraphicsUnit unit, List<SvgElement> clipElements) {
            if(regionNode is DXRegionDataNodeComplex complexRegionSideNode) {
                if(!TryCollectRegionDataNodes(complexRegionSideNode, combineMode, unit, clipElements))
                    return false;
            } else {
                SvgElement clipElement = DXSvgGraphicsHelper.GetClipRegionDataNodeElement(regionNode, unit);
                clipElements.Add(clipElement);
            }
            return true;
        }

        public static Stack<Tuple<SvgElement, DXRegionDataCombineMode>> CollectComplexClipPathElements(DXRegionDataNodeComplex complexRegionNode, DXGraphicsUnit unit) {
            Stack<Tuple<SvgElement, DXRegionDataCombineMode>> clipPathElements = new Stack<Tuple<SvgElement, DXRegionDataCombineMode>>();
            DXRegionDataNode notComplexRegionNode = null;
            do { // each iteration tree is reduced to simple structures
                if(complexRegionNode.Left is DXRegionDataNodeComplex && complexRegionNode.Right is DXRegionDataNodeComplex) {
                    List<SvgElement> clipPathElementsForNode = new List<SvgElement>();
                    // Success means every complex node below shares this node's mode, so all
                    // leaves get that mode and the loop ends with no trailing Intersect entry.
                    if(TryCollectRegionDataNodes(complexRegionNode, complexRegionNode.CombineMode, unit, clipPathElementsForNode)) {
                        foreach(var element in clipPathElementsForNode)
                            clipPathElements.Push(Tuple.Create(element, complexRegionNode.CombineMode));
                        notComplexRegionNode = null;
                        complexRegionNode = null;
                        break;
                    } else {
                        Debug.Fail($"Region is too complex, clipping for such case is unimplemented. Combine mode is {complexRegionNode.CombineMode}");
                        // Both children are complex here, so this always continues with the left
                        // subtree.
                        complexRegionNode = (complexRegionNode.Left is DXRegionDataNodeComplex) ? (DXRegionDataNodeComplex)complexRegionNode.Left : (DXRegionDataNodeComplex)complexRegionNode.Right; // ignoring one of branches
                    }
                } else {
                    SvgElement clipPathElement;
                    // At most one side is complex here. The simple side is emitted now and the
                    // other side becomes the next node, so with two leaves the Right one is
                    // carried to the end.
                    if(complexRegionNode.Left is DXRegionDataNodeComplex) {
                        clipPathElement = DXSvgGraphicsHelper.GetClipRegionDataNodeElement(complexRegionNode.Right, unit);
                        notComplexRegionNode = complexRegionNode.Left;
                    } else {
                        clipPathElement = DXSvgGraphicsHelper.GetClipRegionDataNodeElement(complexRegionNode.Left, unit);
                        notComplexRegionNode = complexRegionNode.Right;
                    }
                    clipPathElements.Push(Tuple.Create(clipPathElement, complexRegionNode.CombineMode));
                    complexRegionNode = notComplexRegionNode as DXRegionDataNodeComplex;
                }
            } while(complexRegionNode != null);
            // For example, Intersect(r1, Union(r2, r3)) pushes r1/Intersect, then r2/Union, then
            // r3/Intersect here, so popping yields the innermost leaf first.
            if(notComplexRegionNode != null) {
                SvgElement clipPathElement = DXSvgGraphicsHelper.GetClipRegionDataNodeElement(notComplexRegionNode, unit);
                clipPathElements.Push(Tuple.Create(clipPathElement, DXRegionDataCombineMode.Intersect));
            }
            return clipPathElements;
        }

        #endregion
    }
}
