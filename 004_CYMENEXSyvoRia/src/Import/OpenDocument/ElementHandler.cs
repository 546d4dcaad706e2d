/*
 * Delegate shape for OpenDocument element handlers: each receives the importer and the XmlReader
 * and returns a Destination.
 */
#region Using Directives

using System.Xml;

using CYMENEX.Office;

#endregion

namespace CYMENEX.SyvoRia.Import.OpenDocument
{
    #region ElementHandler
    public delegate Destination ElementHandler(OpenDocumentWorkbookImporter importer, XmlReader reader);
    #endregion
}
