/*
 * Reads and writes a format string, its local form and a number format index.
 */
namespace CYMENEX.SyvoRia.Model {
	public interface IFormatStringAccessor {
		string FormatString { get; set; }
		string FormatStringLocal { get; set; }
		int NumberFormatIndex { get; set; }
	}
}
