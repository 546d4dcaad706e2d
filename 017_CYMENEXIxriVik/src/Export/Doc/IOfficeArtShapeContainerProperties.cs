/*
 * Read-only facts about an Office Art shape container: group membership, pseudo-inline state and a
 * shape identifier.
 */
namespace CYMENEX.IxriVik.Export.Doc {
    #region IOfficeArtShapeContainerProperties
    public interface IOfficeArtShapeContainerProperties {
        bool IsGroupMember { get; }
        bool IsPseudoInline { get; }
        int ShapeIdentifier { get; }
    }
    #endregion
}
