/*
 * Character-formatting commands for the binary document import: each class holds one
 * property-modifier operand, reports a fixed opcode and the Character change action, and in
 * Execute copies the value into the shared DocPropertyContainer. Execute also sets the matching
 * Use flag so the value counts as explicitly given. Most classes take operand parsing from shared
 * value base classes. Font size, underline and script implement IDocCommand directly: they decode
 * the operand in Read and re-encode it in Write through
 * DocCommandHelper.CreateSinglePropertyModifier. Execute works only from state set earlier by Read
 * or by the property setters. Several commands clamp the value before storing it, and three of the
 * four font-name commands act only when the container allows theme fonts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CYMENEX.Office;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Import.Doc {
	#region DocCommandFontNameAscii
	/// <summary>
	/// Unlike the other three font-name commands, this one stores the font index and sets
	/// UseFontName whatever ThemeFontsAllowed says; only the two ASCII theme flags depend on that
	/// switch.
	/// </summary>
	public class DocCommandFontNameAscii : DocCommandShortPropertyValueBase {
		const short opcode = 19023;
		public override short Opcode { get { return opcode; } }
		public override ChangeActionTypes ChangeAction { get { return ChangeActionTypes.Character; } }
		public override void Execute(DocPropertyContainer propertyContainer, BinaryReader dataStreamReader) {
			propertyContainer.FontIndexAscii = (short)Value;
			propertyContainer.CharacterInfo.FormattingOptions.UseFontName = true;
			if (propertyContainer.ThemeFontsAllowed) {
				propertyContainer.CharacterInfo.FormattingOptions.UseFontNameAscii = true;
				propertyContainer.CharacterInfo.FormattingOptions.UseThemeFontAscii = true;
			}
		}
	}
	#endregion
	#region DocCommandFontNameEastAsia
	/// <summary>
	/// When theme fonts are not allowed, Execute changes nothing at all, not even a Use flag, so an
	/// East Asian font index already in the container stays in effect.
	/// </summary>
	public class DocCommandFontNameEastAsia : DocCommandShortPropertyValueBase {
		const short opcode = 19024;
		public override short Opcode { get { return opcode; } }
		public override ChangeActionTypes ChangeAction { get { return ChangeActionTypes.Character; } }
		public override void Execute(DocPropertyContainer propertyContainer, BinaryReader dataStreamReader) {
			if (propertyContainer.ThemeFontsAllowed) {
				propertyContainer.FontIndexEastAsia = (short)Value;
				propertyContainer.CharacterInfo.FormattingOptions.UseFontNameEastAsia = true;
				propertyContainer.CharacterInfo.FormattingOptions.UseThemeFontEastAsia = true;
			}
		}
	}
	#endregion
	#region DocCommandFontNameHighAnsi
	/// <summary>
	/// Same gating as the East Asian command: without ThemeFontsAllowed this command leaves the
	/// container untouched.
	/// </summary>
	public class DocCommandFontNameHighAnsi : DocCommandShortPropertyValueBase {
		const short opcode = 19025;
		public override short Opcode { get { return opcode; } }
		public override ChangeActionTypes ChangeAction { get { return ChangeActionTypes.Character; } }
		public override void Execute(DocPropertyContainer propertyContainer, BinaryReader dataStreamReader) {
			if (propertyContainer.ThemeFontsAllowed) {
				propertyContainer.FontIndexHighAnsi = (short)Value;
				propertyContainer.CharacterInfo.FormattingOptions.UseFontNameHighAnsi = true;
				propertyContainer.CharacterInfo.FormattingOptions.UseThemeFontHighAnsi = true;
			}
		}
	}
	#endregion
	#region DocCommandFontNameComplexScript
	/// <summary>
	/// Same gating as the East Asian and high-ANSI commands: without ThemeFontsAllowed nothing is
	/// written.
	/// </summary>
	public class DocCommandFontNameComplexScript : DocCommandShortPropertyValueBase {
		const short opcode = 19038;
		public override short Opcode { get { return opcode; } }
		public override ChangeActionTypes ChangeAction { get { return ChangeActionTypes.Character; } }
		public override void Execute(DocPropertyContainer propertyContainer, BinaryReader dataStreamReader) {
			if (propertyContainer.ThemeFontsAllowed) {
				propertyContainer.FontIndexComplexScript = (short)Value;
				propertyContainer.CharacterInfo.FormattingOptions.UseFontNameComplexScript = true;
				propertyContainer.CharacterInfo.FormattingOptions.UseThemeFontComplexScript = true;
			}
		}
	}
	#endregion
	#region DocCommandFontSize
	/// <summary>
	/// Implements IDocCommand directly, so it owns its operand: Read decodes two bytes, Execute
	/// applies them, and Write re-encodes them under the virtual Opcode, which lets the subclass
	/// below reuse all three.
	/// </summary>
	public class DocCommandFontSize : IDocCommand {
		const short opcode = 19011;
		public int DoubleFontSize { get; set; }
		public virtual short Opcode { get { return opcode; } }
		public ChangeActionTypes ChangeAction { get { return ChangeActionTypes.Character; } }
		public void Read(byte[] sprm) {
			// Reads a 16-bit signed integer from the first two bytes in the machine's byte order
			// (little-endian on common platforms), so bytes 0x18 0x00 give 24; the array needs at
			// least two bytes or BitConverter throws.
			DoubleFontSize = BitConverter.ToInt16(sprm, 0);
		}
		public void Execute(DocPropertyContainer propertyContainer, BinaryReader dataStreamReader) {
			// Zero or negative sizes are raised to 1, e.g. a stored -4 becomes 1; one size field
			// is written, but both the plain and the complex-script Use flags are set.
			propertyContainer.CharacterInfo.FormattingInfo.DoubleFontSize = Math.Max(DoubleFontSize, 1);
			propertyContainer.CharacterInfo.FormattingOptions.UseDoubleFontSize = true;
			propertyContainer.CharacterInfo.FormattingOptions.UseDoubleFontSizeComplexScript = true;
		}
		public void Write(BinaryWriter writer) {
			// In the default unchecked context, narrowing to short wraps values outside
			// -32768..32767 instead of failing, so only sizes that came from Read are sure to
			// round-trip.
			byte[] sprm = DocCommandHelper.CreateSinglePropertyModifier(Opcode, BitConverter.GetBytes((short)DoubleFontSize));
			writer.Write(sprm);
		}
	}
	#endregion
	#region DocCommandFontSizeNew
	/// <summary>
	/// Only the opcode differs; because Opcode is virtual, the inherited Write emits this class's
	/// opcode while Read and Execute behave exactly as in the base.
	/// </summary>
	public class DocCommandFontSizeNew : DocCommandFontSize {
		const short opcode = -13751;
		public override short Opcode { get { return opcode; } }
	}
	#endregion
	#region DocCommandUnderline
	public class DocCommandUnderline : IDocCommand {
		#region UnderlineInfo
		/// <summary>
		/// Immutable pairing of a stored byte code with an UnderlineType; the list of these is the
		/// one source from which both lookup dictionaries are built.
		/// </summary>
		class UnderlineInfo {
			readonly byte typeCode;
			readonly UnderlineType underlineType;
			public UnderlineInfo(byte typeCode, UnderlineType underlineType) {
				this.typeCode = typeCode;
				this.underlineType = underlineType;
			}
			public byte TypeCode { get { return typeCode; } }
			public UnderlineType UnderlineType { get { return underlineType; } }
		}
		#endregion
		const short opcode = 10814;
		static readonly List<UnderlineInfo> infos;
		static readonly Dictionary<byte, UnderlineType> underlineTypes;
		static readonly Dictionary<UnderlineType, byte> underlineTypeCodes;
		/// <summary>
		/// Both directions are built from the same list, so decoding and encoding agree.
		/// Dictionary.Add throws on a repeated key, so each code and each UnderlineType may appear
		/// only once. Code 2 is not in the list; Execute and CalcUnderlineCode handle it separately
		/// as single words-only.
		/// </summary>
		static DocCommandUnderline() {
			infos = new List<UnderlineInfo>(17);
			underlineTypes = new Dictionary<byte, UnderlineType>(17);
			underlineTypeCodes = new Dictionary<UnderlineType, byte>(17);
			infos.Add(new UnderlineInfo(0, UnderlineType.None));
			infos.Add(new UnderlineInfo(1, UnderlineType.Single));
			infos.Add(new UnderlineInfo(3, UnderlineType.Double));
			infos.Add(new UnderlineInfo(4, UnderlineType.Dotted));
			infos.Add(new UnderlineInfo(6, UnderlineType.ThickSingle));
			infos.Add(new UnderlineInfo(7, UnderlineType.Dashed));
			infos.Add(new UnderlineInfo(9, UnderlineType.DashDotted));
			infos.Add(new UnderlineInfo(10, UnderlineType.DashDotDotted));
			infos.Add(new UnderlineInfo(11, UnderlineType.Wave));
			infos.Add(new UnderlineInfo(20, UnderlineType.ThickDotted));
			infos.Add(new UnderlineInfo(23, UnderlineType.ThickDashed));
			infos.Add(new UnderlineInfo(25, UnderlineType.ThickDashDotted));
			infos.Add(new UnderlineInfo(26, UnderlineType.ThickDashDotDotted));
			infos.Add(new UnderlineInfo(27, UnderlineType.HeavyWave));
			infos.Add(new UnderlineInfo(39, UnderlineType.LongDashed));
			infos.Add(new UnderlineInfo(43, UnderlineType.DoubleWave));
			infos.Add(new UnderlineInfo(55, UnderlineType.ThickLongDashed));
			for (int i = 0; i < infos.Count; i++) {
				underlineTypes.Add(infos[i].TypeCode, infos[i].UnderlineType);
				underlineTypeCodes.Add(infos[i].UnderlineType, infos[i].TypeCode);
			}
		}
		/// <summary>
		/// The byte that Read fills and Write emits; the two public setters keep it in step through
		/// CalcUnderlineCode.
		/// </summary>
		byte underlineCode = 0;
		/// <summary>
		/// Only the UnderlyneWordsOnly setter changes this; Read does not, so after Read alone it
		/// is still false, and in Execute any table code other than 2 writes false to
		/// UnderlineWordsOnly.
		/// </summary>
		bool underlineWordsOnly = false;
		UnderlineType fontUnderlineType;
		public UnderlineType FontUnderlineType {
			get { return fontUnderlineType; }
			set {
				// Returning on an unchanged value skips the recompute, so assigning the value a
				// property already holds never alters underlineCode.
				if(fontUnderlineType == value)
					return;
				fontUnderlineType = value;
				CalcUnderlineCode();
			}
		}
		public bool UnderlyneWordsOnly {
			get { return underlineWordsOnly; }
			set {
				if(underlineWordsOnly == value)
					return;
				underlineWordsOnly = value;
				CalcUnderlineCode();
			}
		}
		public short Opcode { get { return opcode; } }
		public ChangeActionTypes ChangeAction { get { return ChangeActionTypes.Character; } }
		public void Read(byte[] sprm) {
			underlineCode = sprm[0];
		}
		public void Execute(DocPropertyContainer propertyContainer, BinaryReader dataStreamReader) {
			// Code 2 means single underline on words only; this branch also sets
			// UseUnderlineWordsOnly, which the table branch never touches.
			if(underlineCode == 2) {
				propertyContainer.CharacterInfo.FormattingInfo.UnderlineWordsOnly = true;
				propertyContainer.CharacterInfo.FormattingInfo.FontUnderlineType = UnderlineType.Single;
				propertyContainer.CharacterInfo.FormattingOptions.UseUnderlineWordsOnly = true;
			}
			else {
				UnderlineType value;
				// A code missing from the table, e.g. 5, leaves the type and words-only values as
				// they were, yet UseFontUnderlineType is still set after the branch.
				if(underlineTypes.TryGetValue(underlineCode, out value)) {
					propertyContainer.CharacterInfo.FormattingInfo.UnderlineWordsOnly = underlineWordsOnly;
					propertyContainer.CharacterInfo.FormattingInfo.FontUnderlineType = value;
				}
			}
			propertyContainer.CharacterInfo.FormattingOptions.UseFontUnderlineType = true;
		}
		public void Write(BinaryWriter writer) {
			byte[] sprm = DocCommandHelper.CreateSinglePropertyModifier(Opcode, new byte[] { underlineCode });
			writer.Write(sprm);
		}
		/// <summary>
		/// Single with words-only encodes as 2; every other pair uses the table, so words-only with
		/// Double gives 3 and the words-only part is lost. A type missing from the table leaves
		/// TryGetValue's default 0, the code listed for None.
		/// </summary>
		void CalcUnderlineCode() {
			if(underlineWordsOnly && fontUnderlineType == UnderlineType.Single)
				underlineCode = 2;
			else {
				byte value;
				underlineTypeCodes.TryGetValue(fontUnderlineType, out value);
				underlineCode = value;
			}
		}
	}
	#endregion
	#region DocCommandForeColor
	/// <summary>
	/// Writes the same ForeColor field and Use flag as DocCommandForeColorIco; only the base class
	/// that supplies Color differs, so if both run the later one wins.
	/// </summary>
	public class DocCommandForeColor : DocCommandColorBase {
		const short opcode = 26736;
		public override short Opcode { get { return opcode; } }
		public override ChangeActionTypes ChangeAction { get { return ChangeActionTypes.Character; } }
		public override void Execute(DocPropertyContainer propertyContainer, BinaryReader dataStreamReader) {
			propertyContainer.CharacterInfo.FormattingInfo.ForeColor = Color;
			propertyContainer.CharacterInfo.FormattingOptions.UseForeColorIndex = true;
		}
	}
	#endregion
	#region DocCommandForeColorIco
	/// <summary>
	/// Shares its target with DocCommandForeColor; Color here comes from the Ico value base.
	/// </summary>
	public class DocCommandForeColorIco : DocCommandIcoPropertyValueBase {
		const short opcode = 10818;
		public override short Opcode { get { return opcode; } }
		public override ChangeActionTypes ChangeAction { get { return ChangeActionTypes.Character; } }
		public override void Execute(DocPropertyContainer propertyContainer, BinaryReader dataStreamReader) {
			propertyContainer.CharacterInfo.FormattingInfo.ForeColor = Color;
			propertyContainer.CharacterInfo.FormattingOptions.UseForeColorIndex = true;
		}
	}
	#endregion
	#region DocCommandScript
	public class DocCommandScript : IDocCommand {
		const short opcode = 10824;
		/// <summary>
		/// Used only for encoding through the Script setter; decoding goes through
		/// CalcFormattingScript, not a reverse map.
		/// </summary>
		static readonly Dictionary<CharacterFormattingScript, byte> scriptCodes;
		static DocCommandScript() {
			scriptCodes = new Dictionary<CharacterFormattingScript, byte>(3);
			scriptCodes.Add(CharacterFormattingScript.Normal, 0);
			scriptCodes.Add(CharacterFormattingScript.Subscript, 2);
			scriptCodes.Add(CharacterFormattingScript.Superscript, 1);
		}
		byte scriptType = 0;
		public CharacterFormattingScript Script {
			get { return CalcFormattingScript(); }
			// The indexer throws KeyNotFoundException for any CharacterFormattingScript that is
			// not one of the three keys.
			set { scriptType = scriptCodes[value]; }
		}
		public short Opcode { get { return opcode; } }
		public ChangeActionTypes ChangeAction { get { return ChangeActionTypes.Character; } }
		public void Read(byte[] sprm) {
			// Keeps the raw byte; any value is accepted here and interpreted only when Script is
			// read.
			scriptType = sprm[0];
		}
		public void Execute(DocPropertyContainer propertyContainer, BinaryReader dataStreamReader) {
			propertyContainer.CharacterInfo.FormattingInfo.Script = Script;
			propertyContainer.CharacterInfo.FormattingOptions.UseScript = true;
		}
		public void Write(BinaryWriter writer) {
			// Emits scriptType as stored, so an unrecognized byte such as 5 round-trips unchanged
			// even though Execute applied it as Normal.
			byte[] sprm = DocCommandHelper.CreateSinglePropertyModifier(Opcode, new byte[] { scriptType });
			writer.Write(sprm);
		}
		/// <summary>
		/// 1 gives Superscript, 2 gives Subscript, and every other byte, 0 included, falls back to
		/// Normal.
		/// </summary>
		CharacterFormattingScript CalcFormattingScript() {
			if(scriptType == 2)
				return CharacterFormattingScript.Subscript;
			if(scriptType == 1)
				return CharacterFormattingScript.Superscript;
			return CharacterFormattingScript.Normal;
		}
	}
	#endregion
	#region DocCommandUnderlineColor
	/// <summary>
	/// Stores into UnderlineColor with its own Use flag, independent of the underline type command.
	/// </summary>
	public class DocCommandUnderlineColor : DocCommandColorBase {
		const short opcode = 26743;
		public override short Opcode { get { return opcode; } }
		public override ChangeActionTypes ChangeAction { get { return ChangeActionTypes.Character; } }
		public override void Execute(DocPropertyContainer propertyContainer, BinaryReader dataStreamReader) {
			propertyContainer.CharacterInfo.FormattingInfo.UnderlineColor = Color;
			propertyContainer.CharacterInfo.FormattingOptions.UseUnderlineColorIndex = true;
		}
	}
	#endregion
	#region DocCommandLanguageIdLatin
	/// <summary>
	/// The three language commands each fill one language field but share the single UseLangInfo
	/// flag, so that flag cannot tell which of them was given.
	/// </summary>
	public class DocCommandLanguageIdLatin : DocCommandShortPropertyValueBase {
		const short opcode = 18547;
		public override short Opcode { get { return opcode; } }
		public override ChangeActionTypes ChangeAction { get { return ChangeActionTypes.Character; } }
		public override void Execute(DocPropertyContainer propertyContainer, BinaryReader dataStreamReader) {
			propertyContainer.CharacterInfo.FormattingInfo.LanguageIdLatin = (short)Value;
			propertyContainer.CharacterInfo.FormattingOptions.UseLangInfo = true;
		}
	}
	#endregion
	#region DocCommandLanguageIdEastAsia
	public class DocCommandLanguageIdEastAsia : DocCommandShortPropertyValueBase {
		const short opcode = 18548;
		public override short Opcode { get { return opcode; } }
		public override ChangeActionTypes ChangeAction { get { return ChangeActionTypes.Character; } }
		public override void Execute(DocPropertyContainer propertyContainer, BinaryReader dataStreamReader) {
			propertyContainer.CharacterInfo.FormattingInfo.LanguageIdEastAsia = (short)Value;
			propertyContainer.CharacterInfo.FormattingOptions.UseLangInfo = true;
		}
	}
	#endregion
	#region DocCommandLanguageIdBidi
	public class DocCommandLanguageIdBidi : DocCommandShortPropertyValueBase {
		const short opcode = 18527;
		public override short Opcode { get { return opcode; } }
		public override ChangeActionTypes ChangeAction { get { return ChangeActionTypes.Character; } }
		public override void Execute(DocPropertyContainer propertyContainer, BinaryReader dataStreamReader) {
			propertyContainer.CharacterInfo.FormattingInfo.LanguageIdBidi = (short)Value;
			propertyContainer.CharacterInfo.FormattingOptions.UseLangInfo = true;
		}
	}
	#endregion
	#region DocCommandComplexScript
	/// <summary>
	/// The base class chooses which of these hooks to call; this class supplies only the target
	/// fields. Leave and Inverse are stored as DocBoolWrapper markers, not resolved against an
	/// existing value here.
	/// </summary>
	public class DocCommandComplexScript : DocCommandBoolWrapperPropertyValueBase {
		const short opcode = 2178;
		public override short Opcode { get { return opcode; } }
		public override ChangeActionTypes ChangeAction { get { return ChangeActionTypes.Character; } }
		protected override void SetValueTrue(DocPropertyContainer propertyContainer) {
			propertyContainer.CharacterInfo.FormattingInfo.ComplexScript = DocBoolWrapper.True;
		}
		protected override void SetValueFalse(DocPropertyContainer propertyContainer) {
			propertyContainer.CharacterInfo.FormattingInfo.ComplexScript = DocBoolWrapper.False;
		}
		protected override void LeaveValue(DocPropertyContainer propertyContainer) {
			propertyContainer.CharacterInfo.FormattingInfo.ComplexScript = DocBoolWrapper.Leave;
		}
		protected override void InverseValue(DocPropertyContainer propertyContainer) {
			propertyContainer.CharacterInfo.FormattingInfo.ComplexScript = DocBoolWrapper.Inverse;
		}
		/// <summary>
		/// The paired SetUseValueFalse clears the Use flag, so this command can also mark the
		/// property as not set, unlike the non-bool commands in this file, which only ever set Use
		/// flags to true.
		/// </summary>
		protected override void SetUseValueTrue(DocPropertyContainer propertyContainer) {
			propertyContainer.CharacterInfo.FormattingOptions.UseComplexScript = true;
		}
		protected override void SetUseValueFalse(DocPropertyContainer propertyContainer) {
			propertyContainer.CharacterInfo.FormattingOptions.UseComplexScript = false;
		}
	}
	#endregion
	#region DocCommandRightToLeft
	/// <summary>
	/// Same hook pattern as DocCommandComplexScript, targeting RightToLeft and UseRightToLeft.
	/// </summary>
	public class DocCommandRightToLeft : DocCommandBoolWrapperPropertyValueBase {
		const short opcode = 2138;
		public override short Opcode { get { return opcode; } }
		public override ChangeActionTypes ChangeAction { get { return ChangeActionTypes.Character; } }
		protected override void SetValueTrue(DocPropertyContainer propertyContainer) {
			propertyContainer.CharacterInfo.FormattingInfo.RightToLeft = DocBoolWrapper.True;
		}
		protected override void SetValueFalse(DocPropertyContainer propertyContainer) {
			propertyContainer.CharacterInfo.FormattingInfo.RightToLeft = DocBoolWrapper.False;
		}
		protected override void LeaveValue(DocPropertyContainer propertyContainer) {
			propertyContainer.CharacterInfo.FormattingInfo.RightToLeft = DocBoolWrapper.Leave;
		}
		protected override void InverseValue(DocPropertyContainer propertyContainer) {
			propertyContainer.CharacterInfo.FormattingInfo.RightToLeft = DocBoolWrapper.Inverse;
		}
		protected override void SetUseValueTrue(DocPropertyContainer propertyContainer) {
			propertyContainer.CharacterInfo.FormattingOptions.UseRightToLeft = true;
		}
		protected override void SetUseValueFalse(DocPropertyContainer propertyContainer) {
			propertyContainer.CharacterInfo.FormattingOptions.UseRightToLeft = false;
		}
	}
	#endregion
	#region DocCommandSpacing
	/// <summary>
	/// The value comes already decoded from the XAS base and is stored without clamping, unlike
	/// kerning threshold, scale and vertical offset.
	/// </summary>
	public class DocCommandSpacing : DocCommandXASPropertyValueBase {
		const short opcode = -30656;
		public override short Opcode { get { return opcode; } }
		public override ChangeActionTypes ChangeAction { get { return ChangeActionTypes.Character; } }
		public override void Execute(DocPropertyContainer propertyContainer, BinaryReader dataStreamReader) {
			propertyContainer.CharacterInfo.FormattingInfo.Spacing = Value;
			propertyContainer.CharacterInfo.FormattingOptions.UseSpacing = true;
		}
	}
	#endregion
	#region DocCommandKerningThreshold
	public class DocCommandKerningThreshold : DocCommandShortPropertyValueBase {
		const short opcode = 18507;
		public override short Opcode { get { return opcode; } }
		public override ChangeActionTypes ChangeAction { get { return ChangeActionTypes.Character; } }
		public override void Execute(DocPropertyContainer propertyContainer, BinaryReader dataStreamReader) {
			// Clamped to 0..3276: 5000 is stored as 3276 and -10 as 0.
			propertyContainer.CharacterInfo.FormattingInfo.KerningThreshold = Math.Max(0, Math.Min(3276, Value));
			propertyContainer.CharacterInfo.FormattingOptions.UseKerningThreshold = true;
		}
	}
	#endregion
	#region DocCommandScale
	public class DocCommandScale : DocCommandShortPropertyValueBase {
		const short opcode = 18514;
		public override short Opcode { get { return opcode; } }
		public override ChangeActionTypes ChangeAction { get { return ChangeActionTypes.Character; } }
		public override void Execute(DocPropertyContainer propertyContainer, BinaryReader dataStreamReader) {
			// Clamped to 1..600, so 0 becomes 1 and 1000 becomes 600; the lower bound keeps the
			// scale from reaching zero.
			propertyContainer.CharacterInfo.FormattingInfo.Scale = Math.Max(1, Math.Min(600, Value));
			propertyContainer.CharacterInfo.FormattingOptions.UseScale = true;
		}
	}
	#endregion
	#region DocCommandVerticalOffset
	public class DocCommandVerticalOffset : DocCommandShortPropertyValueBase {
		const short opcode = 18501;
		public override short Opcode { get { return opcode; } }
		public override ChangeActionTypes ChangeAction { get { return ChangeActionTypes.Character; } }
		public override void Execute(DocPropertyContainer propertyContainer, BinaryReader dataStreamReader) {
			// Widened to int, then clamped to -3168..3168: 4000 becomes 3168 and -4000 becomes
			// -3168.
			propertyContainer.CharacterInfo.FormattingInfo.VerticalOffset = Math.Max(-3168, Math.Min(3168, (int)Value));
			propertyContainer.CharacterInfo.FormattingOptions.UseVerticalOffset = true;
		}
	}
	#endregion
	#region DocCommandSnapToGrid
	/// <summary>
	/// Same hook pattern as the other bool-wrapper commands, targeting SnapToGrid and
	/// UseSnapToGrid.
	/// </summary>
	public class DocCommandSnapToGrid : DocCommandBoolWrapperPropertyValueBase {
		const short opcode = 2152;
		public override short Opcode { get { return opcode; } }
		public override ChangeActionTypes ChangeAction { get { return ChangeActionTypes.Character; } }
		protected override void SetValueTrue(DocPropertyContainer propertyContainer) {
			propertyContainer.CharacterInfo.FormattingInfo.SnapToGrid = DocBoolWrapper.True;
		}
		protected override void SetValueFalse(DocPropertyContainer propertyContainer) {
			propertyContainer.CharacterInfo.FormattingInfo.SnapToGrid = DocBoolWrapper.False;
		}
		protected override void LeaveValue(DocPropertyContainer propertyContainer) {
			propertyContainer.CharacterInfo.FormattingInfo.SnapToGrid = DocBoolWrapper.Leave;
		}
		protected override void InverseValue(DocPropertyContainer propertyContainer) {
			propertyContainer.CharacterInfo.FormattingInfo.SnapToGrid = DocBoolWrapper.Inverse;
		}
		protected override void SetUseValueTrue(DocPropertyContainer propertyContainer) {
			propertyContainer.CharacterInfo.FormattingOptions.UseSnapToGrid = true;
		}
		protected override void SetUseValueFalse(DocPropertyContainer propertyContainer) {
			propertyContainer.CharacterInfo.FormattingOptions.UseSnapToGrid = false;
		}
	}
	#endregion
}
