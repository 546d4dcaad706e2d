using System.IO;
using CYMENEX.IxriVik.Commands;
using CYMENEX.IxriVik.Export.Doc;
using CYMENEX.IxriVik.Export.OpenXml;
using CYMENEX.IxriVik.Export.Rtf;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Import.OpenXml;
using CYMENEX.IxriVik.Drawing;

namespace CYMENEX.IxriVik.Import.Doc {
    #region IDocImporter
    /// <summary>
    /// Reads Word binary content from a stream.
    /// </summary>
    public interface IDocImporter {
        /// <summary>
        /// Use the two-argument overload when the caller must control whether the stream stays open
        /// afterward.
        /// </summary>
        void Import(Stream stream);

        /// <summary>
        /// Imports the doc file from the stream.
        /// </summary>
        /// <param name="stream">The doc file stream.</param>
        /// <param name="leaveOpen">When <b>true</b>, stream remains open after import  operation.</param>
        void Import(Stream stream, bool leaveOpen);
    }
    #endregion
}
