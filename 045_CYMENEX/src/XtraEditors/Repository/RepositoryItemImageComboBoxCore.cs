/*
 * Adapts the combo box repository item into a core for image combo box items. It hides the
 * inherited Items collection behind a protected member, pins item auto-height off, and reports
 * text filtering that needs full-text search. It also hides its HTML template members from
 * designers and code completion. The HTML-related events discard their handlers, so subscribing to
 * them has no effect.
 */
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using CYMENEX.Utils;
using CYMENEX.XtraEditors.Base;
using CYMENEX.XtraEditors.Registrator;
using CYMENEX.Utils.Serializing;
using CYMENEX.Utils.Serializing.Helpers;
using CYMENEX.Utils.Sorting;
using System.Xml.XPath;
using CYMENEX.Utils.Serializing.Xml;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraEditors.Controls.FilteredComponents;
using CYMENEX.XtraEditors.Columns;
using CYMENEX.Data;
using CYMENEX.Utils.Commanding;
using CYMENEX.XtraEditors.Dialogs.DataSet;
using CYMENEX.Utils.Emoji;
using CYMENEX.Utils.Internal;
using CYMENEX.Utils.Localization;
using CYMENEX.XtraEditors.Controls.Filtering;
using CYMENEX.Office.Interop;
using CYMENEX.XtraEditors.PropertyEditors;
using CYMENEX.XtraEditors.Filtering;
using CYMENEX.Utils.Collections;
using CYMENEX.XtraEditors.Localization;
using DevColorEditForms = CYMENEX.XtraEditors.Forms.ColorEditForm; 
using CYMENEX.Utils.Html;

namespace CYMENEX.XtraEditors.Repository {
    public class RepositoryItemImageComboBoxCore : RepositoryItemComboBox {
        /// <summary>
        /// Redeclared with new and protected access, so Items is not public on this type. It still
        /// returns the base collection, so derived classes read and change the same inherited list.
        /// </summary>
        protected new ComboBoxItemCollection Items { get { return base.Items; } }
        /// <summary>
        /// The getter always returns false, and the member is hidden from the property grid and
        /// code completion.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public override bool ItemAutoHeight { get { return false; } }
        /// <summary>
        /// Combines two flags: text filtering is allowed, and that filter requires full-text
        /// search.
        /// </summary>
        protected override EditorFilterCapabilities GetTextFilterCapabilities() {
            return EditorFilterCapabilities.CanFilter | EditorFilterCapabilities.RequiresFTS;
        }
        /// <summary>
        /// Get-only and hidden from designer serialization, so the designer does not write it into
        /// generated code.
        /// </summary>
        [DXBrowsable(false), Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public HtmlTemplateCollection HtmlTemplates { get; } 
        /// <summary>
        /// The empty add and remove accessors drop every handler, so this event and the HTML mouse
        /// events below never reach subscribers.
        /// </summary>
        [DXBrowsable(false), Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public event CustomComboBoxItemTemplateEventHandler CustomItemTemplate { add { } remove { } }
        [DXBrowsable(false), Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public event CustomizeComboBoxItemEventHandler CustomizeItem { add { } remove { } }
        [DXBrowsable(false), Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public event ListBoxHtmlElementHandledMouseEventHandler HtmlElementMouseDown { add { } remove { } }
        [DXBrowsable(false), Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public event ListBoxHtmlElementHandledMouseEventHandler HtmlElementMouseUp { add { } remove { } }
        [DXBrowsable(false), Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public event ListBoxHtmlElementMouseEventHandler HtmlElementMouseClick { add { } remove { } }    
  }
}
