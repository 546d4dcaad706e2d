/*
 * Holds the page, the host cell's bounds and the in-place editor's bounds together.
 */
using System.Drawing;
using CYMENEX.SyvoRia.Layout;
using CYMENEX.SyvoRia.Drawing;
namespace CYMENEX.SyvoRia.Internal
{
	public class InplaceEditorBoundsInfo
	{
		public Page Page { get; set; }
		public Rectangle HostCellBounds { get; set; }
		public Rectangle EditorBounds { get; set; }
	}
}
