/*
 * Delegate for section events, taking a sender and a SectionEventArgs.
 */
namespace CYMENEX.IxriVik.Model {
    #region SectionEventHandler
    public delegate void SectionEventHandler(object sender, SectionEventArgs e);
    #endregion
}
