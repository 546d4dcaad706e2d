/*
 * Flags describing which parts a conditional formatting rule expects or ignores, with Expect bits
 * in the low byte and Ignore bits in the next byte.
 */
using System;

namespace CYMENEX.SyvoRia.Import.OpenXml
{
    [Flags]
    public enum ConditionalFormattingRuleContent
    {
        None =  0,

        ExpectFormula = 0x0001,
        ExpectColorScale = 0x0002,
        ExpectDataBar = 0x0004,
        ExpectIconSet = 0x0008,

        /// <summary>
        /// Each Ignore value is its Expect counterpart shifted left by 8, for example ExpectDataBar
        /// 0x0004 becomes IgnoreDataBar 0x0400.
        /// </summary>
        IgnoreFormula = 0x0100,
        IgnoreColorScale = 0x0200,
        IgnoreDataBar = 0x0400,
        IgnoreIconSet = 0x0800,
    }

}
