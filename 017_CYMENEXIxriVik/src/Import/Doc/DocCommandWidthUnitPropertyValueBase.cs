/*
 * Base for commands with a width-and-unit operand. Read parses it from the start of the property
 * bytes, and Execute converts the value when needed before handing off to ApplyWidthOperand. Write
 * re-emits the operand through DocCommandHelper.
 */
using System;
using System.IO;
using CYMENEX.Office;
namespace CYMENEX.IxriVik.Import.Doc {
	#region DocCommandWidthUnitPropertyValueBase
	public abstract class DocCommandWidthUnitPropertyValueBase : IDocCommand {
		WidthUnitOperand widthUnit = new WidthUnitOperand();
		public abstract short Opcode { get; }
		public abstract ChangeActionTypes ChangeAction { get; }
		protected DocCommandWidthUnitPropertyValueBase() {
		}
		public WidthUnitOperand WidthUnit {
			get { return widthUnit; }
		}
		public void Read(byte[] sprm) {
			this.widthUnit = WidthUnitOperand.FromByteArray(sprm, 0);
		}
		public void Execute(DocPropertyContainer propertyContainer, BinaryReader dataStreamReader) {
			// For ModelUnits the value is read as twips and replaced in place by the converted
			// value, narrowed to short. Write after Execute therefore emits the converted number.
			if (this.WidthUnit.Type == Model.WidthUnitType.ModelUnits)
				this.WidthUnit.Value = (short)propertyContainer.UnitConverter.TwipsToModelUnits(this.WidthUnit.Value);
			ApplyWidthOperand(propertyContainer);
		}
		protected abstract void ApplyWidthOperand(DocPropertyContainer propertyContainer);
		public void Write(BinaryWriter writer) {
			byte[] sprm = DocCommandHelper.CreateSinglePropertyModifier(Opcode, WidthUnit.GetBytes());
			writer.Write(sprm);
		}
	}
	#endregion
}
