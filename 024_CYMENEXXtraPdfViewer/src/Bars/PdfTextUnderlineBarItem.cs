/*
 * Defines the underline markup tool as a color picker item. It binds the TextUnderline command,
 * its cursor mode and the TextUnderlineColor setting.
 */
using CYMENEX.XtraEditors.Registrator;
using CYMENEX.XtraPdfViewer.Commands;
using System;
using System.Drawing;
using System.Linq.Expressions;

namespace CYMENEX.XtraPdfViewer.Bars {
    public class PdfTextUnderlineBarItem : PdfColorPickerBarItem {
        protected override PdfViewerCommandId CommandId { get { return PdfViewerCommandId.TextUnderline; } }
        protected override PdfCursorMode CursorMode { get { return PdfCursorMode.TextUnderlineTool; } }
        /// <summary>
        /// PropertyName, HighlightColor and PropertySelectorExpression must all refer to the same
        /// TextUnderlineColor property.
        /// </summary>
        protected override String PropertyName { get { return "TextUnderlineColor"; } }
        protected override Color HighlightColor { get { return Control.MarkupToolsSettings.TextUnderlineColor; } }
        internal override Expression<Func<PdfMarkupToolsSettings, Color>> PropertySelectorExpression { get { return settings => settings.TextUnderlineColor; } }
    }
}
