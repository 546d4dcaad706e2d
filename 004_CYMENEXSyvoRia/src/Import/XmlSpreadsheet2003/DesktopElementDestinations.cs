/*
 * Maps three XML Spreadsheet 2003 leaf elements onto the document model. Two of them read the
 * element's text as a boolean and store it in the workbook protection settings, one for structure
 * locking and one for window locking. The third ignores any content and runs a supplied callback
 * when its element closes, so the element's presence alone sets a property.
 */
#region Using Directives
using CYMENEX.Office;
using System.Xml;
using CYMENEX.Utils;
#endregion

namespace CYMENEX.SyvoRia.Import.XmlSpreadsheet2003 {
    #region ProtectStructureDestination
    public class ProtectStructureDestination : LeafElementDestination<XmlSpreadsheet2003Importer> {
        public ProtectStructureDestination(XmlSpreadsheet2003Importer importer)
            : base(importer) {
        }
        public override bool ProcessText(XmlReader reader) {
            Importer.DocumentModel.Properties.Protection.LockStructure = Importer.ConvertToBool(reader.Value);
            return true;
        }
    }
    #endregion

    #region ProtectWindowsDestination
    public class ProtectWindowsDestination : LeafElementDestination<XmlSpreadsheet2003Importer> {
        public ProtectWindowsDestination(XmlSpreadsheet2003Importer importer)
            : base(importer) {
        }
        public override bool ProcessText(XmlReader reader) {
            Importer.DocumentModel.Properties.Protection.LockWindows = Importer.ConvertToBool(reader.Value);
            return true;
        }
    }
    #endregion

    #region TogglePropertyDestination
    public class TogglePropertyDestination : LeafElementDestination<XmlSpreadsheet2003Importer> {
        readonly AssignTogglePropertyDelegate action;

        public TogglePropertyDestination(XmlSpreadsheet2003Importer importer, AssignTogglePropertyDelegate action)
            : base(importer) {
            // Rejecting null here lets ProcessElementClose invoke the callback with no check of
            // its own.
            Guard.ArgumentNotNull(action, "action");
            this.action = action;
        }

        /// <summary>
        /// Text inside the element is not read here; the callback runs at the close.
        /// </summary>
        public override void ProcessElementClose(XmlReader reader) {
            action();
        }
    }
    #endregion
}
