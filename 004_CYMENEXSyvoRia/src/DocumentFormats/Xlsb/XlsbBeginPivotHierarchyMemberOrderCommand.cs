/*
 * Reads and writes a member-order record that holds only a 32-bit field index. Initialize creates
 * a MemberProperty, adds it to the current pivot hierarchy's MemberProperties and then fills it.
 * ReadFieldIndex, WriteFieldIndex and the virtual SetMemberProperties are the hooks
 * XlsbBeginPivotHierarchyMemberCommand builds on, so the derived record reuses this creation step
 * and only adds its own fields.
 */
using System.IO;
using CYMENEX.Office.Native;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.SyvoRia.Model;
namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	#region XlsbBeginPivotHierarchyMemberOrderCommand
	public class XlsbBeginPivotHierarchyMemberOrderCommand : XlsbBeginCommand {
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(XlsbCommandTypeCode.brtEndPivotTableHierarchyMemberProperty, typeof(XlsbEndCommand)));
			return factory;
		}
		public int FieldIndex { get; set; }
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			ReadFieldIndex(reader);
		}
		protected void ReadFieldIndex(XlReader reader) {
			FieldIndex = reader.ReadInt32();
		}
		protected override void WriteCore(BinaryWriter writer) {
			WriteFieldIndex(writer);
		}
		protected void WriteFieldIndex(BinaryWriter writer) {
			writer.Write(FieldIndex);
		}
		public override void Initialize(XlsbContentBuilder contentBuilder) {
			MemberProperty mp = new MemberProperty(contentBuilder.DocumentModel);
			contentBuilder.CurrentPivotHierarchy.MemberProperties.AddCore(mp);
			SetMemberProperties(mp);
		}
		/// <summary>
		/// A derived override that does not call this base version leaves the field index unset.
		/// </summary>
		protected virtual void SetMemberProperties(MemberProperty mp) {
			mp.SetFieldIndexCore(FieldIndex);
		}
		protected override int GetSize() {
			return 4;
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}
	}
	#endregion
}
