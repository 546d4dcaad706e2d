/*
 * Maps each kind of character-formatting change to the set of document-model actions that change
 * requires, using a flags array indexed by the integer value of the change type.
 * CreateCharacterFormattingChangeActionsTable fills the array once, while the type is being
 * initialized, and stores it in a static field. CalculateChangeActions then answers every query
 * with a single array read from that field. No per-document state is involved, so the same change
 * type always yields the same flags.
 */
using System;
using System.Collections.Generic;

namespace CYMENEX.IxriVik.Model {
	#region CharacterFormattingChangeActionsCalculator
	/// <summary>
	/// Stateless lookup class; all of its data lives in the static array built during type
	/// initialization.
	/// </summary>
	public static class CharacterFormattingChangeActionsCalculator {
		#region Fields
		/// <summary>
		/// A dictionary type keyed by change type with action flags as values; it adds no members
		/// beyond an empty constructor, and lookups here go through the array rather than this
		/// type.
		/// </summary>
		internal class CharacterFormattingChangeActionsTable : Dictionary<CharacterFormattingChangeType, DocumentModelChangeActions> {
			public CharacterFormattingChangeActionsTable() {
			}
		}
		/// <summary>
		/// Built once when the class is initialized and shared by all callers; the field is not
		/// readonly, so code in the assembly that replaces it or its elements changes what
		/// CalculateChangeActions returns.
		/// </summary>
		internal static DocumentModelChangeActions[] characterFormattingChangeActionsTable = CreateCharacterFormattingChangeActionsTable();
		#endregion
		/// <summary>
		/// Builds a new array on each call, with one slot per defined member of the change-type
		/// enum. Only the field initializer calls it here.
		/// </summary>
		internal static DocumentModelChangeActions[] CreateCharacterFormattingChangeActionsTable() {
			// The array length equals the number of defined enum members, so indexing by
			// (int)value works only when every value lies in 0..count-1. A value outside that
			// range throws IndexOutOfRangeException.
			DocumentModelChangeActions[] result = new DocumentModelChangeActions[Enum.GetValues(typeof(CharacterFormattingChangeType)).Length];
			// Any member not assigned below keeps the enum's zero default. Every entry that is
			// assigned, apart from None, includes both Redraw and
			// ResetCaretInputPositionFormatting.
			result[(int)CharacterFormattingChangeType.None] = DocumentModelChangeActions.None;
			// Font name, all caps, script, font size and bold get the full layout reset plus
			// SplitRunByCharset.
			result[(int)CharacterFormattingChangeType.FontName] = 
				DocumentModelChangeActions.Redraw |
				DocumentModelChangeActions.ResetPrimaryLayout |
				DocumentModelChangeActions.ResetSecondaryLayout |
				DocumentModelChangeActions.ResetSelectionLayout |
				DocumentModelChangeActions.ResetCaretInputPositionFormatting | 
				DocumentModelChangeActions.SplitRunByCharset;
			result[(int)CharacterFormattingChangeType.AllCaps] = 
				DocumentModelChangeActions.Redraw |
				DocumentModelChangeActions.ResetPrimaryLayout |
				DocumentModelChangeActions.ResetSecondaryLayout |
				DocumentModelChangeActions.ResetSelectionLayout |
				DocumentModelChangeActions.ResetCaretInputPositionFormatting | 
				DocumentModelChangeActions.SplitRunByCharset;
			result[(int)CharacterFormattingChangeType.Script] = 
				DocumentModelChangeActions.Redraw |
				DocumentModelChangeActions.ResetPrimaryLayout |
				DocumentModelChangeActions.ResetSecondaryLayout |
				DocumentModelChangeActions.ResetSelectionLayout |
				DocumentModelChangeActions.ResetCaretInputPositionFormatting | 
				DocumentModelChangeActions.SplitRunByCharset;
			result[(int)CharacterFormattingChangeType.FontSize] = 
				DocumentModelChangeActions.Redraw |
				DocumentModelChangeActions.ResetPrimaryLayout |
				DocumentModelChangeActions.ResetSecondaryLayout |
				DocumentModelChangeActions.ResetSelectionLayout |
				DocumentModelChangeActions.ResetCaretInputPositionFormatting | 
				DocumentModelChangeActions.SplitRunByCharset;
			result[(int)CharacterFormattingChangeType.Bold] = 
				DocumentModelChangeActions.Redraw |
				DocumentModelChangeActions.ResetPrimaryLayout |
				DocumentModelChangeActions.ResetSecondaryLayout |
				DocumentModelChangeActions.ResetSelectionLayout |
				DocumentModelChangeActions.ResetCaretInputPositionFormatting | 
				DocumentModelChangeActions.SplitRunByCharset;
			// From italic down to outline, entries get the same full reset as above but without
			// SplitRunByCharset. For example, CalculateChangeActions(Italic) returns
			// Redraw|ResetPrimaryLayout|ResetSecondaryLayout|ResetSelectionLayout|ResetCaretInputPositionFormatting.
			result[(int)CharacterFormattingChangeType.Italic] = 
				DocumentModelChangeActions.Redraw |
				DocumentModelChangeActions.ResetPrimaryLayout |
				DocumentModelChangeActions.ResetSecondaryLayout |
				DocumentModelChangeActions.ResetSelectionLayout |
				DocumentModelChangeActions.ResetCaretInputPositionFormatting;
			result[(int)CharacterFormattingChangeType.FontColor] = 
				DocumentModelChangeActions.Redraw |
				DocumentModelChangeActions.ResetPrimaryLayout |
				DocumentModelChangeActions.ResetSecondaryLayout |
				DocumentModelChangeActions.ResetSelectionLayout |
				DocumentModelChangeActions.ResetCaretInputPositionFormatting;
			result[(int)CharacterFormattingChangeType.FontBackColor] = 
				DocumentModelChangeActions.Redraw |
				DocumentModelChangeActions.ResetPrimaryLayout |
				DocumentModelChangeActions.ResetSecondaryLayout |
				DocumentModelChangeActions.ResetSelectionLayout |
				DocumentModelChangeActions.ResetCaretInputPositionFormatting;
			result[(int)CharacterFormattingChangeType.NoBreak] = 
				DocumentModelChangeActions.Redraw |
				DocumentModelChangeActions.ResetPrimaryLayout |
				DocumentModelChangeActions.ResetSecondaryLayout |
				DocumentModelChangeActions.ResetSelectionLayout |
				DocumentModelChangeActions.ResetCaretInputPositionFormatting;
			result[(int)CharacterFormattingChangeType.BackColor] = 
				DocumentModelChangeActions.Redraw |
				DocumentModelChangeActions.ResetPrimaryLayout |
				DocumentModelChangeActions.ResetSecondaryLayout |
				DocumentModelChangeActions.ResetSelectionLayout |
				DocumentModelChangeActions.ResetCaretInputPositionFormatting;
			result[(int)CharacterFormattingChangeType.Outline] = 
				DocumentModelChangeActions.Redraw |
				DocumentModelChangeActions.ResetPrimaryLayout |
				DocumentModelChangeActions.ResetSecondaryLayout |
				DocumentModelChangeActions.ResetSelectionLayout |
				DocumentModelChangeActions.ResetCaretInputPositionFormatting;
			// Strikeout type and highlight color leave out ResetPrimaryLayout but still reset the
			// secondary and selection layouts.
			result[(int)CharacterFormattingChangeType.StrikeoutType] = DocumentModelChangeActions.Redraw | DocumentModelChangeActions.ResetSecondaryLayout | DocumentModelChangeActions.ResetSelectionLayout | DocumentModelChangeActions.ResetCaretInputPositionFormatting;
			result[(int)CharacterFormattingChangeType.HighlightColor] = DocumentModelChangeActions.Redraw | DocumentModelChangeActions.ResetSecondaryLayout | DocumentModelChangeActions.ResetSelectionLayout | DocumentModelChangeActions.ResetCaretInputPositionFormatting;
			// Underline type and color, unlike strikeout type, also reset the primary layout.
			result[(int)CharacterFormattingChangeType.UnderlineType] = DocumentModelChangeActions.Redraw | DocumentModelChangeActions.ResetPrimaryLayout | DocumentModelChangeActions.ResetSecondaryLayout | DocumentModelChangeActions.ResetSelectionLayout | DocumentModelChangeActions.ResetCaretInputPositionFormatting;
			result[(int)CharacterFormattingChangeType.UnderlineColor] = DocumentModelChangeActions.Redraw | DocumentModelChangeActions.ResetPrimaryLayout | DocumentModelChangeActions.ResetSecondaryLayout | DocumentModelChangeActions.ResetSelectionLayout | DocumentModelChangeActions.ResetCaretInputPositionFormatting;
			// The lightest entries, word underline color, strikeout color and fore color, carry
			// only Redraw and ResetCaretInputPositionFormatting.
			result[(int)CharacterFormattingChangeType.WordUnderlineColor] = DocumentModelChangeActions.Redraw | DocumentModelChangeActions.ResetCaretInputPositionFormatting;
			// Word underline type, number spacing, old-style numbers and emboss add only
			// ResetSecondaryLayout to that minimal pair.
			result[(int)CharacterFormattingChangeType.WordUnderlineType] = DocumentModelChangeActions.Redraw | DocumentModelChangeActions.ResetSecondaryLayout | DocumentModelChangeActions.ResetCaretInputPositionFormatting;
			result[(int)CharacterFormattingChangeType.StrikeoutColor] = DocumentModelChangeActions.Redraw | DocumentModelChangeActions.ResetCaretInputPositionFormatting;
			result[(int)CharacterFormattingChangeType.ForeColor] = DocumentModelChangeActions.Redraw | DocumentModelChangeActions.ResetCaretInputPositionFormatting;
			result[(int)CharacterFormattingChangeType.NumberSpacing] = DocumentModelChangeActions.Redraw | DocumentModelChangeActions.ResetSecondaryLayout | DocumentModelChangeActions.ResetCaretInputPositionFormatting;
			result[(int)CharacterFormattingChangeType.OldStyleNums] = DocumentModelChangeActions.Redraw | DocumentModelChangeActions.ResetSecondaryLayout | DocumentModelChangeActions.ResetCaretInputPositionFormatting;
			// Hidden gets the full reset without SplitRunByCharset.
			result[(int)CharacterFormattingChangeType.Hidden] = 
				DocumentModelChangeActions.Redraw |
				DocumentModelChangeActions.ResetPrimaryLayout |
				DocumentModelChangeActions.ResetSecondaryLayout |
				DocumentModelChangeActions.ResetSelectionLayout | 
				DocumentModelChangeActions.ResetCaretInputPositionFormatting;
			// This entry is the full reset plus ValidateSelectionInterval, with no
			// SplitRunByCharset.
			result[(int)CharacterFormattingChangeType.StrikeoutWordsOnly] =
				DocumentModelChangeActions.Redraw |
				DocumentModelChangeActions.ResetPrimaryLayout |
				DocumentModelChangeActions.ResetSecondaryLayout |
				DocumentModelChangeActions.ResetSelectionLayout | 
				DocumentModelChangeActions.ResetCaretInputPositionFormatting |
				DocumentModelChangeActions.ValidateSelectionInterval;
			// Unlike StrikeoutWordsOnly, this entry adds SplitRunByCharset rather than
			// ValidateSelectionInterval.
			result[(int)CharacterFormattingChangeType.UnderlineWordsOnly] =
				DocumentModelChangeActions.Redraw |
				DocumentModelChangeActions.ResetPrimaryLayout |
				DocumentModelChangeActions.ResetSecondaryLayout |
				DocumentModelChangeActions.ResetSelectionLayout |
				DocumentModelChangeActions.ResetCaretInputPositionFormatting |
				DocumentModelChangeActions.SplitRunByCharset;
			// Combines both extras, so it carries the full reset, ValidateSelectionInterval and
			// SplitRunByCharset.
			result[(int)CharacterFormattingChangeType.StrikeoutWordsOnlyWithUnderlining] =
				DocumentModelChangeActions.Redraw |
				DocumentModelChangeActions.ResetPrimaryLayout |
				DocumentModelChangeActions.ResetSecondaryLayout |
				DocumentModelChangeActions.ResetSelectionLayout |
				DocumentModelChangeActions.ResetCaretInputPositionFormatting |
				DocumentModelChangeActions.ValidateSelectionInterval |
				DocumentModelChangeActions.SplitRunByCharset;
			// The only entry besides the next one that carries ResetUncheckedIntervals. It leaves
			// out the primary and selection layout resets.
			result[(int)CharacterFormattingChangeType.UnderlineDoubled] = 
				DocumentModelChangeActions.Redraw |
				DocumentModelChangeActions.ResetSecondaryLayout |
				DocumentModelChangeActions.ResetCaretInputPositionFormatting |
				DocumentModelChangeActions.ResetUncheckedIntervals;
			// Full reset plus ResetUncheckedIntervals and ValidateSelectionInterval, without
			// SplitRunByCharset.
			result[(int)CharacterFormattingChangeType.StrikeoutWordsOnlyWithDoubleUnderlining] =
				DocumentModelChangeActions.Redraw |
				DocumentModelChangeActions.ResetPrimaryLayout |
				DocumentModelChangeActions.ResetSecondaryLayout |
				DocumentModelChangeActions.ResetSelectionLayout |
				DocumentModelChangeActions.ResetCaretInputPositionFormatting |
				DocumentModelChangeActions.ResetUncheckedIntervals |
				DocumentModelChangeActions.ValidateSelectionInterval;
			// Emboss gets the light Redraw/ResetSecondaryLayout/ResetCaretInputPositionFormatting
			// set, while Engrave on the next line gets the full reset.
			result[(int)CharacterFormattingChangeType.Emboss] = DocumentModelChangeActions.Redraw | DocumentModelChangeActions.ResetSecondaryLayout | DocumentModelChangeActions.ResetCaretInputPositionFormatting;
			// Engrave, kerning, position, shadow, underline, underscore and display option all
			// share the full reset without SplitRunByCharset.
			result[(int)CharacterFormattingChangeType.Engrave] =
				DocumentModelChangeActions.Redraw |
				DocumentModelChangeActions.ResetPrimaryLayout |
				DocumentModelChangeActions.ResetSecondaryLayout |
				DocumentModelChangeActions.ResetSelectionLayout |
				DocumentModelChangeActions.ResetCaretInputPositionFormatting;
			result[(int)CharacterFormattingChangeType.Kerning] =
				DocumentModelChangeActions.Redraw |
				DocumentModelChangeActions.ResetPrimaryLayout |
				DocumentModelChangeActions.ResetSecondaryLayout |
				DocumentModelChangeActions.ResetSelectionLayout |
				DocumentModelChangeActions.ResetCaretInputPositionFormatting;
			result[(int)CharacterFormattingChangeType.Position] =
				DocumentModelChangeActions.Redraw |
				DocumentModelChangeActions.ResetPrimaryLayout |
				DocumentModelChangeActions.ResetSecondaryLayout |
				DocumentModelChangeActions.ResetSelectionLayout |
				DocumentModelChangeActions.ResetCaretInputPositionFormatting;
			result[(int)CharacterFormattingChangeType.Shadow] =
				DocumentModelChangeActions.Redraw |
				DocumentModelChangeActions.ResetPrimaryLayout |
				DocumentModelChangeActions.ResetSecondaryLayout |
				DocumentModelChangeActions.ResetSelectionLayout |
				DocumentModelChangeActions.ResetCaretInputPositionFormatting;
			result[(int)CharacterFormattingChangeType.Underline] =
				DocumentModelChangeActions.Redraw |
				DocumentModelChangeActions.ResetPrimaryLayout |
				DocumentModelChangeActions.ResetSecondaryLayout |
				DocumentModelChangeActions.ResetSelectionLayout |
				DocumentModelChangeActions.ResetCaretInputPositionFormatting;
			result[(int)CharacterFormattingChangeType.Underscore] =
				DocumentModelChangeActions.Redraw |
				DocumentModelChangeActions.ResetPrimaryLayout |
				DocumentModelChangeActions.ResetSecondaryLayout |
				DocumentModelChangeActions.ResetSelectionLayout |
				DocumentModelChangeActions.ResetCaretInputPositionFormatting;
			result[(int)CharacterFormattingChangeType.DisplayOption] =
				DocumentModelChangeActions.Redraw |
				DocumentModelChangeActions.ResetPrimaryLayout |
				DocumentModelChangeActions.ResetSecondaryLayout |
				DocumentModelChangeActions.ResetSelectionLayout |
				DocumentModelChangeActions.ResetCaretInputPositionFormatting;
			// Small caps returns to the full reset with SplitRunByCharset, the same as the entries
			// near the top.
			result[(int)CharacterFormattingChangeType.SmallCaps] =
				DocumentModelChangeActions.Redraw |
				DocumentModelChangeActions.ResetPrimaryLayout |
				DocumentModelChangeActions.ResetSecondaryLayout |
				DocumentModelChangeActions.ResetSelectionLayout |
				DocumentModelChangeActions.ResetCaretInputPositionFormatting |
				DocumentModelChangeActions.SplitRunByCharset;
			// The three language entries and Cs all share the full reset with SplitRunByCharset.
			result[(int)CharacterFormattingChangeType.LangInfo] =
				DocumentModelChangeActions.Redraw |
				DocumentModelChangeActions.ResetPrimaryLayout |
				DocumentModelChangeActions.ResetSecondaryLayout |
				DocumentModelChangeActions.ResetSelectionLayout |
				DocumentModelChangeActions.ResetCaretInputPositionFormatting |
				DocumentModelChangeActions.SplitRunByCharset;
			result[(int)CharacterFormattingChangeType.LangInfoComplexScripts] =
				DocumentModelChangeActions.Redraw |
				DocumentModelChangeActions.ResetPrimaryLayout |
				DocumentModelChangeActions.ResetSecondaryLayout |
				DocumentModelChangeActions.ResetSelectionLayout |
				DocumentModelChangeActions.ResetCaretInputPositionFormatting |
				DocumentModelChangeActions.SplitRunByCharset;
			result[(int)CharacterFormattingChangeType.LangInfoEastAsia] =
				DocumentModelChangeActions.Redraw |
				DocumentModelChangeActions.ResetPrimaryLayout |
				DocumentModelChangeActions.ResetSecondaryLayout |
				DocumentModelChangeActions.ResetSelectionLayout |
				DocumentModelChangeActions.ResetCaretInputPositionFormatting |
				DocumentModelChangeActions.SplitRunByCharset;
			result[(int)CharacterFormattingChangeType.Cs] =
				   DocumentModelChangeActions.Redraw |
				   DocumentModelChangeActions.ResetPrimaryLayout |
				   DocumentModelChangeActions.ResetSecondaryLayout |
				   DocumentModelChangeActions.ResetSelectionLayout |
				   DocumentModelChangeActions.ResetCaretInputPositionFormatting |
				   DocumentModelChangeActions.SplitRunByCharset;
			// The caller takes ownership of this new array; the static field keeps the single
			// instance built at initialization.
			return result;
		}
		/// <summary>
		/// Reads the precomputed flags in constant time, with no merging or validation. A change
		/// value whose integer is outside the array bounds throws IndexOutOfRangeException.
		/// </summary>
		public static DocumentModelChangeActions CalculateChangeActions(CharacterFormattingChangeType change) {
			return characterFormattingChangeActionsTable[(int)change];
		}
	}
	#endregion
}
