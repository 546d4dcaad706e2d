/*
 * Paragraph tab-stop commands built on one base that holds a tabs operand. On import, Read has the
 * subclass parse the raw bytes into an operand, and Execute adds those tabs to the container's
 * paragraph tab list through the container's unit converter. On export, Write rebuilds the operand
 * from Tabs and UnitConverter, then writes the opcode and the operand. Subclasses choose only the
 * opcode and the operand type.
 */
using System.IO;
using CYMENEX.Office;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Import.Doc {
	public abstract class DocCommandChangeParagraphTabsBase : IDocCommand {
		TabsOperandBase operand;
		TabFormattingInfo tabs;
		public abstract short Opcode { get; }
		protected abstract TabsOperandBase CreateOperand();
		protected abstract TabsOperandBase CreateOperandFromByteArray(byte[] sprm);
		#region Public properties
		public TabFormattingInfo Tabs {
			get { return tabs; }
			set {
				if (ReferenceEquals(tabs, value))
					return;
				tabs = value;
			}
		}
		public DocumentModelUnitConverter UnitConverter { get; set; }
		#endregion
		public ChangeActionTypes ChangeAction { get { return ChangeActionTypes.Paragraph; } }
		public void Read(byte[] sprm) {
			operand = CreateOperandFromByteArray(sprm);
		}
		/// <summary>
		/// Needs an earlier Read, because operand stays null until Read or Write sets it.
		/// </summary>
		public void Execute(DocPropertyContainer propertyContainer, System.IO.BinaryReader dataStreamReader) {
			operand.AddTabs(propertyContainer.ParagraphInfo.Tabs, propertyContainer.UnitConverter);
		}
		public void Write(BinaryWriter writer) {
			// If Tabs or UnitConverter is unset the operand is not rebuilt, so an operand left by
			// Read is written, and nothing is written if there is none.
			TryGetOperand();
			if (operand != null) {
				writer.Write(Opcode);
				operand.Write(writer);
			}
		}
		void TryGetOperand() {
			if (tabs != null && UnitConverter != null) {
				operand = CreateOperand();
				operand.ConvertFromFormattingTabInfo(tabs, UnitConverter);
			}
		}
	}
	public class DocCommandChangeParagraphTabs : DocCommandChangeParagraphTabsBase {
		const short opcode = unchecked((short)0xC60D);
		public override short Opcode { get { return opcode; } }
		protected override TabsOperandBase CreateOperand() {
			return new TabsOperand();
		}
		protected override TabsOperandBase CreateOperandFromByteArray(byte[] sprm) {
			return TabsOperand.FromByteArray(sprm);
		}
	}
}
