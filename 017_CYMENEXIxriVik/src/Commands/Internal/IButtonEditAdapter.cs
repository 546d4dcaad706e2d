/*
 * Adapts a button-edit control to a text property and to selecting a span given by start and
 * length.
 */
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.API.Native.Implementation;
using CYMENEX.IxriVik.Commands.Internal;

namespace CYMENEX.IxriVik.Commands.Internal {
    #region IButtonEditAdapter
    public interface IButtonEditAdapter {
        string Text { get; set; }
        void Select(int start, int length);
    }
    #endregion
}
