namespace CYMENEX.SyvoRia.Model.CopyOperation {
	/// <summary>
	/// Records that a source table id maps to a target table id.
	/// </summary>
	public interface IRegisterNewTable {
		void Register(int sourceTableId, int targetTableId);
	}
}
