/*
 * A view tied to a property grid presenter that gets and sets one parameter.
 */
using CYMENEX.Data;
using CYMENEX.Data.Controls;
using CYMENEX.Utils;

namespace CYMENEX.DataAccess.Native.ParametersGrid {
    public interface IPropertyGridView : IView<IPropertyGridPresenter> {
        IParameter Parameter { get; set; }
    }
}
