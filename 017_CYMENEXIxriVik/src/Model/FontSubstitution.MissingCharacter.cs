/*
 * Splits a text run into pieces wherever its font cannot show a character, and gives each piece a
 * substitute font name or font slot. MissingCharacterFontSubstitutionStrategy decides, one
 * character at a time, whether the run's font lacks that character and which font to use instead.
 * RunFontSubstitution scans the run's text with a forward or backward iterator and asks a strategy
 * about each character. It records a SplitPosition each time the chosen value changes.
 * ApplyFontSubstitution and ApplyFontSlotSubstitution then split the run at those offsets and
 * write each value onto the matching new run, so positions must be computed on the run before it
 * is split.
 */
using System;
using System.Collections.Generic;
using System.Text;
using CYMENEX.Office.Drawing;

namespace CYMENEX.IxriVik.Model
{
    #region MissingCharacterFontSubstitutionStrategy
    /// <summary>
    /// Strategy whose property value is a font name. fontCharacterSet belongs to the run's own
    /// font. The two asciiAndHighAnsi fields are set only by the run-based constructor and stay
    /// null otherwise, which makes CalculateFontSubstitutionCore skip its shared-font step.
    /// </summary>
    public class MissingCharacterFontSubstitutionStrategy : FontSubstitutionStrategy<string> {
        readonly FontCache fontCache;
        readonly FontDescription fontDescription;
        readonly FontCharacterSet fontCharacterSet;
        readonly FontCharacterSet asciiAndHighAnsiCharacterSet;
        readonly string asciiAndHighAnsiFontName;

        /// <summary>
        /// Builds the description from the given name and style; the shared ASCII/high-ANSI
        /// fallback stays unset.
        /// </summary>
        public MissingCharacterFontSubstitutionStrategy(FontCache fontCache, string fontName,
            bool bold, bool italic) {
            this.fontCache = fontCache;
            this.fontDescription = new FontDescription(fontName, bold, italic);
            this.fontCharacterSet = fontCache.GetFontCharacterSet(fontDescription);
        }

        public MissingCharacterFontSubstitutionStrategy(TextRunBase run, FontCache fontCache) {
            this.fontCache = fontCache;
            this.fontDescription = run.FontDescription;
            this.fontCharacterSet = fontCache.GetFontCharacterSet(run.FontDescription);
            string ascii = run.FontNameAscii;
            string highAnsi = run.FontNameHighAnsi;
            // The shared fallback is kept only when both names are present and identical. For
            // example, ASCII "A" with high-ANSI "B" leaves both fields null. Its character set
            // uses the run's actual bold and italic.
            if (!String.IsNullOrEmpty(ascii) && !String.IsNullOrEmpty(highAnsi) && ascii == highAnsi) {
                this.asciiAndHighAnsiFontName = ascii;
                this.asciiAndHighAnsiCharacterSet = fontCache.GetFontCharacterSet(new FontDescription(ascii, run.ActualFontBold, run.ActualFontItalic));
            }
        }
        #region FontSubstitutionStrategy<string> members
        public override bool IsEqual(string value, string other) {
            return value ==other;
        }
        /// <summary>
        /// GetFontCharacterSet can give null, and ShouldSubstituteCore reads fontCharacterSet
        /// without a check, so IsValid is the test to make before asking about characters.
        /// </summary>
        public override bool IsValid() {
            return fontCharacterSet != null;
        }
        public override string GetInitialPropertyValue(TextRunBase run) {
            return run.FontName;
        }
        public override bool ShouldSubstitutePropertyValue(TextRunBase run, IFontSubstitutionIterator iterator) {
            return ShouldSubstituteCore(iterator.GetCurrentChar());
        }
        public bool ShouldSubstituteFont(char ch) {
            return ShouldSubstituteCore(ch);
        }
        /// <summary>
        /// A character needs substitution exactly when the run font's character set does not
        /// contain it.
        /// </summary>
        bool ShouldSubstituteCore(char ch) {
            return !fontCharacterSet.ContainsChar(ch);
        }
        /// <summary>
        /// First tries the document's configured substitution font for the run's font slot, using
        /// the run's actual bold and italic. It returns that name only if the font holds the
        /// character. An empty setting, a font lacking the character, or a slot outside the switch
        /// falls through to CalculateFontSubstitutionCore.
        /// </summary>
        public override string CalculateSubstitutedPropertyValue(TextRunBase run, IFontSubstitutionIterator iterator) {
            char ch = iterator.GetCurrentChar();
            switch (run.FontSlot) {
                case FontSlot.HighAnsi :
                    FontDescription highAnsiFontDesc = new FontDescription(run.DocumentModel.BehaviorOptions.FontSubstitution.HighAnsi, run.ActualFontBold, run.ActualFontItalic);
                    if (IsFontSuitable(highAnsiFontDesc, ch)) return highAnsiFontDesc.Name;
                    break;
                case FontSlot.Ascii :
                    FontDescription asciiFontDesc = new FontDescription(run.DocumentModel.BehaviorOptions.FontSubstitution.Ascii, run.ActualFontBold, run.ActualFontItalic);
                    if (IsFontSuitable(asciiFontDesc, ch)) return asciiFontDesc.Name;
                    break;
                case FontSlot.ComplexScript :
                    FontDescription complexFontDesc = new FontDescription(run.DocumentModel.BehaviorOptions.FontSubstitution.ComplexScript, run.ActualFontBold, run.ActualFontItalic);
                    if (IsFontSuitable(complexFontDesc, ch)) return complexFontDesc.Name;
                    break;
                case FontSlot.EastAsia :
                    FontDescription eastAsiaFontDesc = new FontDescription(run.DocumentModel.BehaviorOptions.FontSubstitution.EastAsia, run.ActualFontBold, run.ActualFontItalic);
                    if (IsFontSuitable(eastAsiaFontDesc, ch)) return eastAsiaFontDesc.Name;
                    break;
            }
            return CalculateFontSubstitutionCore(ch);
        }
        /// <summary>
        /// A null or empty name, or a font for which the cache has no character set, counts as
        /// unsuitable.
        /// </summary>
        bool IsFontSuitable(FontDescription fontDesc, char ch) {
            if (!String.IsNullOrEmpty(fontDesc.Name)) {
                FontCharacterSet fontCharacterSet = fontCache.GetFontCharacterSet(fontDesc);
                return fontCharacterSet != null && fontCharacterSet.ContainsChar(ch);
            }
            return false;
        }
        #endregion
        public string CalculateFontSubstitution(char ch) {
            return CalculateFontSubstitutionCore(ch);
        }
        /// <summary>
        /// Prefers the font shared by the ASCII and high-ANSI slots when it has the character.
        /// Otherwise the font cache searches for a font that can show it, starting from the run's
        /// font description.
        /// </summary>
        string CalculateFontSubstitutionCore(char ch) {
            if (asciiAndHighAnsiCharacterSet != null) {
                if (asciiAndHighAnsiCharacterSet.ContainsChar(ch) && !String.IsNullOrEmpty(asciiAndHighAnsiFontName))
                    return asciiAndHighAnsiFontName;
            }
            return fontCache.FindSubstituteFont(fontDescription, ch);
        }
    }
    #endregion 

    public static class RunFontSubstitution {
        #region CalculateSplitTextRunByCharsetBackwardScan<T>
        /// <summary>
        /// Returns null when the run cannot be split by charset or no character needs substitution.
        /// Positions are inserted at the front, so the list ends up ordered by From. Take text of
        /// length 5 whose last two characters map to X while the run font is A. The scan sees
        /// offset 4 (X, nothing recorded because 5 is the length), then 3 (X), then 2 (A, which
        /// records {3, X}), then 1 and 0. The end adds {0, A}, giving [{0, A}, {3, X}].
        /// </summary>
        public static IList<SplitPosition<T>> CalculateSplitTextRunByCharsetBackwardScan<T>(TextRunBase run, FontSubstitutionStrategy<T> substitution) {
            if (!run.SupportsSplitByCharset())
                return null;
            T initialPropertyValue = substitution.GetInitialPropertyValue(run);
            string text = run.GetTextFast(run.PieceTable.TextBuffer);
            BackwardFontSubstitutionIterator iterator = CreateBackwardIterator(substitution, run, text);
            if (iterator == null)
                return null;
            int textLength = text.Length;
            List<SplitPosition<T>> result = new List<SplitPosition<T>>();
            SplitPosition<T> position = new SplitPosition<T>();
            position.PropertyValue = initialPropertyValue;
            do {
                T propertyValue;
                if (substitution.ShouldSubstitutePropertyValue(run, iterator))
                    propertyValue = substitution.CalculateSubstitutedPropertyValue(run, iterator);
                else
                    propertyValue = initialPropertyValue;
                // A change at offset k closes the segment that began at k + 1. At the last
                // character k + 1 equals the length, so that empty segment is dropped.
                if (!substitution.IsEqual(propertyValue, position.PropertyValue)) {
                    if (iterator.Offset + 1 < textLength) {
                        position.From = iterator.Offset + 1;
                        result.Insert(0, position);
                    }
                    position = new SplitPosition<T>();
                    position.PropertyValue = propertyValue;
                }
            } while (iterator.MoveNext());
            // Adds the leading segment from 0 when a later segment was recorded or the leading
            // text itself took a new value. If neither holds, the empty list means no split is
            // needed.
            if ((result.Count > 0 && result[0].From != 0) || !substitution.IsEqual(position.PropertyValue, initialPropertyValue)) {
                position.From = 0;
                result.Insert(0, position);
            }
            return result;
        }
        #endregion

        #region CalculateSplitTextRunByCharsetForwardScan<T>
        /// <summary>
        /// The scan starts at the first character that needs substitution. The entry {0, initial}
        /// is kept only when that character is not at offset 0, so earlier text keeps the run's
        /// value. After that, each change of value appends a position at the current offset. The
        /// text above gives [{0, A}, {3, X}] here too.
        /// </summary>
        public static IList<SplitPosition<T>> CalculateSplitTextRunByCharsetForwardScan<T>(TextRunBase run, FontSubstitutionStrategy<T> substitution) {
            if (!run.SupportsSplitByCharset())
                return null;
            T initialPropertyValue = substitution.GetInitialPropertyValue(run);
            string text = run.GetTextFast(run.PieceTable.TextBuffer);
            ForwardFontSubstitutionIterator iterator = CreateForwardIterator(substitution, run, text);
            if (iterator == null)
                return null;
            List<SplitPosition<T>> result = new List<SplitPosition<T>>();
            SplitPosition<T> position = new SplitPosition<T>();
            position.PropertyValue = initialPropertyValue;
            position.From = 0;
            if(iterator.Offset != 0)
                result.Add(position);
            do {
                T propertyValue;
                if (substitution.ShouldSubstitutePropertyValue(run, iterator))
                    propertyValue = substitution.CalculateSubstitutedPropertyValue(run, iterator);
                else
                    propertyValue = initialPropertyValue;
                if (!substitution.IsEqual(propertyValue, position.PropertyValue)) {
                    position = new SplitPosition<T>();
                    position.From = iterator.Offset;
                    position.PropertyValue = propertyValue;
                    result.Add(position);
                }
            } while (iterator.MoveNext());
            return result;
        }
        #endregion

        #region SplitRunsByPositions
        /// <summary>
        /// More than four positions go to the piece table's multiple-split call in one step; four
        /// or fewer are split one at a time.
        /// </summary>
        static void SplitRunsByPositions<T>(PieceTable pieceTable, RunIndex runIndex, IList<SplitPosition<T>> positions) {
            if (positions.Count > 4)
                SplitRunsByPositionsMass(pieceTable, runIndex, positions);
            else
                SplitRunsByPositionsStraightForward(pieceTable, runIndex, positions);
        }

        static void SplitRunsByPositionsMass<T>(PieceTable pieceTable, RunIndex runIndex, IList<SplitPosition<T>> positions) {
            pieceTable.MultipleSplitTextRun(runIndex, positions);
        }

        /// <summary>
        /// Each call splits the run at runIndex, whose start stays put. Going from the largest
        /// offset down therefore keeps every remaining From inside that run. positions[0] is not
        /// split on, as it is taken to begin at offset 0.
        /// </summary>
        static void SplitRunsByPositionsStraightForward<T>(PieceTable pieceTable, RunIndex runIndex, IList<SplitPosition<T>> positions) {
            ParagraphIndex paragraphIndex = pieceTable.Runs[runIndex].Paragraph.Index;
            for (int i = positions.Count - 1; i >= 1; i--)
                pieceTable.SplitTextRun(paragraphIndex, runIndex, positions[i].From);
        }
        #endregion 
       
        /// <summary>
        /// Saves the CharacterFormatting capability and sets it to Default while splitting and
        /// naming. The finally block restores it even if an exception escapes. After the split, the
        /// run at runIndex + i holds the text of positions[i], and a name is written only where it
        /// differs. Returns positions.Count + 1.
        /// </summary>
        public static int ApplyFontSubstitution(PieceTable pieceTable, RunIndex runIndex, IList<SplitPosition<string>> positions) {
            DocumentCapabilitiesOptions capabilities = pieceTable.DocumentModel.DocumentCapabilities;
            DocumentCapability characterFormatting = capabilities.CharacterFormatting;
            capabilities.CharacterFormatting = DocumentCapability.Default;
            try {
                SplitRunsByPositions(pieceTable, runIndex, positions);
                for (int i = positions.Count - 1; i >= 0; i--) {
                    TextRunBase run = pieceTable.Runs[runIndex + i];
                    if (run.FontName != positions[i].PropertyValue)
                        run.SetSubstitutedFontName(positions[i].PropertyValue);
                }
                return positions.Count + 1;
            }
            finally {
                capabilities.CharacterFormatting = characterFormatting;
            }
        }

        public static int ApplyFontSlotSubstitution(PieceTable pieceTable, RunIndex runIndex, IList<SplitPosition<FontSlot>> positions) {
            // A single position at offset 0 covers the whole run, so only its slot is set and no
            // split is made. Any other list is split first.
            if (positions.Count > 1 || (positions.Count == 1 && positions[0].From != 0))
                SplitRunsByPositions(pieceTable, runIndex, positions);
            for (int i = positions.Count - 1; i >= 0; i--) {
                TextRunBase run = pieceTable.Runs[runIndex + i];
                if (run.FontSlot != positions[i].PropertyValue)
                    run.FontSlot = positions[i].PropertyValue;
            }
            return positions.Count + 1;
        }

        #region CreateIterator
        /// <summary>
        /// Advances to the first character the strategy wants to substitute and returns the
        /// iterator parked there, so the scans start at that character. Returns null if no
        /// character qualifies, which the scan methods turn into a null result.
        /// </summary>
        static ForwardFontSubstitutionIterator CreateForwardIterator<T>(FontSubstitutionStrategy<T> substitution, TextRunBase run, string text) {
            var iterator = new ForwardFontSubstitutionIterator(text);
            while (iterator.MoveNext())
                if (substitution.ShouldSubstitutePropertyValue(run, iterator))
                    return iterator;
            return null;
        }

        /// <summary>
        /// Same as CreateForwardIterator, but the search runs from the end of the text toward its
        /// start.
        /// </summary>
        static BackwardFontSubstitutionIterator CreateBackwardIterator<T>(FontSubstitutionStrategy<T> substitution, TextRunBase run, string text) {
            var iterator = new BackwardFontSubstitutionIterator(text);
            while (iterator.MoveNext())
                if (substitution.ShouldSubstitutePropertyValue(run, iterator))
                    return iterator;
            return null;
        }
        #endregion 
    }
}
