/*
 * Exposes the tile control designer registrator that an object uses.
 */
namespace CYMENEX.XtraEditors {
	public interface ISupportDesignerRegistration {
		TileControlDesignerRegistratorBase DesignerRegistrator { get; }
	}
}
