/*
 * Allows a drawing box for every drawing when the image is rendered as on screen; otherwise the
 * base factory's check decides.
 */
namespace CYMENEX.SyvoRia.Export.Images {
	using CYMENEX.SyvoRia.Model;
	using CYMENEX.SyvoRia.TileLayout.Print;
	public class RangeImageDrawingBoxFactory : DrawingBoxFactory {
		readonly bool displayAsScreen;
		public RangeImageDrawingBoxFactory(bool displayAsScreen) {
			this.displayAsScreen = displayAsScreen;
		}
		protected override bool CanCreate(DrawingObject drawing) {
			return displayAsScreen || base.CanCreate(drawing);
		}
	}
}
