/*
 * Navigation surface of a text editor: it converts between character indices, line numbers and
 * client points, reports the selection, line layout and scroll state, appends text, and exposes
 * its owner.
 */
using System.Drawing;
using System.Windows.Forms;
namespace CYMENEX.XtraEditors.TextEditController
{
    public interface ITextEditNavigator
    {
        event TextEditPaintExEventHandler PaintEx;
        bool Multiline { get; }
        bool WordWrap { get; }
        int SelectionStart { get; }
        int SelectionLength { get; }
        /// <summary>
        /// GetCharIndexFromPosition and GetPositionFromCharIndex convert between points and indices
        /// in opposite directions.
        /// </summary>
        int GetCharIndexFromPosition(Point pos);
        int GetLineFromCharIndex(int charIndex);
        Point GetPositionFromCharIndex(int charIndex);
        /// <summary>
        /// GetFirstCharIndexFromLine takes a line number, while GetFirstCharIndexOfCurrentLine uses
        /// the current line.
        /// </summary>
        int GetFirstCharIndexFromLine(int lineIndex);
        int GetFirstCharIndexOfCurrentLine();
        char GetCharFromPosition(Point pt);
        void AppendText(string text);
        int GetLineLength(int charIndex);
        System.Drawing.Point GetScrollPosition();
        System.Drawing.Rectangle GetTextAreaBounds();
        ITextEditControllerOwner Owner { get; }
        void Reset();
    }
}
