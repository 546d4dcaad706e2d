namespace CYMENEX.Dialogs.Core.Base.Structures
{
    /// <summary>
    /// It specifies how column data is to be displayed and contains column data such as heading name.
    /// https://docs.microsoft.com/en-us/windows/win32/api/shobjidl_core/ns-shobjidl_core-shelldetails
    /// </summary>
    internal struct SHELLDETAILS
    {
        /// <summary>
        /// Alignment of the column heading and the subitem text in the column. This member can take one of the
        /// following values: 
        /// </summary>
        public Enums.LVCFMT fmt;
        /// <summary>
        /// The amount of space, in characters, of optimal width for the column. The cxChar member defines
        /// the character count limit regardless of the number of pixels defined by the point size. The actual
        /// pixel width of the column is the cxChar value multiplied by the width of a single character as displayed by the view.
        /// </summary>
        public int cxChar;
        /// <summary>
        /// The heading for the column for the CDefFolderMenu_GetDetailsOf callback or the detail text for a specific item
        /// within that column. This member can return one of the following.
        /// </summary>
        public STRRET str;
    }
}
