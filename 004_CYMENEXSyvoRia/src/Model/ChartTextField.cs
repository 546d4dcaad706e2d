/*
 * Adds a chart field type to a drawing text field. The type takes part in equality, hashing,
 * cloning and copying alongside the base field state. CloneTo builds a new field for the target
 * document model and copies this one into it through CopyFrom.
 */
using CYMENEX.Office.Drawing;
using System;
namespace CYMENEX.SyvoRia.Model {
	public class ChartTextField : DrawingTextField {
		ChartTextFieldType chartFieldType;
		public ChartTextField(CYMENEX.Office.IDocumentModel documentModel) : base(documentModel) {
		}
		public ChartTextFieldType ChartFieldType { get { return chartFieldType; } }
		public void SetChartFieldType(ChartTextFieldType value) {
			this.chartFieldType = value;
		}
		public override bool Equals(object obj) {
			ChartTextField field = obj as ChartTextField;
			if (field == null)
				return false;
			return base.Equals(field) && this.chartFieldType.Equals(field.ChartFieldType);
		}
		public override int GetHashCode() {
			// XOR-ing the base hash with the field type's hash means two fields that compare
			// Equal, sharing base state and type, also hash alike.
			return base.GetHashCode() ^ this.chartFieldType.GetHashCode();
		}
		public override IDrawingTextRun CloneTo(CYMENEX.Office.IDocumentModel documentModel) {
			ChartTextField result = new ChartTextField(documentModel);
			result.CopyFrom(this);
			return result;
		}
		public override void Visit(IDrawingTextRunVisitor visitor) {
			visitor.Visit(this);
		}
		public void CopyFrom(ChartTextField value) {
			base.CopyFrom(value);
			this.chartFieldType = value.chartFieldType;
		}
	}
}
