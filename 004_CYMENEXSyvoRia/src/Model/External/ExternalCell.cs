/*
 * Holds one cell value for a worksheet of an external workbook. Every way of setting the value
 * writes the same field directly, with no other work, and the cell always reports itself as
 * visible.
 */
namespace CYMENEX.SyvoRia.Model.External {
	using CYMENEX.Utils;

	public class ExternalCell : CellBase {
		#region Fields
		readonly ExternalWorksheet sheet;
		VariantValue value;
		#endregion
		public ExternalCell(CellPosition position, ExternalWorksheet worksheet) : base(position, worksheet.SheetId) {
			Guard.ArgumentNotNull(worksheet, "worksheet");
			this.sheet = worksheet;
		}
		#region Properties
		public override IWorksheet Sheet { get { return sheet; } }
		public override VariantValue Value {
			get { return value; }
			set { this.value = value; }
		}
		#endregion
		#region SetValue
		/// <summary>
		/// Routes through AssignValue, so SetValue and AssignValue have the same effect on this
		/// cell.
		/// </summary>
		public override void SetValue(VariantValue value) {
			AssignValue(value);
		}
		#endregion
		public void AssignValue(VariantValue value) {
			this.value = value;
		}
		public override void AssignValueCore(VariantValue value) {
			this.value = value;
		}
		public override bool IsVisible() {
			return true;
		}
	}
}
