/*
 * Internal contract giving the text renderer its layout input: line and wrap modes, direction,
 * alignment, bounds, scroll position, font, DPI scaling, DirectX painting and look and feel, plus
 * hooks for custom highlight and line height.
 */
using System.Drawing;
using CYMENEX.Utils;
using CYMENEX.LookAndFeel;
namespace CYMENEX.XtraEditors.TextEditController
{
    interface ITextEditPropertiesProvider
    {
        bool Multiline { get; }
        bool WordWrap { get; }
        bool IsRightToLeft { get; }
        HorzAlignment HAlignment { get; }
        Rectangle TextAreaBounds { get; }
        Rectangle TextBounds { get; }
        Point ScrollPosition { get; }
        bool HasCustomDrawTextSubscribers { get; }
        void RaiseCustomHighlightText(TextEditCustomHighlightTextEventArgs args);
        void RaiseCustomTextLineHeight(TextEditCustomTextLineHeightEventArgs args);
        /// <summary>
        /// Uses the Try pattern: read passwordChar only when the method returns true.
        /// </summary>
        bool TryGetPasswordChar(out char passwordChar);
        Font Font { get; }
        CYMENEX.Utils.DPI.ScaleHelper ScaleDPI { get; }
        CYMENEX.Utils.DirectXPaint.DirectXPaint DirectXPaint { get; }
        UserLookAndFeel LookAndFeel { get; }
        /// <summary>
        /// The GraphicsCache is passed in for measuring, and lineMaxWidth is the widest line width
        /// the caller has found.
        /// </summary>
        int GetDocumentMaxWidth(CYMENEX.Utils.Drawing.GraphicsCache cache, int lineMaxWidth);
        int CalculateLineHeight(CYMENEX.Utils.Drawing.GraphicsCache cache);
        /// <summary>
        /// Returns a line's first character index, counted from zero.
        /// </summary>
        int GetLineStartIndex(int lineIndex);
        int TabSpaceCount { get; }
        bool IsMonospaceFont { get; }
    }
}
