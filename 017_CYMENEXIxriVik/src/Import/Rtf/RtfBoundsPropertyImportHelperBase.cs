/*
 * Turns RTF shape properties into Transform2D values for shapes and group shapes. A bounds
 * calculator reads four edge keywords, two flip keywords and a rotation from the shared
 * RtfShapePropertiesInfo. The topmost variant reads the shape keywords as twips, and the inner
 * variant reads the relative keywords as EMU. RtfBoundsPropertyHelperBase picks the variant from
 * the importer's current group nesting level. GroupShapePropertiesHelper uses it to fill a group's
 * own transform, and takes the child coordinate space from the group keywords.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;

using CYMENEX.IxriVik.Export.Rtf;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Commands;
using CYMENEX.IxriVik.Import;

using CYMENEX.Office;
using CYMENEX.Office.Drawing;
#endregion
namespace CYMENEX.IxriVik.Import.Rtf {
	/// <summary>
	/// Subclasses supply the keyword names and the unit conversion; the edge, flip and rotation
	/// logic is shared.
	/// </summary>
	internal abstract class RtfBoundsCalculatorBase {
		#region Fields
		readonly RtfImporter importer;
		readonly RtfShapePropertiesInfo shapePropertiesInfo;
		#endregion
		protected RtfBoundsCalculatorBase(RtfImporter importer, RtfShapePropertiesInfo shapePropertiesInfo) {
			this.importer = importer;
			this.shapePropertiesInfo = shapePropertiesInfo;
		}
		#region Properties
		protected abstract string LeftKeyword { get; }
		protected abstract string RightKeyword { get; }
		protected abstract string TopKeyword { get; }
		protected abstract string BottomKeyword { get; }
		protected abstract string FlipHKeyword { get; }
		protected abstract string FlipVKeyword { get; }
		protected RtfImporter Importer { get { return importer; } }
		protected RtfShapePropertiesInfo ShapePropertiesInfo { get { return shapePropertiesInfo; } }
		#endregion
		#region Methods
		/// <summary>
		/// Builds the transform from the edge values. A missing left or top defaults to 0 and a
		/// missing right or bottom to 1, and these defaults are not unit-converted. Width and
		/// height are clamped at 0, so left 500 and right 300 give a width of 0 rather than -200.
		/// Rotation is set only when present, and it must be in place before
		/// CheckRotationAndSwapBox runs.
		/// </summary>
		public Transform2D GetTransform2D() {
			var left = GetPosition(LeftKeyword, 0.0f);
			var top = GetPosition(TopKeyword, 0.0f);
			var right = GetPosition(RightKeyword, 1.0f);
			var bottom = GetPosition(BottomKeyword, 1.0f);
			var width = Math.Max(0, right - left);
			var height = Math.Max(0, bottom - top);
			var transform = new Transform2D(Importer.PieceTable.DocumentModel) { 
				Cx = width, Cy = height, OffsetX = left, OffsetY = top, 
				FlipH = GetFlipCore(FlipHKeyword), FlipV = GetFlipCore(FlipVKeyword) 
			};
			ShapePropertiesInfo.TrySetProperty(RtfDrawingKeywords.Rotation, (value) => transform.Rotation = Importer.UnitConverter.FDToModelUnits(value));
			transform.CheckRotationAndSwapBox();
			return transform;
		}
		/// <summary>
		/// Converts a raw edge value to model units; each subclass applies its own source unit.
		/// </summary>
		protected abstract float GetPositionCore(int value);
		/// <summary>
		/// Only a present integer property is converted; otherwise the default is returned
		/// unchanged.
		/// </summary>
		float GetPosition(string keyword, float defaultValue) {
			var propertyResult = ShapePropertiesInfo.GetNullableIntProperty(keyword);
			if(propertyResult.HasValue)
				return GetPositionCore(propertyResult.Value);
			return defaultValue;
		}
		#region Flip properties
		bool GetFlipCore(string keyword) {
			return GetBoolValue(keyword, false);
		}
		/// <summary>
		/// The result stays at the default unless TrySetProperty finds the keyword and invokes the
		/// callback.
		/// </summary>
		bool GetBoolValue(string keyword, bool defaultValue) {
			var result = defaultValue;
			ShapePropertiesInfo.TrySetProperty(keyword, (value) => { result = value; });
			return result;
		}
		#endregion
		#endregion
	}
	/// <summary>
	/// Reads the absolute shape edges and flips, treating edge values as twips.
	/// </summary>
	internal class RtfTopmostShapeBoundsCalculator : RtfBoundsCalculatorBase {
		public RtfTopmostShapeBoundsCalculator(RtfImporter importer, RtfShapePropertiesInfo shapePropertiesInfo) : base(importer, shapePropertiesInfo) {
		}
		protected override string BottomKeyword { get { return RtfDrawingKeywords.ShapeBottom; } }
		protected override string LeftKeyword { get { return RtfDrawingKeywords.ShapeLeft; } }
		protected override string RightKeyword { get { return RtfDrawingKeywords.ShapeRight; } }
		protected override string TopKeyword { get { return RtfDrawingKeywords.ShapeTop; } }
		protected override string FlipHKeyword { get { return RtfDrawingKeywords.FlipH; } }
		protected override string FlipVKeyword { get { return RtfDrawingKeywords.FlipV; } }
		protected override float GetPositionCore(int value) {
			return Importer.UnitConverter.TwipsToModelUnits(value);
		}
	}
	/// <summary>
	/// Reads the relative edges and flips, treating edge values as EMU.
	/// </summary>
	internal class RtfInnerShapeBoundsCalculator : RtfBoundsCalculatorBase {
		public RtfInnerShapeBoundsCalculator(RtfImporter importer, RtfShapePropertiesInfo shapePropertiesInfo) : base(importer, shapePropertiesInfo) {
		}
		protected override string BottomKeyword { get { return RtfDrawingKeywords.RelBottom; } }
		protected override string LeftKeyword { get { return RtfDrawingKeywords.RelLeft; } }
		protected override string RightKeyword { get { return RtfDrawingKeywords.RelRight; } }
		protected override string TopKeyword { get { return RtfDrawingKeywords.RelTop; } }
		protected override string FlipHKeyword { get { return RtfDrawingKeywords.RelFlipH; } }
		protected override string FlipVKeyword { get { return RtfDrawingKeywords.RelFlipV; } }
		protected override float GetPositionCore(int value) {
			return Importer.UnitConverter.EmuToModelUnitsF(value);
		}
	}
	internal abstract class RtfBoundsPropertyHelperBase<T> : RtfPropertyImportHelperBase<T> {
		protected RtfBoundsPropertyHelperBase(RtfImporter importer, RtfShapePropertiesInfo shapePropertiesInfo)
			: base(importer, shapePropertiesInfo) {
		}
		#region Methods
		/// <summary>
		/// Group shapes and plain shapes differ only in the nesting threshold used to choose the
		/// calculator.
		/// </summary>
		protected Transform2D GetGroupShapeTransform2D() {
			var calculator = GetGroupShapeCalculator();
			return calculator.GetTransform2D();
		}
		protected Transform2D GetShapeTransform2D() {
			var calculator = GetShapeCalculator();
			return calculator.GetTransform2D();
		}
		/// <summary>
		/// Always uses the topmost keywords, whatever the nesting level.
		/// </summary>
		protected Transform2D GetContainerTransform2D() {
			var calculator = new RtfTopmostShapeBoundsCalculator(Importer, ShapePropertiesInfo);
			return calculator.GetTransform2D();
		}
		/// <summary>
		/// A shape counts as a child as soon as the nesting level is at least 1.
		/// </summary>
		protected bool IsChildShape() {
			return Importer.ShapeGroupNestedLevel > 0;
		}
		bool IsChildGroupShape() {
			return Importer.ShapeGroupNestedLevel > 1;
		}
		RtfBoundsCalculatorBase GetShapeCalculator() {
			if (IsChildShape())
				return new RtfInnerShapeBoundsCalculator(Importer, ShapePropertiesInfo);
			else
				return new RtfTopmostShapeBoundsCalculator(Importer, ShapePropertiesInfo);
		}
		/// <summary>
		/// A group needs level 2 or more to use the relative keywords, so a group at level 1 is
		/// still measured with the topmost shape keywords.
		/// </summary>
		RtfBoundsCalculatorBase GetGroupShapeCalculator() {
			if (IsChildGroupShape())
				return new RtfInnerShapeBoundsCalculator(Importer, ShapePropertiesInfo);
			else
				return new RtfTopmostShapeBoundsCalculator(Importer, ShapePropertiesInfo);
		}
		#endregion
	}

	internal class GroupShapePropertiesHelper : RtfBoundsPropertyHelperBase<GroupShapeProperties> {
		public GroupShapePropertiesHelper(RtfImporter importer, RtfShapePropertiesInfo shapePropertiesInfo) : base(importer, shapePropertiesInfo) {
		}
		/// <summary>
		/// The child-space edges come from the group keywords as EMU. Left and top default to raw
		/// 0, and right and bottom to raw 1, before conversion. Child width and height are right -
		/// left and bottom - top with no clamping, so they can be negative. The group's own
		/// placement comes from the calculator chosen by nesting level.
		/// </summary>
		public override void ApplyProperties(GroupShapeProperties groupShapeProperties) {
			var left = RelativePositionToModelUnits(ShapePropertiesInfo.GetNullableIntProperty(RtfDrawingKeywords.GroupLeft).GetValueOrDefault());
			var right = RelativePositionToModelUnits(ShapePropertiesInfo.GetNullableIntProperty(RtfDrawingKeywords.GroupRight).GetValueOrDefault(1));
			var top = RelativePositionToModelUnits(ShapePropertiesInfo.GetNullableIntProperty(RtfDrawingKeywords.GroupTop).GetValueOrDefault());
			var bottom = RelativePositionToModelUnits(ShapePropertiesInfo.GetNullableIntProperty(RtfDrawingKeywords.GroupBottom).GetValueOrDefault(1));
			var childTransform = GetGroupShapeTransform2D();
			ProcessGroupCore(groupShapeProperties,childTransform.OffsetX, childTransform.OffsetY, childTransform.Cx, childTransform.Cy, childTransform.FlipH, childTransform.FlipV, childTransform.Rotation, left, top, right - left, bottom - top);
		}
		/// <summary>
		/// Writes through the Set...Core setters. The child transform receives only offsets and
		/// extents, so its flips and rotation are left untouched.
		/// </summary>
		void ProcessGroupCore(GroupShapeProperties groupShapeProperties, float onwOffsetX, float ownOffsetY, float ownWidth, float ownHeight, bool ownFlipH, bool ownFlipV, int ownRotation, float childOffsetX, float childOffsetY, float childWidth, float childHeight) {
			groupShapeProperties.Transform2D.SetOffsetXCore(onwOffsetX);
			groupShapeProperties.Transform2D.SetOffsetYCore(ownOffsetY);
			groupShapeProperties.Transform2D.SetCxCore(ownWidth);
			groupShapeProperties.Transform2D.SetCyCore(ownHeight);
			groupShapeProperties.Transform2D.SetFlipHCore(ownFlipH);
			groupShapeProperties.Transform2D.SetFlipVCore(ownFlipV);
			groupShapeProperties.Transform2D.SetRotationCore(ownRotation);
			groupShapeProperties.ChildTransform2D.SetOffsetXCore(childOffsetX);
			groupShapeProperties.ChildTransform2D.SetOffsetYCore(childOffsetY);
			groupShapeProperties.ChildTransform2D.SetCxCore(childWidth);
			groupShapeProperties.ChildTransform2D.SetCyCore(childHeight);
		}
		float RelativePositionToModelUnits(int value) {
			return Importer.UnitConverter.EmuToModelUnitsF(value);
		}
	}
}
