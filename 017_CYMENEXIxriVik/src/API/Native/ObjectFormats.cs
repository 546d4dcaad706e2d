/*
 * Declares the COM-visible object-model contracts for character formatting, character styles,
 * bookmarks, form-field checkboxes, ActiveX and chart objects, table auto-fit and abstract
 * numbering lists. Every character property is nullable or a string, so each setting can be left
 * without a value independently of the others. CharacterPropertiesMask gives these properties flag
 * bits, and Reset(mask) takes such a flag set. CharacterProperties and CharacterStyle both build
 * on CharacterPropertiesBase: the first adds a style link, the second a name, parent and linked
 * paragraph style.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Runtime.InteropServices;
using DocumentFormat = CYMENEX.IxriVik.DocumentFormat;
using CYMENEX.IxriVik.API.Native.Internal;
using CYMENEX.IxriVik.Commands;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Layout;
using CYMENEX.IxriVik.Utils;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Export.Doc;
using CYMENEX.Office;
using CYMENEX.Office.Layout;

namespace CYMENEX.IxriVik.API.Native {
	#region CharacterPropertiesBase (abstract class)
	/// <summary>
	/// Reset comes in two forms, with no argument or with a CharacterPropertiesMask whose flags
	/// line up with the properties below.
	/// </summary>
	[ComVisible(true)]
	public interface CharacterPropertiesBase {
		#region Properties
		string FontName { get; set; }
		string FontNameAscii { get; set; }
		string FontNameHighAnsi { get; set; }
		string FontNameComplexScript { get; set; }
		string FontNameEastAsia { get; set; }
		ThemeFont? ThemeFontAscii { get; set; }
		ThemeFont? ThemeFontHighAnsi { get; set; }
		ThemeFont? ThemeFontComplexScript { get; set; }
		ThemeFont? ThemeFontEastAsia { get; set; }
		float? FontSize { get; set; }
		bool? Bold { get; set; }
		bool? Italic { get; set; }
		bool? Superscript { get; set; }
		bool? Subscript { get; set; }
		bool? AllCaps { get; set; }
		bool? SmallCaps { get; set; }
		int? Spacing { get; set; }
		float? KerningThreshold { get; set; }
		int? Scale { get; set; }
		float? Position { get; set; }
		bool? SnapToGrid { get; set; }
		UnderlineType? Underline { get; set; }
		StrikeoutType? Strikeout { get; set; }
		Color? UnderlineColor { get; set; }
		Color? ForeColor { get; set; }
		Color? BackColor { get; set; }
		Color? HighlightColor { get; set; }
		bool? Hidden { get; set; }
		CYMENEX.IxriVik.Model.LangInfo? Language { get; set; }
		bool? NoProof { get; set; }
		#endregion
		void Reset();
		void Reset(CharacterPropertiesMask mask);
		void Assign(CharacterPropertiesBase source);
	}
	#endregion

	#region CharacterPropertiesMask
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2217")]
	[Flags]
	public enum CharacterPropertiesMask : long {
		None = 0x00000000,
		FontName = 1 << 0,
		/// <summary>
		/// Bits do not follow declaration order: FontName is bit 0, while the per-script font names
		/// take bits 22 to 25. Compare members by flag, not by position.
		/// </summary>
		FontNameAscii = 1 << 22,
		FontNameHighAnsi = 1 << 23,
		FontNameComplexScript = 1 << 24,
		FontNameEastAsia = 1 << 25,
		ThemeFontAscii = 1 << 26,
		ThemeFontHighAnsi = 1 << 27,
		ThemeFontComplexScript = 1 << 28,
		ThemeFontEastAsia = 1 << 29,
		FontSize = 1 << 1,
		Bold = 1 << 2,
		Italic = 1 << 3,
		StrikeoutType = 1 << 4,
		UnderlineType = 1 << 5,
		AllCaps = 1 << 6,
		/// <summary>
		/// SmallCaps through SnapToGrid shift a long literal, because bits 33 to 38 do not fit in
		/// an int; SmallCaps is 1L &lt;&lt; 33 = 8589934592.
		/// </summary>
		SmallCaps = 1L << 33,
		Spacing = 1L << 34,
		KerningThreshold = 1L << 35,
		Scale = 1L << 36,
		Position = 1L << 37,
		SnapToGrid = 1L << 38,
		/// <summary>
		/// ForeColor and the members after it go back to int shifts, all below bit 31, so they stay
		/// positive when widened to long.
		/// </summary>
		ForeColor = 1 << 7,
		BackColor = 1 << 8,
		UnderlineColor = 1 << 9,
		UseUnderlineWordsOnly = 1 << 11,
		Script = 1 << 13,
		Hidden = 1 << 14,
		Language = 1 << 15,
		NoProof = 1 << 16,
		HighlightColor = 1 << 18,
		/// <summary>
		/// All sets every bit except the sign bit, so it covers each member above; the highest bit
		/// used is 38.
		/// </summary>
		All = 0x7fffffffffffffff
	}
	#endregion

	#region CharacterProperties
	[ComVisible(true)]
	public interface CharacterProperties : CharacterPropertiesBase {
		#region Properties
		CharacterStyle Style { get; set; }
		#endregion
	}
	#endregion

	#region CharacterStyle
	[ComVisible(true)]
	public interface CharacterStyle : CharacterPropertiesBase {
		#region Properties
		string Name { get; set; }
		bool IsDeleted { get; }
		bool Primary { get; set; }
		/// <summary>
		/// Parent and LinkedStyle are settable, so the style hierarchy and the link to a paragraph
		/// style can both be changed through this interface.
		/// </summary>
		CharacterStyle Parent { get; set; }
		ParagraphStyle LinkedStyle { get; set; }
		#endregion
	}
	#endregion

	#region Bookmark
	[ComVisible(true)]
	public interface Bookmark {
		#region Properties
		string Name { get; }
		DocumentRange Range { get; }
		#endregion
	}
	#endregion

	#region ChartFormat
	/// <summary>
	/// Chart and Worksheet are typed as object, so callers must cast them to whatever concrete type
	/// the implementation returns.
	/// </summary>
	public interface ChartFormat {
		object Chart { get; }
		object Worksheet { get; }
	}
	#endregion

	public interface CheckBox : FormField {
		CheckBoxState State { get; set; }
		bool DefaultState { get; set; }
		float Size { get; set; }
		CheckBoxSizeMode SizeMode { get; set; }
	}

	#region CheckBoxSizeMode
	public enum CheckBoxSizeMode {
		Auto,
		Exact
	}
	#endregion

	#region CheckBoxState
	public enum CheckBoxState {
		Unchecked = 0,
		Checked = 1,
		/// <summary>
		/// Undefined is numbered 25, not 2, so code must not assume the states are consecutive.
		/// </summary>
		Undefined = 25
	}
	#endregion

	#region CheckBoxStateStyle
	public interface CheckBoxStateStyle {
		char Character { get; set; }
		string FontName { get; set; }
	}
	#endregion

	#region ActiveXControlType
	/// <summary>
	/// Members have no explicit values, so they are numbered 0 to 14 in order, CheckBox = 0 through
	/// Custom = 14. Inserting a member would shift every later number.
	/// </summary>
	public enum ActiveXControlType {
		CheckBox,
		ComboBox,
		CommandButton,
		Frame,
		Image,
		Label,
		ListBox,
		MultiPage,
		OptionButton,
		ScrollBar,
		SpinButton,
		TabStrip,
		TextBox,
		ToggleButton,
		Custom
	}
	#endregion

	#region ActiveXFormat
	[ComVisible(true)]
	public interface ActiveXFormat : ObjectFormatBase {
		#region Properties
		ActiveXControlType ControlType { get; }
		string Name { get; }
		#endregion
	}
	#endregion

	#region AutoFitBehaviorType
	/// <summary>
	/// COM-visible with explicit values 0 to 2, so COM clients see these same numbers.
	/// </summary>
	[ComVisible(true)]
	public enum AutoFitBehaviorType {
		FixedColumnWidth = 0,
		AutoFitToContents = 1,
		AutoFitToWindow = 2
	}
	#endregion

	#region AbstractNumberingList
	[ComVisible(true)]
	public interface AbstractNumberingList : NumberingListBase {
		int Index { get; }
	}
	#endregion
}
