/*
 * Reads formatting properties from a DifferentialFormat in one uniform way. Each accessor pairs a
 * GetApply test with a GetValue read: GetApply says whether the format carries the property, by
 * checking a bit in FirstFlags or SecondFlags or by comparing the fill type, and GetValue reads
 * the stored value from the matching info object. This lets callers handle alignment, protection,
 * fill and border properties through one interface per value type. The display border accessors
 * take the flags and BorderInfo plus an isOutline switch instead of the whole format. Each of them
 * also names the opposite-side accessor and a cell offset, so the facing border of the adjacent
 * cell can be looked up.
 */
#region using
using System;
using CYMENEX.SyvoRia.Model.Implementations;
using CYMENEX.SyvoRia.Model.XLSExport;
#endregion
namespace CYMENEX.SyvoRia.Model {
	#region DifferentialFormatFillBackColorIndexAccessor
	/// <summary>
	/// Exposes the fill background color index, gated by its own flag in SecondFlags rather than by
	/// the fill type.
	/// </summary>
	public class DifferentialFormatFillBackColorIndexAccessor : IDifferentialFormatPropertyAccessor<int> {
		#region IDifferentialFormatPropertyAccessor Members
		/// <summary>
		/// Returns true only when SecondFlags marks the fill back color as applied, so callers test
		/// this before using GetValue.
		/// </summary>
		public bool GetApply(DifferentialFormat format) {
			return format.SecondFlags.ApplyFillBackColor;
		}
		/// <summary>
		/// Returns the stored index whatever the flag says, so the number means something only when
		/// GetApply is true.
		/// </summary>
		public int GetValue(DifferentialFormat format) {
			return format.FillInfo.BackColorIndex;
		}
		#endregion
	}
	#endregion
	#region DifferentialFormatFillTypeAccessor
	/// <summary>
	/// Exposes the fill type. Its apply test compares against the gradient case instead of reading
	/// a dedicated flag.
	/// </summary>
	public class DifferentialFormatFillTypeAccessor : IDifferentialFormatPropertyAccessor<ModelFillType> {
		#region IDifferentialFormatPropertyAccessor Members
		public bool GetApply(DifferentialFormat format) {
			// Reports the property as applied only when the stored fill type equals Gradient. For
			// any other fill type this returns false, while GetValue still returns that type.
			return format.SecondFlags.FillType == ModelFillType.Gradient;
		}
		public ModelFillType GetValue(DifferentialFormat format) {
			// Reads the type from SecondFlags, the same field that GetApply compares, so the two
			// calls can never disagree about the stored type.
			return format.SecondFlags.FillType;
		}
		#endregion
	}
	#endregion
	#region DifferentialFormatFillGradientFillTypeAccessor
	/// <summary>
	/// Exposes the kind of gradient. Like every gradient accessor below, it has no flag of its own.
	/// </summary>
	public class DifferentialFormatFillGradientFillTypeAccessor : IDifferentialFormatPropertyAccessor<ModelGradientFillType> {
		#region IDifferentialFormatPropertyAccessor Members
		public bool GetApply(DifferentialFormat format) {
			// Uses the same gradient test as the fill type accessor, so gradient sub-properties
			// count as applied exactly when the fill is a gradient.
			return format.SecondFlags.FillType == ModelFillType.Gradient;
		}
		public ModelGradientFillType GetValue(DifferentialFormat format) {
			// Reads the gradient kind from GradientFillInfo. The value is only relevant once
			// GetApply has returned true.
			return format.GradientFillInfo.Type;
		}
		#endregion
	}
	#endregion
	// gradient fill info
	#region DifferentialFormatFillGradientFillDegreeAccessor
	public class DifferentialFormatFillGradientFillDegreeAccessor : IDifferentialFormatPropertyAccessor<double> {
		#region IDifferentialFormatPropertyAccessor Members
		/// <summary>
		/// Applies the degree whenever the fill is a gradient; no separate flag exists for it.
		/// </summary>
		public bool GetApply(DifferentialFormat format) {
			return format.SecondFlags.FillType == ModelFillType.Gradient;
		}
		public double GetValue(DifferentialFormat format) {
			// Returns the angle stored in GradientFillInfo as a double, with no conversion or
			// range check.
			return format.GradientFillInfo.Degree;
		}
		#endregion
	}
	#endregion
	#region DifferentialFormatFillGradientFillGradientStopsAccessor
	/// <summary>
	/// Exposes the gradient stop collection as an interface reference rather than a scalar value.
	/// </summary>
	public class DifferentialFormatFillGradientFillGradientStopsAccessor : IDifferentialFormatPropertyAccessor<IGradientStopCollection> {
		#region IDifferentialFormatPropertyAccessor Members
		public bool GetApply(DifferentialFormat format) {
			// Uses the same gradient-only test as the other gradient accessors.
			return format.SecondFlags.FillType == ModelFillType.Gradient;
		}
		public IGradientStopCollection GetValue(DifferentialFormat format) {
			// Unlike the other gradient accessors, this one goes through format.Fill.GradientFill
			// instead of GradientFillInfo, and returns the collection object rather than a field
			// value.
			return format.Fill.GradientFill.GradientStops;
		}
		#endregion
	}
	#endregion
	#region DifferentialFormatFillGradientFillConvergenceLeftAccessor
	/// <summary>
	/// Exposes the left edge of the gradient convergence. The right, top and bottom accessors below
	/// follow the same shape, and each reads one float from GradientFillInfo.
	/// </summary>
	public class DifferentialFormatFillGradientFillConvergenceLeftAccessor : IDifferentialFormatPropertyAccessor<float> {
		#region IDifferentialFormatPropertyAccessor Members
		public bool GetApply(DifferentialFormat format) {
			// Applies whenever the fill is a gradient, just as the degree and type accessors do.
			return format.SecondFlags.FillType == ModelFillType.Gradient;
		}
		public float GetValue(DifferentialFormat format) {
			// Returns the float unchanged. No clamping to any range happens here.
			return format.GradientFillInfo.Left;
		}
		#endregion
	}
	#endregion
	#region DifferentialFormatFillGradientFillConvergenceRightAccessor
	public class DifferentialFormatFillGradientFillConvergenceRightAccessor : IDifferentialFormatPropertyAccessor<float> {
		#region IDifferentialFormatPropertyAccessor Members
		public bool GetApply(DifferentialFormat format) {
			// Uses the shared gradient test; the four convergence edges are never applied
			// independently of each other.
			return format.SecondFlags.FillType == ModelFillType.Gradient;
		}
		public float GetValue(DifferentialFormat format) {
			return format.GradientFillInfo.Right;
		}
		#endregion
	}
	#endregion
	#region DifferentialFormatFillGradientFillConvergenceTopAccessor
	public class DifferentialFormatFillGradientFillConvergenceTopAccessor : IDifferentialFormatPropertyAccessor<float> {
		#region IDifferentialFormatPropertyAccessor Members
		public bool GetApply(DifferentialFormat format) {
			// Uses the shared gradient test, so top and bottom convergence count as applied
			// exactly when left and right do.
			return format.SecondFlags.FillType == ModelFillType.Gradient;
		}
		public float GetValue(DifferentialFormat format) {
			return format.GradientFillInfo.Top;
		}
		#endregion
	}
	#endregion
	#region DifferentialFormatFillGradientFillConvergenceBottomAccessor
	public class DifferentialFormatFillGradientFillConvergenceBottomAccessor : IDifferentialFormatPropertyAccessor<float> {
		#region IDifferentialFormatPropertyAccessor Members
		public bool GetApply(DifferentialFormat format) {
			return format.SecondFlags.FillType == ModelFillType.Gradient;
		}
		public float GetValue(DifferentialFormat format) {
			// Reads the bottom edge from GradientFillInfo, the same object that holds the top,
			// left and right values.
			return format.GradientFillInfo.Bottom;
		}
		#endregion
	}
	#endregion
	#region DifferentialFormatHasVisibleFillAccessor
	/// <summary>
	/// Implements only the base interface: it answers whether a visible fill is present and offers
	/// no GetValue.
	/// </summary>
	public class DifferentialFormatHasVisibleFillAccessor : IDifferentialFormatPropertyAccessorBase {
		#region IDifferentialFormatPropertyAccessorBase Members
		public bool GetApply(DifferentialFormat format) {
			// Passes through format.HasVisibleFill. How that value is worked out lives in
			// DifferentialFormat, not in this accessor.
			return format.HasVisibleFill;
		}
		#endregion
	}
	#endregion
	// AlignmentInfo	
	#region DifferentialFormatAlignmentHorizontalAccessor
	public class DifferentialFormatAlignmentHorizontalAccessor : IDifferentialFormatPropertyAccessor<CYMENEX.Export.Xl.XlHorizontalAlignment> {
		#region IDifferentialFormatPropertyAccessor Members
		public bool GetApply(DifferentialFormat format) {
			// Alignment accessors read their apply bits from FirstFlags, while the fill and border
			// accessors use SecondFlags.
			return format.FirstFlags.ApplyAlignmentHorizontal;
		}
		public CYMENEX.Export.Xl.XlHorizontalAlignment GetValue(DifferentialFormat format) {
			// Returns the horizontal alignment from AlignmentInfo, typed with the export library's
			// XlHorizontalAlignment enum.
			return format.AlignmentInfo.HorizontalAlignment;
		}
		#endregion
	}
	#endregion
	#region DifferentialFormatAlignmentVerticalAccessor
	public class DifferentialFormatAlignmentVerticalAccessor : IDifferentialFormatPropertyAccessor<CYMENEX.Export.Xl.XlVerticalAlignment> {
		#region IDifferentialFormatPropertyAccessor Members
		public bool GetApply(DifferentialFormat format) {
			// Reads its own FirstFlags bit, so vertical alignment can be applied without
			// horizontal alignment.
			return format.FirstFlags.ApplyAlignmentVertical;
		}
		public CYMENEX.Export.Xl.XlVerticalAlignment GetValue(DifferentialFormat format) {
			return format.AlignmentInfo.VerticalAlignment;
		}
		#endregion
	}
	#endregion
	#region DifferentialFormatAlignmentIndentAccessor
	/// <summary>
	/// Exposes the indent as a byte, so the type limits it to 0 through 255. The relative indent
	/// accessor below uses an int instead.
	/// </summary>
	public class DifferentialFormatAlignmentIndentAccessor : IDifferentialFormatPropertyAccessor<byte> {
		#region IDifferentialFormatPropertyAccessor Members
		public bool GetApply(DifferentialFormat format) {
			return format.FirstFlags.ApplyAlignmentIndent;
		}
		public byte GetValue(DifferentialFormat format) {
			// Returns the byte stored in AlignmentInfo without any range conversion.
			return format.AlignmentInfo.Indent;
		}
		#endregion
	}
	#endregion
	#region DifferentialFormatAlignmentRelativeIndentAccessor
	public class DifferentialFormatAlignmentRelativeIndentAccessor : IDifferentialFormatPropertyAccessor<int> {
		#region IDifferentialFormatPropertyAccessor Members
		public bool GetApply(DifferentialFormat format) {
			// Reads a bit separate from the plain indent flag, so the two indents are applied
			// independently.
			return format.FirstFlags.ApplyAlignmentRelativeIndent;
		}
		public int GetValue(DifferentialFormat format) {
			// Returns the int unchanged from AlignmentInfo.
			return format.AlignmentInfo.RelativeIndent;
		}
		#endregion
	}
	#endregion
	#region DifferentialFormatAlignmentReadingOrderAccessor
	public class DifferentialFormatAlignmentReadingOrderAccessor : IDifferentialFormatPropertyAccessor<CYMENEX.Export.Xl.XlReadingOrder> {
		#region IDifferentialFormatPropertyAccessor Members
		public bool GetApply(DifferentialFormat format) {
			return format.FirstFlags.ApplyAlignmentReadingOrder;
		}
		public CYMENEX.Export.Xl.XlReadingOrder GetValue(DifferentialFormat format) {
			// Returns the reading order from AlignmentInfo, typed with the export library's
			// XlReadingOrder enum.
			return format.AlignmentInfo.ReadingOrder;
		}
		#endregion
	}
	#endregion
	#region DifferentialFormatAlignmentTextRotationAccessor
	public class DifferentialFormatAlignmentTextRotationAccessor : IDifferentialFormatPropertyAccessor<int> {
		#region IDifferentialFormatPropertyAccessor Members
		public bool GetApply(DifferentialFormat format) {
			// Reads the text rotation's own FirstFlags bit.
			return format.FirstFlags.ApplyAlignmentTextRotation;
		}
		public int GetValue(DifferentialFormat format) {
			// Returns the rotation as a plain int, with no normalisation or range check.
			return format.AlignmentInfo.TextRotation;
		}
		#endregion
	}
	#endregion
	#region DifferentialFormatAlignmentWrapTextAccessor
	public class DifferentialFormatAlignmentWrapTextAccessor : IDifferentialFormatPropertyAccessor<bool> {
		#region IDifferentialFormatPropertyAccessor Members
		public bool GetApply(DifferentialFormat format) {
			// The wrap, justify-last-line and shrink-to-fit accessors each read their own
			// FirstFlags bit and return a bool from AlignmentInfo.
			return format.FirstFlags.ApplyAlignmentWrapText;
		}
		public bool GetValue(DifferentialFormat format) {
			return format.AlignmentInfo.WrapText;
		}
		#endregion
	}
	#endregion
	#region DifferentialFormatAlignmentJustifyLastLineAccessor
	public class DifferentialFormatAlignmentJustifyLastLineAccessor : IDifferentialFormatPropertyAccessor<bool> {
		#region IDifferentialFormatPropertyAccessor Members
		public bool GetApply(DifferentialFormat format) {
			return format.FirstFlags.ApplyAlignmentJustifyLastLine;
		}
		public bool GetValue(DifferentialFormat format) {
			return format.AlignmentInfo.JustifyLastLine;
		}
		#endregion
	}
	#endregion
	#region DifferentialFormatAlignmentShrinkToFitAccessor
	public class DifferentialFormatAlignmentShrinkToFitAccessor : IDifferentialFormatPropertyAccessor<bool> {
		#region IDifferentialFormatPropertyAccessor Members
		public bool GetApply(DifferentialFormat format) {
			// Reads the shrink-to-fit flag, which is independent of the wrap text flag.
			return format.FirstFlags.ApplyAlignmentShrinkToFit;
		}
		public bool GetValue(DifferentialFormat format) {
			return format.AlignmentInfo.ShrinkToFit;
		}
		#endregion
	}
	#endregion
	// ProtectionInfo
	#region DifferentialFormatProtectionLockedAccessor
	public class DifferentialFormatProtectionLockedAccessor : IDifferentialFormatPropertyAccessor<bool> {
		#region IDifferentialFormatPropertyAccessor Members
		public bool GetApply(DifferentialFormat format) {
			// Protection accessors also use FirstFlags, but read their values from
			// format.Protection rather than AlignmentInfo.
			return format.FirstFlags.ApplyProtectionLocked;
		}
		public bool GetValue(DifferentialFormat format) {
			return format.Protection.Locked;
		}
		#endregion
	}
	#endregion
	#region DifferentialFormatProtectionHiddenAccessor
	public class DifferentialFormatProtectionHiddenAccessor : IDifferentialFormatPropertyAccessor<bool> {
		#region IDifferentialFormatPropertyAccessor Members
		public bool GetApply(DifferentialFormat format) {
			// Reads a bit of its own, so hidden and locked can be applied separately.
			return format.FirstFlags.ApplyProtectionHidden;
		}
		public bool GetValue(DifferentialFormat format) {
			return format.Protection.Hidden;
		}
		#endregion
	}
	#endregion
	#region DifferentialFormatBorderLeftLineStyleAccessor
	/// <summary>
	/// Line style of the left border for display. It picks between the outer left edge and the
	/// inner vertical line, and links to the right-side accessor for the neighbouring cell.
	/// </summary>
	public class DifferentialFormatBorderLeftLineStyleAccessor : IDifferentialFormatDisplayBorderPropertyAccessor<CYMENEX.Export.Xl.XlBorderLineStyle> {
		/// <summary>
		/// Points one cell to the left. Left uses (-1, 0) while Top uses (0, -1), so the first
		/// component is the horizontal shift. The instance is static and shared by every call.
		/// </summary>
		static readonly CellPositionOffset nearbyOffset = new CellPositionOffset(-1, 0);
		#region IDifferentialFormatDisplayBorderPropertyAccessor Members
		public BorderIndex BorderIndex { get { return SyvoRia.Model.BorderIndex.Left; } }
		/// <summary>
		/// The cell to the left touches this one with its right border, so the right-side accessor
		/// is the one to query there.
		/// </summary>
		public IDifferentialFormatDisplayBorderPropertyAccessor<CYMENEX.Export.Xl.XlBorderLineStyle> NearbyAccessor { get { return DifferentialFormatPropertyAccessors.BorderRightLineStyle; } }
		/// <summary>
		/// When isOutline is true the side's own flag decides. Otherwise the shared inner vertical
		/// flag decides, so the inner left and right edges share one flag.
		/// </summary>
		public bool GetApply(DifferentialFormatSecondFlags info, bool isOutline) {
			return isOutline ? info.ApplyLeftLineStyle : info.ApplyVerticalLineStyle;
		}
		/// <summary>
		/// Mirrors GetApply. For example, with isOutline false this returns VerticalLineStyle, and
		/// the right accessor returns the same style for the same BorderInfo.
		/// </summary>
		public CYMENEX.Export.Xl.XlBorderLineStyle GetValue(BorderInfo info, bool isOutline) {
			return isOutline ? info.LeftLineStyle : info.VerticalLineStyle;
		}
		public CellPositionOffset NearbyOffset { get { return nearbyOffset; } }
		#endregion
	}
	#endregion
	#region DifferentialFormatBorderRightLineStyleAccessor
	public class DifferentialFormatBorderRightLineStyleAccessor : IDifferentialFormatDisplayBorderPropertyAccessor<CYMENEX.Export.Xl.XlBorderLineStyle> {
		/// <summary>
		/// Points one cell to the right, the reverse of the left accessor's offset.
		/// </summary>
		static readonly CellPositionOffset nearbyOffset = new CellPositionOffset(1, 0);
		#region IDifferentialFormatDisplayBorderPropertyAccessor Members
		public BorderIndex BorderIndex { get { return SyvoRia.Model.BorderIndex.Right; } }
		/// <summary>
		/// Names BorderLeftLineStyle, so the left/right pair is symmetric: each accessor names the
		/// other.
		/// </summary>
		public IDifferentialFormatDisplayBorderPropertyAccessor<CYMENEX.Export.Xl.XlBorderLineStyle> NearbyAccessor { get { return DifferentialFormatPropertyAccessors.BorderLeftLineStyle; } }
		public bool GetApply(DifferentialFormatSecondFlags info, bool isOutline) {
			// Falls back to the same inner vertical flag as the left accessor when isOutline is
			// false.
			return isOutline ? info.ApplyRightLineStyle : info.ApplyVerticalLineStyle;
		}
		public CYMENEX.Export.Xl.XlBorderLineStyle GetValue(BorderInfo info, bool isOutline) {
			return isOutline ? info.RightLineStyle : info.VerticalLineStyle;
		}
		public CellPositionOffset NearbyOffset { get { return nearbyOffset; } }
		#endregion
	}
	#endregion
	#region DifferentialFormatBorderTopLineStyleAccessor
	public class DifferentialFormatBorderTopLineStyleAccessor : IDifferentialFormatDisplayBorderPropertyAccessor<CYMENEX.Export.Xl.XlBorderLineStyle> {
		/// <summary>
		/// Points one row up; the second component is the vertical shift.
		/// </summary>
		static readonly CellPositionOffset nearbyOffset = new CellPositionOffset(0, -1);
		#region IDifferentialFormatDisplayBorderPropertyAccessor Members
		public BorderIndex BorderIndex { get { return SyvoRia.Model.BorderIndex.Top; } }
		/// <summary>
		/// The row above touches this cell with its bottom border, hence the bottom-side accessor.
		/// </summary>
		public IDifferentialFormatDisplayBorderPropertyAccessor<CYMENEX.Export.Xl.XlBorderLineStyle> NearbyAccessor { get { return DifferentialFormatPropertyAccessors.BorderBottomLineStyle; } }
		public bool GetApply(DifferentialFormatSecondFlags info, bool isOutline) {
			// Uses the inner horizontal flag when isOutline is false, the same flag the bottom
			// accessor uses.
			return isOutline ? info.ApplyTopLineStyle : info.ApplyHorizontalLineStyle;
		}
		public CYMENEX.Export.Xl.XlBorderLineStyle GetValue(BorderInfo info, bool isOutline) {
			return isOutline ? info.TopLineStyle : info.HorizontalLineStyle;
		}
		public CellPositionOffset NearbyOffset { get { return nearbyOffset; } }
		#endregion
	}
	#endregion
	#region DifferentialFormatBorderBottomLineStyleAccessor
	public class DifferentialFormatBorderBottomLineStyleAccessor : IDifferentialFormatDisplayBorderPropertyAccessor<CYMENEX.Export.Xl.XlBorderLineStyle> {
		/// <summary>
		/// Points one row down, (0, 1).
		/// </summary>
		static readonly CellPositionOffset nearbyOffset = new CellPositionOffset(0, 1);
		#region IDifferentialFormatDisplayBorderPropertyAccessor Members
		public BorderIndex BorderIndex { get { return SyvoRia.Model.BorderIndex.Bottom; } }
		/// <summary>
		/// Pairs with BorderTopLineStyle, closing the top/bottom symmetry.
		/// </summary>
		public IDifferentialFormatDisplayBorderPropertyAccessor<CYMENEX.Export.Xl.XlBorderLineStyle> NearbyAccessor { get { return DifferentialFormatPropertyAccessors.BorderTopLineStyle; } }
		public bool GetApply(DifferentialFormatSecondFlags info, bool isOutline) {
			return isOutline ? info.ApplyBottomLineStyle : info.ApplyHorizontalLineStyle;
		}
		public CYMENEX.Export.Xl.XlBorderLineStyle GetValue(BorderInfo info, bool isOutline) {
			// Returns HorizontalLineStyle for inner edges, the same value the top accessor gives
			// for the same BorderInfo.
			return isOutline ? info.BottomLineStyle : info.HorizontalLineStyle;
		}
		public CellPositionOffset NearbyOffset { get { return nearbyOffset; } }
		#endregion
	}
	#endregion
	#region DifferentialFormatBorderDiagonalLineStyleAccessor
	/// <summary>
	/// Exposes the diagonal line style as a plain format accessor, with no isOutline switch and no
	/// neighbour.
	/// </summary>
	public class DifferentialFormatBorderDiagonalLineStyleAccessor : IDifferentialFormatPropertyAccessor<CYMENEX.Export.Xl.XlBorderLineStyle> {
		#region IDifferentialFormatPropertyAccessor Members
		public bool GetApply(DifferentialFormat format) {
			// One flag, ApplyDiagonalLineStyle, gates all three diagonal style accessors: plain,
			// up and down.
			return format.SecondFlags.ApplyDiagonalLineStyle;
		}
		public CYMENEX.Export.Xl.XlBorderLineStyle GetValue(DifferentialFormat format) {
			return format.BorderInfo.DiagonalLineStyle;
		}
		#endregion
	}
	#endregion
	#region DifferentialFormatBorderDiagonalUpLineStyleAccessor
	public class DifferentialFormatBorderDiagonalUpLineStyleAccessor : IDifferentialFormatPropertyAccessor<CYMENEX.Export.Xl.XlBorderLineStyle> {
		#region IDifferentialFormatPropertyAccessor Members
		public bool GetApply(DifferentialFormat format) {
			return format.SecondFlags.ApplyDiagonalLineStyle;
		}
		public CYMENEX.Export.Xl.XlBorderLineStyle GetValue(DifferentialFormat format) {
			// Reads the up-diagonal style, but applies it under the shared diagonal flag, not a
			// direction-specific one.
			return format.BorderInfo.DiagonalUpLineStyle;
		}
		#endregion
	}
	#endregion
	#region DifferentialFormatBorderDiagonalDownLineStyleAccessor
	public class DifferentialFormatBorderDiagonalDownLineStyleAccessor : IDifferentialFormatPropertyAccessor<CYMENEX.Export.Xl.XlBorderLineStyle> {
		#region IDifferentialFormatPropertyAccessor Members
		public bool GetApply(DifferentialFormat format) {
			return format.SecondFlags.ApplyDiagonalLineStyle;
		}
		public CYMENEX.Export.Xl.XlBorderLineStyle GetValue(DifferentialFormat format) {
			// Reads the down-diagonal style under the same shared flag.
			return format.BorderInfo.DiagonalDownLineStyle;
		}
		#endregion
	}
	#endregion
	#region DifferentialFormatBorderHorizontalLineStyleAccessor
	public class DifferentialFormatBorderHorizontalLineStyleAccessor : IDifferentialFormatPropertyAccessor<CYMENEX.Export.Xl.XlBorderLineStyle> {
		#region IDifferentialFormatPropertyAccessor Members
		public bool GetApply(DifferentialFormat format) {
			// Uses the same flag the top and bottom display accessors check when isOutline is
			// false.
			return format.SecondFlags.ApplyHorizontalLineStyle;
		}
		public CYMENEX.Export.Xl.XlBorderLineStyle GetValue(DifferentialFormat format) {
			return format.BorderInfo.HorizontalLineStyle;
		}
		#endregion
	}
	#endregion
	#region DifferentialFormatBorderVerticalLineStyleAccessor
	public class DifferentialFormatBorderVerticalLineStyleAccessor : IDifferentialFormatPropertyAccessor<CYMENEX.Export.Xl.XlBorderLineStyle> {
		#region IDifferentialFormatPropertyAccessor Members
		public bool GetApply(DifferentialFormat format) {
			// Uses the same flag the left and right display accessors check for inner edges.
			return format.SecondFlags.ApplyVerticalLineStyle;
		}
		public CYMENEX.Export.Xl.XlBorderLineStyle GetValue(DifferentialFormat format) {
			return format.BorderInfo.VerticalLineStyle;
		}
		#endregion
	}
	#endregion
	#region DifferentialFormatBorderDiagonalUpAccessor
	public class DifferentialFormatBorderDiagonalUpAccessor : IDifferentialFormatPropertyAccessor<bool> {
		#region IDifferentialFormatPropertyAccessor Members
		public bool GetApply(DifferentialFormat format) {
			// The diagonal direction booleans have their own flags, separate from the shared
			// diagonal style flag.
			return format.SecondFlags.ApplyDiagonalUp;
		}
		public bool GetValue(DifferentialFormat format) {
			return format.BorderInfo.DiagonalUp;
		}
		#endregion
	}
	#endregion
	#region DifferentialFormatBorderDiagonalDownAccessor
	public class DifferentialFormatBorderDiagonalDownAccessor : IDifferentialFormatPropertyAccessor<bool> {
		#region IDifferentialFormatPropertyAccessor Members
		public bool GetApply(DifferentialFormat format) {
			return format.SecondFlags.ApplyDiagonalDown;
		}
		public bool GetValue(DifferentialFormat format) {
			return format.BorderInfo.DiagonalDown;
		}
		#endregion
	}
	#endregion
	#region DifferentialFormatBorderOutlineAccessor
	public class DifferentialFormatBorderOutlineAccessor : IDifferentialFormatPropertyAccessor<bool> {
		#region IDifferentialFormatPropertyAccessor Members
		public bool GetApply(DifferentialFormat format) {
			// Gates the outline boolean by its own ApplyOutline flag.
			return format.SecondFlags.ApplyOutline;
		}
		public bool GetValue(DifferentialFormat format) {
			return format.BorderInfo.Outline;
		}
		#endregion
	}
	#endregion
	#region DifferentialFormatBorderHorizontalColorIndexAccessor
	public class DifferentialFormatBorderHorizontalColorIndexAccessor : IDifferentialFormatPropertyAccessor<int> {
		#region IDifferentialFormatPropertyAccessor Members
		public bool GetApply(DifferentialFormat format) {
			// Color index accessors read format.Border rather than format.BorderInfo. Each has its
			// own color flag in SecondFlags.
			return format.SecondFlags.ApplyHorizontalColor;
		}
		public int GetValue(DifferentialFormat format) {
			return format.Border.HorizontalColorIndex;
		}
		#endregion
	}
	#endregion
	#region DifferentialFormatBorderVerticalColorIndexAccessor
	public class DifferentialFormatBorderVerticalColorIndexAccessor : IDifferentialFormatPropertyAccessor<int> {
		#region IDifferentialFormatPropertyAccessor Members
		public bool GetApply(DifferentialFormat format) {
			return format.SecondFlags.ApplyVerticalColor;
		}
		public int GetValue(DifferentialFormat format) {
			return format.Border.VerticalColorIndex;
		}
		#endregion
	}
	#endregion
	#region DifferentialFormatBorderDiagonalColorIndexAccessor
	public class DifferentialFormatBorderDiagonalColorIndexAccessor : IDifferentialFormatPropertyAccessor<int> {
		#region IDifferentialFormatPropertyAccessor Members
		public bool GetApply(DifferentialFormat format) {
			// Uses a diagonal color flag that is separate from ApplyDiagonalLineStyle, so a color
			// can be applied without a style and the reverse.
			return format.SecondFlags.ApplyDiagonalColor;
		}
		public int GetValue(DifferentialFormat format) {
			return format.Border.DiagonalColorIndex;
		}
		#endregion
	}
	#endregion
	// DifferentialFormat internal props
	#region DifferentialFormatActualLeftBorderInfoAccessor
	public class DifferentialFormatActualLeftBorderInfoAccessor : IDifferentialFormatDisplayBorderPropertyAccessor<ActualBorderElementInfo> {
		/// <summary>
		/// Uses the same left offset as the line style accessor, but a separate static instance.
		/// </summary>
		static readonly CellPositionOffset nearbyOffset = new CellPositionOffset(-1, 0);
		#region IDifferentialFormatDisplayBorderPropertyAccessor Members
		public BorderIndex BorderIndex { get { return SyvoRia.Model.BorderIndex.Left; } }
		/// <summary>
		/// Pairs with BorderRightInfo, not BorderRightLineStyle, so a walk to the neighbour stays
		/// within the combined style-and-color accessors.
		/// </summary>
		public IDifferentialFormatDisplayBorderPropertyAccessor<ActualBorderElementInfo> NearbyAccessor { get { return DifferentialFormatPropertyAccessors.BorderRightInfo; } }
		/// <summary>
		/// Bundles the line style and the color index into one ActualBorderElementInfo. When
		/// isOutline is false, both come from the vertical fields, so the inner result for left and
		/// right is identical.
		/// </summary>
		public ActualBorderElementInfo GetValue(BorderInfo borderInfo, bool isOutline) {
			if (isOutline)
				return new ActualBorderElementInfo(borderInfo.LeftLineStyle, borderInfo.LeftColorIndex);
			else
				return new ActualBorderElementInfo(borderInfo.VerticalLineStyle, borderInfo.VerticalColorIndex);
		}
		/// <summary>
		/// Tests only the line-style flag. No color flag is checked, even though the returned value
		/// includes a color index.
		/// </summary>
		public bool GetApply(DifferentialFormatSecondFlags info, bool isOutline) {
			return isOutline ? info.ApplyLeftLineStyle : info.ApplyVerticalLineStyle;
		}
		public CellPositionOffset NearbyOffset { get { return nearbyOffset; } }
		#endregion
	}
	#endregion
	#region DifferentialFormatActualRightBorderInfoAccessor
	public class DifferentialFormatActualRightBorderInfoAccessor : IDifferentialFormatDisplayBorderPropertyAccessor<ActualBorderElementInfo> {
		/// <summary>
		/// Points one cell to the right, matching the right line style accessor.
		/// </summary>
		static readonly CellPositionOffset nearbyOffset = new CellPositionOffset(1, 0);
		#region IDifferentialFormatDisplayBorderPropertyAccessor Members
		public BorderIndex BorderIndex { get { return SyvoRia.Model.BorderIndex.Right; } }
		/// <summary>
		/// Points back to BorderLeftInfo, mirroring the left accessor.
		/// </summary>
		public IDifferentialFormatDisplayBorderPropertyAccessor<ActualBorderElementInfo> NearbyAccessor { get { return DifferentialFormatPropertyAccessors.BorderLeftInfo; } }
		/// <summary>
		/// Pairs RightLineStyle with RightColorIndex for the outline, and falls back to the
		/// vertical pair for inner edges.
		/// </summary>
		public ActualBorderElementInfo GetValue(BorderInfo borderInfo, bool isOutline) {
			if (isOutline)
				return new ActualBorderElementInfo(borderInfo.RightLineStyle, borderInfo.RightColorIndex);
			else
				return new ActualBorderElementInfo(borderInfo.VerticalLineStyle, borderInfo.VerticalColorIndex);
		}
		public bool GetApply(DifferentialFormatSecondFlags info, bool isOutline) {
			// Uses the same flag selection as the right line style accessor; the color flag plays
			// no part.
			return isOutline ? info.ApplyRightLineStyle : info.ApplyVerticalLineStyle;
		}
		public CellPositionOffset NearbyOffset { get { return nearbyOffset; } }
		#endregion
	}
	#endregion
	#region DifferentialFormatActualTopBorderInfoAccessor
	public class DifferentialFormatActualTopBorderInfoAccessor : IDifferentialFormatDisplayBorderPropertyAccessor<ActualBorderElementInfo> {
		/// <summary>
		/// Points one row up, as the top line style accessor does.
		/// </summary>
		static readonly CellPositionOffset nearbyOffset = new CellPositionOffset(0, -1);
		#region IDifferentialFormatDisplayBorderPropertyAccessor Members
		public BorderIndex BorderIndex { get { return SyvoRia.Model.BorderIndex.Top; } }
		/// <summary>
		/// Pairs with BorderBottomInfo for the row above.
		/// </summary>
		public IDifferentialFormatDisplayBorderPropertyAccessor<ActualBorderElementInfo> NearbyAccessor { get { return DifferentialFormatPropertyAccessors.BorderBottomInfo; } }
		/// <summary>
		/// Returns the top style and color for the outline, or the horizontal pair for inner edges.
		/// </summary>
		public ActualBorderElementInfo GetValue(BorderInfo borderInfo, bool isOutline) {
			if (isOutline)
				return new ActualBorderElementInfo(borderInfo.TopLineStyle, borderInfo.TopColorIndex);
			else
				return new ActualBorderElementInfo(borderInfo.HorizontalLineStyle, borderInfo.HorizontalColorIndex);
		}
		public bool GetApply(DifferentialFormatSecondFlags info, bool isOutline) {
			// Uses the horizontal flag for inner edges, shared with the bottom accessor.
			return isOutline ? info.ApplyTopLineStyle : info.ApplyHorizontalLineStyle;
		}
		public CellPositionOffset NearbyOffset { get { return nearbyOffset; } }
		#endregion
	}
	#endregion
	#region DifferentialFormatActualBottomBorderInfoAccessor
	public class DifferentialFormatActualBottomBorderInfoAccessor : IDifferentialFormatDisplayBorderPropertyAccessor<ActualBorderElementInfo> {
		/// <summary>
		/// Points one row down.
		/// </summary>
		static readonly CellPositionOffset nearbyOffset = new CellPositionOffset(0, 1);
		#region IDifferentialFormatDisplayBorderPropertyAccessor Members
		public BorderIndex BorderIndex { get { return SyvoRia.Model.BorderIndex.Bottom; } }
		/// <summary>
		/// Pairs with BorderTopInfo, completing the four-way symmetry of the combined accessors.
		/// </summary>
		public IDifferentialFormatDisplayBorderPropertyAccessor<ActualBorderElementInfo> NearbyAccessor { get { return DifferentialFormatPropertyAccessors.BorderTopInfo; } }
		/// <summary>
		/// For an inner edge, returns the same horizontal style and color as the top accessor does
		/// for the same BorderInfo.
		/// </summary>
		public ActualBorderElementInfo GetValue(BorderInfo borderInfo, bool isOutline) {
			if (isOutline)
				return new ActualBorderElementInfo(borderInfo.BottomLineStyle, borderInfo.BottomColorIndex);
			else
				return new ActualBorderElementInfo(borderInfo.HorizontalLineStyle, borderInfo.HorizontalColorIndex);
		}
		/// <summary>
		/// Tests the outer bottom flag when isOutline is true, and otherwise the shared horizontal
		/// flag.
		/// </summary>
		public bool GetApply(DifferentialFormatSecondFlags info, bool isOutline) {
			return isOutline ? info.ApplyBottomLineStyle : info.ApplyHorizontalLineStyle;
		}
		public CellPositionOffset NearbyOffset { get { return nearbyOffset; } }
		#endregion
	}
	#endregion
}
