/*
 * Exception for DirectX failures, with composite format strings ({0}…{3}) describing back-buffer
 * size, control size and dirty or scrollable rectangles for messages about presenting a frame.
 */
using System;

namespace CYMENEX.Utils.DirectXPaint
{
    public class DirectXException : Exception
    {
        public DirectXException(string message) : base(message) { }
        
        internal static readonly string PresentInvalidCallMessage = "The application made a call that is invalid. Either the parameters of the call or the state of some object was incorrect. ";
        internal static readonly string PresentParamsFormat = "BackBuffer size: {0}, Control size: {1}, DirtyRect: {2}";
        internal static readonly string PresentScrollParamsFormat = "BackBuffer size: {0}, Control size: {1}, ScrollableRect: {2}, ScrollOffset: {3}, DirtyRects:";
        internal static readonly string PresentDirtyRectFormat = " [{0}]";
    }
}
