/*
 * Names the CSS parse states: none, class, the class braces, attribute, the attribute and value
 * delimiters, attribute value, and comment.
 */
using System;
using System.Windows.Forms;
namespace CYMENEX.XtraEditors.SyntaxEditor
{
    public enum CssParseState
    {
        None,
        Class,
        ClassOpenBrace,
        ClassCloseBrace,
        Attribute,
        AttributeCloseChar,
        AttributeValueOpenChar,
        AttributeValue,
        Comment
    }
}
