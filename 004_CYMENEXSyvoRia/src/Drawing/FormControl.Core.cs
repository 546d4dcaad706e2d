/*
 * Defines four button alignments, Up through Right, numbered 0 to 3.
 */
namespace CYMENEX.SyvoRia.Drawing {
    #region FormControlButtonAlignment
    public enum FormControlButtonAlignment {
        Up = 0x00,
        Down = 0x01,
        Left = 0x02,
        Right = 0x03,
    }
    #endregion
}
