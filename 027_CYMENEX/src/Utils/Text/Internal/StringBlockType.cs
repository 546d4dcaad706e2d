/*
 * The kind of content a string block holds: text, image, object or link.
 */
using System;

namespace CYMENEX.Utils.Text.Internal {
    public enum StringBlockType {
        Text,
        Image,
        Object,
        Link
    }


}
