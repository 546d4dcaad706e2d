/*
 * Supplies the color for gridlines.
 */
using System.Drawing;
namespace CYMENEX.SyvoRia.Model {
	public interface IGridlinesColorAccessor {
		Color GridlinesColor { get; }
	}
}
