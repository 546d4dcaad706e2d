/*
 * Visitor pair for Doc field boundary descriptors. Each descriptor reports its boundary character
 * and writes itself out. Its Accept method takes a processor whose three methods each handle one
 * descriptor kind: begin, separator or end. Every processor method receives the property
 * container, and both Accept and the processor methods return bool.
 */
using System.IO;
using CYMENEX.Office.Export.OpenXml;
using CYMENEX.IxriVik.Export.OpenXml;
using CYMENEX.IxriVik.Model;
using CYMENEX.Office.Compatibility;

namespace CYMENEX.IxriVik.Import.Doc {
    #region IDocFieldDescriptor
    public interface IDocFieldDescriptor {
        char BoundaryType { get; }
        void Write(BinaryWriter writer);
        bool Accept(IDocFieldDescriptorProcessor processor, DocPropertyContainer propertyContainer);
    }
    #endregion

    #region IDocFieldDescriptorProcessor
    public interface IDocFieldDescriptorProcessor {
        bool ProcessFieldBegin(DocFieldBeginDescriptor fieldBegin, DocPropertyContainer propertyContainer);
        bool ProcessFieldSeparator(DocFieldSeparatorDescriptor separator, DocPropertyContainer propertyContainer);
        bool ProcessFieldEnd(DocFieldEndDescriptor fieldEnd, DocPropertyContainer propertyContainer);
    }
    #endregion
}
