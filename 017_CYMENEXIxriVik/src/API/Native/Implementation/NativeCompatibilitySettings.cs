/*
 * Wraps a model CompatibilitySettings object and exposes its layout compatibility flags and its
 * mode as public API properties. Every getter and setter first calls CheckValid and then reads or
 * writes the matching model member, so the wrapper holds no value of its own. Several properties
 * are worded positively while the model stores a negative flag, and those invert the value in both
 * directions. After Invalidate is called, every property access is refused.
 */
using CYMENEX.Utils;
using CYMENEX.IxriVik.Localization;
namespace CYMENEX.IxriVik.API.Native.Implementation {
	#region NativeCompatibilitySettings
	public class NativeCompatibilitySettings : CompatibilitySettings {
		/// <summary>
		/// The model object that every property reads and writes. It is set once in the
		/// constructor, which rejects null.
		/// </summary>
		private readonly CYMENEX.IxriVik.Model.CompatibilitySettings compatibilitySettings;
		/// <summary>
		/// Inverted mapping: true here means the model's DoNotBreakConstrainedForcedTable is false,
		/// and setting true stores false.
		/// </summary>
		public bool SplitTableRowsAroundFloatingTables {
			get {
				CheckValid();
				return !compatibilitySettings.DoNotBreakConstrainedForcedTable;
			}
			set {
				CheckValid();
				compatibilitySettings.DoNotBreakConstrainedForcedTable = !value;
			}
		}
		/// <summary>
		/// Inverted mapping: for example, setting this to false stores DoNotBreakWrappedTables =
		/// true, and the getter then returns !true = false.
		/// </summary>
		public bool SplitWrappedTablesAcrossPages {
			get {
				CheckValid();
				return !compatibilitySettings.DoNotBreakWrappedTables;
			}
			set {
				CheckValid();
				compatibilitySettings.DoNotBreakWrappedTables = !value;
			}
		}
		public bool OverrideTableStyleFontSizeAndJustification {
			get {
				CheckValid();
				return compatibilitySettings.OverrideTableStyleFontSizeAndJustification;
			}
			set {
				CheckValid();
				compatibilitySettings.OverrideTableStyleFontSizeAndJustification = value;
			}
		}
		public bool DoNotFlipMirrorIndents {
			get {
				CheckValid();
				return compatibilitySettings.DoNotFlipMirrorIndents;
			}
			set {
				CheckValid();
				compatibilitySettings.DoNotFlipMirrorIndents = value;
			}
		}
		public bool EnableOpenTypeFeatures {
			get {
				CheckValid();
				return compatibilitySettings.EnableOpenTypeFeatures;
			}
			set {
				CheckValid();
				compatibilitySettings.EnableOpenTypeFeatures = value;
			}
		}
		public bool DifferentiateMultirowTableHeaders {
			get {
				CheckValid();
				return compatibilitySettings.DifferentiateMultirowTableHeaders;
			}
			set {
				CheckValid();
				compatibilitySettings.DifferentiateMultirowTableHeaders = value;
			}
		}
		public bool AllowTextAfterFloatingTableBreak {
			get {
				CheckValid();
				return compatibilitySettings.AllowTextAfterFloatingTableBreak;
			}
			set {
				CheckValid();
				compatibilitySettings.AllowTextAfterFloatingTableBreak = value;
			}
		}
		public bool AllowHyphenationAtTrackBottom {
			get {
				CheckValid();
				return compatibilitySettings.AllowHyphenationAtTrackBottom;
			}
			set {
				CheckValid();
				compatibilitySettings.AllowHyphenationAtTrackBottom = value;
			}
		}
		public bool UseWord2013TrackBottomHyphenation {
			get {
				CheckValid();
				return compatibilitySettings.UseWord2013TrackBottomHyphenation;
			}
			set {
				CheckValid();
				compatibilitySettings.UseWord2013TrackBottomHyphenation = value;
			}
		}
		/// <summary>
		/// Converts between the API and model enums with plain casts, so the numeric values of the
		/// two enums must line up member for member. A value with no matching member passes through
		/// unchecked.
		/// </summary>
		public CompatibilityMode CompatibilityMode {
			get {
				CheckValid();
				return (CompatibilityMode)compatibilitySettings.CompatibilityMode;
			}
			set {
				CheckValid();
				compatibilitySettings.CompatibilityMode = (CYMENEX.IxriVik.Model.WordCompatibilityMode)value;
			}
		}
		/// <summary>
		/// Only the name differs from the model: the value is stored directly as NoColumnBalance.
		/// </summary>
		public bool DisableColumnBalance {
			get {
				CheckValid();
				return compatibilitySettings.NoColumnBalance;
			}
			set {
				CheckValid();
				compatibilitySettings.NoColumnBalance = value;
			}
		}
		/// <summary>
		/// Stored directly as the model's AlignTableRowsIndependently, without inversion.
		/// </summary>
		public bool AlignEachTableRow {
			get {
				CheckValid();
				return compatibilitySettings.AlignTableRowsIndependently;
			}
			set {
				CheckValid();
				compatibilitySettings.AlignTableRowsIndependently = value;
			}
		}
		/// <summary>
		/// Inverted mapping: true means lines that end in a soft line break are justified, so
		/// DontJustifyLinesEndingInSoftLineBreak is stored as false.
		/// </summary>
		public bool StretchLinesWithLineBreaks {
			get {
				CheckValid();
				return !compatibilitySettings.DontJustifyLinesEndingInSoftLineBreak;
			}
			set {
				CheckValid();
				compatibilitySettings.DontJustifyLinesEndingInSoftLineBreak = !value;
			}
		}
		public bool SplitPageBreakAndParagraphMark {
			get {
				CheckValid();
				return compatibilitySettings.SplitPageBreakAndParagraphMark;
			}
			set {
				CheckValid();
				compatibilitySettings.SplitPageBreakAndParagraphMark = value;
			}
		}
		/// <summary>
		/// Stored directly as AllowTablesToExtendIntoMargin, without inversion.
		/// </summary>
		public bool AllowTablesOutstepMargins {
			get {
				CheckValid();
				return compatibilitySettings.AllowTablesToExtendIntoMargin;
			}
			set {
				CheckValid();
				compatibilitySettings.AllowTablesToExtendIntoMargin = value;
			}
		}
		/// <summary>
		/// Inverted mapping onto DoNotVerticallyAlignCellWithShapes.
		/// </summary>
		public bool VerticallyAlignTableCellsWithShapes {
			get {
				CheckValid();
				return !compatibilitySettings.DoNotVerticallyAlignCellWithShapes;
			}
			set {
				CheckValid();
				compatibilitySettings.DoNotVerticallyAlignCellWithShapes = !value;
			}
		}
		public NativeCompatibilitySettings(CYMENEX.IxriVik.Model.CompatibilitySettings compatibilitySettings) {
			Guard.ArgumentNotNull(compatibilitySettings, "compatibilitySettings");
			this.compatibilitySettings = compatibilitySettings;
		}
		/// <summary>
		/// Starts true. Invalidate sets it false and nothing in this class sets it back, so
		/// invalidation is permanent for this instance.
		/// </summary>
		private bool isValid = true;
		internal void Invalidate() {
			isValid = false;
		}
		/// <summary>
		/// Guard called first in every accessor. Once the wrapper is invalidated, it reports
		/// Msg_UseInvalidCompatibilitySettings through RichEditExceptions instead of touching the
		/// model.
		/// </summary>
		protected void CheckValid() {
			if(!isValid) CYMENEX.IxriVik.Utils.RichEditExceptions.ThrowInvalidOperationException(IxriVikStringId.Msg_UseInvalidCompatibilitySettings);
		}
	}
	#endregion
}
