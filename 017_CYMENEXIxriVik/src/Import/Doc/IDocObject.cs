/*
 * A Doc object with its kind, property container, position and length, plus an Accept method that
 * takes an IDocObjectVisitor.
 */
using CYMENEX.IxriVik.Export.OpenXml;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Import.Doc {
    #region IDocObject
    public interface IDocObject {
        DocObjectType DocObjectType { get; }
        DocPropertyContainer PropertyContainer { get; }
        int Position { get; }
        int Length { get; }

        void Accept(IDocObjectVisitor visitor);
    }
    #endregion
}
