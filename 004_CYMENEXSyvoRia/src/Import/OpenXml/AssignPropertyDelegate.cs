/*
 * Callback for Open XML import that receives one string value and returns nothing.
 */
namespace CYMENEX.SyvoRia.Import.OpenXml
{
    #region AssignPropertyDelegate
    public delegate void AssignPropertyDelegate(string value);
    #endregion
}
