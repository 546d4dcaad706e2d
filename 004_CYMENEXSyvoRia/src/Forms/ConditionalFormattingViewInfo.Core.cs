/*
 * Defines how the conditional formatting manager lists its rules. Each entry exposes a caption,
 * reference, type, stop-if-true state, edit state and model position. It also converts between its
 * reference and a worksheet range, and dispatches to a visitor through one Visit overload per
 * concrete rule view.
 */
using System;
using System.Collections.Generic;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Commands;
using CYMENEX.SyvoRia.Commands.MultiSelection;
using CYMENEX.SyvoRia.DataValidation;
using CYMENEX.SyvoRia.Formulas;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Localization;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.PivotTables;

namespace CYMENEX.SyvoRia.Forms {
    #region IConditionalFormattingViewInfo
    public interface IConditionalFormattingViewInfo {
        string Caption { get; }
        string Reference { get; set; }
        ConditionalFormattingType Type { get; }
        bool StopIfTrue { get; set; }
        bool StopIfTrueEnabled { get; }
        bool IsPivot { get; }
        bool IsEdited { get; set; }
        int ModelIndex { get; set; }
        List<int> OwnerIndexes { get; }

        /// <summary>
        /// This is an overload, not an override of object.Equals. Comparisons made through object,
        /// including default collection lookups such as List.Contains, don't reach it.
        /// </summary>
        bool Equals(IConditionalFormattingViewInfo other);
        CellRangeBase GetRange(Worksheet sheet);
        void SetReference(CellRangeBase range);
        void Visit(IConditionalFormattingViewInfoVisitor visitor);
    }
    #endregion

    #region IConditionalFormattingViewInfoVisitor
    /// <summary>
    /// There are ten overloads, one per view info class. Adding a class needs a new overload here,
    /// which every visitor must then implement.
    /// </summary>
    public interface IConditionalFormattingViewInfoVisitor {
        void Visit(IconSetConditionalFormattingViewInfo viewInfo);
        void Visit(DataBarConditionalFormattingViewInfo viewInfo);
        void Visit(ColorScaleConditionalFormattingViewInfo viewInfo);
        void Visit(RankFormulaConditionalFormattingViewInfo viewInfo);
        void Visit(SpecialFormulaConditionalFormattingViewInfo viewInfo);
        void Visit(AverageFormulaConditionalFormattingViewInfo viewInfo);
        void Visit(TimePeriodFormulaConditionalFormattingViewInfo viewInfo);
        void Visit(TextFormulaConditionalFormattingViewInfo viewInfo);
        void Visit(ExpressionFormulaConditionalFormattingViewInfo viewInfo);
        void Visit(RangeFormulaConditionalFormattingViewInfo viewInfo);
    }
    #endregion
}
