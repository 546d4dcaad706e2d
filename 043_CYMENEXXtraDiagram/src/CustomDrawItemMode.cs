using System;

namespace CYMENEX.XtraDiagram {
    /// <summary>
    /// Flags enum, so values combine bitwise; All equals 3, the union of Background and Content,
    /// and None means nothing is custom-drawn.
    /// </summary>
    [Flags()]
    public enum CustomDrawItemMode {

        //
        // Summary:
        //     The background of a diagram item is not custom-drawn.
        None = 0,
        //
        // Summary:
        //     The background of a diagram item is custom-drawn.
        Background = 1,

        //
        // Summary:
        //     The content of a diagram item is custom-drawn.
        Content = 2,

        //
        // Summary:
        //     Both the background and the content of a diagram item are custom-drawn.
        All = Background | Content
    }
}
