namespace CYMENEX.XtraEditors
{
    /// <summary>
    /// Handler raised after the inner color pick control's selected color has changed.
    /// </summary>
    public delegate void InnerColorPickControlSelectedColorChangedEventHandler(object sender, InnerColorPickControlSelectedColorChangedEventArgs e);
}
