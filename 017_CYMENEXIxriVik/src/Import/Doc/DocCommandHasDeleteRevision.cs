/*
 * Revision-flag commands for runs, built on the boolean wrapper base. The abstract
 * DocCommandHasRevision turns the false, leave and use-flag callbacks into no-ops, so only the
 * true and inverse callbacks of its two subclasses change anything.
 */
namespace CYMENEX.IxriVik.Import.Doc {
	#region DocCommandHasRevision
	public abstract class DocCommandHasRevision : DocCommandBoolWrapperPropertyValueBase {
		public override ChangeActionTypes ChangeAction { get { return ChangeActionTypes.Character; } }
		protected override void SetValueFalse(DocPropertyContainer propertyContainer) {
		}
		protected override void LeaveValue(DocPropertyContainer propertyContainer) {
		}
		protected override void SetUseValueTrue(DocPropertyContainer propertyContainer) {
		}
		protected override void SetUseValueFalse(DocPropertyContainer propertyContainer) {
		}
	}
	#endregion
	#region DocCommandHasInsertRevision
	public class DocCommandHasInsertRevision : DocCommandHasRevision {
		const short opcode = unchecked((short)0x0801);
		public override short Opcode { get { return opcode; } }
		protected override void SetValueTrue(DocPropertyContainer propertyContainer) {
			propertyContainer.CharacterInfo.RevisionsInfo.HasInsertRevision = true;
		}
		/// <summary>
		/// The inverse case sets the flag to true as well rather than toggling it, so this command
		/// can only mark a run as inserted.
		/// </summary>
		protected override void InverseValue(DocPropertyContainer propertyContainer) {
			propertyContainer.CharacterInfo.RevisionsInfo.HasInsertRevision = true;
		}
	}
	#endregion
	#region DocCommandHasDeleteRevision
	public class DocCommandHasDeleteRevision : DocCommandHasRevision {
		const short opcode = unchecked((short)0x0800);
		public override short Opcode { get { return opcode; } }
		/// <summary>
		/// Besides the revision flag, the container's own IsDeleted is set, so the deletion is
		/// tracked in two places.
		/// </summary>
		protected override void SetValueTrue(DocPropertyContainer propertyContainer) {
			propertyContainer.IsDeleted = true;
			propertyContainer.CharacterInfo.RevisionsInfo.HasDeleteRevision = true;
		}
		/// <summary>
		/// As with the insert flag, inverse behaves exactly like true and never clears the
		/// deletion.
		/// </summary>
		protected override void InverseValue(DocPropertyContainer propertyContainer) {
			propertyContainer.IsDeleted = true;
			propertyContainer.CharacterInfo.RevisionsInfo.HasDeleteRevision = true;
		}
	}
	#endregion
}
