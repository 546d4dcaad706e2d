/*
 * Writes the container-level layout of a drawing run as RTF shape properties, in a fixed order:
 * wrap distances, horizontal and vertical position, relative sizes and offsets, and then the
 * boolean layout flags. Distances are converted from model units to EMU. A value equal to its
 * default is skipped: 114305 EMU for the left and right distances, and zero for the top and
 * bottom. Relative positions become Character and Line for inline runs. Percentage values are
 * divided by 100 before they are written. The four flags are written every time.
 */
using CYMENEX.IxriVik.Model;
using CYMENEX.Drawing;

namespace CYMENEX.IxriVik.Export.Rtf {
	#region RtfContainerPropertiesExportHelper
	public class RtfContainerPropertiesExportHelper : RtfShapeExportHelperBase<DrawingObjectContainerRun> {
		public RtfContainerPropertiesExportHelper(PieceTable pieceTable, RtfBuilder rtfBuilder)
			: base(pieceTable, rtfBuilder) {
		}
		/// <summary>
		/// The Inline flag comes from the run, not from the container properties, because it
		/// overrides the stored position types.
		/// </summary>
		public override void Export(DrawingObjectContainerRun run) {
			DrawingObjectContainerProperties containerProperties = run.ContainerProperties;
			WriteWrapDistLeft(containerProperties);
			WriteWrapDistTop(containerProperties);
			WriteWrapDistRight(containerProperties);
			WriteWrapDistBottom(containerProperties);
			WritePosH(containerProperties);
			WritePosRelH(containerProperties, run.Inline);
			WritePosV(containerProperties);
			WritePosRelV(containerProperties, run.Inline);
			WritePctHoriz(containerProperties);
			WritePctVert(containerProperties);
			WritePctHorizPos(containerProperties);
			WritePctVertPos(containerProperties);
			WriteSizeRelH(containerProperties);
			WriteSizeRelV(containerProperties);
			WriteLayoutInTableCell(containerProperties);
			WriteAllowOverlap(containerProperties);
			WriteBehindDocument(containerProperties);
			WriteHidden(containerProperties);
		}
		void WriteWrapDistLeft(DrawingObjectContainerProperties containerProperties) {
			// The default is converted to model units before the comparison, so a left distance
			// equal to 114305 EMU after conversion writes nothing. Any other value is converted
			// back to EMU for output.
			if (containerProperties.LeftDistance == UnitConverter.EmuToModelUnits(114305))
				return;
			this.RtfBuilder.WriteShapeIntegerProperty(RtfDrawingKeywords.WrapDistLeft, UnitConverter.ModelUnitsToEmu(containerProperties.LeftDistance));
		}
		void WriteWrapDistTop(DrawingObjectContainerProperties containerProperties) {
			// Top and bottom use zero as their default, unlike left and right.
			if (containerProperties.TopDistance == 0)
				return;
			this.RtfBuilder.WriteShapeIntegerProperty(RtfDrawingKeywords.WrapDistTop, UnitConverter.ModelUnitsToEmu(containerProperties.TopDistance));
		}
		void WriteWrapDistRight(DrawingObjectContainerProperties containerProperties) {
			if (containerProperties.RightDistance == UnitConverter.EmuToModelUnits(114305))
				return;
			this.RtfBuilder.WriteShapeIntegerProperty(RtfDrawingKeywords.WrapDistRight, UnitConverter.ModelUnitsToEmu(containerProperties.RightDistance));
		}
		void WriteWrapDistBottom(DrawingObjectContainerProperties containerProperties) {
			if (containerProperties.BottomDistance == 0)
				return;
			this.RtfBuilder.WriteShapeIntegerProperty(RtfDrawingKeywords.WrapDistBottom, UnitConverter.ModelUnitsToEmu(containerProperties.BottomDistance));
		}
		void WritePosH(DrawingObjectContainerProperties containerProperties) {
			if (containerProperties.HorizontalPositionAlignment == DrawingObjectHorizontalPositionAlignment.None)
				return;
			// The enum value is written directly as an integer, so the RTF code depends on how the
			// enum's members are numbered.
			this.RtfBuilder.WriteShapeIntegerProperty(RtfDrawingKeywords.HorizontalPositionAlignment, (int)containerProperties.HorizontalPositionAlignment);
		}
		void WritePosRelH(DrawingObjectContainerProperties containerProperties, bool isInline) {
			// An inline run is always positioned relative to the character, whatever
			// HorizontalPositionType holds.
			DrawingObjectHorizontalPositionType actualHorizontalPositionType = isInline ? DrawingObjectHorizontalPositionType.Character : containerProperties.HorizontalPositionType;
			// The RTF code comes from a lookup table keyed by position type, not from the enum
			// value itself.
			this.RtfBuilder.WriteShapeIntegerProperty(RtfDrawingKeywords.HorizontalPositionType, RtfDrawingKeywords.DrawingObjectHorizontalPositionTypeTable.Value[actualHorizontalPositionType]);
		}
		void WritePosV(DrawingObjectContainerProperties containerProperties) {
			if (containerProperties.VerticalPositionAlignment == DrawingObjectVerticalPositionAlignment.None)
				return;
			this.RtfBuilder.WriteShapeIntegerProperty(RtfDrawingKeywords.VerticalPositionAlignment, (int)containerProperties.VerticalPositionAlignment);
		}
		void WritePosRelV(DrawingObjectContainerProperties containerProperties, bool isInline) {
			// An inline run is always positioned relative to the line, whatever
			// VerticalPositionType holds.
			DrawingObjectVerticalPositionType actualVerticalPositionType = isInline ? DrawingObjectVerticalPositionType.Line : containerProperties.VerticalPositionType;
			this.RtfBuilder.WriteShapeIntegerProperty(RtfDrawingKeywords.VerticalPositionType, RtfDrawingKeywords.DrawingObjectVerticalPositionTypeTable.Value[actualVerticalPositionType]);
		}
		void WritePctHoriz(DrawingObjectContainerProperties containerProperties) {
			if (!containerProperties.UseRelativeHorizontalSize)
				return;
			// Integer division truncates: a width of 45678 is written as 456.
			this.RtfBuilder.WriteShapeIntegerProperty(RtfDrawingKeywords.RelativeHorizontalSizeWidth, containerProperties.RelativeHorizontalSize.Width / 100);
		}
		void WritePctVert(DrawingObjectContainerProperties containerProperties) {
			if (!containerProperties.UseRelativeVerticalSize)
				return;
			this.RtfBuilder.WriteShapeIntegerProperty(RtfDrawingKeywords.RelativeVerticalSizeHeight, containerProperties.RelativeVerticalSize.Height / 100);
		}
		void WritePctHorizPos(DrawingObjectContainerProperties containerProperties) {
			if (!containerProperties.UsePercentHorizontalOffset)
				return;
			// Written only when the percent offset is in use; it is truncated by 100 like the
			// sizes.
			this.RtfBuilder.WriteShapeIntegerProperty(RtfDrawingKeywords.PctHorizPos, containerProperties.PercentHorizontalOffset / 100);
		}
		void WritePctVertPos(DrawingObjectContainerProperties containerProperties) {
			if (!containerProperties.UsePercentVerticalOffset)
				return;
			this.RtfBuilder.WriteShapeIntegerProperty(RtfDrawingKeywords.PctVertPos, containerProperties.PercentVerticalOffset / 100);
		}
		void WriteSizeRelH(DrawingObjectContainerProperties containerProperties) {
			// WritePctHoriz and this method share the UseRelativeHorizontalSize flag, so the width
			// and its From base are written together or not at all.
			if (!containerProperties.UseRelativeHorizontalSize)
				return;
			// The From enum is written as its integer value, with no table lookup.
			this.RtfBuilder.WriteShapeIntegerProperty(RtfDrawingKeywords.RelativeHorizontalSizeFrom, (int)containerProperties.RelativeHorizontalSize.From);
		}
		void WriteSizeRelV(DrawingObjectContainerProperties containerProperties) {
			if (!containerProperties.UseRelativeVerticalSize)
				return;
			this.RtfBuilder.WriteShapeIntegerProperty(RtfDrawingKeywords.RelativeVerticalSizeFrom, (int)containerProperties.RelativeVerticalSize.From);
		}
		void WriteLayoutInTableCell(DrawingObjectContainerProperties containerProperties) {
			// The remaining booleans are written without a check; whether a default value is left
			// out depends on the builder.
			this.RtfBuilder.WriteShapeBoolProperty(RtfDrawingKeywords.LayoutInCell, containerProperties.LayoutInTableCell);
		}
		void WriteHidden(DrawingObjectContainerProperties containerProperties) {
			this.RtfBuilder.WriteShapeBoolProperty(RtfDrawingKeywords.Hidden, containerProperties.Hidden);
		}
		void WriteAllowOverlap(DrawingObjectContainerProperties containerProperties) {
			this.RtfBuilder.WriteShapeBoolProperty(RtfDrawingKeywords.AllowOverlap, containerProperties.AllowOverlap);
		}
		void WriteBehindDocument(DrawingObjectContainerProperties containerProperties) {
			this.RtfBuilder.WriteShapeBoolProperty(RtfDrawingKeywords.BehindDocument, containerProperties.DisplayBehindDocumentText);
		}
	}
	#endregion
}
