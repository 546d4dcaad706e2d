/*
 * Exposes the character formatting of the range that starts at from and spans length positions in
 * one piece table as typed get and set pairs. CreateAccessors builds one accessor per property
 * over that same range, each bound to a run property modifier. Getters return null when the runs
 * in the range disagree, and setters apply the value to the whole range and report whether a write
 * happened. Font name and theme font setters reset coupled accessors, while Assign and ResetAllUse
 * rebuild every accessor. Changed is raised through RaiseChanged, which the Style setter of
 * NativeCharacterProperties calls.
 */
using System;
using System.Drawing;
using CYMENEX.IxriVik.API.Internal;
using CYMENEX.Office;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.API.Native.Implementation.UnitConverters;
namespace CYMENEX.IxriVik.API.Native.Implementation {
    [System.CLSCompliant(false)]
	public class NativeCharacterPropertiesBaseImpl : NativeCharacterPropertiesBase, IDocumentModelModifier {
		#region Fields
		/// <summary>
		/// The range every accessor reads and writes is fixed for the object's life, so a different
		/// range needs a new instance.
		/// </summary>
		readonly DocumentLogPosition from;
		readonly int length;
		/// <summary>
		/// NativeCharacterProperties reads this through the StyleIndex property to map the runs'
		/// style index to a style object.
		/// </summary>
		PropertyAccessor<int?> styleIndex;
		/// <summary>
		/// This accessor is backed by RunFontNameSmartPropertyModifier rather than a simple
		/// modifier. Its setter and the four per-script and four theme font setters reset one
		/// another's accessors.
		/// </summary>
		PropertyAccessor<string> fontName;
		PropertyAccessor<string> fontNameAscii;
		PropertyAccessor<string> fontNameHighAnsi;
		PropertyAccessor<string> fontNameComplexScript;
		PropertyAccessor<string> fontNameEastAsia;
		PropertyAccessor<ThemeFontType?> themeFontAscii;
		PropertyAccessor<ThemeFontType?> themeFontHighAnsi;
		PropertyAccessor<ThemeFontType?> themeFontComplexScript;
		PropertyAccessor<ThemeFontType?> themeFontEastAsia;
		PropertyAccessor<bool?> fontBold;
		PropertyAccessor<bool?> fontItalic;
		PropertyAccessor<bool?> allCaps;
		PropertyAccessor<bool?> smallCaps;
		PropertyAccessor<int?> spacing;
		PropertyAccessor<int?> scale;
		PropertyAccessor<int?> kerningThreshold;
		PropertyAccessor<int?> verticalOffset;
		PropertyAccessor<bool?> snapToGrid;
		PropertyAccessor<bool?> hidden;
		PropertyAccessor<bool?> noProof;
		PropertyAccessor<Color?> foreColor;
		PropertyAccessor<Color?> underlineColor;
		PropertyAccessor<Color?> backColor;
		PropertyAccessor<Color?> highlightColor;
		PropertyAccessor<bool?> underlineWordsOnly;
		PropertyAccessor<CYMENEX.IxriVik.Model.UnderlineType?> fontUnderline;
		PropertyAccessor<CYMENEX.IxriVik.Model.StrikeoutType?> fontStrikeout;
		PropertyAccessor<LangInfo?> language;
		PropertyAccessor<System.Nullable<CYMENEX.Office.CharacterFormattingScript>> fontScript;
		PropertyAccessor<int?> doubleFontSize;
		/// <summary>
		/// This accessor is write only, since its GetValue throws; AssignCore is its only user
		/// here.
		/// </summary>
		PropertyAccessor<CharacterPropertiesBase> assignAccessor;
		/// <summary>
		/// ResetAllUseCore writes true to this accessor, while resetMaskAccessor takes a mask in
		/// ResetUseCore instead.
		/// </summary>
		PropertyAccessor<bool?> resetAccessor;
		PropertyAccessor<CharacterFormattingOptions.Mask?> resetMaskAccessor;
		/// <summary>
		/// This is the backing delegate of the Changed event; it is null while no handler is
		/// attached.
		/// </summary>
		EventHandler onChanged;
		#endregion
		internal static NativeCharacterPropertiesBaseImpl Create(PieceTable pieceTable, DocumentLogPosition from, int length) {
			return new NativeCharacterPropertiesBaseImpl(pieceTable, from, length);
		}
		/// <summary>
		/// No range check is made here. A zero or negative length yields accessors whose reads
		/// return null and whose writes return false, because CharactersPropertyAccessor and
		/// AssignCharacterPropertiesAccessor test length first.
		/// </summary>
		internal NativeCharacterPropertiesBaseImpl(PieceTable pieceTable, DocumentLogPosition from, int length) {
			Guard.ArgumentNotNull(pieceTable, "pieceTable");
			this.PieceTable = pieceTable;
			this.from = from;
			this.length = length;
			// This must run after PieceTable, from and length are set, because every accessor
			// copies them in its constructor.
			CreateAccessors();
		}
		PieceTable PieceTable { get; }
		/// <summary>
		/// The model is resolved through the piece table on each access rather than stored.
		/// </summary>
		protected override DocumentModel DocumentModel { get { return PieceTable.DocumentModel; } }
		public event EventHandler Changed {
			add { this.onChanged += value; }
			remove { this.onChanged -= value; }
		}
		/// <summary>
		/// Handlers are invoked synchronously with this object as sender and empty args; nothing
		/// happens when none are attached.
		/// </summary>
		protected internal override void RaiseChanged() {
			if (this.onChanged != null)
				this.onChanged(this, EventArgs.Empty);
		}
		/// <summary>
		/// Every accessor is replaced with a new one over the same range, so anything an old
		/// accessor held from an earlier read goes with the old instance.
		/// </summary>
		public void ResetCachedValues() {
			CreateAccessors();
		}
		protected PropertyAccessor<int?> StyleIndex { get { return styleIndex; } }
		/// <summary>
		/// Each field is reassigned, never mutated, which lets ResetCachedValues discard all
		/// accessor state in one call. Strings use CharactersSimplePropertyAccessor, while value
		/// types use CharactersSimpleValuePropertyAccessor so a mixed value can be reported as
		/// null.
		/// </summary>
		void CreateAccessors() {
			// Unlike the other accessors, this one builds its own modifier instead of taking one
			// from RunPropertyModifiers.
			this.fontName = new FontNameSmartPropertyAccessor(PieceTable, from, length);
			this.fontNameAscii = new CharactersSimplePropertyAccessor<string>(PieceTable, this.from, this.length, RunPropertyModifiers.FontNameAscii);
			this.fontNameHighAnsi = new CharactersSimplePropertyAccessor<string>(PieceTable, this.from, this.length, RunPropertyModifiers.FontNameHighAnsi);
			this.fontNameComplexScript = new CharactersSimplePropertyAccessor<string>(PieceTable, this.from, this.length, RunPropertyModifiers.FontNameComplexScript);
			this.fontNameEastAsia = new CharactersSimplePropertyAccessor<string>(PieceTable, this.from, this.length, RunPropertyModifiers.FontNameEastAsia);
			this.themeFontAscii = new CharactersSimpleValuePropertyAccessor<ThemeFontType>(PieceTable, this.from, this.length, RunPropertyModifiers.ThemeFontAscii);
			this.themeFontHighAnsi = new CharactersSimpleValuePropertyAccessor<ThemeFontType>(PieceTable, this.from, this.length, RunPropertyModifiers.ThemeFontHighAnsi);
			this.themeFontComplexScript = new CharactersSimpleValuePropertyAccessor<ThemeFontType>(PieceTable, this.from, this.length, RunPropertyModifiers.ThemeFontComplexScript);
			this.themeFontEastAsia = new CharactersSimpleValuePropertyAccessor<ThemeFontType>(PieceTable, this.from, this.length, RunPropertyModifiers.ThemeFontEastAsia);
			this.fontBold = new CharactersSimpleValuePropertyAccessor<bool>(PieceTable, this.from, this.length, RunPropertyModifiers.FontBold);
			this.fontItalic = new CharactersSimpleValuePropertyAccessor<bool>(PieceTable, this.from, this.length, RunPropertyModifiers.FontItalic);
			this.allCaps = new CharactersSimpleValuePropertyAccessor<bool>(PieceTable, this.from, this.length, RunPropertyModifiers.AllCaps);
			this.smallCaps = new CharactersSimpleValuePropertyAccessor<bool>(PieceTable, this.from, this.length, RunPropertyModifiers.SmallCaps);
			this.spacing = new CharactersSimpleValuePropertyAccessor<int>(PieceTable, this.from, this.length, RunPropertyModifiers.Spacing);
			this.kerningThreshold = new CharactersSimpleValuePropertyAccessor<int>(PieceTable, this.from, this.length, RunPropertyModifiers.KerningThreshold);
			this.scale = new CharactersSimpleValuePropertyAccessor<int>(PieceTable, this.from, this.length, RunPropertyModifiers.Scale);
			this.verticalOffset = new CharactersSimpleValuePropertyAccessor<int>(PieceTable, this.from, this.length, RunPropertyModifiers.VerticalOffset);
			this.snapToGrid = new CharactersSimpleValuePropertyAccessor<bool>(PieceTable, this.from, this.length, RunPropertyModifiers.SnapToGrid);
			this.hidden = new CharactersSimpleValuePropertyAccessor<bool>(PieceTable, this.from, this.length, RunPropertyModifiers.Hidden);
			this.noProof = new CharactersSimpleValuePropertyAccessor<bool>(PieceTable, this.from, this.length, RunPropertyModifiers.NoProof);
			this.foreColor = new CharactersSimpleValuePropertyAccessor<Color>(PieceTable, this.from, this.length, RunPropertyModifiers.ForeColor);
			this.underlineColor = new CharactersSimpleValuePropertyAccessor<Color>(PieceTable, this.from, this.length, RunPropertyModifiers.UnderlineColor);
			this.backColor = new CharactersSimpleValuePropertyAccessor<Color>(PieceTable, this.from, this.length, RunPropertyModifiers.BackColor);
			this.highlightColor = new CharactersSimpleValuePropertyAccessor<Color>(PieceTable, this.from, this.length, RunPropertyModifiers.HighlightColor);
			this.underlineWordsOnly = new CharactersSimpleValuePropertyAccessor<bool>(PieceTable, this.from, this.length, RunPropertyModifiers.UnderlineWordsOnly);
			this.fontUnderline = new CharactersSimpleValuePropertyAccessor<CYMENEX.IxriVik.Model.UnderlineType>(PieceTable, this.from, this.length, RunPropertyModifiers.UnderlineType);
			this.fontStrikeout = new CharactersSimpleValuePropertyAccessor<CYMENEX.IxriVik.Model.StrikeoutType>(PieceTable, this.from, this.length, RunPropertyModifiers.StrikeoutType);
			this.language = new CharactersSimpleValuePropertyAccessor<LangInfo>(PieceTable, this.from, this.length, RunPropertyModifiers.LanguageType);
			this.fontScript = new CharactersSimpleValuePropertyAccessor<CharacterFormattingScript>(PieceTable, this.from, this.length, RunPropertyModifiers.Script);
			this.doubleFontSize = new CharactersSimpleValuePropertyAccessor<int>(PieceTable, this.from, this.length, RunPropertyModifiers.DoubleFontSize);
			// This accessor takes no modifier, because AssignCharacterPropertiesAccessor builds a
			// new CharacterPropertiesModifier for each write.
			this.assignAccessor = new AssignCharacterPropertiesAccessor(PieceTable, this.from, this.length);
			this.resetAccessor = new CharactersSimpleValuePropertyAccessor<bool>(PieceTable, this.from, this.length, RunPropertyModifiers.ResetUse);
			this.resetMaskAccessor = new CharactersSimpleValuePropertyAccessor<CharacterFormattingOptions.Mask>(PieceTable, this.from, this.length, RunPropertyModifiers.ResetUseMask);
			// The Style getter reads this accessor; a null result means the range is empty or its
			// runs carry different style indexes.
			this.styleIndex = new CharactersSimpleValuePropertyAccessor<int>(PieceTable, this.from, this.length, RunPropertyModifiers.CharacterStyleIndex);
		}
		/// <summary>
		/// The result is null when the runs in the range disagree on the name or the length is not
		/// positive.
		/// </summary>
		protected override string GetFontNameCore() {
			return fontName.GetValue();
		}
		protected override bool SetFontNameCore(string value) {
			if (!fontName.SetValue(value))
				return false;
			// This point is reached only after a successful write, and the eight per-script name
			// and theme font accessors are reset so none keeps a value from before it. A failed
			// write returns false and leaves them alone.
			this.fontNameAscii.ResetCache();
			this.fontNameHighAnsi.ResetCache();
			this.fontNameComplexScript.ResetCache();
			this.fontNameEastAsia.ResetCache();
			this.themeFontAscii.ResetCache();
			this.themeFontHighAnsi.ResetCache();
			this.themeFontComplexScript.ResetCache();
			this.themeFontEastAsia.ResetCache();
			return true;
		}
		protected override string GetFontNameAsciiCore() {
			return fontNameAscii.GetValue();
		}
		/// <summary>
		/// Each per-script setter resets the combined fontName accessor and the theme font accessor
		/// of the same script, keeping both views of that script in step. The theme font setters
		/// below mirror this.
		/// </summary>
		protected override bool SetFontNameAsciiCore(string value) {
			if (fontNameAscii.SetValue(value)) {
				fontName.ResetCache();
				themeFontAscii.ResetCache();
				return true;
			} else
				return false;
		}
		protected override string GetFontNameHighAnsiCore() {
			return fontNameHighAnsi.GetValue();
		}
		protected override bool SetFontNameHighAnsiCore(string value) {
			if (fontNameHighAnsi.SetValue(value)) {
				fontName.ResetCache();
				themeFontHighAnsi.ResetCache();
				return true;
			} else
				return false;
		}
		protected override string GetFontNameComplexScriptCore() {
			return fontNameComplexScript.GetValue();
		}
		protected override bool SetFontNameComplexScriptCore(string value) {
			if (fontNameComplexScript.SetValue(value)) {
				fontName.ResetCache();
				themeFontComplexScript.ResetCache();
				return true;
			} else
				return false;
		}
		protected override string GetFontNameEastAsiaCore() {
			return fontNameEastAsia.GetValue();
		}
		protected override bool SetFontNameEastAsiaCore(string value) {
			if (fontNameEastAsia.SetValue(value)) {
				fontName.ResetCache();
				themeFontEastAsia.ResetCache();
				return true;
			} else
				return false;
		}
		protected override ThemeFontType? GetThemeFontAsciiCore() {
			return themeFontAscii.GetValue();
		}
		/// <summary>
		/// The value is non-nullable, so null cannot reach the accessor from here. On success,
		/// fontName and the same script's name accessor are reset.
		/// </summary>
		protected override bool SetThemeFontAsciiCore(ThemeFontType value) {
			if (themeFontAscii.SetValue(value)) {
				fontName.ResetCache();
				fontNameAscii.ResetCache();
				return true;
			} else
				return false;
		}
		protected override ThemeFontType? GetThemeFontHighAnsiCore() {
			return themeFontHighAnsi.GetValue();
		}
		protected override bool SetThemeFontHighAnsiCore(ThemeFontType value) {
			if (themeFontHighAnsi.SetValue(value)) {
				fontName.ResetCache();
				fontNameHighAnsi.ResetCache();
				return true;
			} else
				return false;
		}
		protected override ThemeFontType? GetThemeFontComplexScriptCore() {
			return themeFontComplexScript.GetValue();
		}
		protected override bool SetThemeFontComplexScriptCore(ThemeFontType value) {
			if (themeFontComplexScript.SetValue(value)) {
				fontName.ResetCache();
				fontNameComplexScript.ResetCache();
				return true;
			} else
				return false;
		}
		protected override ThemeFontType? GetThemeFontEastAsiaCore() {
			return themeFontEastAsia.GetValue();
		}
		protected override bool SetThemeFontEastAsiaCore(ThemeFontType value) {
			if (themeFontEastAsia.SetValue(value)) {
				fontName.ResetCache();
				fontNameEastAsia.ResetCache();
				return true;
			} else
				return false;
		}
		/// <summary>
		/// From here on, the pairs are plain. The getter returns the runs' shared value, and the
		/// setter returns the accessor's result. For example, a range over two runs with bold true
		/// reads true, but if one run has bold false, it reads null.
		/// </summary>
		protected override bool? GetFontBoldCore() {
			return fontBold.GetValue();
		}
		protected override bool SetFontBoldCore(bool value) {
			return fontBold.SetValue(value);
		}
		protected override bool? GetFontItalicCore() {
			return fontItalic.GetValue();
		}
		protected override bool SetFontItalicCore(bool value) {
			return fontItalic.SetValue(value);
		}
		protected override bool? GetAllCapsCore() {
			return allCaps.GetValue();
		}
		protected override bool SetAllCapsCore(bool value) {
			return allCaps.SetValue(value);
		}
		protected override bool? GetSmallCapsCore() {
			return smallCaps.GetValue();
		}
		protected override bool SetSmallCapsCore(bool value) {
			return smallCaps.SetValue(value);
		}
		/// <summary>
		/// Spacing, kerning threshold, scale, vertical offset and double font size pass int values
		/// to and from the runs as stored; no unit conversion is done in this class.
		/// </summary>
		protected override int? GetSpacingCore() {
			return spacing.GetValue();
		}
		protected override bool SetSpacingCore(int value) {
			return spacing.SetValue(value);
		}
		protected override int? GetKerningThresholdCore() {
			return kerningThreshold.GetValue();
		}
		protected override bool SetKerningThresholdCore(int value) {
			return kerningThreshold.SetValue(value);
		}
		protected override int? GetScaleCore() {
			return scale.GetValue();
		}
		protected override bool SetScaleCore(int value) {
			return scale.SetValue(value);
		}
		protected override int? GetVerticalOffsetCore() {
			return verticalOffset.GetValue();
		}
		protected override bool SetVerticalOffsetCore(int value) {
			return verticalOffset.SetValue(value);
		}
		protected override bool? GetSnapToGridCore() {
			return snapToGrid.GetValue();
		}
		protected override bool SetSnapToGridCore(bool value) {
			return snapToGrid.SetValue(value);
		}
		protected override bool? GetHiddenCore() {
			return hidden.GetValue();
		}
		protected override bool SetHiddenCore(bool value) {
			return hidden.SetValue(value);
		}
		protected override bool? GetNoProofCore() {
			return noProof.GetValue();
		}
		protected override bool SetNoProofCore(bool value) {
			return noProof.SetValue(value);
		}
		/// <summary>
		/// Script and language follow the same pattern; runs agree only when their values are equal
		/// under the type's own Equals.
		/// </summary>
		protected override CharacterFormattingScript? GetFontScriptCore() {
			return fontScript.GetValue();
		}
		protected override bool SetFontScriptCore(CharacterFormattingScript value) {
			return fontScript.SetValue(value);
		}
		protected override int? GetDoubleFontSizeCore() {
			return doubleFontSize.GetValue();
		}
		protected override bool SetDoubleFontSizeCore(int value) {
			return doubleFontSize.SetValue(value);
		}
		/// <summary>
		/// Colors are compared with Color.Equals, which also compares how the color was created.
		/// Two runs holding Color.Red and Color.FromArgb(255, 0, 0) therefore count as mixed, and
		/// the getter returns null.
		/// </summary>
		protected override Color? GetForeColorCore() {
			return foreColor.GetValue();
		}
		protected override bool SetForeColorCore(Color value) {
			return foreColor.SetValue(value);
		}
		protected override Color? GetBackColorCore() {
			return backColor.GetValue();
		}
		protected override bool SetBackColorCore(Color value) {
			return backColor.SetValue(value);
		}
		protected override Color? GetHighlightColorCore() {
			return highlightColor.GetValue();
		}
		protected override bool SetHighlightColorCore(Color value) {
			return highlightColor.SetValue(value);
		}
		protected override Color? GetUnderlineColorCore() {
			return underlineColor.GetValue();
		}
		protected override bool SetUnderlineColorCore(Color value) {
			return underlineColor.SetValue(value);
		}
		protected override CYMENEX.IxriVik.Model.StrikeoutType? GetStrikeoutTypeCore() {
			return fontStrikeout.GetValue();
		}
		protected override bool SetStrikeoutTypeCore(CYMENEX.IxriVik.Model.StrikeoutType value) {
			return fontStrikeout.SetValue(value);
		}
		protected override CYMENEX.IxriVik.Model.UnderlineType? GetUnderlineTypeCore() {
			return fontUnderline.GetValue();
		}
		protected override bool SetUnderlineTypeCore(CYMENEX.IxriVik.Model.UnderlineType value) {
			return fontUnderline.SetValue(value);
		}
		protected override bool? GetUnderlineWordsOnlyCore() {
			return underlineWordsOnly.GetValue();
		}
		protected override bool SetUnderlineWordsOnlyCore(bool value) {
			return underlineWordsOnly.SetValue(value);
		}
		protected override LangInfo? GetLanguageCore() {
			return language.GetValue();
		}
		protected override bool SetLanguageCore(LangInfo value) {
			return language.SetValue(value);
		}
		/// <summary>
		/// Success depends on HasModified, which ignores the piece table's final run. Only on
		/// success are all accessors rebuilt, because any property of the range may have changed;
		/// on false, nothing is rebuilt.
		/// </summary>
		protected override bool AssignCore(CharacterPropertiesBase value) {
			bool result = assignAccessor.SetValue(value);
			if (result)
				ResetCachedValues();
			return result;
		}
		protected override bool ResetAllUseCore() {
			// On success, every accessor is rebuilt, since all properties may now read
			// differently.
			bool result = resetAccessor.SetValue(true);
			if (result)
				ResetCachedValues();
			return result;
		}
		/// <summary>
		/// The mask write's result is returned directly, and this path rebuilds no accessors.
		/// </summary>
		protected override bool ResetUseCore(CharacterFormattingOptions.Mask value) {
			return resetMaskAccessor.SetValue(value);
		}
		/// <summary>
		/// The words-only flag maps to an underline type: true gives WordsOnly, false gives Single,
		/// and null from a mixed or empty range gives null.
		/// </summary>
		protected override UnderlineType? CalculateActualUnderlineTypeForSingle(bool? underlineWordsOnly) {
			if (!underlineWordsOnly.HasValue)
				return null;
			return underlineWordsOnly.Value ? UnderlineType.WordsOnly : UnderlineType.Single;
		}
	}
}
