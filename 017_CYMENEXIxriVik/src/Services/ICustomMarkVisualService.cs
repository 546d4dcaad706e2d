/*
 * COM-visible service that draws custom marks from user data and bounds; its names pair
 * BeginDrawing and EndDrawing around ShowCustomMark calls.
 */
using System.Drawing;
using System.Runtime.InteropServices;
namespace CYMENEX.IxriVik.Services {
	#region ICustomMarkVisualService
	[ComVisible(true)]
	public interface ICustomMarkVisualService {
		void BeginDrawing();
		void ShowCustomMark(object userData, Rectangle bounds);
		void EndDrawing();
	}
	#endregion
}
