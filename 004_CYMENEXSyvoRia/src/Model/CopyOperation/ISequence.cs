/*
 * Enums for sequence type, letter case, day and month names and preset cultures, plus ISequence,
 * which yields a next value from a source value and accepts added values.
 */
namespace CYMENEX.SyvoRia.Model.CopyOperation {
	public enum SequenceType {
		Numeric,
		DateTime,
		Name,
		Text
	}
	public enum LetterCase {
		Title,
		Upper,
		Lower
	}
	public enum NameSequenceType {
		/// <summary>
		/// Explicit values 0 to 3: full and abbreviated day, then full and abbreviated month.
		/// </summary>
		Day = 0x00,
		AbbreviatedDay = 0x01,
		Month = 0x02,
		AbbreviatedMonth = 0x03,
	}
	public enum PresetCulture {
		English,
		French,
		German,
		Italian,
		Russian,
		Spanish,
	}
	public interface ISequence {
		SequenceType Type { get; }
		VariantValue NextValue(VariantValue sourceValue);
		void AddValue(VariantValue value);
	}
}
