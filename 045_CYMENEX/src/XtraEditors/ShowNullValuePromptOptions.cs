/*
 * Flags for when a null value prompt shows; NullValue is zero.
 */
using System;

namespace CYMENEX.XtraEditors {
    [Flags]
    public enum ShowNullValuePromptOptions { [System.ComponentModel.Browsable(false)] NullValue = 0, EmptyValue = 0x01, EditorFocused = 0x02, EditorReadOnly = 0x04, 
        /// <summary>
        /// Default combines EmptyValue, EditorFocused and EditorReadOnly, giving 0x07.
        /// </summary>
        [System.ComponentModel.Browsable(false)] Default = EmptyValue | EditorFocused | EditorReadOnly }
}
