namespace CYMENEX.XtraEditors {
    /// <summary>
    /// Void callback for finding a list box item; its args carry the data.
    /// </summary>
    public delegate void ListBoxFindItemDelegate(ListBoxFindItemArgs e);
}
