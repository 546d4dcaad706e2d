
namespace CYMENEX.XtraEditors {
    /// <summary>
    /// Where navigator button text sits: none, begin, end or center.
    /// </summary>
    public enum NavigatorButtonsTextLocation { None, Begin, End, Center }
}
