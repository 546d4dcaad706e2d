namespace CYMENEX.SyvoRia.Import.Xls {
	/// <summary>
	///    <para>Specifies the class representing WindowProtected (BIFF2) command.</para>
	/// </summary>
	public class XlsBiff2CommandWindowProtected : XlsCommandBoolPropertyBase {
		/// <summary>
		/// The flag applies to the whole document, not the current sheet.
		/// </summary>
		protected override void ApplySheetContent(XlsContentBuilder contentBuilder) {
			contentBuilder.DocumentModel.Properties.Protection.LockWindows = Value;
		}
		public override IXlsCommand GetInstance() {
			return this;
		}
	}
}
