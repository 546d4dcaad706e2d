/*
 * One Doc property command. It reports its change kind and opcode, reads itself from a sprm byte
 * array, and applies itself to a property container with a data stream reader. It can also write
 * itself out.
 */
using System.IO;
using CYMENEX.Office.Export.OpenXml;
using CYMENEX.IxriVik.Export.OpenXml;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Import.Doc {
    #region IDocCommand
    public interface IDocCommand {
        ChangeActionTypes ChangeAction { get; }
        short Opcode { get; }

        void Read(byte[] sprm);
        void Execute(DocPropertyContainer propertyContainer, BinaryReader dataStreamReader);
        void Write(BinaryWriter writer);
    }
    #endregion
}
