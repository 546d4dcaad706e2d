/*
 * Public contract for arrowhead settings at both ends of a line, each end with a type, length and
 * width. It also defines the size and type enums those settings use.
 */
namespace CYMENEX.Spreadsheet {
	#region ArrowSettings
	public interface ArrowSettings {
		ArrowheadType StartArrowheadType { get; set; }
		ArrowheadSize StartArrowheadLength { get; set; }
		ArrowheadSize StartArrowheadWidth { get; set; }
		ArrowheadType EndArrowheadType { get; set; }
		ArrowheadSize EndArrowheadLength { get; set; }
		ArrowheadSize EndArrowheadWidth { get; set; }
	}
	#endregion
	#region ArrowheadSize
	public enum ArrowheadSize {
		Small = 0,
		Medium = 1,
		Large = 2
	}
	#endregion
	#region ArrowheadType
	/// <summary>
	/// The numeric values do not follow declaration order, so code should use the names rather than
	/// assume positions.
	/// </summary>
	public enum ArrowheadType {
		None = 0,
		Triangle = 5,
		Open = 1,
		Stealth = 4,
		Diamond = 2,
		Oval = 3
	}
	#endregion
}
