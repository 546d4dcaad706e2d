/*
 * Declares one read-write string Value for chart character records.
 */
namespace CYMENEX.SyvoRia.Model.Charts {
	public interface ICharacterRecordValue {
		string Value { get; set; }
	}
}
