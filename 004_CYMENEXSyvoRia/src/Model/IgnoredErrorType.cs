/*
 * Bit flags for error kinds to ignore, combined with bitwise OR.
 */
using System;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Model {
    #region IgnoredErrorType
    [Flags]
    public enum IgnoredErrorType {
        /// <summary>
        /// Members are distinct powers of two, so any combination stays decodable: TextDate |
        /// NumberAsText = 0x8 | 0x80 = 0x88.
        /// </summary>
        None = 0x0,
        InconsistentColumnFormula = 0x1,
        InconsistentFormula = 0x2,
        FormulaRange = 0x4,
        TextDate = 0x8,
        EmptyCellReferences = 0x10,
        ListDataValidation = 0x20,
        EvaluateToError = 0x40,
        NumberAsText = 0x80,
        UnlockedFormula = 0x100,
        /// <summary>
        /// All sets every bit from 0x1 through 0x100, totalling 511, which is 0x1FF.
        /// </summary>
        All = InconsistentColumnFormula | InconsistentFormula | FormulaRange |
              TextDate | EmptyCellReferences | ListDataValidation |
              EvaluateToError | NumberAsText | UnlockedFormula
    }
    #endregion
}
