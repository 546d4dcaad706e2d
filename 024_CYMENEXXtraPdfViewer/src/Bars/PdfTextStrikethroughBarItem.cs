/*
 * Defines the strikethrough markup tool as a color picker item. It binds the TextStrikethrough
 * command, its cursor mode and the TextStrikethroughColor setting.
 */
using CYMENEX.XtraEditors.Registrator;
using CYMENEX.XtraPdfViewer.Commands;
using System;
using System.Drawing;
using System.Linq.Expressions;

namespace CYMENEX.XtraPdfViewer.Bars {
    public class PdfTextStrikethroughBarItem : PdfColorPickerBarItem {
        protected override PdfViewerCommandId CommandId { get { return PdfViewerCommandId.TextStrikethrough; } }
        protected override PdfCursorMode CursorMode { get { return PdfCursorMode.TextStrikethroughTool; } }
        /// <summary>
        /// PropertyName, HighlightColor and PropertySelectorExpression must all refer to
        /// TextStrikethroughColor.
        /// </summary>
        protected override String PropertyName { get { return "TextStrikethroughColor"; } }
        protected override Color HighlightColor { get { return Control.MarkupToolsSettings.TextStrikethroughColor; } }
        internal override Expression<Func<PdfMarkupToolsSettings, Color>> PropertySelectorExpression { get { return settings => settings.TextStrikethroughColor; } }
    }
}
