/*
 * Declares a visitor with one overload per drawing object kind: shapes, connectors, canvases,
 * frames, groups, pictures, embedded objects, watermarks and charts.
 */
namespace CYMENEX.IxriVik.Model {
	public interface IDrawingObjectVisitor {
		void Visit(ModelShape shape);
		void Visit(ModelConnector connector);
		void Visit(ModelCanvas canvas);
		void Visit(ModelGraphicFrame frame);
		void Visit(ModelGroup group);
		void Visit(ModelLockedCanvas lockedCanvas);
		void Visit(ModelPicture picture);
		void Visit(EmbeddedObject embeddedObject);
		void Visit(ModelWatermark watermark);
		void Visit(ModelChart chart);
	}
}
