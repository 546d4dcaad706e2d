/*
 * Translates conditional-formatting icons, each described as an icon set type plus a position in
 * that set, to and from the flat IconsAllRules enumeration, and supplies a localized tooltip for
 * each enum member. Three tables come from populate methods handed to LazyDictionary fields and
 * are read through their Value. IconsInfo gives each listed enum member one distinct (set,
 * position) pair, and GetIcons searches it in reverse to turn a pair back into its member. Pairs
 * from further sets have no entry there. GetCorrectIconUsedSeveralRules resolves those through a
 * separate table to a member that IconsInfo already lists.
 */
using System;
using System.Collections.Generic;
using CYMENEX.SyvoRia.Localization;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Utils;

namespace CYMENEX.SyvoRia.Forms
{
    /// <summary>
    /// Holds no instance state: everything here is the three static, read-only table references
    /// below, shared by every caller in the process.
    /// </summary>
    public static class ConditionalFormattingIconsAllRulesInfo
    {
        /// <summary>
        /// Maps enum member to (set, position) pair, with 52 entries, one per Add in
        /// PopulateIconsInfoTable. No two entries share a pair, which lets GetIcons reverse the
        /// mapping without ambiguity.
        /// </summary>
        public static Dictionary<IconsAllRules, ConditionalFormattingCustomIcon> IconsInfo { get { return iconsInfo.Value; } }

        /// <summary>
        /// Keyed by the same members as IconsInfo, so a member returned by GetIcons or
        /// GetCorrectIconUsedSeveralRules can be looked up here without a miss.
        /// </summary>
        public static Dictionary<IconsAllRules, string> IconToolTips { get { return iconToolTips.Value; } }

        /// <summary>
        /// Backing field for IconsInfo. Its table comes from PopulateIconsInfoTable, which is
        /// handed over as a delegate, and the public property reads it through Value on every
        /// access.
        /// </summary>
        static readonly LazyDictionary<IconsAllRules, ConditionalFormattingCustomIcon> iconsInfo = new LazyDictionary<IconsAllRules, ConditionalFormattingCustomIcon>(PopulateIconsInfoTable);
        /// <summary>
        /// Tooltip text is read from SyvoRiaLocalizer once, when this table is built. A
        /// later change of UI language does not alter tooltips already cached.
        /// </summary>
        static readonly LazyDictionary<IconsAllRules, string> iconToolTips = new LazyDictionary<IconsAllRules, string>(PopulateIconToolTipsTable);
        /// <summary>
        /// Maps (set, position) pairs that are absent from IconsInfo to the member to show for
        /// them. It is private, and only GetCorrectIconUsedSeveralRules reads it.
        /// </summary>
        static readonly LazyDictionary<ConditionalFormattingCustomIcon, IconsAllRules> iconsUsedSeveralRules = new LazyDictionary<ConditionalFormattingCustomIcon, IconsAllRules>(PopulateIconsUsedSeveralRules);

        /// <summary>
        /// Builds the forward table. Dictionary.Add throws ArgumentException on a repeated key, so
        /// a member listed twice fails when the table is built. A repeated pair would not be caught
        /// here, but GetIcons would then return whichever matching key it met first.
        /// </summary>
        static Dictionary<IconsAllRules, ConditionalFormattingCustomIcon> PopulateIconsInfoTable()
        {
            Dictionary<IconsAllRules, ConditionalFormattingCustomIcon> iconsInfo = new Dictionary<IconsAllRules, ConditionalFormattingCustomIcon>();
            // NoIcon takes IconSetType.None at position 0, so GetIcons turns a (None, 0) pair back
            // into NoIcon.
            iconsInfo.Add(IconsAllRules.NoIcon, new ConditionalFormattingCustomIcon(IconSetType.None, 0));
            // In the coloured three-icon sets, position 2 holds the green member, 1 the yellow and
            // 0 the red. For example, GreenUpArrow is (Arrows3, 2) and RedDownArrow is (Arrows3,
            // 0).
            iconsInfo.Add(IconsAllRules.GreenUpArrow, new ConditionalFormattingCustomIcon(IconSetType.Arrows3, 2));
            iconsInfo.Add(IconsAllRules.YellowSideArrow, new ConditionalFormattingCustomIcon(IconSetType.Arrows3, 1));
            iconsInfo.Add(IconsAllRules.RedDownArrow, new ConditionalFormattingCustomIcon(IconSetType.Arrows3, 0));
            iconsInfo.Add(IconsAllRules.GrayUpArrow, new ConditionalFormattingCustomIcon(IconSetType.ArrowsGray3, 2));
            iconsInfo.Add(IconsAllRules.GraySideArrow, new ConditionalFormattingCustomIcon(IconSetType.ArrowsGray3, 1));
            iconsInfo.Add(IconsAllRules.GrayDownArrow, new ConditionalFormattingCustomIcon(IconSetType.ArrowsGray3, 0));
            iconsInfo.Add(IconsAllRules.GreenFlag, new ConditionalFormattingCustomIcon(IconSetType.Flags3, 2));
            iconsInfo.Add(IconsAllRules.YellowFlag, new ConditionalFormattingCustomIcon(IconSetType.Flags3, 1));
            iconsInfo.Add(IconsAllRules.RedFlag, new ConditionalFormattingCustomIcon(IconSetType.Flags3, 0));
            iconsInfo.Add(IconsAllRules.GreenCircle, new ConditionalFormattingCustomIcon(IconSetType.TrafficLights13, 2));
            iconsInfo.Add(IconsAllRules.YellowCircle, new ConditionalFormattingCustomIcon(IconSetType.TrafficLights13, 1));
            iconsInfo.Add(IconsAllRules.RedCircleWithBorder, new ConditionalFormattingCustomIcon(IconSetType.TrafficLights13, 0));
            iconsInfo.Add(IconsAllRules.GreenTrafficLight, new ConditionalFormattingCustomIcon(IconSetType.TrafficLights23, 2));
            iconsInfo.Add(IconsAllRules.YellowTrafficLight, new ConditionalFormattingCustomIcon(IconSetType.TrafficLights23, 1));
            iconsInfo.Add(IconsAllRules.RedTrafficLight, new ConditionalFormattingCustomIcon(IconSetType.TrafficLights23, 0));
            // Signs3 lists only positions 1 and 0 here. Its position 2 lives in the several-rules
            // table and resolves to GreenCircle.
            iconsInfo.Add(IconsAllRules.YellowTriangle, new ConditionalFormattingCustomIcon(IconSetType.Signs3, 1));
            iconsInfo.Add(IconsAllRules.RedDiamond, new ConditionalFormattingCustomIcon(IconSetType.Signs3, 0));
            iconsInfo.Add(IconsAllRules.GreenCheckSymbol, new ConditionalFormattingCustomIcon(IconSetType.Symbols3, 2));
            iconsInfo.Add(IconsAllRules.YellowExclamationSymbol, new ConditionalFormattingCustomIcon(IconSetType.Symbols3, 1));
            iconsInfo.Add(IconsAllRules.RedCrossSymbol, new ConditionalFormattingCustomIcon(IconSetType.Symbols3, 0));
            iconsInfo.Add(IconsAllRules.GreenCheck, new ConditionalFormattingCustomIcon(IconSetType.Symbols23, 2));
            iconsInfo.Add(IconsAllRules.YellowExclamation, new ConditionalFormattingCustomIcon(IconSetType.Symbols23, 1));
            iconsInfo.Add(IconsAllRules.RedCross, new ConditionalFormattingCustomIcon(IconSetType.Symbols23, 0));
            // Arrows4 and ArrowsGray4 add only their middle positions 2 and 1, as incline arrows.
            // Their end positions 0 and 3 resolve through the several-rules table to the straight
            // arrows of the three-icon sets.
            iconsInfo.Add(IconsAllRules.YellowUpInclineArrow, new ConditionalFormattingCustomIcon(IconSetType.Arrows4, 2));
            iconsInfo.Add(IconsAllRules.YellowDownInclineArrow, new ConditionalFormattingCustomIcon(IconSetType.Arrows4, 1));
            iconsInfo.Add(IconsAllRules.GrayUpInclineArrow, new ConditionalFormattingCustomIcon(IconSetType.ArrowsGray4, 2));
            iconsInfo.Add(IconsAllRules.GrayDownInclineArrow, new ConditionalFormattingCustomIcon(IconSetType.ArrowsGray4, 1));
            // RedToBlack4 counts down from RedCircle at position 3 to BlackCircle at 0.
            // TrafficLights4 position 0 and Quarters5 position 4 also resolve to BlackCircle
            // through the other table.
            iconsInfo.Add(IconsAllRules.RedCircle, new ConditionalFormattingCustomIcon(IconSetType.RedToBlack4, 3));
            iconsInfo.Add(IconsAllRules.PinkCircle, new ConditionalFormattingCustomIcon(IconSetType.RedToBlack4, 2));
            iconsInfo.Add(IconsAllRules.GrayCircle, new ConditionalFormattingCustomIcon(IconSetType.RedToBlack4, 1));
            iconsInfo.Add(IconsAllRules.BlackCircle, new ConditionalFormattingCustomIcon(IconSetType.RedToBlack4, 0));
            // Quarters5 positions 3 down to 0 go from one white quarter to a fully white circle.
            // Its fifth position, 4, is absent here.
            iconsInfo.Add(IconsAllRules.CircleWithOneWhiteQuarter, new ConditionalFormattingCustomIcon(IconSetType.Quarters5, 3));
            iconsInfo.Add(IconsAllRules.CircleWithTwoWhiteQuarters, new ConditionalFormattingCustomIcon(IconSetType.Quarters5, 2));
            iconsInfo.Add(IconsAllRules.CircleWithThreeWhiteQuarters, new ConditionalFormattingCustomIcon(IconSetType.Quarters5, 1));
            iconsInfo.Add(IconsAllRules.WhiteCircle, new ConditionalFormattingCustomIcon(IconSetType.Quarters5, 0));
            // In Rating5 the position equals the number of filled bars, from 0 to 4. Rating4 has
            // no entries here: its pairs resolve one bar higher, so (Rating4, 2) gives
            // SignalMeterWithThreeFilledBars, which is (Rating5, 3).
            iconsInfo.Add(IconsAllRules.SignalMeterWithNoFilledBars, new ConditionalFormattingCustomIcon(IconSetType.Rating5, 0));
            iconsInfo.Add(IconsAllRules.SignalMeterWithOneFilledBar, new ConditionalFormattingCustomIcon(IconSetType.Rating5, 1));
            iconsInfo.Add(IconsAllRules.SignalMeterWithTwoFilledBars, new ConditionalFormattingCustomIcon(IconSetType.Rating5, 2));
            iconsInfo.Add(IconsAllRules.SignalMeterWithThreeFilledBars, new ConditionalFormattingCustomIcon(IconSetType.Rating5, 3));
            iconsInfo.Add(IconsAllRules.SignalMeterWithFourFilledBars, new ConditionalFormattingCustomIcon(IconSetType.Rating5, 4));
            iconsInfo.Add(IconsAllRules.GoldStar, new ConditionalFormattingCustomIcon(IconSetType.Stars3, 2));
            iconsInfo.Add(IconsAllRules.HalfGoldStar, new ConditionalFormattingCustomIcon(IconSetType.Stars3, 1));
            iconsInfo.Add(IconsAllRules.SilverStar, new ConditionalFormattingCustomIcon(IconSetType.Stars3, 0));
            iconsInfo.Add(IconsAllRules.GreenUpTriangle, new ConditionalFormattingCustomIcon(IconSetType.Triangles3, 2));
            iconsInfo.Add(IconsAllRules.YellowDash, new ConditionalFormattingCustomIcon(IconSetType.Triangles3, 1));
            iconsInfo.Add(IconsAllRules.RedDownTriangle, new ConditionalFormattingCustomIcon(IconSetType.Triangles3, 0));
            // In Boxes5 the position is likewise the count of filled boxes, added here from 4 down
            // to 0. The order of Add calls does not affect keyed lookups.
            iconsInfo.Add(IconsAllRules.FourFilledBoxes, new ConditionalFormattingCustomIcon(IconSetType.Boxes5, 4));
            iconsInfo.Add(IconsAllRules.ThreeFilledBoxes, new ConditionalFormattingCustomIcon(IconSetType.Boxes5, 3));
            iconsInfo.Add(IconsAllRules.TwoFilledBoxes, new ConditionalFormattingCustomIcon(IconSetType.Boxes5, 2));
            iconsInfo.Add(IconsAllRules.OneFilledBox, new ConditionalFormattingCustomIcon(IconSetType.Boxes5, 1));
            iconsInfo.Add(IconsAllRules.ZeroFilledBoxes, new ConditionalFormattingCustomIcon(IconSetType.Boxes5, 0));
            return iconsInfo;
        }

        /// <summary>
        /// Every icon added to IconsInfo needs a line here too, or lookups into this table for that
        /// icon throw KeyNotFoundException. Each string id follows the icon name, so new icons need
        /// a matching SyvoRiaStringId member.
        /// </summary>
        static Dictionary<IconsAllRules, string> PopulateIconToolTipsTable()
        {
            Dictionary<IconsAllRules, string> iconToolTips = new Dictionary<IconsAllRules, string>();
            // Whatever GetString returns is stored unchanged. A repeated key makes Add throw
            // ArgumentException, which ends construction of the table.
            iconToolTips.Add(IconsAllRules.NoIcon, SyvoRiaLocalizer.GetString(SyvoRiaStringId.ConditionalFormattingIconSetToolTips_NoIcon));
            iconToolTips.Add(IconsAllRules.GreenUpArrow, SyvoRiaLocalizer.GetString(SyvoRiaStringId.ConditionalFormattingIconSetToolTips_GreenUpArrow));
            iconToolTips.Add(IconsAllRules.YellowSideArrow, SyvoRiaLocalizer.GetString(SyvoRiaStringId.ConditionalFormattingIconSetToolTips_YellowSideArrow));
            iconToolTips.Add(IconsAllRules.RedDownArrow, SyvoRiaLocalizer.GetString(SyvoRiaStringId.ConditionalFormattingIconSetToolTips_RedDownArrow));
            iconToolTips.Add(IconsAllRules.GrayUpArrow, SyvoRiaLocalizer.GetString(SyvoRiaStringId.ConditionalFormattingIconSetToolTips_GrayUpArrow));
            iconToolTips.Add(IconsAllRules.GraySideArrow, SyvoRiaLocalizer.GetString(SyvoRiaStringId.ConditionalFormattingIconSetToolTips_GraySideArrow));
            iconToolTips.Add(IconsAllRules.GrayDownArrow, SyvoRiaLocalizer.GetString(SyvoRiaStringId.ConditionalFormattingIconSetToolTips_GrayDownArrow));
            iconToolTips.Add(IconsAllRules.GreenFlag, SyvoRiaLocalizer.GetString(SyvoRiaStringId.ConditionalFormattingIconSetToolTips_GreenFlag));
            iconToolTips.Add(IconsAllRules.YellowFlag, SyvoRiaLocalizer.GetString(SyvoRiaStringId.ConditionalFormattingIconSetToolTips_YellowFlag));
            iconToolTips.Add(IconsAllRules.RedFlag, SyvoRiaLocalizer.GetString(SyvoRiaStringId.ConditionalFormattingIconSetToolTips_RedFlag));
            iconToolTips.Add(IconsAllRules.GreenCircle, SyvoRiaLocalizer.GetString(SyvoRiaStringId.ConditionalFormattingIconSetToolTips_GreenCircle));
            iconToolTips.Add(IconsAllRules.YellowCircle, SyvoRiaLocalizer.GetString(SyvoRiaStringId.ConditionalFormattingIconSetToolTips_YellowCircle));
            iconToolTips.Add(IconsAllRules.RedCircleWithBorder, SyvoRiaLocalizer.GetString(SyvoRiaStringId.ConditionalFormattingIconSetToolTips_RedCircleWithBorder));
            iconToolTips.Add(IconsAllRules.GreenTrafficLight, SyvoRiaLocalizer.GetString(SyvoRiaStringId.ConditionalFormattingIconSetToolTips_GreenTrafficLight));
            iconToolTips.Add(IconsAllRules.YellowTrafficLight, SyvoRiaLocalizer.GetString(SyvoRiaStringId.ConditionalFormattingIconSetToolTips_YellowTrafficLight));
            iconToolTips.Add(IconsAllRules.RedTrafficLight, SyvoRiaLocalizer.GetString(SyvoRiaStringId.ConditionalFormattingIconSetToolTips_RedTrafficLight));
            iconToolTips.Add(IconsAllRules.YellowTriangle, SyvoRiaLocalizer.GetString(SyvoRiaStringId.ConditionalFormattingIconSetToolTips_YellowTriangle));
            iconToolTips.Add(IconsAllRules.RedDiamond, SyvoRiaLocalizer.GetString(SyvoRiaStringId.ConditionalFormattingIconSetToolTips_RedDiamond));
            iconToolTips.Add(IconsAllRules.GreenCheckSymbol, SyvoRiaLocalizer.GetString(SyvoRiaStringId.ConditionalFormattingIconSetToolTips_GreenCheckSymbol));
            iconToolTips.Add(IconsAllRules.YellowExclamationSymbol, SyvoRiaLocalizer.GetString(SyvoRiaStringId.ConditionalFormattingIconSetToolTips_YellowExclamationSymbol));
            iconToolTips.Add(IconsAllRules.RedCrossSymbol, SyvoRiaLocalizer.GetString(SyvoRiaStringId.ConditionalFormattingIconSetToolTips_RedCrossSymbol));
            iconToolTips.Add(IconsAllRules.GreenCheck, SyvoRiaLocalizer.GetString(SyvoRiaStringId.ConditionalFormattingIconSetToolTips_GreenCheck));
            iconToolTips.Add(IconsAllRules.YellowExclamation, SyvoRiaLocalizer.GetString(SyvoRiaStringId.ConditionalFormattingIconSetToolTips_YellowExclamation));
            iconToolTips.Add(IconsAllRules.RedCross, SyvoRiaLocalizer.GetString(SyvoRiaStringId.ConditionalFormattingIconSetToolTips_RedCross));
            iconToolTips.Add(IconsAllRules.YellowUpInclineArrow, SyvoRiaLocalizer.GetString(SyvoRiaStringId.ConditionalFormattingIconSetToolTips_YellowUpInclineArrow));
            iconToolTips.Add(IconsAllRules.YellowDownInclineArrow, SyvoRiaLocalizer.GetString(SyvoRiaStringId.ConditionalFormattingIconSetToolTips_YellowDownInclineArrow));
            iconToolTips.Add(IconsAllRules.GrayUpInclineArrow, SyvoRiaLocalizer.GetString(SyvoRiaStringId.ConditionalFormattingIconSetToolTips_GrayUpInclineArrow));
            iconToolTips.Add(IconsAllRules.GrayDownInclineArrow, SyvoRiaLocalizer.GetString(SyvoRiaStringId.ConditionalFormattingIconSetToolTips_GrayDownInclineArrow));
            iconToolTips.Add(IconsAllRules.RedCircle, SyvoRiaLocalizer.GetString(SyvoRiaStringId.ConditionalFormattingIconSetToolTips_RedCircle));
            iconToolTips.Add(IconsAllRules.PinkCircle, SyvoRiaLocalizer.GetString(SyvoRiaStringId.ConditionalFormattingIconSetToolTips_PinkCircle));
            iconToolTips.Add(IconsAllRules.GrayCircle, SyvoRiaLocalizer.GetString(SyvoRiaStringId.ConditionalFormattingIconSetToolTips_GrayCircle));
            iconToolTips.Add(IconsAllRules.BlackCircle, SyvoRiaLocalizer.GetString(SyvoRiaStringId.ConditionalFormattingIconSetToolTips_BlackCircle));
            iconToolTips.Add(IconsAllRules.CircleWithOneWhiteQuarter, SyvoRiaLocalizer.GetString(SyvoRiaStringId.ConditionalFormattingIconSetToolTips_CircleWithOneWhiteQuarter));
            iconToolTips.Add(IconsAllRules.CircleWithTwoWhiteQuarters, SyvoRiaLocalizer.GetString(SyvoRiaStringId.ConditionalFormattingIconSetToolTips_CircleWithTwoWhiteQuarters));
            iconToolTips.Add(IconsAllRules.CircleWithThreeWhiteQuarters, SyvoRiaLocalizer.GetString(SyvoRiaStringId.ConditionalFormattingIconSetToolTips_CircleWithThreeWhiteQuarters));
            iconToolTips.Add(IconsAllRules.WhiteCircle, SyvoRiaLocalizer.GetString(SyvoRiaStringId.ConditionalFormattingIconSetToolTips_WhiteCircle));
            iconToolTips.Add(IconsAllRules.SignalMeterWithNoFilledBars, SyvoRiaLocalizer.GetString(SyvoRiaStringId.ConditionalFormattingIconSetToolTips_SignalMeterWithNoFilledBars));
            iconToolTips.Add(IconsAllRules.SignalMeterWithOneFilledBar, SyvoRiaLocalizer.GetString(SyvoRiaStringId.ConditionalFormattingIconSetToolTips_SignalMeterWithOneFilledBar));
            iconToolTips.Add(IconsAllRules.SignalMeterWithTwoFilledBars, SyvoRiaLocalizer.GetString(SyvoRiaStringId.ConditionalFormattingIconSetToolTips_SignalMeterWithTwoFilledBars));
            iconToolTips.Add(IconsAllRules.SignalMeterWithThreeFilledBars, SyvoRiaLocalizer.GetString(SyvoRiaStringId.ConditionalFormattingIconSetToolTips_SignalMeterWithThreeFilledBars));
            iconToolTips.Add(IconsAllRules.SignalMeterWithFourFilledBars, SyvoRiaLocalizer.GetString(SyvoRiaStringId.ConditionalFormattingIconSetToolTips_SignalMeterWithFourFilledBars));
            iconToolTips.Add(IconsAllRules.GoldStar, SyvoRiaLocalizer.GetString(SyvoRiaStringId.ConditionalFormattingIconSetToolTips_GoldStar));
            iconToolTips.Add(IconsAllRules.HalfGoldStar, SyvoRiaLocalizer.GetString(SyvoRiaStringId.ConditionalFormattingIconSetToolTips_HalfGoldStar));
            iconToolTips.Add(IconsAllRules.SilverStar, SyvoRiaLocalizer.GetString(SyvoRiaStringId.ConditionalFormattingIconSetToolTips_SilverStar));
            iconToolTips.Add(IconsAllRules.GreenUpTriangle, SyvoRiaLocalizer.GetString(SyvoRiaStringId.ConditionalFormattingIconSetToolTips_GreenUpTriangle));
            iconToolTips.Add(IconsAllRules.YellowDash, SyvoRiaLocalizer.GetString(SyvoRiaStringId.ConditionalFormattingIconSetToolTips_YellowDash));
            iconToolTips.Add(IconsAllRules.RedDownTriangle, SyvoRiaLocalizer.GetString(SyvoRiaStringId.ConditionalFormattingIconSetToolTips_RedDownTriangle));
            iconToolTips.Add(IconsAllRules.FourFilledBoxes, SyvoRiaLocalizer.GetString(SyvoRiaStringId.ConditionalFormattingIconSetToolTips_FourFilledBoxes));
            iconToolTips.Add(IconsAllRules.ThreeFilledBoxes, SyvoRiaLocalizer.GetString(SyvoRiaStringId.ConditionalFormattingIconSetToolTips_ThreeFilledBoxes));
            iconToolTips.Add(IconsAllRules.TwoFilledBoxes, SyvoRiaLocalizer.GetString(SyvoRiaStringId.ConditionalFormattingIconSetToolTips_TwoFilledBoxes));
            iconToolTips.Add(IconsAllRules.OneFilledBox, SyvoRiaLocalizer.GetString(SyvoRiaStringId.ConditionalFormattingIconSetToolTips_OneFilledBox));
            iconToolTips.Add(IconsAllRules.ZeroFilledBoxes, SyvoRiaLocalizer.GetString(SyvoRiaStringId.ConditionalFormattingIconSetToolTips_ZeroFilledBoxes));
            return iconToolTips;
        }

        /// <summary>
        /// Builds the table for pairs with no entry of their own in IconsInfo. Keys are unique, but
        /// six values repeat: RedDownArrow, GreenUpArrow, GrayDownArrow, GrayUpArrow, GreenCircle
        /// and BlackCircle each answer two pairs. As a result, this table cannot be inverted the
        /// way GetIcons inverts IconsInfo.
        /// </summary>
        static Dictionary<ConditionalFormattingCustomIcon, IconsAllRules> PopulateIconsUsedSeveralRules()
        {
            // Each key is a new ConditionalFormattingCustomIcon instance. A pair that a caller
            // builds separately finds its entry only if that type's Equals and GetHashCode compare
            // by set and position rather than by reference.
            Dictionary<ConditionalFormattingCustomIcon, IconsAllRules> iconsUsedSeveralRules = new Dictionary<ConditionalFormattingCustomIcon, IconsAllRules>();
            iconsUsedSeveralRules.Add(new ConditionalFormattingCustomIcon(IconSetType.Signs3, 2), IconsAllRules.GreenCircle);
            // For Arrows4 and ArrowsGray4, position 0 resolves to the down arrow and 3 to the up
            // arrow, the same members that IconsInfo files at positions 0 and 2 of Arrows3 and
            // ArrowsGray3.
            iconsUsedSeveralRules.Add(new ConditionalFormattingCustomIcon(IconSetType.Arrows4, 0), IconsAllRules.RedDownArrow);
            iconsUsedSeveralRules.Add(new ConditionalFormattingCustomIcon(IconSetType.Arrows4, 3), IconsAllRules.GreenUpArrow);
            iconsUsedSeveralRules.Add(new ConditionalFormattingCustomIcon(IconSetType.ArrowsGray4, 0), IconsAllRules.GrayDownArrow);
            iconsUsedSeveralRules.Add(new ConditionalFormattingCustomIcon(IconSetType.ArrowsGray4, 3), IconsAllRules.GrayUpArrow);
            // Rating4 position n resolves to the meter with n + 1 filled bars: (Rating4, 0) gives
            // one bar and (Rating4, 3) gives four. No Rating4 pair yields
            // SignalMeterWithNoFilledBars.
            iconsUsedSeveralRules.Add(new ConditionalFormattingCustomIcon(IconSetType.Rating4, 0), IconsAllRules.SignalMeterWithOneFilledBar);
            iconsUsedSeveralRules.Add(new ConditionalFormattingCustomIcon(IconSetType.Rating4, 1), IconsAllRules.SignalMeterWithTwoFilledBars);
            iconsUsedSeveralRules.Add(new ConditionalFormattingCustomIcon(IconSetType.Rating4, 2), IconsAllRules.SignalMeterWithThreeFilledBars);
            iconsUsedSeveralRules.Add(new ConditionalFormattingCustomIcon(IconSetType.Rating4, 3), IconsAllRules.SignalMeterWithFourFilledBars);
            // TrafficLights4 runs from BlackCircle at 0 up to GreenCircle at 3. It reuses
            // BlackCircle from RedToBlack4 and the three circles of TrafficLights13.
            iconsUsedSeveralRules.Add(new ConditionalFormattingCustomIcon(IconSetType.TrafficLights4, 0), IconsAllRules.BlackCircle);
            iconsUsedSeveralRules.Add(new ConditionalFormattingCustomIcon(IconSetType.TrafficLights4, 1), IconsAllRules.RedCircleWithBorder);
            iconsUsedSeveralRules.Add(new ConditionalFormattingCustomIcon(IconSetType.TrafficLights4, 2), IconsAllRules.YellowCircle);
            iconsUsedSeveralRules.Add(new ConditionalFormattingCustomIcon(IconSetType.TrafficLights4, 3), IconsAllRules.GreenCircle);
            // Arrows5 and ArrowsGray5 are covered for positions 0 to 4, and none of their pairs
            // appear in IconsInfo. Position 2 is the side arrow, while 1 and 3 are the incline
            // arrows that IconsInfo files under the four-icon sets.
            iconsUsedSeveralRules.Add(new ConditionalFormattingCustomIcon(IconSetType.Arrows5, 0), IconsAllRules.RedDownArrow);
            iconsUsedSeveralRules.Add(new ConditionalFormattingCustomIcon(IconSetType.Arrows5, 1), IconsAllRules.YellowDownInclineArrow);
            iconsUsedSeveralRules.Add(new ConditionalFormattingCustomIcon(IconSetType.Arrows5, 2), IconsAllRules.YellowSideArrow);
            iconsUsedSeveralRules.Add(new ConditionalFormattingCustomIcon(IconSetType.Arrows5, 3), IconsAllRules.YellowUpInclineArrow);
            iconsUsedSeveralRules.Add(new ConditionalFormattingCustomIcon(IconSetType.Arrows5, 4), IconsAllRules.GreenUpArrow);
            iconsUsedSeveralRules.Add(new ConditionalFormattingCustomIcon(IconSetType.ArrowsGray5, 0), IconsAllRules.GrayDownArrow);
            iconsUsedSeveralRules.Add(new ConditionalFormattingCustomIcon(IconSetType.ArrowsGray5, 1), IconsAllRules.GrayDownInclineArrow);
            iconsUsedSeveralRules.Add(new ConditionalFormattingCustomIcon(IconSetType.ArrowsGray5, 2), IconsAllRules.GraySideArrow);
            iconsUsedSeveralRules.Add(new ConditionalFormattingCustomIcon(IconSetType.ArrowsGray5, 3), IconsAllRules.GrayUpInclineArrow);
            iconsUsedSeveralRules.Add(new ConditionalFormattingCustomIcon(IconSetType.ArrowsGray5, 4), IconsAllRules.GrayUpArrow);
            // Quarters5 positions 0 to 3 already have entries in IconsInfo, so only position 4
            // needs one here.
            iconsUsedSeveralRules.Add(new ConditionalFormattingCustomIcon(IconSetType.Quarters5, 4), IconsAllRules.BlackCircle);
            return iconsUsedSeveralRules;
        }

        /// <summary>
        /// Reverse lookup over IconsInfo. It walks the keys and returns the first member whose
        /// stored pair equals the argument, so (Flags3, 1) returns YellowFlag. The cost grows with
        /// the table, since each step fetches the table again through the property and indexes it.
        /// Pairs held only in the several-rules table, such as (Arrows5, 0), find no match here.
        /// </summary>
        public static IconsAllRules GetIcons(ConditionalFormattingCustomIcon custonIconType)
        {
            // Keys has no guaranteed order, but every pair in IconsInfo is distinct, so at most
            // one key can match and the order never changes the result.
            foreach (IconsAllRules item in IconsInfo.Keys)
                if (IconsInfo[item].Equals(custonIconType))
                    return item;
            // Reached when no key matches, for example (Arrows5, 0) or any Rating4 pair. The
            // return below runs only if ThrowInternalException returns, and then it yields NoIcon.
            Office.Utils.Exceptions.ThrowInternalException();
            return IconsAllRules.NoIcon;
        }

        /// <summary>
        /// Resolves a pair that has no entry of its own in IconsInfo; for example, (TrafficLights4,
        /// 1) gives RedCircleWithBorder. Unlike GetIcons, this method has no fallback. A pair
        /// absent from this table, including every pair that IconsInfo does list, makes the
        /// Dictionary indexer throw KeyNotFoundException, since the two tables share no pair.
        /// </summary>
        public static IconsAllRules GetCorrectIconUsedSeveralRules(ConditionalFormattingCustomIcon customIconType)
        {
            // Reads the private field's Value directly because this table has no property of its
            // own. Every value it can return is a member that IconsInfo and IconToolTips also
            // list, so the result can be passed straight to either.
            return iconsUsedSeveralRules.Value[customIconType];
        }
    }
}
