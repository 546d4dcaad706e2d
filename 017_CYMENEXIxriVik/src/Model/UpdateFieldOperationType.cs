/*
 * Field update contexts held as the distinct bits 0x01 to 0x10; no member is 0.
 */
namespace CYMENEX.IxriVik.Model {
	#region UpdateFieldOperationType
	public enum UpdateFieldOperationType {
		Load = 0x0001,
		Copy = 0x0002,
		Normal = 0x0004,
		PasteFromIE = 0x0008,
		CreateModelForExport = 0x0010,
	}
	#endregion
}
