/*
 * Exposes character formatting (font names, theme fonts, size, styles, spacing, script, underline,
 * colors, language) as public nullable properties and forwards each read and write to a pair of
 * abstract Get…Core/Set…Core hooks that subclasses bind to the model. A null from a getter means
 * the value is not determined, and a null passed to a setter is ignored. A setter calls
 * RaiseChanged only when its Core hook returns true, so assigning an unchanged value raises
 * nothing. Each formatting property, Reset and Assign first calls CheckValid, so once IsValid is
 * false these members fail until it is set true again. Values the model stores in half points are
 * converted to and from points here.
 */
using System;
using System.Drawing;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Utils;
using CYMENEX.IxriVik.Localization;
using CYMENEX.Utils;
namespace CYMENEX.IxriVik.API.Native.Implementation {
	#region NativeCharacterPropertiesBase (abstract class)
	[System.CLSCompliant(false)]
	public abstract class NativeCharacterPropertiesBase : CharacterPropertiesBase {
		/// <summary>
		/// Starts true and is changed only through IsValid; CheckValid reads it before nearly every
		/// operation.
		/// </summary>
		bool isValid = true;
		protected NativeCharacterPropertiesBase() {
		}
		#region Properties
		/// <summary>
		/// Not guarded by CheckValid, so the flag can still be read and restored after the object
		/// has been marked invalid.
		/// </summary>
		public bool IsValid { get { return isValid; } set { isValid = value; } }
		protected abstract DocumentModel DocumentModel { get; }
		#region FontName
		protected abstract string GetFontNameCore();
		protected abstract bool SetFontNameCore(string value);
		public string FontName {
			get {
				CheckValid();
				return GetFontNameCore();
			}
			set {
				CheckValid();
				// A null or empty name is treated as no request: nothing is stored and no change
				// is raised. The other four font-name setters follow the same rule.
				if (String.IsNullOrEmpty(value))
					return;
				if (SetFontNameCore(value))
					RaiseChanged();
			}
		}
		#endregion
		#region FontNameAscii
		protected abstract string GetFontNameAsciiCore();
		protected abstract bool SetFontNameAsciiCore(string value);
		public string FontNameAscii {
			get {
				CheckValid();
				return GetFontNameAsciiCore();
			}
			set {
				CheckValid();
				if (String.IsNullOrEmpty(value))
					return;
				if (SetFontNameAsciiCore(value))
					RaiseChanged();
			}
		}
		#endregion
		#region FontNameHighAnsi
		protected abstract string GetFontNameHighAnsiCore();
		protected abstract bool SetFontNameHighAnsiCore(string value);
		public string FontNameHighAnsi {
			get {
				CheckValid();
				return GetFontNameHighAnsiCore();
			}
			set {
				CheckValid();
				if (String.IsNullOrEmpty(value))
					return;
				if (SetFontNameHighAnsiCore(value))
					RaiseChanged();
			}
		}
		#endregion
		#region FontNameComplexScript
		protected abstract string GetFontNameComplexScriptCore();
		protected abstract bool SetFontNameComplexScriptCore(string value);
		public string FontNameComplexScript {
			get {
				CheckValid();
				return GetFontNameComplexScriptCore();
			}
			set {
				CheckValid();
				if (String.IsNullOrEmpty(value))
					return;
				if (SetFontNameComplexScriptCore(value))
					RaiseChanged();
			}
		}
		#endregion
		#region FontNameEastAsia
		protected abstract string GetFontNameEastAsiaCore();
		protected abstract bool SetFontNameEastAsiaCore(string value);
		public string FontNameEastAsia {
			get {
				CheckValid();
				return GetFontNameEastAsiaCore();
			}
			set {
				CheckValid();
				if (String.IsNullOrEmpty(value))
					return;
				if (SetFontNameEastAsiaCore(value))
					RaiseChanged();
			}
		}
		#endregion
		#region ThemeFontAscii
		protected abstract ThemeFontType? GetThemeFontAsciiCore();
		protected abstract bool SetThemeFontAsciiCore(ThemeFontType value);
		public ThemeFont? ThemeFontAscii {
			get {
				CheckValid();
				// The model's ThemeFontType becomes the public ThemeFont by a plain enum cast,
				// which maps by underlying numeric value, so the two enums must keep matching
				// member values; the setters below cast back the same way.
				ThemeFontType? value = GetThemeFontAsciiCore();
				if (value.HasValue)
					return (ThemeFont)value.Value;
				else
					return null;
			}
			set {
				CheckValid();
				if (!value.HasValue)
					return;
				if (SetThemeFontAsciiCore((ThemeFontType)value.Value))
					RaiseChanged();
			}
		}
		#endregion
		#region ThemeFontHighAnsi
		protected abstract ThemeFontType? GetThemeFontHighAnsiCore();
		protected abstract bool SetThemeFontHighAnsiCore(ThemeFontType value);
		public ThemeFont? ThemeFontHighAnsi {
			get {
				CheckValid();
				ThemeFontType? value = GetThemeFontHighAnsiCore();
				if (value.HasValue)
					return (ThemeFont)value.Value;
				else
					return null;
			}
			set {
				CheckValid();
				if (!value.HasValue)
					return;
				if (SetThemeFontHighAnsiCore((ThemeFontType)value.Value))
					RaiseChanged();
			}
		}
		#endregion
		#region ThemeFontComplexScript
		protected abstract ThemeFontType? GetThemeFontComplexScriptCore();
		protected abstract bool SetThemeFontComplexScriptCore(ThemeFontType value);
		public ThemeFont? ThemeFontComplexScript {
			get {
				CheckValid();
				ThemeFontType? value = GetThemeFontComplexScriptCore();
				if (value.HasValue)
					return (ThemeFont)value.Value;
				else
					return null;
			}
			set {
				CheckValid();
				if (!value.HasValue)
					return;
				if (SetThemeFontComplexScriptCore((ThemeFontType)value.Value))
					RaiseChanged();
			}
		}
		#endregion
		#region ThemeFontEastAsia
		protected abstract ThemeFontType? GetThemeFontEastAsiaCore();
		protected abstract bool SetThemeFontEastAsiaCore(ThemeFontType value);
		public ThemeFont? ThemeFontEastAsia {
			get {
				CheckValid();
				ThemeFontType? value = GetThemeFontEastAsiaCore();
				if (value.HasValue)
					return (ThemeFont)value.Value;
				else
					return null;
			}
			set {
				CheckValid();
				if (!value.HasValue)
					return;
				if (SetThemeFontEastAsiaCore((ThemeFontType)value.Value))
					RaiseChanged();
			}
		}
		#endregion
		#region FontSize
		protected abstract int? GetDoubleFontSizeCore();
		protected abstract bool SetDoubleFontSizeCore(int value);
		public float? FontSize {
			get {
				CheckValid();
				// The model keeps twice the point size as an integer, so a stored 21 reads back as
				// 10.5 points.
				int? halfPointValue = GetDoubleFontSizeCore();
				if (halfPointValue != null)
					return halfPointValue / 2.0f;
				else
					return null;
			}
			set {
				CheckValid();
				if (!value.HasValue)
					return;
				// Size must be positive. Doubling then Math.Round uses round-half-to-even, so
				// 10.25 gives 20.5 and then 20 (reads back 10.0), while 10.75 gives 21.5 and then
				// 22 (reads back 11.0).
				Guard.ArgumentPositive(value.Value, "FontSize");
				if (SetDoubleFontSizeCore((int)Math.Round(value.Value * 2)))
					RaiseChanged();
			}
		}
		#endregion
		#region Bold
		protected abstract bool? GetFontBoldCore();
		protected abstract bool SetFontBoldCore(bool value);
		public bool? Bold {
			get {
				CheckValid();
				return GetFontBoldCore();
			}
			set {
				CheckValid();
				if (!value.HasValue)
					return;
				if (SetFontBoldCore(value.Value))
					RaiseChanged();
			}
		}
		#endregion
		#region Italic
		protected abstract bool? GetFontItalicCore();
		protected abstract bool SetFontItalicCore(bool value);
		public bool? Italic {
			get {
				CheckValid();
				return GetFontItalicCore();
			}
			set {
				CheckValid();
				if (!value.HasValue)
					return;
				if (SetFontItalicCore(value.Value))
					RaiseChanged();
			}
		}
		#endregion
		#region AllCaps
		protected abstract bool? GetAllCapsCore();
		protected abstract bool SetAllCapsCore(bool value);
		public bool? AllCaps {
			get {
				CheckValid();
				return GetAllCapsCore();
			}
			set {
				CheckValid();
				if (!value.HasValue)
					return;
				if (SetAllCapsCore(value.Value))
					RaiseChanged();
			}
		}
		#endregion
		#region SmallCaps
		protected abstract bool? GetSmallCapsCore();
		protected abstract bool SetSmallCapsCore(bool value);
		public bool? SmallCaps {
			get {
				CheckValid();
				return GetSmallCapsCore();
			}
			set {
				CheckValid();
				if (!value.HasValue)
					return;
				if (SetSmallCapsCore(value.Value))
					RaiseChanged();
			}
		}
		#endregion
		#region Spacing
		protected abstract int? GetSpacingCore();
		protected abstract bool SetSpacingCore(int value);
		public int? Spacing {
			get {
				CheckValid();
				// Unlike FontSize and Position, Spacing passes through in the model's own integer
				// unit with no half-point conversion and no range check.
				return GetSpacingCore();
			}
			set {
				CheckValid();
				if (!value.HasValue)
					return;
				if (SetSpacingCore(value.Value))
					RaiseChanged();
			}
		}
		#endregion
		#region KerningThreshold
		protected abstract int? GetKerningThresholdCore();
		protected abstract bool SetKerningThresholdCore(int value);
		public float? KerningThreshold {
			get {
				CheckValid();
				// Same half-point storage as FontSize: a stored 3 reads back as 1.5 points.
				int? halfPointValue = GetKerningThresholdCore();
				if (halfPointValue != null)
					return halfPointValue / 2.0f;
				else
					return null;
			}
			set {
				CheckValid();
				if (!value.HasValue)
					return;
				// Zero is accepted here, unlike FontSize; a threshold of 0.5 is stored as 1 and
				// 0.25 rounds to 0.
				Guard.ArgumentNonNegative(value.Value, "KerningThreshold");
				if (SetKerningThresholdCore((int)Math.Round(value.Value * 2)))
					RaiseChanged();
			}
		}
		#endregion
		#region Scale
		protected abstract int? GetScaleCore();
		protected abstract bool SetScaleCore(int value);
		public int? Scale {
			get {
				CheckValid();
				// Passed through as a raw integer in both directions, with no conversion or range
				// check.
				return GetScaleCore();
			}
			set {
				CheckValid();
				if (!value.HasValue)
					return;
				if (SetScaleCore(value.Value))
					RaiseChanged();
			}
		}
		#endregion
		#region Position
		protected abstract int? GetVerticalOffsetCore();
		protected abstract bool SetVerticalOffsetCore(int value);
		public float? Position {
			get {
				CheckValid();
				// Vertical offset also uses half points, e.g. a stored -7 reads back as -3.5.
				int? halfPointValue = GetVerticalOffsetCore();
				if (halfPointValue != null)
					return halfPointValue / 2.0f;
				else
					return null;
			}
			set {
				CheckValid();
				if (!value.HasValue)
					return;
				// No sign check is made, so a lowered position such as -3.5 points is stored as -7
				// half points.
				if (SetVerticalOffsetCore((int)Math.Round(value.Value * 2)))
					RaiseChanged();
			}
		}
		#endregion
		#region SnapToGrid
		protected abstract bool? GetSnapToGridCore();
		protected abstract bool SetSnapToGridCore(bool value);
		public bool? SnapToGrid {
			get {
				CheckValid();
				return GetSnapToGridCore();
			}
			set {
				CheckValid();
				if (!value.HasValue)
					return;
				if (SetSnapToGridCore(value.Value))
					RaiseChanged();
			}
		}
		#endregion
		#region Hidden
		protected abstract bool? GetHiddenCore();
		protected abstract bool SetHiddenCore(bool value);
		public bool? Hidden {
			get {
				CheckValid();
				return GetHiddenCore();
			}
			set {
				CheckValid();
				if (!value.HasValue)
					return;
				if (SetHiddenCore(value.Value))
					RaiseChanged();
			}
		}
		#endregion
		#region Superscript
		protected abstract Office.CharacterFormattingScript? GetFontScriptCore();
		protected abstract bool SetFontScriptCore(Office.CharacterFormattingScript value);
		/// <summary>
		/// Superscript and Subscript both read and write the one script value from
		/// GetFontScriptCore, so at most one of them reads true, and a null script makes both null.
		/// </summary>
		public bool? Superscript {
			get {
				CheckValid();
				CheckValid();
				Office.CharacterFormattingScript? value = GetFontScriptCore();
				if (value.HasValue)
					return value.Value == Office.CharacterFormattingScript.Superscript;
				else
					return null;
			}
			set {
				CheckValid();
				if (!value.HasValue)
					return;
				// Writing false stores Normal whatever the current script is, so setting
				// Superscript to false also clears an existing subscript.
				Office.CharacterFormattingScript newValue = value.Value ? Office.CharacterFormattingScript.Superscript : Office.CharacterFormattingScript.Normal;
				if (SetFontScriptCore(newValue))
					RaiseChanged();
			}
		}
		#endregion
		#region Subscript
		public bool? Subscript {
			get {
				CheckValid();
				// Reads the same shared script value as Superscript; a stored Superscript reads
				// here as false, not null.
				Office.CharacterFormattingScript? value = GetFontScriptCore();
				if (value.HasValue)
					return value.Value == Office.CharacterFormattingScript.Subscript;
				else
					return null;
			}
			set {
				CheckValid();
				if (!value.HasValue)
					return;
				// As with Superscript, writing false stores Normal, which also removes an existing
				// superscript.
				Office.CharacterFormattingScript newValue = value.Value ? Office.CharacterFormattingScript.Subscript : Office.CharacterFormattingScript.Normal;
				if (SetFontScriptCore(newValue))
					RaiseChanged();
			}
		}
		#endregion
		#region Underline
		protected abstract CYMENEX.IxriVik.Model.UnderlineType? GetUnderlineTypeCore();
		protected abstract bool SetUnderlineTypeCore(CYMENEX.IxriVik.Model.UnderlineType value);
		protected abstract bool? GetUnderlineWordsOnlyCore();
		protected abstract bool SetUnderlineWordsOnlyCore(bool value);
		public UnderlineType? Underline {
			get {
				CheckValid();
				CYMENEX.IxriVik.Model.UnderlineType? underlineType = GetUnderlineTypeCore();
				if (underlineType == null)
					return null;
				// The public UnderlineWordsOnly choice has no model type of its own; it is stored
				// as a Single underline plus the words-only flag, so for Single the subclass
				// resolves the public value from that flag, which may itself be null.
				if (underlineType == CYMENEX.IxriVik.Model.UnderlineType.Single)
 				    return CalculateActualUnderlineTypeForSingle(GetUnderlineWordsOnlyCore());
				else
				    return (UnderlineType)underlineType.Value;
			}
			set {
				CheckValid();
				if (!value.HasValue)
					return;
				bool operationPerformed = false;
				// Words-only is written as two model fields. The |= on the second call does not
				// short-circuit, so both hooks always run and a change from either one yields a
				// single RaiseChanged.
				if (value.Value == UnderlineType.UnderlineWordsOnly) {
					operationPerformed = SetUnderlineTypeCore(CYMENEX.IxriVik.Model.UnderlineType.Single);
					operationPerformed |= SetUnderlineWordsOnlyCore(true);
				}
				else {
					// A set words-only flag is cleared before the type is written, so switching
					// from words-only to, say, Double does not leave the flag behind; a null or
					// false flag is left untouched.
					bool? underlineWordsOnly = GetUnderlineWordsOnlyCore();
					if (underlineWordsOnly != null && underlineWordsOnly.Value)
						operationPerformed = SetUnderlineWordsOnlyCore(false);
					operationPerformed |= SetUnderlineTypeCore((CYMENEX.IxriVik.Model.UnderlineType)value.Value);
				}
				if (operationPerformed)
					RaiseChanged();
			}
		}
		/// <summary>
		/// Receives the words-only flag the Underline getter read alongside a Single type and
		/// returns the public underline value to report for that combination.
		/// </summary>
		protected abstract UnderlineType? CalculateActualUnderlineTypeForSingle(bool? underlineWordsOnly);
		#endregion
		#region Strikeout
		protected abstract CYMENEX.IxriVik.Model.StrikeoutType? GetStrikeoutTypeCore();
		protected abstract bool SetStrikeoutTypeCore(CYMENEX.IxriVik.Model.StrikeoutType value);
		public StrikeoutType? Strikeout {
			get {
				CheckValid();
				// Model and public strikeout enums are converted by numeric cast in both
				// directions, so their member values must line up.
				CYMENEX.IxriVik.Model.StrikeoutType? value = GetStrikeoutTypeCore();
				if (value.HasValue)
					return (StrikeoutType)value.Value;
				else
					return null;
			}
			set {
				CheckValid();
				if (!value.HasValue)
					return;
				if (SetStrikeoutTypeCore((CYMENEX.IxriVik.Model.StrikeoutType)value.Value))
					RaiseChanged();
			}
		}
		#endregion
		#region ForeColor
		protected abstract Color? GetForeColorCore();
		protected abstract bool SetForeColorCore(Color value);
		public Color? ForeColor {
			get {
				CheckValid();
				return GetForeColorCore();
			}
			set {
				CheckValid();
				if (!value.HasValue)
					return;
				// Only null is skipped; any Color value, including Color.Empty, is passed on to
				// the hook.
				if (SetForeColorCore(value.Value))
					RaiseChanged();
			}
		}
		#endregion
		#region UnderlineColor
		protected abstract Color? GetUnderlineColorCore();
		protected abstract bool SetUnderlineColorCore(Color value); 
		public Color? UnderlineColor {
			get {
				CheckValid();
				return GetUnderlineColorCore();
			}
			set {
				CheckValid();
				if (!value.HasValue)
					return;
				if (SetUnderlineColorCore(value.Value))
					RaiseChanged();
			}
		}
		#endregion
		#region BackColor
		protected abstract Color? GetBackColorCore();
		protected abstract bool SetBackColorCore(Color value);
		public Color? BackColor {
			get {
				CheckValid();
				return GetBackColorCore();
			}
			set {
				CheckValid();
				if (!value.HasValue)
					return;
				if (SetBackColorCore(value.Value))
					RaiseChanged();
			}
		}
		#endregion
		#region HighlightColor
		protected abstract Color? GetHighlightColorCore();
		protected abstract bool SetHighlightColorCore(Color value);
		public Color? HighlightColor {
			get {
				CheckValid();
				return GetHighlightColorCore();
			}
			set {
				CheckValid();
				if (!value.HasValue)
					return;
				if (SetHighlightColorCore(value.Value))
					RaiseChanged();
			}
		}
		#endregion
		#region Language
		protected abstract LangInfo? GetLanguageCore();
		protected abstract bool SetLanguageCore(LangInfo value);
		public LangInfo? Language {
			get {
				CheckValid();
				return GetLanguageCore();
			}
			set {
				CheckValid();
				if (!value.HasValue)
					return;
				if (SetLanguageCore(value.Value))
					RaiseChanged();
			}
		}
		#endregion
		#region NoProof
		protected abstract bool? GetNoProofCore();
		protected abstract bool SetNoProofCore(bool value);
		public bool? NoProof {
			get {
				CheckValid();
				return GetNoProofCore();
			}
			set {
				CheckValid();
				if (!value.HasValue)
					return;
				if (SetNoProofCore(value.Value))
					RaiseChanged();
			}
		}
		#endregion
		
		#endregion
		/// <summary>
		/// Called first by every formatting property, Reset and Assign; when the object has been
		/// invalidated it reports Msg_UseInvalidCharacterProperties through RichEditExceptions
		/// instead of touching the model.
		/// </summary>
		protected void CheckValid() {
			if (!isValid)
				RichEditExceptions.ThrowInvalidOperationException(IxriVikStringId.Msg_UseInvalidCharacterProperties);
		}
		#region Reset
		/// <summary>
		/// Virtual so subclasses can extend it; clears all use flags through ResetAllUseCore and
		/// raises one change only if that reports something was reset.
		/// </summary>
		public virtual void Reset() {
			CheckValid();
			if (ResetAllUseCore())
				RaiseChanged();
		}
		/// <summary>
		/// Resets only the properties named in the mask; the public mask is widened so that each
		/// reset clears every model field behind the public property.
		/// </summary>
		public void Reset(CharacterPropertiesMask mask) {
			CheckValid();
			// Underline is stored as a type plus a words-only flag, so resetting the type must
			// reset the flag too.
			if ((mask & CharacterPropertiesMask.UnderlineType) != 0)
				mask |= CharacterPropertiesMask.UseUnderlineWordsOnly;
			// The public mask is reinterpreted bit for bit as the model mask, so the flag values
			// of the two enums must coincide.
			CYMENEX.IxriVik.Model.CharacterFormattingOptions.Mask nativeMask = (CYMENEX.IxriVik.Model.CharacterFormattingOptions.Mask)mask;
			// Bold, italic and size each have a complex-script twin in the model; resetting Bold
			// alone, for example, also resets UseFontBoldComplexScript so that both script
			// variants fall back together.
			if ((nativeMask & CYMENEX.IxriVik.Model.CharacterFormattingOptions.Mask.UseFontBold) != 0)
				nativeMask |= CYMENEX.IxriVik.Model.CharacterFormattingOptions.Mask.UseFontBoldComplexScript;
			if ((nativeMask & CYMENEX.IxriVik.Model.CharacterFormattingOptions.Mask.UseFontItalic) != 0)
				nativeMask |= CYMENEX.IxriVik.Model.CharacterFormattingOptions.Mask.UseFontItalicComplexScript;
			if ((nativeMask & CYMENEX.IxriVik.Model.CharacterFormattingOptions.Mask.UseDoubleFontSize) != 0)
				nativeMask |= CYMENEX.IxriVik.Model.CharacterFormattingOptions.Mask.UseDoubleFontSizeComplexScript;
			// All widened bits go to ResetUseCore in one call, which gives at most one change
			// event however many flags were set.
			if (ResetUseCore(nativeMask))
				RaiseChanged();
		}
		protected abstract bool ResetAllUseCore();
		protected abstract bool ResetUseCore(CYMENEX.IxriVik.Model.CharacterFormattingOptions.Mask value);
		#endregion
		#region Assign
		/// <summary>
		/// Copies formatting from source through AssignCore and raises a single change only when
		/// AssignCore returns true.
		/// </summary>
		public void Assign(CharacterPropertiesBase source) {
			CheckValid();
			if (AssignCore(source))
				RaiseChanged();
		}
		protected abstract bool AssignCore(CharacterPropertiesBase value);
		#endregion
		/// <summary>
		/// Called at most once per public write or reset, and only after the Core hook has reported
		/// a change; subclasses decide how listeners are notified.
		/// </summary>
		protected internal abstract void RaiseChanged();
	}
	#endregion
}
