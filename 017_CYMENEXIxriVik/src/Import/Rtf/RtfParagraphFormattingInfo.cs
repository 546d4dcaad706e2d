/*
 * Paragraph formatting state collected during import. It adds tab, list, style, shading and raw
 * line-spacing fields to the base paragraph info. Clone and CopyFrom snapshot the state, copying
 * the tab list so the copy owns its own. Two calculators turn the raw spacing value and multiplier
 * flag into a model spacing kind and amount. Both read the same three fields, so they must be
 * called with the same state.
 */
using CYMENEX.IxriVik.Model;
using System;
using CYMENEX;
using CYMENEX.Data;
using CYMENEX.Drawing;
using CYMENEX.Office;
using CYMENEX.Office.Utils;
using CYMENEX.IxriVik.API.Native;
namespace CYMENEX.IxriVik.Import.Rtf {
    #region RtfParagraphFormattingInfo
    public class RtfParagraphFormattingInfo : ParagraphFormattingInfo {
        /// <summary>
        /// 240 twips counts as single spacing in both calculators.
        /// </summary>
        const int defaultAtListSpacingInTwips = 240;
        #region Fields
        TabFormattingInfo tabs = new TabFormattingInfo();
        TabAlignmentType tabAlignment = TabAlignmentType.Left;
        TabLeaderType tabLeader = TabLeaderType.None;
        int rtfLineSpacingType;
        /// <summary>
        /// Starts as "not set" until a list assignment arrives.
        /// </summary>
        NumberingListIndex numberingListIndex = NumberingListIndex.ListIndexNotSetted;
        int listLevelIndex = 0;
        /// <summary>
        /// Defaults to 1. A value of 0 switches both calculators to the at-least or exact handling.
        /// </summary>
        int rtfLineSpacingMultiplier = 1;
        bool useLineSpacingMultiplier;
        int nestingLevel = 0;
        bool inTableParagraph = false;
        int styleIndex = 0;
        int parentStyleIndex = 0;
        /// <summary>
        /// -1 means no linked style or next style has been assigned.
        /// </summary>
        int styleLink = -1;
        int nextStyle = -1;
        BorderInfo processedBorder;
        ShadingPattern shadingPattern;
        int foreColorIndex;
        int backColorIndex;
        int rtfTableStyleIndexForRowOrCell;
        #endregion
        public RtfParagraphFormattingInfo() : base() {
            // The base default is overridden here, so widow/orphan control starts off.
            WidowOrphanControl = false;
        }
        #region Properties
        public TabAlignmentType TabAlignment { get { return tabAlignment; } set { tabAlignment = value; } }
        public TabLeaderType TabLeader { get { return tabLeader; } set { tabLeader = value; } }
        public int RtfLineSpacingType { get { return rtfLineSpacingType; } set { rtfLineSpacingType = value; } }
        public int RtfLineSpacingMultiplier { get { return rtfLineSpacingMultiplier; } set { rtfLineSpacingMultiplier = value; } }
        public bool UseLineSpacingMultiplier { get { return useLineSpacingMultiplier; } set { useLineSpacingMultiplier = value; } }
        public TabFormattingInfo Tabs { get { return tabs; } }
        public bool InTableParagraph { get { return inTableParagraph; } set { inTableParagraph = value; } }
        public int NestingLevel { get { return nestingLevel; } set { nestingLevel = value; } }
        public NumberingListIndex NumberingListIndex { get { return numberingListIndex; } set { numberingListIndex = value; } }
        public int ListLevelIndex { get { return listLevelIndex; } set { listLevelIndex = value; } }
        public int StyleIndex { get { return styleIndex; } set { styleIndex = value; } }
        public int ParentStyleIndex { get { return parentStyleIndex; } set { parentStyleIndex = value; } }
        public int StyleLink { get { return styleLink; } set { styleLink = value; } }
        public int NextStyle { get { return nextStyle; } set { nextStyle = value; } }
        public BorderInfo ProcessedBorder { get { return processedBorder; } set { processedBorder = value; } }
        public ShadingPattern ShadingPattern { get { return shadingPattern; } set { shadingPattern = value; } }
        public int BackColorIndex { get { return backColorIndex; } set { backColorIndex = value; } }
        public int ForeColorIndex { get { return foreColorIndex; } set { foreColorIndex = value; } }
        #endregion
        public RtfParagraphFormattingInfo Clone() {
            RtfParagraphFormattingInfo result = new RtfParagraphFormattingInfo();
            result.CopyFrom(this);
            return result;
        }
        public void CopyFrom(RtfParagraphFormattingInfo info) {
            base.CopyFrom(info);
            // Tabs are cloned rather than shared, so later tab edits on either object stay
            // separate.
            tabs = info.Tabs.Clone();
            tabAlignment = info.TabAlignment;
            tabLeader = info.TabLeader;
            rtfLineSpacingType = info.rtfLineSpacingType;
            rtfLineSpacingMultiplier = info.rtfLineSpacingMultiplier;
            useLineSpacingMultiplier = info.useLineSpacingMultiplier;
            inTableParagraph = info.inTableParagraph;
            nestingLevel = info.NestingLevel;
            numberingListIndex = info.NumberingListIndex;
            listLevelIndex = info.ListLevelIndex;
            styleIndex = info.StyleIndex;
            parentStyleIndex = info.ParentStyleIndex;
            styleLink = info.StyleLink;
            nextStyle = info.NextStyle;
            rtfTableStyleIndexForRowOrCell = info.rtfTableStyleIndexForRowOrCell;
            backColorIndex = info.backColorIndex;
            foreColorIndex = info.foreColorIndex;
            shadingPattern = info.shadingPattern;
        }
        /// <summary>
        /// Negative raw values give Exactly. Positive values give AtLeast when the multiplier is 0.
        /// Otherwise 240 gives Single, 360 Sesquialteral, 480 Double, and any other value Multiple.
        /// A raw value of 0 gives AtLeast only when the multiplier is 0 and
        /// UseLineSpacingMultiplier is set. Otherwise it gives Single.
        /// </summary>
        public ParagraphLineSpacing CalcLineSpacingType() {
            if (rtfLineSpacingType < 0)
                return ParagraphLineSpacing.Exactly;
            else if (rtfLineSpacingType > 0) {
                if (rtfLineSpacingMultiplier == 0)
                    return ParagraphLineSpacing.AtLeast;
                else {
                    if (rtfLineSpacingType == defaultAtListSpacingInTwips)
                        return ParagraphLineSpacing.Single;
                    else if (rtfLineSpacingType == 360)
                        return ParagraphLineSpacing.Sesquialteral;
                    else if (rtfLineSpacingType == 480)
                        return ParagraphLineSpacing.Double;
                    else
                        return ParagraphLineSpacing.Multiple;
                }
            }
            else {
                if (rtfLineSpacingMultiplier == 0 && useLineSpacingMultiplier)
                    return ParagraphLineSpacing.AtLeast;
                else
                    return ParagraphLineSpacing.Single;
            }
        }
        /// <summary>
        /// With multiplier 0, a zero raw value plus the flag gives 240 twips in model units, any
        /// other nonzero value gives its absolute twips (at least 1), and 0 gives 0. With a nonzero
        /// multiplier, negative values are absolute twips (at least 1). Non-negative values become
        /// a line factor, e.g. 360 / 240 = 1.5.
        /// </summary>
        public float CalcLineSpacing(DocumentModelUnitConverter unitConverter) {
            if (rtfLineSpacingMultiplier == 0) {
                if (rtfLineSpacingType == 0 && useLineSpacingMultiplier)
                    return unitConverter.TwipsToModelUnits(defaultAtListSpacingInTwips);
                else
                    return rtfLineSpacingType != 0 ? Math.Max(unitConverter.TwipsToModelUnits(Math.Abs(rtfLineSpacingType)), 1) : 0;
            }
            else {
                if (rtfLineSpacingType < 0)
                    return Math.Max(unitConverter.TwipsToModelUnits(Math.Abs(rtfLineSpacingType)), 1);
                else
                    return rtfLineSpacingType / 240f;
            }
        }
    }
    #endregion
}
