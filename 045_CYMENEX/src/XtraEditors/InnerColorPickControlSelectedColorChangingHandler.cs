namespace CYMENEX.XtraEditors
{
    /// <summary>
    /// Handler raised while the inner color pick control's selected color is changing.
    /// </summary>
    public delegate void InnerColorPickControlSelectedColorChangingEventHandler(object sender, InnerColorPickControlSelectedColorChangingEventArgs e);
}
