namespace CYMENEX.XtraEditors
{
    /// <summary>
    /// Handler for popup button events, taking PopupButtonsEventArgs.
    /// </summary>
    public delegate void PopupButtonsEventHandler(object sender, PopupButtonsEventArgs e);
}
